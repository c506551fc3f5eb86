// Stands in for the Unity engine: Object and GameObject, with Unity 3's rules.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_lastId;
		int m_id = ++s_lastId;
		string m_name = "";
		internal bool m_destroyed;

		/// <summary>
		/// A destroyed object still gives and takes its name here, and its other members keep
		/// working, where Unity throws a MissingReferenceException on any use of it.
		/// </summary>
		public virtual string name { get { return m_name; } set { m_name = value; } }
		public int GetInstanceID() { return m_id; }

		public static void Destroy( Object obj ) { if( (object)obj != null ) EngineHost.s_destroyQueue.Add( obj ); }
		public static Object Instantiate( Object original ) { return EngineHost.Instantiate( original ); }
		public static void DontDestroyOnLoad( Object target ) { GameObject go = target is Component ? ( (Component)target ).gameObject : target as GameObject; if( go != null ) go.transform.root.gameObject.m_keep = true; }

		public static Object FindObjectOfType( Type type ) { Object[] all = FindObjectsOfType( type ); return all.Length > 0 ? all[0] : null; }
		public static Object[] FindObjectsOfType( Type type )
		{
			List<Object> found = new List<Object>();
			foreach( GameObject go in EngineHost.s_objects.ToArray() )
			{
				if( !go.m_active || go.m_destroyed ) continue;
				if( type.IsInstanceOfType( go ) ) found.Add( go );
				foreach( Component c in go.m_components )
					if( !c.m_destroyed && type.IsInstanceOfType( c ) ) found.Add( c );
			}
			return found.ToArray();
		}

		static bool IsNull( Object o ) { return (object)o == null || o.m_destroyed; }
		public static bool operator ==( Object a, Object b ) { return IsNull( a ) ? IsNull( b ) : (object)a == (object)b; }
		public static bool operator !=( Object a, Object b ) { return !( a == b ); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_active = true, m_asleep, m_keep;
		public int layer;
		public string tag = "Untagged";

		public GameObject( string name )
		{
			this.name = name;
			m_asleep = EngineHost.s_building;
			Transform t = new Transform();
			t.m_gameObject = this;
			m_components.Add( t );
			EngineHost.s_objects.Add( this );
		}

		public bool active { get { return m_active; } set { if( m_active != value ) { m_active = value; EngineHost.Refresh( this ); } } }
		// The children first, so the object's own OnEnable sees them switched already.
		public void SetActiveRecursively( bool state )
		{
			foreach( Transform child in transform.m_children.ToArray() ) child.gameObject.SetActiveRecursively( state );
			active = state;
		}

		public Transform transform { get { return (Transform)m_components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public T GetComponent<T>() where T : Component { return (T)GetComponent( typeof( T ) ); }
		public Component GetComponent( Type type )
		{
			foreach( Component c in m_components )
				if( !c.m_destroyed && type.IsInstanceOfType( c ) ) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component { return m_components.FindAll( c => !c.m_destroyed && c is T ).ConvertAll( c => (T)c ).ToArray(); }
		public T GetComponentInChildren<T>() where T : Component { T[] all = GetComponentsInChildren<T>(); return all.Length > 0 ? all[0] : null; }
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect( found );
			return found.ToArray();
		}
		void Collect<T>( List<T> found ) where T : Component
		{
			foreach( Component c in m_components )
				if( m_active && !c.m_destroyed && c is T ) found.Add( (T)c );
			foreach( Transform child in transform.m_children ) child.gameObject.Collect( found );
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent( typeof( T ) ); }
		public Component AddComponent( Type type )
		{
			foreach( RequireComponent r in type.GetCustomAttributes( typeof( RequireComponent ), true ) )
				if( GetComponent( r.m_type ) == null ) AddComponent( r.m_type.IsAbstract ? typeof( BoxCollider ) : r.m_type );
			Component c = (Component)Activator.CreateInstance( type, true );
			c.m_gameObject = this;
			m_components.Add( c );
			EngineHost.Refresh( c );
			return c;
		}

		public void SendMessage( string methodName ) { SendMessage( methodName, null, SendMessageOptions.RequireReceiver ); }
		public void SendMessage( string methodName, object value ) { SendMessage( methodName, value, SendMessageOptions.RequireReceiver ); }
		public void SendMessage( string methodName, SendMessageOptions options ) { SendMessage( methodName, null, options ); }
		public void SendMessage( string methodName, object value, SendMessageOptions options )
		{
			bool found = false;
			if( m_active && !m_destroyed )
				foreach( Component c in m_components.ToArray() )
					if( !c.m_destroyed ) found |= EngineHost.Call( c, methodName, value );
			if( !found && options == SendMessageOptions.RequireReceiver ) Debug.LogError( "SendMessage " + methodName + " has no receiver!" );
		}
	}
}
