/*
 * Button reaction that runs the base click handling, then opens m_URL.
 */
using UnityEngine;

public class OpenWebsiteReaction : GUIEventReaction {
	
	public string m_URL;
	
	public override void OnButtonClick(GUIButton button)
	{
		base.OnButtonClick(button);
		
		Application.OpenURL(m_URL);
	}
}
