/*
 * Button reaction that asks MainGame to resume the last game.
 */
using UnityEngine;

public class ResumeGameReaction : GUIEventReaction
{
	public override void OnButtonClick(GUIButton button)
	{
		MainGame.Instance.ResumeLastGame();
	}	
}
