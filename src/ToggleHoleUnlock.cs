/*
 * On click, sets the text's localized tag and flips the target object between shown and hidden.
 */
using UnityEngine;

public class ToggleHoleUnlock : GUIEventReaction
{
	public GameObject m_targetObject;
	public SpriteText m_text;
	public string m_tag;
	
	public override void OnButtonClick(GUIButton button)
	{
		m_text.LocalizedTag = m_tag;
		// The new state is the opposite of the target's current active flag.
		m_targetObject.SetActiveRecursively(!m_targetObject.active);
	}
}
