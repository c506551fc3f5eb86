using UnityEngine;

// The special code of every ordinary hole: hands the course's events straight on to InGame.
public class StandardHoleSpecialCode : MonoBehaviour
{
	public void FinishedIntro()
	{
		Framework.SingletonBehaviour<InGame>.Instance.BeginLevel();
	}

	public void StartNextShot()
	{
		Framework.SingletonBehaviour<InGame>.Instance.StartNextShot();
	}

	public void FinishedHole()
	{
		Framework.SingletonBehaviour<InGame>.Instance.FinishedHole();
	}
}
