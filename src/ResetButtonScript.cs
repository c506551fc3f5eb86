/*
 * Restarts the current level through InGame on click. Button presses do nothing.
 */
using UnityEngine;

using Framework;

public class ResetButtonScript : GUIEventReaction
{

	public override void OnButtonClick(GUIButton button)
	{
		InGame.Instance.RestartLevel (true);
	}

	public override void OnButtonPress(GUIButton button)
	{

	}
}
