/*
 * Supplies a frame time step from real elapsed time, which keeps advancing when Unity's time scale
 * is zero. It reads zero only when this class's own pause flag is set.
 */
using UnityEngine;
using Framework;

// Time manager that isn't stopped by GameTime
public class NonStopTime : SingletonBehaviour<NonStopTime> 
{
#region NOPAUSE
	private bool m_paused = false;
	public static bool Paused 
	{	
		get
		{
			return Instance.m_paused;
		}
		set
		{
			Instance.m_paused = value;
		}
	}
	
	private float m_gameDeltaTime;
	public static float deltaTime
	{
		get
		{
			NonStopTime instance = NonStopTime.Instance;
			if( !instance.m_paused) 
			{
				return instance.m_gameDeltaTime;
			}
			return 0.0f;
		}
	}
	#endregion

	private float m_lastTimeSinceStartup = 0.0f;

	void Update()
	{
		// Time.deltaTime does not handle negative time.
		m_gameDeltaTime = Time.realtimeSinceStartup - m_lastTimeSinceStartup;

		m_lastTimeSinceStartup = Time.realtimeSinceStartup;
	}
}
