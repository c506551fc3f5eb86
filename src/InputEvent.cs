// The pointer events InputManager raises to its listeners.
public enum InputEvent
{
	Mouse_Move,
	Mouse_Move_Left,
	Mouse_Move_Right,
	Mouse_LB_Down,
	Mouse_LB_Up,
	Mouse_RB_Down,
	Mouse_RB_Up,
	Mouse_LB_DoubleClick
}
