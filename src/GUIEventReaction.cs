/*
 * Base for objects that respond to button clicks and presses.
 */
using UnityEngine;

public class GUIEventReaction : MonoBehaviour 
{
	public virtual void OnButtonClick (GUIButton button) 
	{
	
	}
	
	public virtual void OnButtonPress(GUIButton button) 
	{

	}
}
