/*
 * Sets up the avatar page each time it is enabled. It resets the carousel, then shows the plain
 * title, or in multiplayer the multiplayer title plus the marker of the player whose turn it is.
 */
using UnityEngine;
using Framework;

public class AvatarPageController : MonoBehaviour
{
	public AvatarSelect m_carousel;
	public GameObject m_title;
	public GameObject m_multiplayerTitle;
	public GameObject[] m_playerNumbers;

	void OnEnable()
	{
		//make sure carousel is correct
		m_carousel.OnEnable();

		m_title.SetActiveRecursively(true);
		m_multiplayerTitle.SetActiveRecursively(false);
		if (MainGame.hasInstance)
		{
			if (MainGame.Instance.GetGameMode() == MainGame.GameMode.Multiplayer)
			{
				m_title.SetActiveRecursively(false);
				m_multiplayerTitle.SetActiveRecursively(true);
				// Expects at least four markers. Only the one whose index equals m_activePlayer
				// stays on, so active player 1 shows the second marker.
				for (int i = 0; i < 4; ++i)
				{
					m_playerNumbers[i].SetActiveRecursively(i == MainGame.Instance.m_activePlayer);
				}
			}
			else
			{
				for (int i = 0; i < 4; ++i)
				{
					m_playerNumbers[i].SetActiveRecursively(false);
				}
			}
		}
	}
}
