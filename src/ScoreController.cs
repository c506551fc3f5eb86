using UnityEngine;
using System.Collections;

/// <summary>
/// Saves hole scores to PlayerPrefs and sends time-trial times and the dashboard request to
/// OpenFeint when ScorePlatform enables it.
/// </summary>
public class ScoreController : MonoBehaviour
{
	private static ScoreController s_Instance = null;

	/// <summary>
	/// Uses an existing instance in the scene, or creates a GameObject to host one.
	/// </summary>
	public static ScoreController instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ScoreController)) as ScoreController;
			}

			if (s_Instance == null)
			{
				GameObject obj = new GameObject("ScoreController");
				s_Instance = obj.AddComponent(typeof(ScoreController)) as ScoreController;
			}
			return s_Instance;
		}
	}

	// Awake rather than Start, so a time submitted right after the instance is made still goes.
	void Awake()
	{
		if (ScorePlatform.OpenfeintAvailability)
		{
			OpenFeintInterface.Init();
		}
	}

	// Each entry is saved under its key, ints as ints and floats as floats.
	public void saveScore(Hashtable data)
	{
		foreach (DictionaryEntry entry in data)
		{
			if (entry.Value is int)
			{
				PlayerPrefs.SetInt((string)entry.Key, (int)entry.Value);
			}
			else
			{
				PlayerPrefs.SetFloat((string)entry.Key, (float)entry.Value);
			}
		}
	}

	// Keeps the lower of the stored value and this one, since a lower time is better.
	public void saveWorseScore(float value, string key)
	{
		PlayerPrefs.SetFloat(key, Mathf.Min(value, PlayerPrefs.GetFloat(key, value)));
	}

	// The time goes to the board as whole hundredths of a second.
	public void SubmitScore(float score, string boardId)
	{
		if (ScorePlatform.OpenfeintAvailability)
		{
			OpenFeintInterface.SubmitHighScore((long)Mathf.Round(score * 100.0f), boardId);
		}
	}

	// Sent by name from OFReaction's button.
	public void LaunchDashboard()
	{
		OpenFeintInterface.LaunchDashboard();
	}
}
