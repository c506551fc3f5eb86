/*
 * Holds the course table set up in the inspector, where each course lists holes with a scene name,
 * par and three-crown time, and keeps the active course and hole indices. SetActiveHole finds a
 * scene name and stores its position, and the other lookups search the table by scene name.
 * GetNextHole and GetFirstHoleOfNextCourse move through the table but skip locked holes on course
 * index 2. Whether a hole is locked depends on whether its "Unlock N" PlayerPrefs key exists,
 * which AchievementManager writes.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCoursesDetails : MonoBehaviour
{
	[System.Serializable]
	public class HoleDetails
	{
		public string	m_sceneName = string.Empty;
		public int 		m_par		= 3;
		public float	m_3CrownTime = 30.0f;
	}
	
	[System.Serializable]
	public class CourseDetails
	{
		public string 		m_name;
		public HoleDetails[] m_holes = new HoleDetails[9];
		
	}
	
	public int m_activeCourse;
	public int m_activeHole;
	public CourseDetails[] m_courseDetails = new CourseDetails[3];

	/// <summary>
	/// Maps bonus-hole scene names to their unlock keys, and stays empty until Awake runs.
	/// </summary>
	private Dictionary<string, string> _sceneKeyDict = new Dictionary<string, string>();
	
	private void Awake()
	{
		// Add throws on a duplicate key, so the dictionary is emptied first.
		_sceneKeyDict.Clear();
		_sceneKeyDict.Add( "Hole 19 (Bridge)", "Unlock 1" );
		_sceneKeyDict.Add( "Hole 20 (Monkeys)", "Unlock 2" );
		_sceneKeyDict.Add( "Hole 21 (Ninja)", "Unlock 3" );
		_sceneKeyDict.Add( "Hole 22 (Okinawa)", "Unlock 4" );
		_sceneKeyDict.Add( "Hole 17 (Space)", "Unlock 5" );
		_sceneKeyDict.Add( "Hole 24 (Ice)", "Unlock 6" );
	}
	
	/// <summary>
	/// When no scene matches, the active indices stay as they were.
	/// </summary>
	public void SetActiveHole( string holeName )
	{
		int course = 0;
		int hole   = 0;
		foreach( CourseDetails aCourse in m_courseDetails )
		{
			hole   = 0;
			foreach( HoleDetails aHole in aCourse.m_holes )
			{
				if( aHole.m_sceneName == holeName )
				{
					m_activeCourse = course;
					m_activeHole   = hole;
					
					return;
				}
				hole++;
			}
			course++;
		}
	}
	
	/// <summary>
	/// Counts across all courses in order, so with nine holes per course, course 1 hole 2 gives 11.
	/// </summary>
	public int GetIndexOfHoleName( string sceneName )
	{
		int count = 0;
		foreach( CourseDetails aCourse in m_courseDetails )
		{
			foreach( HoleDetails aHole in aCourse.m_holes )
			{
				if( aHole.m_sceneName == sceneName )
				{
					return count;
				}
				count++;
			}
		}
		//If it's not in the list it's the trivia room, so we say we didn't even play it.
		return 0;
	}
	
	public float GetGoldCrownTime( string sceneName )
	{	
		foreach( CourseDetails aCourse in m_courseDetails )
		{
			foreach( HoleDetails aHole in aCourse.m_holes )
			{
				if( aHole.m_sceneName == sceneName )
				{
					return aHole.m_3CrownTime;
				}
			}
		}
		// A scene that is not in the table has no crown time and gets 0.
		return 0.0f;
	}
	
	public bool IsHoleUnlocked( string holeName )
	{
		if( _sceneKeyDict.ContainsKey( holeName ) )
		{
			string prefKey = _sceneKeyDict[holeName];
			return PlayerPrefs.HasKey( prefKey );
		}
		// Scenes missing from the dictionary are reported as locked.
		return false;
	}
	
	public string GetNextHole()
	{
		HoleDetails[] holeDetails = m_courseDetails[m_activeCourse].m_holes;
		int activeHole = m_activeHole;
		while (true)
		{
			activeHole++;
			if (activeHole >= holeDetails.Length)
			{
				return null;
			}
			// On courses other than 2 the next hole is always returned, and on course 2 locked
			// holes are skipped: with active hole 3, hole 4 locked and hole 5 unlocked, the result
			// is hole 5.
			if (IsHoleUnlocked(holeDetails[activeHole].m_sceneName) || (m_activeCourse != 2))
			{
				return holeDetails[activeHole].m_sceneName;
			}
		}
	}
	
	public string GetFirstHoleOfNextCourse()
	{
		int nextCourse = m_activeCourse;
		++nextCourse;
		if (nextCourse >= m_courseDetails.Length)
		{
			return null;
		}
		// Course 2 may begin with locked holes, so the indices are set to hole -1 of course 2 to
		// make GetNextHole search from index 0, and they are restored afterwards.
		if (nextCourse == 2)
		{
			int saveHoleIndex = m_activeHole;
			int saveCourseIndex = m_activeCourse;	
			m_activeHole = -1;
			m_activeCourse = 2;
			string result = GetNextHole();
			m_activeHole = saveHoleIndex;
			m_activeCourse = saveCourseIndex;
			return result;
		}
		return m_courseDetails[nextCourse].m_holes[0].m_sceneName;
	}
	
	public string GetFirstHole()
	{
		return m_courseDetails[0].m_holes[0].m_sceneName;
	}
	
	public HoleDetails GetActiveHoleDetails()
	{
		return m_courseDetails[m_activeCourse].m_holes[m_activeHole];
	}
	
	public int[] GetParsOfActiveCourse()
	{
		// Sized for nine holes, so a course with fewer holes leaves trailing zeros.
		int[] tempPars = new int[9];
		int count = 0;
		foreach( HoleDetails hole in m_courseDetails[m_activeCourse].m_holes )
		{
			tempPars[count] = hole.m_par;
			count++;
		}
		
		return tempPars;
	}
	
	public string GetActiveCourseName()
	{
		return m_courseDetails[m_activeCourse].m_name;
	}
}
