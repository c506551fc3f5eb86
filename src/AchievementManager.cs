/*
 * Tracks the golf achievements for holes-in-one, below-par course finishes and gold crown times,
 * and unlocks bonus holes by writing "Unlock N" keys to PlayerPrefs. Start loads the saved
 * counters and creates defaults for missing keys. Each public event method then reports
 * achievements to AchievementController before updating its fields and PlayerPrefs. HoleUnlocked
 * tells MainGame about an unlock only the first time its key is written. Start clears the last
 * hole-in-one, so the in-a-row streak never carries over from an earlier session.
 */
using UnityEngine;

public class AchievementManager : Framework.SingletonBehaviour<AchievementManager> 
{
	private int m_hadHoleInOne;
	/// <summary>
	/// -1 means no hole-in-one since the last reset.
	/// </summary>
	private int m_lastHoleInOne = -1;
	
	private int m_lastCourseScoredBelowPar = -1;
	
	private int m_numGoldCrowns;

	void Start()
	{
		ResetHolesInOne();
		
		if( !PlayerPrefs.HasKey( "HadHoleInOne" ) )
		{
			PlayerPrefs.SetInt( "HadHoleInOne", 0 );
		}
		m_hadHoleInOne = PlayerPrefs.GetInt( "HadHoleInOne" );
		
		if( !PlayerPrefs.HasKey( "LastCourseScoredBelowPar" ) )
		{
			PlayerPrefs.SetInt( "LastCourseScoredBelowPar", -1 );
		}
		m_lastCourseScoredBelowPar = PlayerPrefs.GetInt( "LastCourseScoredBelowPar" );
		
		if( !PlayerPrefs.HasKey( "NumGoldCrowns" ) )
		{
			PlayerPrefs.SetInt( "NumGoldCrowns", 0 );
		}
		m_numGoldCrowns = PlayerPrefs.GetInt( "NumGoldCrowns" );
	}
	
	
	/// <summary>
	/// The unlock is marked by the key existing, not by its value, so MainGame is notified once per
	/// key.
	/// </summary>
	void HoleUnlocked( string unlockStr )
	{
		if( !PlayerPrefs.HasKey( unlockStr ) )
		{
			PlayerPrefs.SetInt( unlockStr, 1 );
			
			MainGame.Instance.HoleUnlocked();
		}
	}
			
	public void HoleInOne( int holeNumber )
	{
		AchievementController.instance.unlockAchievement( "Hole in one" );
		
		HoleUnlocked( "Unlock 1" );
		
		// This is read before being set to 1 below, so the second achievement needs an earlier
		// call, which may have been in a previous session because Start loads the value.
		if( m_hadHoleInOne == 1 )
		{
			AchievementController.instance.unlockAchievement( "2 Hole-In-Ones" );
			
			HoleUnlocked( "Unlock 2" );
		}
		
		// Hole-in-one on hole 4 and then on hole 5 gives 5 == 4 + 1, which unlocks the
		// achievement.
		if( m_lastHoleInOne != -1 && holeNumber == ( m_lastHoleInOne + 1 ) )
		{
			AchievementController.instance.unlockAchievement( "2 Hole-In-Ones In A Row" );
			
			HoleUnlocked( "Unlock 3" );
		}
	
		PlayerPrefs.SetInt( "HadHoleInOne", 1 );
		PlayerPrefs.SetInt( "LastHoleInOne", holeNumber );
		m_lastHoleInOne = holeNumber;
		m_hadHoleInOne = 1;
	}
	
	public void ResetHolesInOne()
	{
		PlayerPrefs.SetInt( "LastHoleInOne", -1 );
		m_lastHoleInOne = PlayerPrefs.GetInt( "LastHoleInOne" );
	}
	
	public void ScoredBelowPar( int course )
	{
		AchievementController.instance.unlockAchievement( "Below Par Finish" );
		
		HoleUnlocked( "Unlock 4" );
		
		// This needs an earlier recorded course and a different one now, so last 0 then course 1
		// unlocks it, while 1 then 1 does not.
		if( course != m_lastCourseScoredBelowPar && m_lastCourseScoredBelowPar != -1 )
		{
			//We completed the course below par.
			if( course == 0 || course == 1 )
			{
				AchievementController.instance.unlockAchievement( "Below Par Champion" );
				
				HoleUnlocked( "Unlock 5" );
			}
		}
		
		PlayerPrefs.SetInt( "LastCourseScoredBelowPar", course );
		m_lastCourseScoredBelowPar = course;
	}
	
	public void GoldCrownTime( int holeNumber )
	{
		AchievementController.instance.unlockAchievement( "Gold Crown Time" );
		HoleUnlocked( "Unlock 6" );
		
		// Each hole counts once toward the nine.
		if( !PlayerPrefs.HasKey( "GoldCrownHole" + holeNumber ) )
		{
			PlayerPrefs.SetInt( "GoldCrownHole" + holeNumber, 1 );
			m_numGoldCrowns++;
		}
		// The total is saved even when the hole had already counted.
		PlayerPrefs.SetInt( "NumGoldCrowns", m_numGoldCrowns );
		
		// Once the count reaches 9, every later gold crown calls the unlock again.
		if( m_numGoldCrowns >= 9 )
		{
			AchievementController.instance.unlockAchievement( "Gold Crown Time On 9 Holes" );
		}
	}
}
