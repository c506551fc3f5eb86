// Stands in for the online score board and achievement service: prints what it is handed.
using UnityEngine;

public class OpenFeintFacade
{
	public void Init(string name, string key, string secret, string id, int flags)
	{
		Debug.Log("Score service: started");
	}

	public void OpenDashboard()
	{
		Debug.Log("Score service: dashboard opened");
	}

	public void SubmitScore(string boardId, int score)
	{
		Debug.Log("Score service: score " + score + " submitted to board " + boardId);
	}

	public void UnlockAchievement(int id)
	{
		Debug.Log("Score service: achievement " + id + " unlocked");
	}
}
