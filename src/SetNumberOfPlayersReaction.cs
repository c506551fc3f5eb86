using UnityEngine;

public class SetNumberOfPlayersReaction : OpenMenuPageReaction
{
	public int m_numberOfPlayers = 1;
	
	public override void OnButtonClick(GUIButton button)
	{
		//save out the selected number of players and continue to next page
		MainGame.Instance.m_numberOfPlayers = m_numberOfPlayers;
		MainGame.Instance.m_activePlayer = 0;
		
		base.OnButtonClick(button);
	}
}
