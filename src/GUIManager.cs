/*
 * Routes mouse input to GUI elements. It subscribes to the input manager in Start and finds the
 * GUI camera within its own hierarchy. On each mouse move it raycasts on the GUI layer to find the
 * nearest element under the pointer and sends Exit and Enter events when that element changes.
 * Button down and up events go to whichever element was last found under the pointer.
 */
using UnityEngine;
using Framework;

public class GUIManager : SingletonBehaviour<GUIManager> 
{
	private UnityEngine.Camera m_GUICamera = null;
	public Camera GUICamera 
	{
		get 
		{
			return m_GUICamera;
		}
	}

	private int m_GUILayer;

	private System.Collections.Generic.List<GUIElementBase> m_elements = new System.Collections.Generic.List<GUIElementBase>();
	private GUIElementBase m_currentlyActiveElement;
	public GUIElementBase ActiveElement 
	{
		get 
		{
			return m_currentlyActiveElement;
		}
	}

	public int GUILayer
	{
		get
		{
			return m_GUILayer;
		}
	}
	
	public override void Awake() 
	{	
		base.Awake();
		
		m_GUILayer = LayerMask.NameToLayer("GUI");
	}
	
	// Use this for initialization
	public void Start () 
	{
		if( InputManager.hasInstance)
		{
			InputManager.Instance.Attach( InputNotify);
		}
		else
		{
			Debug.LogError("Error: InputManager instance not created");
		}
		
		// Searches depth first through this object and its children; if several have a camera, the
		// last one found is used.
		InitGameObject(gameObject);
	}

	private void InitGameObject(GameObject go)
	{
		Camera c = go.GetComponent<Camera>();
		if( c != null)
		{
			m_GUICamera = c;
		}
		
		Transform t = go.transform;
		int nChildren = t.childCount;
		for( int i=0; i<nChildren; ++i)
		{
			InitGameObject( t.GetChild(i).gameObject);
		}
	}
	
	public void RegisterElement( GUIElementBase element)
	{
		// Repeated registration of the same element is ignored.
		if( !m_elements.Contains( element))
		{
			m_elements.Add( element);
		}
	}
	
	private GUIElementBase GetElementAtMousePos()
	{
		Vector3 p = InputManager.Instance.CurrentRawPosition;
		Ray r = m_GUICamera.ScreenPointToRay( p);
		
		// Only colliders on the GUI layer are hit, e.g. layer 8 gives mask 256.
		int mask = 1 << m_GUILayer;
		RaycastHit[] hits = Physics.RaycastAll( r, Mathf.Infinity, mask);
		
		GUIElementBase ret = null;
		float distance = -1.0f;
		
		foreach( RaycastHit hit in hits)
		{
			GUIElementBase hitElement = hit.collider.gameObject.GetComponent<GUIElementBase>();
			if( hitElement != null)
			{
				Vector3 pp = (hit.point-m_GUICamera.transform.position);
				
				// Keeps the hit with the smallest z offset from the camera, the first hit always
				// being taken.
				if( distance < 0.0f || pp.z < distance)
				{
					distance = pp.z;
					
					ret = hitElement;
				}	
			}
		}
		
		return ret;
	}
	
	private void InputNotify( InputEvent e)
	{
		switch( e) 
		{
		case InputEvent.Mouse_Move:
			{
				GUIElementBase newElement = GetElementAtMousePos();	
			
				if( newElement != m_currentlyActiveElement)
				{
					// The new element gets Enter before the old element gets Exit.
					if( newElement != null)
						newElement.SendEvent( GUIElementBase.MouseEvent.Enter);
				
					if( m_currentlyActiveElement != null) 
						m_currentlyActiveElement.SendEvent( GUIElementBase.MouseEvent.Exit);
				}
			
				// May become null when the pointer is over no element, so down and up events are
				// then dropped.
				m_currentlyActiveElement = newElement;			
			}
			break;
		case InputEvent.Mouse_LB_Down:
			{
				if( ActiveElement != null) 
					ActiveElement.SendEvent( GUIElementBase.MouseEvent.MouseDown);
			}
			break;
		case InputEvent.Mouse_LB_Up:
			{
				if( ActiveElement != null) 
					ActiveElement.SendEvent( GUIElementBase.MouseEvent.MouseUp);	
			}
			break;
		default:
			break;
		}
	}
}
