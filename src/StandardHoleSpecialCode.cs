using UnityEngine;

// The special code of every ordinary hole: hands the course's events straight on to InGame.
public class StandardHoleSpecialCode : MonoBehaviour
{
	public void FinishedIntro()
	{
		InGame.Instance.BeginLevel();
	}

	public void StartNextShot()
	{
		InGame.Instance.StartNextShot();
	}

	public void FinishedHole()
	{
		InGame.Instance.FinishedHole();
	}
}
