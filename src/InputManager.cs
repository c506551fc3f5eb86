/*
 * Polls the mouse each frame and publishes move, button and double-click events to attached
 * subscribers. It also exposes the current raw position, a y-flipped position and whether the left
 * button is held. Subscribers attach through the Attach delegate, as the GUI manager does in its
 * Start.
 */
using UnityEngine;
using Framework;

internal class InputManager : SingletonBehaviour<InputManager> 
{
	private Framework.Subject<InputEvent> m_subject = new Framework.Subject<InputEvent>();
	public Framework.Subject<InputEvent>.AttachFunc Attach 
	{
		get 
		{
			return new Framework.Subject<InputEvent>.AttachFunc( m_subject.Attach);	
		}
	}
	public Framework.Subject<InputEvent>.DetachFunc Detach 
	{
		get 
		{
			return new Framework.Subject<InputEvent>.DetachFunc( m_subject.Detach);	
		}
	}

	private Vector2 m_mousePosition = new Vector2(0,0);
	private Vector2 m_lastMousePosition = new Vector2(0,0);
	
	public Vector2 CurrentPosition
	{
		get
		{
			return m_mousePosition;
		}
	}
	
	private Vector3 m_rawMousePosition;
	public Vector3 CurrentRawPosition 
	{
		get
		{
			return m_rawMousePosition;
		}
	}

	private bool m_buttonDown = false;

	public bool IsButtonDown
	{
		get
		{
			return m_buttonDown;
		}
	}

	private float timeSinceLastClick = 0.0f;
	private int consecutiveClickCount = 0;

	
	// Update is called once per frame
	public void Update () 
	{
		// Uses the unpausable time source so double-click timing keeps working while game time is
		// paused.
		timeSinceLastClick += NonStopTime.deltaTime;
		// After half a second without a left release, the click count starts over.
		if( timeSinceLastClick > 0.5f)
		{
			consecutiveClickCount = 0;
		}

		// Get vector position (for multitouch on iOS - may need extra manipulation)
		m_rawMousePosition = Input.mousePosition;
		
		m_mousePosition = m_rawMousePosition;
		
		// Invert screen y
		m_mousePosition.y = ( m_mousePosition.y - Screen.height) * -1.0f;
		
		// Check movement
		if( m_mousePosition != m_lastMousePosition)
			m_subject.Notify( InputEvent.Mouse_Move);
		
		if( Input.GetAxis("Mouse X") < 0.0f)
			m_subject.Notify( InputEvent.Mouse_Move_Left);
		if( Input.GetAxis("Mouse X") > 0.0f)
			m_subject.Notify( InputEvent.Mouse_Move_Right);
		
		if( Input.GetMouseButtonDown( 0)) 
		{
			m_subject.Notify( InputEvent.Mouse_LB_Down);
			
			m_buttonDown = true;
		}
		if( Input.GetMouseButtonDown( 1))
			m_subject.Notify( InputEvent.Mouse_RB_Down);
		
		if( Input.GetMouseButtonUp( 0)) 
		{
			m_subject.Notify( InputEvent.Mouse_LB_Up);
			m_buttonDown = false;
		}
		if( Input.GetMouseButtonUp( 1))
			m_subject.Notify( InputEvent.Mouse_RB_Up);

		// Two left releases less than half a second apart give a double click, and the count then
		// restarts at zero.
		if( Input.GetMouseButtonUp( 0)) 
		{ 
			consecutiveClickCount++;
			if( consecutiveClickCount == 2) 
			{
				consecutiveClickCount = 0;

				m_subject.Notify( InputEvent.Mouse_LB_DoubleClick);
			}

			timeSinceLastClick = 0;
		}
		
		m_lastMousePosition = m_mousePosition;
	}
}
