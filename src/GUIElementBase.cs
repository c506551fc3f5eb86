/*
 * Base for GUI elements that puts each element on the GUI layer and registers it with the GUI
 * manager during play. Mouse events are delivered through SendEvent, which passes the event up the
 * m_parent chain before handling it here. Subclasses override the four empty handlers.
 */
using UnityEngine;

public abstract class GUIElementBase : MonoBehaviour 
{
	protected int m_guiLayer = -1;
	public GUIElementBase m_parent = null;

	public enum MouseEvent
	{
		Enter,
		Exit,
		MouseDown,
		MouseUp
	}

	public virtual void Start() 
	{
		// A subclass may preset the layer before calling base Start; -1 means use the layer named
		// GUI.
		if( m_guiLayer == -1)
			m_guiLayer = LayerMask.NameToLayer("GUI");
		gameObject.layer = m_guiLayer;

		if( Application.isPlaying)
		{
			// Register with manager
			GUIManager.Instance.RegisterElement(this);
		}
	}

	public void SendEvent( MouseEvent e)
	{
		SendEvent( e, null);
	}

	public void SendEvent( MouseEvent e, GUIElementBase origin)
	{
		// The parent receives this element as origin, so the topmost ancestor handles first and
		// this element handles last.
		if( m_parent != null)
			m_parent.SendEvent( e, this);

		switch( e) 
		{
		case MouseEvent.Enter:
			Enter( origin);
			break;
		case MouseEvent.Exit:
			Exit ( origin);
			break;
		case MouseEvent.MouseDown:
			MouseDown( origin);
			break;
		case MouseEvent.MouseUp:
			MouseUp( origin);
			break;
		}
	}

	public virtual void Enter(GUIElementBase origin) 
	{

	}

	public virtual void Exit(GUIElementBase origin) 
	{

	}

	public virtual void MouseDown(GUIElementBase origin) 
	{

	}

	public virtual void MouseUp(GUIElementBase origin) 
	{

	}
}
