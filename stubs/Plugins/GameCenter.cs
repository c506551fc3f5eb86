// Stands in for the phone's achievement service and its binding: a report is printed and answered at once.
using UnityEngine;

public static class GameCenterManager
{
	public static event System.Action reportAchievementFinished;
	public static event System.Action<string> reportAchievementFailed;

	internal static void Answer(string error)
	{
		if (error == null)
		{
			if (reportAchievementFinished != null)
			{
				reportAchievementFinished();
			}
		}
		else if (reportAchievementFailed != null)
		{
			reportAchievementFailed(error);
		}
	}
}

public static class GameCenterBinding
{
	static bool m_authenticated;

	public static bool isGameCenterAvailable()
	{
		return true;
	}

	public static void authenticateLocalPlayer()
	{
		// Sign-in succeeds at once here, while the real service signs in asynchronously and can
		// fail.
		m_authenticated = true;
	}

	public static bool isPlayerAuthenticated()
	{
		return m_authenticated;
	}

	public static void reportAchievement(string id, float percent)
	{
		if (!m_authenticated)
		{
			GameCenterManager.Answer("player not authenticated");
			return;
		}
		Debug.Log("Achievement service: reported " + id + " at " + percent + "%");
		GameCenterManager.Answer(null);
	}
}
