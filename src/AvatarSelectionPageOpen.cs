using UnityEngine;

public class AvatarSelectionPageOpen : OpenMenuPageReaction
{
	public AvatarSelect m_avatarCarousel;
	public MenuPage m_practicePage;
	public MenuPage m_championshipPage;
	public MenuPage m_timeTrialPage;
	
	public MenuPage m_multiplayerPage;
	public GameObject[] m_playerNumbers;
	
	public override void OnButtonClick(GUIButton button)
	{
		//determine the correct next page based on game mode
		MainGame.GameMode gameMode = MainGame.Instance.GetGameMode();

		switch (gameMode) {
		
		case MainGame.GameMode.Practice:
			m_pageToOpen = m_practicePage;
			break;
			
		case MainGame.GameMode.Championship:
			m_pageToOpen = m_championshipPage;
			break;
			
		case MainGame.GameMode.TimeTrial:
			m_pageToOpen = m_timeTrialPage;
			break;
			
		case MainGame.GameMode.Multiplayer:
			m_pageToOpen = m_multiplayerPage;
			break;
		}
		
		MainGame.Instance.m_avatar[MainGame.Instance.m_activePlayer] = (MainGame.Avatar)m_avatarCarousel.m_avatar;
		
		//in multiplayer-- what player is this?  if two people have the same character, move on without animating one of them out
		if (gameMode == MainGame.GameMode.Multiplayer)
		{
			//this checks all avatars before our active player to see if we already used it
			bool avatarInUse = false;
			for (int i = MainGame.Instance.m_activePlayer ; i > 0 ; --i)
			{
				if ((int)MainGame.Instance.m_avatar[i-1] == m_avatarCarousel.m_avatar)
					avatarInUse = true;
			}
			
			if (!avatarInUse)
			{
				m_avatarCarousel.SetAvatarLocked(m_avatarCarousel.m_avatar);				
				MainGame.Instance.m_activePlayer += 1;

				//got to last player, start calendar page
				if (MainGame.Instance.m_activePlayer == MainGame.Instance.m_numberOfPlayers)
				{
					MainGame.Instance.m_activePlayer = 0;
					base.OnButtonClick(button);
				}
				//not last player, resend back to self
				else
				{
					Debug.Log("Next Player choose your character");
					
					for (int i = 0; i < 4; ++i)
					{
						m_playerNumbers[i].SetActiveRecursively(i == MainGame.Instance.m_activePlayer);
					}
					
					m_avatarCarousel.RotateRight();
				}
			}
		}
		//not multiplayer, move on no issue
		else
		{
			base.OnButtonClick(button);
		}
	}
}
