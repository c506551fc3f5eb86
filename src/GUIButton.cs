/*
 * A clickable GUI element that swaps between idle, hover and pressed child objects and optionally
 * shrinks while pressed. The GUI manager's mouse events set the state through Enter, Exit,
 * MouseDown and MouseUp. Update then applies visuals once per frame when the state differs from
 * the previous frame's. A press callback fires on mouse down. A click callback fires on mouse up
 * only if the button was still pressed, followed by the click sound.
 */
using UnityEngine;

[AddComponentMenu("Framework/GUI/GUI Button")]
[RequireComponent(typeof(Collider))]
public class GUIButton : GUIElementBase 
{
	public delegate void OnClickCallback(GUIButton button);
	public GUIEventReaction m_reaction;
	private OnClickCallback m_OnClick = null;
	private OnClickCallback m_OnPress = null;

	public OnClickCallback OnClick 
	{
		set 
		{
			m_OnClick = value;
		}
	}

	public OnClickCallback OnPress 
	{
		set 
		{
			m_OnPress = value;
		}
	}

	/// <summary>
	/// Assigning a non-null reaction replaces any existing click callback with the reaction's
	/// OnButtonClick; a null reaction leaves the callback unchanged.
	/// </summary>
	public GUIEventReaction Reaction 
	{
		set 
		{
			m_reaction = value;

			if( m_reaction != null) 
			{
				m_OnClick = new OnClickCallback(m_reaction.OnButtonClick);
			}
		}
	}

	public Texture2D m_texture;

	public bool m_static = true;
	private Material m_material;
	private Vector3 m_originalScale;

	public GameObject m_idleState;
	public GameObject m_overState;
	public GameObject m_pressedState;

	private enum ButtonState
	{
		Idle,
		Over,
		Pressed
	}

	private ButtonState m_state;
	private ButtonState m_lastState = ButtonState.Over;

	public void Awake()
	{
		// Reapplies the inspector-assigned reaction so its click handler is bound before any
		// events arrive.
		Reaction = m_reaction;

		m_originalScale = transform.localScale;

		// The shared material is kept, so the texture set in Update shows on every renderer using
		// that material.
		if( renderer != null)
			m_material = renderer.sharedMaterial;
	}

	// Use this for initialization
	public void OnEnable () 
	{	
		// Both states are set equal, so Update will not redo the visuals; UpdateState is called
		// directly below instead.
		m_state = ButtonState.Idle;
		m_lastState = m_state;
		// A button switched off while pressed would otherwise keep its pressed scale.
		if( !m_static)
			transform.localScale = m_originalScale;

		UpdateState();
	}

	/// <summary>
	/// Hides all three state objects, then shows only the one for the current state; missing
	/// objects are skipped.
	/// </summary>
	private void UpdateState()
	{
		if( m_idleState != null)
			m_idleState.active = false;

		if( m_overState != null)
			m_overState.active = false;

		if( m_pressedState != null)
			m_pressedState.active = false;

		switch( m_state)
		{
		case ButtonState.Idle:
			if( m_idleState != null)
				m_idleState.active = true;
			break;
		case ButtonState.Over:
			if( m_overState != null)
				m_overState.active = true;
			break;
		case ButtonState.Pressed:
			if( m_pressedState != null)
				m_pressedState.active = true;
			break;
		}
	}

	// Update is called once per frame
	public void Update () 
	{
		if( m_material != null && m_texture != null)
		{
			m_material.mainTexture = m_texture;
		}

		if( m_state != m_lastState)
		{
			UpdateState();
		}

		if( !m_static)
		{
			Vector3 newScale = m_originalScale;
			// Idle and Over both keep the original scale; only Pressed changes it.
			switch( m_state) 
			{
			case ButtonState.Over:
				newScale = m_originalScale;
				break;
			case ButtonState.Pressed:
				newScale *= 0.95f; // Scale down by 5% in either direction
				break;
			}

			// Scale is written only on the frame the state changes, so other scale changes persist
			// between state changes.
			if ( m_state != m_lastState)
			{
				transform.localScale = newScale;
			}
		}

		m_lastState = m_state;
	}

	// Events heirarchy
	public override void Enter(GUIElementBase origin)
	{
		m_state = ButtonState.Over;
	}

	public override void Exit(GUIElementBase origin) 
	{
		m_state = ButtonState.Idle;
	}

	public override void MouseDown(GUIElementBase origin) 
	{
		m_state = ButtonState.Pressed;

		if( m_OnPress != null)
			m_OnPress(this);
	}

	public override void MouseUp(GUIElementBase origin) 
	{
		// A press that ended with the pointer having left the button has already become Idle, so
		// no click fires.
		if( m_state == ButtonState.Pressed)
		{
			if( m_OnClick != null) 
			{
				m_OnClick(this);

				// Play button click sound
				SoundManager.Instance.PlayButtonClickSound();
			}
		}

		m_state = ButtonState.Over;
	}
}
