/*
 * On click, shuts down the level and loads the scene named "Start Scene". It does this only when a
 * MainGame instance exists.
 */
using UnityEngine;

using Framework;

public class QuitLevelReaction : GUIEventReaction
{
	public override void OnButtonClick(GUIButton button)
	{
		if(MainGame.hasInstance)
		{	
			InGame.Instance.ShutDownLevel ();
			MainGame.Instance.LoadScene("Start Scene");
		}
	}
}
