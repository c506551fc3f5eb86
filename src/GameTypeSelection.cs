using UnityEngine;

public class GameTypeSelection : OpenMenuPageReaction
{
	public MainGame.GameMode m_gameMode;
	
	public override void OnButtonClick(GUIButton button)
	{
		//save out the selected gameMode and continue to next page
		MainGame.Instance.SetGameMode(m_gameMode);
		
		base.OnButtonClick(button);
	}
}
