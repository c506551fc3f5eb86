// Stands in for the Unity engine: a camera that maps screen points to the world and back.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5.0f, fieldOfView = 60.0f, nearClipPlane = 0.3f;

		public static Camera mainCamera
		{
			get
			{
				foreach( Camera c in FindObjectsOfType( typeof( Camera ) ) )
					if( c.enabled && c.tag == "MainCamera" ) return c;
				return null;
			}
		}
		float aspect { get { return (float)Screen.width / Screen.height; } }
		// Half the view's height at depth z.
		float HalfHeight( float z ) { return orthographic ? orthographicSize : z * (float)System.Math.Tan( fieldOfView * Mathf.Deg2Rad * 0.5f ); }

		// p.z is the depth in front of the camera.
		public Vector3 ScreenToWorldPoint( Vector3 p )
		{
			float h = HalfHeight( p.z );
			return transform.position + transform.rotation * new Vector3( ( p.x * 2.0f / Screen.width - 1.0f ) * h * aspect, ( p.y * 2.0f / Screen.height - 1.0f ) * h, p.z );
		}

		public Vector3 WorldToScreenPoint( Vector3 w )
		{
			Vector3 d = w - transform.position;
			float z = Vector3.Dot( d, transform.forward ), h = HalfHeight( z );
			return new Vector3( ( Vector3.Dot( d, transform.right ) / ( h * aspect ) + 1.0f ) * Screen.width * 0.5f, ( Vector3.Dot( d, transform.up ) / h + 1.0f ) * Screen.height * 0.5f, z );
		}

		// The ray starts on the near plane, as Unity's does.
		public Ray ScreenPointToRay( Vector3 p )
		{
			Vector3 o = ScreenToWorldPoint( new Vector3( p.x, p.y, nearClipPlane ) );
			return new Ray( o, orthographic ? transform.forward : o - transform.position );
		}
	}
}
