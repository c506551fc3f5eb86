/*
 * A slider whose value from 0 to 1 follows the position of a button along the line between two
 * marker transforms. Dragging starts when the slider button is pressed, provided the slider is
 * that button's m_parent. While dragging, the pointer is projected onto the line each frame and
 * the callback fires. When not dragging, the value eases toward a rest value.
 */
using UnityEngine;

public class GUISlider: GUIElementBase {
	
	public delegate void OnSlideCallback(GUISlider slider, float value);

	private OnSlideCallback m_OnSlide = null;
	public OnSlideCallback OnSlide
	{
		set
		{
			m_OnSlide = value;
		}
	}
	
	public GUIButton m_sliderButton;
	private bool m_draggingButton = false;
	
	public Transform m_minTransform;
	public Transform m_maxTransform;
	
	public float m_value = 0.0f;
	public float Value 
	{
		get 
		{
			return m_value;
		}
		set 
		{
			SetValue(value);
		}
	}
	
	private float m_restValue = 0.0f;
	public float RestValue
	{
		get
		{
			return m_restValue;
		}
		set
		{
			m_restValue = value;	
		}
	}
	
	float m_totalDist;
	
	public override void Start()
	{
		base.Start();
		// Line length is measured once here and used for every later drag.
		m_totalDist = (m_maxTransform.position - m_minTransform.position).magnitude;
		SetValue( m_value);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( m_draggingButton) 
		{
			Vector3 p = InputManager.Instance.CurrentRawPosition;
			// Project distance
			Vector3 d = (transform.position - GUIManager.Instance.GUICamera.transform.position);
			// Converts the pointer at the slider's depth from the camera so it lands on the
			// slider's plane.
			p.z = d.z;
			
			// Apply new transform
			Vector3 newPosition = GUIManager.Instance.GUICamera.ScreenToWorldPoint( p);
			
			//Get position
			Vector3 nearestPointOnLine;
			Framework.MathUtils.ClosestPointOnLine(newPosition,m_minTransform.position, m_maxTransform.position, out nearestPointOnLine);
			
			m_sliderButton.transform.position = nearestPointOnLine;	
			
			//position on line - yuk!
			float totalDist = m_totalDist;
			float dist = (nearestPointOnLine-m_minTransform.position).magnitude;
			
			float percentage = dist / totalDist;
			m_value = percentage;
			// The rest value follows the dragged value, so the slider stays where it was released.
			m_restValue = m_value;
			
			Changed();
			
			// Dragging also ends when the button is released without a MouseUp reaching the
			// slider.
			if( !(InputManager.Instance.IsButtonDown))
			{
				m_draggingButton = false;
			}
		}
		else
		{
			float diff = m_restValue - m_value;
			// Closes the gap by 10 times the frame time each frame, e.g. 1/6 per frame at 60
			// frames per second.
			m_value = m_value + 10.0f * diff * Time.deltaTime;
			SetMarkerPosition(m_value);
		}
		
	}
	
	private void Changed()
	{	
		if( m_OnSlide != null)
			m_OnSlide(this, Value);
	}
	
	private void SetValue(float value)
	{
		m_value = value;
		RestValue = value;
		SetMarkerPosition(value);
		// Programmatic changes, including the one in Start, also fire the slide callback.
		Changed();
	}
	
	private void SetMarkerPosition(float value)
	{
		Vector3 diff = m_maxTransform.position - m_minTransform.position;
		diff *= value;
		m_sliderButton.transform.position = m_minTransform.position + diff;	
	}
	
	public override void Enter(GUIElementBase origin)
	{
		
	}
	
	public override void Exit(GUIElementBase origin) 
	{

	}
	
	public override void MouseDown(GUIElementBase origin) 
	{
		// The origin is the direct child the event bubbled from, so only the slider button itself
		// starts a drag.
		if( origin != null && origin.GetInstanceID() == m_sliderButton.GetInstanceID()) 
		{
			m_draggingButton = true;
		}
	}
	
	public override void MouseUp(GUIElementBase origin) 
	{
		m_draggingButton = false;
	}
}
