/*
 * Counts up elapsed time toward a set length and reports when that length has been reached. The
 * owner feeds frame time into Update and reads the returned flag. Stopping pauses accumulation
 * without losing the elapsed time, and Reset clears the elapsed time and restarts it.
 */
namespace Framework 
{
	using UnityEngine;

	// Simple timer class that elapses after a time has passed.
	public class GameTimer
	{
		private float m_timeLength;
		private float m_time = 0.0f;

		/// <summary>
		/// A new timer counts as soon as it is constructed; no StartTimer call is needed.
		/// </summary>
		private bool m_running = true;
		
		public GameTimer( float timeLength)
		{
			m_timeLength = timeLength;
		}
			
		public bool hasFinished
		{
			get
			{
				if( m_time >= m_timeLength)
				{
					return true;
				}
				
				return false;
			}
		}
		
		public bool Running
		{
			get
			{
				return m_running;
			}
			set
			{
				m_running = value;
			}
		}
		
		public bool Update( float deltaTime)
		{
			if( m_running)
			{
				// Time is added only while running, but Update still returns the finished state
				// when stopped.
				m_time += deltaTime;
			}

			return hasFinished;
		}
		
		public void Reset()
		{
			m_time = 0.0f;
			Running = true;
		}
		
		public void StartTimer()
		{
			Running = true;
		}	
		
		public void StopTimer()
		{
			Running = false;
		}
		
		public void SetTimerLength(float time)
		{
			m_timeLength = time;
		}
		
		public float GetTimeRemaining()
		{
			// Goes negative once the timer overshoots, e.g. length 2 and elapsed 2.1 give -0.1.
			return m_timeLength - m_time;
		}	
	}
}
