/*
 * Switches the target object and its children on or off with each button click.
 */
using UnityEngine;

public class ToggleObjectReaction : GUIEventReaction
{
	public GameObject m_targetObject;

	public override void OnButtonClick(GUIButton button)
	{
		m_targetObject.SetActiveRecursively( !m_targetObject.active );
	}
}
