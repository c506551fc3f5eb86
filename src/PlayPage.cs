/*
 * On enable, always shows the new-game button. It shows the resume button only when the current
 * mode is Championship or Multiplayer and that mode's saved flag in PlayerPrefs equals 1.
 */
using UnityEngine;

public class PlayPage : MonoBehaviour
{
	public GameObject m_newButton;
	public GameObject m_resumeButton;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	void OnEnable()
	{
		m_newButton.SetActiveRecursively(true);
		m_resumeButton.SetActiveRecursively(false);
			
		if (MainGame.hasInstance)
		{
			// PlayerPrefs.GetInt returns 0 for a missing key, so with no save the resume button
			// stays hidden.
			if (MainGame.Instance.GetGameMode() == MainGame.GameMode.Championship && PlayerPrefs.GetInt("championshipGameSaved") == 1)
			{
				m_resumeButton.SetActiveRecursively(true);
			}
			
			if (MainGame.Instance.GetGameMode() == MainGame.GameMode.Multiplayer && PlayerPrefs.GetInt("multiplayerGameSaved") == 1)
			{
				m_resumeButton.SetActiveRecursively(true);
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
