// Stands in for the Unity engine: the player loop, messages, coroutines, scenes and prefabs, driven by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static List<GameObject> s_objects = new List<GameObject>();
		internal static List<Object> s_destroyQueue = new List<Object>();
		internal static List<Coroutine> s_routines = new List<Coroutine>();
		internal static bool s_building;
		static Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
		static Dictionary<Type, Dictionary<string, MethodInfo>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static string s_nextScene;
		static AsyncOperation s_nextOp;
		static float s_fixedTime;
		static Vector3 s_mouse;
		static bool s_button;
		static List<KeyCode> s_keys = new List<KeyCode>();

		public static string SceneName { get; private set; }
		public static List<GameObject> SceneObjects { get { return new List<GameObject>( s_objects ); } }

		public static void RegisterScene( string name, Action build ) { s_scenes[name] = build; }
		public static void SetMouse( Vector3 screenPos ) { s_mouse = screenPos; }
		public static void SetMouseButton( bool down ) { s_button = down; }
		public static void PressKey( KeyCode key ) { s_keys.Add( key ); }
		public static void SetScreen( int width, int height ) { Screen.width = width; Screen.height = height; }
		public static void SetPrefsFile( string path ) { PlayerPrefs.Open( path ); }

		public static void LoadScene( string name )
		{
			Action build;
			if( !s_scenes.TryGetValue( name, out build ) )
			{
				Debug.LogError( "Level '" + name + "' couldn't be loaded because it has not been added to the build settings." );
				return;
			}
			foreach( GameObject go in s_objects.ToArray() )
				if( !go.transform.root.gameObject.m_keep ) Kill( go );
			int first = s_objects.Count;
			s_building = true;
			try { build(); }
			finally { s_building = false; }
			SceneName = name;
			List<GameObject> made = s_objects.GetRange( first, s_objects.Count - first );
			foreach( GameObject go in made ) go.m_asleep = false;
			foreach( GameObject go in made ) Refresh( go );
		}

		internal static AsyncOperation QueueScene( string name )
		{
			if( !s_scenes.ContainsKey( name ) )
			{
				LoadScene( name );
				return null;
			}
			s_nextScene = name;
			return s_nextOp = new AsyncOperation();
		}

		public static void MakePrefab( GameObject root )
		{
			s_prefabs[root.name] = root;
			Unscene( root );
		}
		static void Unscene( GameObject go )
		{
			s_objects.Remove( go );
			go.m_asleep = true;
			StopCoroutines( go );
			foreach( Transform child in go.transform.m_children ) Unscene( child.gameObject );
		}

		public static void Step( float dt )
		{
			Input.s_lastMouse = Input.s_mouse;
			Input.s_mouse = s_mouse;
			Input.s_down = s_button && !Input.s_button;
			Input.s_up = !s_button && Input.s_button;
			Input.s_button = s_button;
			Input.s_keys = s_keys;
			s_keys = new List<KeyCode>();
			Time.frameCount++;
			Time.realtimeSinceStartup += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;

			// A load asked for in the last frame is carried out before this one's Start.
			if( s_nextScene != null )
			{
				string name = s_nextScene;
				AsyncOperation op = s_nextOp;
				s_nextScene = null;
				LoadScene( name );
				op.m_done = true;
			}
			Flush();
			Send( "Start" );
			s_fixedTime += Time.deltaTime;
			// Unlike Unity, no cap stops the catching up: a long dt runs every fixed step it
			// covers, where Unity limits a frame's time to Time.maximumDeltaTime.
			while( s_fixedTime >= Time.fixedDeltaTime )
			{
				float delta = Time.deltaTime;
				s_fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Send( "FixedUpdate" );
				Physics.Simulate( Time.fixedDeltaTime );
				Time.deltaTime = delta;
			}
			// No LateUpdate follows here, so such methods never run, unlike in Unity, which calls
			// them after Update and the coroutines.
			Send( "Update" );
			foreach( Coroutine c in s_routines.ToArray() )
				if( !c.m_done && c.m_frame < Time.frameCount && Ready( c.m_wait ) ) Resume( c );
			Flush();
		}

		// Objects destroyed since the last flush (also those destroyed in Awake while a scene loaded) go before any Start.
		static void Flush()
		{
			while( s_destroyQueue.Count > 0 )
			{
				Object[] dead = s_destroyQueue.ToArray();
				s_destroyQueue.Clear();
				foreach( Object o in dead ) Kill( o );
			}
		}

		public static void Reset()
		{
			foreach( GameObject go in s_objects.ToArray() )
				foreach( Component c in go.m_components.ToArray() )
					if( c.m_on ) Call( c, "OnApplicationQuit", null );
			foreach( GameObject go in s_objects.ToArray() ) Kill( go );
			s_destroyQueue.Clear();
			s_routines.Clear();
			s_prefabs.Clear();
			s_nextScene = null;
			SceneName = null;
			s_fixedTime = Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Time.frameCount = 0;
			s_mouse = Input.s_mouse = Input.s_lastMouse = Vector3.zero;
			s_button = Input.s_button = Input.s_down = Input.s_up = false;
			s_keys.Clear();
			Input.s_keys.Clear();
			PlayerPrefs.Open( null );
		}

		// Every enabled component of each active object gets the message once a frame; Start only once, before the rest.
		static void Send( string message )
		{
			foreach( GameObject go in s_objects.ToArray() )
				foreach( Component c in go.m_components.ToArray() )
				{
					if( !c.m_on || c.m_started != ( message != "Start" ) ) continue;
					c.m_started = true;
					Call( c, message, null );
				}
		}

		// Wakes (Awake) and switches on or off (OnEnable, OnDisable) what the object's and the component's state now asks for.
		internal static void Refresh( GameObject go )
		{
			foreach( Component c in go.m_components.ToArray() ) Refresh( c );
			if( !go.m_active ) StopCoroutines( go );
		}
		internal static void Refresh( Component c )
		{
			GameObject go = c.m_gameObject;
			bool live = !c.m_destroyed && !go.m_asleep && go.m_active;
			if( live && !c.m_awoken )
			{
				c.m_awoken = true;
				Call( c, "Awake", null );
				live = !c.m_destroyed && go.m_active;
			}
			bool on = live && ( !( c is Behaviour ) || ( (Behaviour)c ).enabled );
			if( on == c.m_on ) return;
			c.m_on = on;
			Call( c, on ? "OnEnable" : "OnDisable", null );
		}

		static void Kill( Object o )
		{
			if( o.m_destroyed ) return;
			GameObject go = o as GameObject;
			Component c = o as Component;
			if( go != null )
			{
				foreach( Component part in go.m_components.ToArray() ) Kill( part );
				foreach( Transform child in go.transform.m_children.ToArray() ) Kill( child.gameObject );
				if( go.transform.m_parent != null ) go.transform.m_parent.m_children.Remove( go.transform );
				s_objects.Remove( go );
			}
			else if( c != null )
			{
				if( c.m_on ) Call( c, "OnDisable", null );
				c.m_on = false;
				if( c.m_awoken ) Call( c, "OnDestroy", null );
				StopCoroutines( c );
			}
			o.m_destroyed = true;
		}

		internal static void StopCoroutines( Object owner )
		{
			foreach( Coroutine c in s_routines.ToArray() )
				if( (object)c.m_owner == owner || (object)c.m_owner.m_gameObject == owner )
				{
					c.m_done = true;
					s_routines.Remove( c );
				}
		}

		internal static void Resume( Coroutine c )
		{
			c.m_frame = Time.frameCount;
			bool more = false;
			try { more = c.m_routine.MoveNext(); }
			catch( Exception e ) { Debug.LogError( e.ToString() ); }
			if( more && !c.m_done ) c.m_wait = c.m_routine.Current;
			else
			{
				c.m_done = true;
				s_routines.Remove( c );
			}
		}

		// null or a number waits one frame; the rest wait for their time, coroutine or load.
		static bool Ready( object wait )
		{
			if( wait is WaitForSeconds ) return Time.time >= ( (WaitForSeconds)wait ).m_until;
			if( wait is Coroutine ) return ( (Coroutine)wait ).m_done;
			if( wait is AsyncOperation ) return ( (AsyncOperation)wait ).m_done;
			return true;
		}

		// Calls the component's method of that name (private and inherited ones too); a returned IEnumerator runs as a coroutine.
		internal static bool Call( Component c, string name, object arg )
		{
			MethodInfo m = Method( c.GetType(), name );
			if( m == null ) return false;
			try
			{
				object r = m.Invoke( c, m.GetParameters().Length == 0 ? null : new object[] { arg } );
				if( r is IEnumerator && c is MonoBehaviour ) ( (MonoBehaviour)c ).StartCoroutine( (IEnumerator)r );
			}
			catch( Exception e ) { Debug.LogError( ( e.InnerException ?? e ).ToString() ); }
			return true;
		}
		static MethodInfo Method( Type type, string name )
		{
			Dictionary<string, MethodInfo> cache;
			if( !s_methods.TryGetValue( type, out cache ) ) s_methods[type] = cache = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if( cache.TryGetValue( name, out found ) ) return found;
			for( Type t = type; found == null && t != typeof( Component ); t = t.BaseType )
				foreach( MethodInfo m in t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
					if( m.Name == name && m.GetParameters().Length <= 1 ) found = m;
			return cache[name] = found;
		}

		// Copies a GameObject with its children and components; references into the original point at the copy's own parts.
		internal static Object Instantiate( Object original )
		{
			Component oc = original as Component;
			GameObject src = oc != null ? oc.m_gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy( src, null, map );
			foreach( KeyValuePair<Object, Object> p in map )
				if( p.Key is Component && !( p.Key is Transform ) ) CopyFields( (Component)p.Key, (Component)p.Value, map );
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = src.transform.position;
			copy.transform.localRotation = src.transform.rotation;
			foreach( Object o in map.Values )
				if( o is GameObject ) ( (GameObject)o ).m_asleep = s_building;
			foreach( Object o in map.Values )
				if( o is GameObject ) Refresh( (GameObject)o );
			return map[original];
		}
		static GameObject Copy( GameObject src, Transform parent, Dictionary<Object, Object> map )
		{
			GameObject go = new GameObject( src.name );
			go.m_asleep = true;
			go.m_active = src.m_active;
			go.layer = src.layer;
			go.tag = src.tag;
			map[src] = go;
			Transform t = go.transform, st = src.transform;
			map[st] = t;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			t.m_parent = parent;
			if( parent != null ) parent.m_children.Add( t );
			foreach( Component c in src.m_components )
				if( !( c is Transform ) && !c.m_destroyed )
				{
					Component n = (Component)Activator.CreateInstance( c.GetType(), true );
					n.m_gameObject = go;
					go.m_components.Add( n );
					map[c] = n;
				}
			foreach( Transform child in st.m_children ) Copy( child.gameObject, t, map );
			return go;
		}
		// Scripts copy their public fields, the engine's own components all of theirs.
		static void CopyFields( Component from, Component to, Dictionary<Object, Object> map )
		{
			// Scripts' private fields marked SerializeField are not copied here, though Unity's
			// Instantiate copies them; public fields of types Unity would not serialize are copied
			// too.
			for( Type t = from.GetType(); t != typeof( Component ); t = t.BaseType )
				foreach( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
					if( f.IsPublic || t.Assembly == typeof( Object ).Assembly ) f.SetValue( to, Map( f.GetValue( from ), map ) );
		}
		static object Map( object value, Dictionary<Object, Object> map )
		{
			Object found;
			if( value is Object && map.TryGetValue( (Object)value, out found ) ) return found;
			Array a = value as Array;
			if( a == null ) return value;
			// Only arrays get a copy of their own; a List or other plain object stays shared
			// between original and clone, where Unity's serialised copy gives the clone its own.
			a = (Array)a.Clone();
			for( int i = 0; i < a.Length; i++ ) a.SetValue( Map( a.GetValue( i ), map ), i );
			return a;
		}
	}
}
