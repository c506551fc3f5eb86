/*
 * Shows a loading overlay where three golf balls appear one at a time every m_ballAppearSpeed
 * seconds, then all hide and the cycle starts again.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour 
{
	public GameObject[] m_golfBalls;

	private float m_counter;
	private int m_ballsVisible;
	
	public float m_ballAppearSpeed = 2.0f;
	
	public void Show()
	{
		gameObject.SetActiveRecursively( true );
	}
	
	public void Hide()
	{
		gameObject.SetActiveRecursively( false );
	}
	
	void OnEnable()
	{
		for( int i = 0; i < 3; i++ )
		{
			m_golfBalls[i].SetActiveRecursively( false );
		}
	}

	// Update is called once per frame
	void Update () 
	{
		m_counter += Time.deltaTime;
		
		if( m_counter >= m_ballAppearSpeed )
		{
			m_ballsVisible++;
			// The count goes 1, 2, 3, then 0, which hides every ball, so at 2 seconds per step a
			// full cycle takes 8 seconds.
			if( m_ballsVisible > 3 )
			{
				m_ballsVisible = 0;
			}
			
			m_counter = 0.0f;
			
			for( int i = 0; i < 3; i++ )
			{
				if( i < m_ballsVisible )
				{
					m_golfBalls[i].SetActiveRecursively( true );
				}
				else
				{
					m_golfBalls[i].SetActiveRecursively( false );
				}
			}
		}
	}
}
