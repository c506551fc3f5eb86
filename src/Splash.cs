/*
 * Plays a short particle burst. StartSplash moves the object to a point, turns emission on and
 * starts a timer built with 0.2. Update turns emission off once the timer's Update returns true.
 */
using UnityEngine;

public class Splash : MonoBehaviour
{
	Framework.GameTimer m_timer = new Framework.GameTimer(0.2f);

	public void Start()
	{
		m_timer.Running = false;
	}

	public void Update()
	{
		if (m_timer.Running && m_timer.Update (Time.deltaTime))
		{
			m_timer.Running = false;
			particleEmitter.emit = false;
		}
	}

	public void StartSplash(Vector3 position)
	{
		transform.position = position;

		particleEmitter.emit = true;
		m_timer.Reset();
		m_timer.Running = true;
	}
}
