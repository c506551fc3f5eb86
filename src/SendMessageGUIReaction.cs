/*
 * Button reaction that sends m_messageToSend by name to m_targetScript through Unity's
 * SendMessage.
 */
using UnityEngine;

public class SendMessageGUIReaction : GUIEventReaction
{
	public MonoBehaviour m_targetScript;
	public string m_messageToSend = string.Empty;
	
	public override void OnButtonClick(GUIButton button)
	{
		m_targetScript.SendMessage(m_messageToSend);		
	}
}
