/*
 * Turns a press-and-drag gesture into a single carousel step. A new press records the start point,
 * and once the pointer has moved far enough the horizontal direction picks RotateLeft or
 * RotateRight.
 */
using UnityEngine;
using Framework;

public class AvatarSelectSwipeControl : MonoBehaviour {
	
	public AvatarSelect _avatarSelect;
	
	private bool _dragging;
	private bool _buttonDown;
	private Vector2 _startPos = new Vector2();
	public float _dragDistance = 50;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!_buttonDown && InputManager.Instance.IsButtonDown)
		{
			_startPos = InputManager.Instance.CurrentPosition;
			// Only the press edge sets these, so the start point is taken once per press.
			_dragging = true;
			_buttonDown = true;
		}
		if( !InputManager.Instance.IsButtonDown){
			_buttonDown = false;
			_dragging = false;
		}
		
		if(_dragging){
			// Fires once per press, because _dragging is cleared after the step and only set again
			// on a fresh press.
			if((InputManager.Instance.CurrentPosition - _startPos).magnitude > _dragDistance)
			{
				// A rightward swipe rotates left, and any other direction, including straight
				// vertical, rotates right.
				if(InputManager.Instance.CurrentPosition.x > _startPos.x)
				{
					_avatarSelect.RotateLeft();
				}
				else
				{
					_avatarSelect.RotateRight();
				}
				_dragging = false;
			}
		}
	}
	
	
	
}
