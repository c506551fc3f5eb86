/*
 * On enable, hides the restart button in Championship and Multiplayer modes and shows it in every
 * other mode.
 */
using UnityEngine;

public class InGameMenuRoot : MonoBehaviour
{
	public GameObject m_restartButton;
	
	void OnEnable()
	{
		if (MainGame.hasInstance)
		{
			if (MainGame.Instance.GetGameMode() == MainGame.GameMode.Championship || MainGame.Instance.GetGameMode() == MainGame.GameMode.Multiplayer)
			{
				m_restartButton.SetActiveRecursively(false);
			}
			else
			{
				m_restartButton.SetActiveRecursively(true);
			}
		}
	}
}
