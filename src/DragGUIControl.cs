/*
 * Makes a box-collider GUI panel scrollable by dragging with momentum. A press that hits the
 * collider starts a drag, pointer motion feeds a velocity, and the velocity decays each frame
 * while moving _scrollValue within 0 to 1. The panel then sits that fraction of the scroll
 * distance above its start position.
 */
using UnityEngine;
using Framework;

[RequireComponent(typeof(BoxCollider))]
public class DragGUIControl : MonoBehaviour {
	
	public float _scrollValue;
	public float _scrollDistanceOffset;
	private Vector3 _lastMousePosition = new Vector3();
	private BoxCollider _collider;
	private Transform _transform;
	private Vector3 _startPosition;
	private bool _dragging;
	private float _targetValue;
	private float _velocity;
	private float _scrollDistance;
	public float _scrollSpeed = 5;
	
	void Start()
	{
		_collider = GetComponent<BoxCollider>();
		_transform = transform;
		_startPosition = _transform.localPosition;
		
		_scrollDistance = _collider.size.y - _scrollDistanceOffset;
	}
	
	
	// Update is called once per frame
	void Update () {
		// Recomputed every frame, so changes to the collider's height take effect right away.
		_scrollDistance = _collider.size.y - _scrollDistanceOffset;
		
		// Friction: the velocity eases toward zero, and it keeps coasting after release.
		_velocity = Mathf.Lerp(_velocity, 0, Time.deltaTime * _scrollSpeed);
		
		_scrollValue += _velocity;
		// Keeps the value within 0 to 1. With a height of 10, an offset of 2 and a value of 0.5,
		// the panel sits 8 × 0.5 = 4 units above its start.
		_scrollValue = Mathf.Clamp01(_scrollValue);
		_transform.localPosition = _startPosition + new Vector3(0,_scrollDistance * _scrollValue,0);
		
		if(_dragging){
			Vector3 mouse = InputManager.Instance.CurrentRawPosition;
			mouse.z = 0;
			mouse = GUIManager.Instance.GUICamera.ScreenToWorldPoint(mouse);
			Vector3 mDelta = mouse - _lastMousePosition;
			// Dividing by the world scale puts the pointer delta in the same local units as the
			// collider height.
			mDelta.y /= _transform.lossyScale.y;
			// Expresses the frame's movement as a fraction of the scroll range, matching
			// _scrollValue.
			float lvY = mDelta.y / _scrollDistance;
			// Velocity rises toward the pointer's pace twice as fast as it falls.
			if(lvY > _velocity){
				_velocity = Mathf.Lerp(_velocity, lvY, Time.deltaTime * _scrollSpeed * 2);
			}
			else{
				_velocity = Mathf.Lerp(_velocity, lvY, Time.deltaTime * _scrollSpeed);
			}
			_lastMousePosition = mouse;
		}
		
		if(!_dragging && (InputManager.Instance.IsButtonDown)){
			Vector3 mouse = InputManager.Instance.CurrentRawPosition;
			mouse.z = 0;
			_lastMousePosition = GUIManager.Instance.GUICamera.ScreenToWorldPoint(mouse);
			// Casts along +Z from the touch point in GUI world space, so a drag starts only when
			// the press lands on this collider.
			Ray ray = new Ray(_lastMousePosition, new Vector3(0,0,1));
			RaycastHit hit;
			
			if(_collider.Raycast(ray, out hit, Mathf.Infinity)){
				_dragging = true;
			}
		}
		
		// Releasing ends the drag, but the current velocity still decays over the next frames.
		if(!InputManager.Instance.IsButtonDown)
		{
			_dragging = false;
		}
	}
}
