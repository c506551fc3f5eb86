/*
 * Supplies a per-frame game time step that reads zero while paused, through static accessors on
 * the single instance.
 */
using UnityEngine;
using Framework;

public class GameTime : SingletonBehaviour<GameTime> 
{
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
			GameTime instance = GameTime.Instance;
			if( !instance.m_paused) 
			{
				return instance.m_gameDeltaTime;
			}
			return 0.0f;
		}
	}

	void Update()
	{
		// Captured each frame so that the step reads by other objects in the same frame is the
		// same value.
		m_gameDeltaTime = Time.deltaTime;
	}
}
