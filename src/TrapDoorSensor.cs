/*
 * Plays the trap door clip after a ball-layer object stays inside this trigger until a timer built
 * with 0.5 fires. Entering resets and starts the timer, and leaving stops it. When Update sees the
 * timer fire, it resets and stops the timer and plays the named clip.
 */
using UnityEngine;

public class TrapDoorSensor : MonoBehaviour
{
	public Animation m_trapDoorAnimation;
	public string m_animationName = "Take 001";
	Framework.GameTimer m_Timer = new Framework.GameTimer(0.5f);

	void Start()
	{
		// The timer is stopped at load so the door does not open before any ball has entered.
		m_Timer.StopTimer ();
	}

	void Update()
	{
		if (m_Timer.Update(GameTime.deltaTime))
		{
			m_Timer.Reset ();
			m_Timer.StopTimer();
			m_trapDoorAnimation.Play(m_animationName);
		}
	}

	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.layer != LayerMask.NameToLayer("Ball"))
			return;

		m_Timer.StopTimer();
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.layer != LayerMask.NameToLayer("Ball"))
			return;

		m_Timer.Reset();
		m_Timer.StartTimer();
	}
}
