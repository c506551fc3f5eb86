/*
 * A page panel that ignores all mouse events, used as a scrollable page inside a page container.
 */
using UnityEngine;

[AddComponentMenu("Framework/GUI/GUI Page")]
[RequireComponent(typeof(Collider))]
[ExecuteInEditMode]
public class GUIPage : GUIElementBase 
{
	public override void Enter( GUIElementBase origin) 
	{

	}
	
	public override void Exit( GUIElementBase origin) {
		
	}
	
	public override void MouseDown( GUIElementBase origin) {
		
	}
	
	public override void MouseUp( GUIElementBase origin) {
		
	}
}
