using UnityEngine;

public static class OpenFeintInterface
{
	// id and key for the new version of the facade from OpenFeint
	const string appName = "Putter King Adventure Golf";
	const string key = "YOUR_OPENFEINT_KEY";
	const string secret = "YOUR_OPENFEINT_SECRET";
	const string id = "YOUR_OPENFEINT_APP_ID";
		
	static OpenFeintFacade openFeint = null;	
	
	/// <summary>
	/// Calling this again does nothing. Every other call here does nothing until it has run once.
	/// </summary>
	public static void Init()
	{
		// exit if this has been called before
		if (null != openFeint)
		{
			return;
		}
		openFeint = new OpenFeintFacade ();
		openFeint.Init (appName, key, secret, id, 0);
	}
	
	public static void LaunchDashboard()
	{
		if (null != openFeint)
		{
			openFeint.OpenDashboard ();
		}
	}
	
	public static void SubmitHighScore(long score, string id )
	{
		if (null != openFeint)
		{
			// The cast to int wraps values outside the int range.
			openFeint.SubmitScore (id, (int)(score));
		}
	}
	
	public static void UnlockAchievement(string achievementID)
	{
		if (null != openFeint)
		{
			// Throws FormatException for ids that are not whole numbers, and ArgumentNullException
			// for null.
			openFeint.UnlockAchievement (System.Int32.Parse(achievementID));	
		}
	}
}
