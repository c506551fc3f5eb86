// Stands in for the Unity engine: Component, Behaviour, MonoBehaviour and the coroutine yields.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;
		internal bool m_awoken, m_on, m_started;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

		public Animation animation { get { return m_gameObject.animation; } }
		public Rigidbody rigidbody { get { return m_gameObject.rigidbody; } }
		public Collider collider { get { return m_gameObject.collider; } }
		public Renderer renderer { get { return m_gameObject.renderer; } }
		public AudioSource audio { get { return m_gameObject.audio; } }
		public ParticleEmitter particleEmitter { get { return m_gameObject.particleEmitter; } }

		public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return m_gameObject.GetComponentInChildren<T>(); }

		public void SendMessage( string methodName ) { m_gameObject.SendMessage( methodName ); }
		public void SendMessage( string methodName, object value ) { m_gameObject.SendMessage( methodName, value ); }
		public void SendMessage( string methodName, SendMessageOptions options ) { m_gameObject.SendMessage( methodName, options ); }
		public void SendMessage( string methodName, object value, SendMessageOptions options ) { m_gameObject.SendMessage( methodName, value, options ); }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; EngineHost.Refresh( this ); } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine( IEnumerator routine )
		{
			// Unity refuses, with an error, to start a coroutine on an inactive object; this one
			// starts it anyway.
			Coroutine c = new Coroutine();
			c.m_owner = this;
			c.m_routine = routine;
			EngineHost.s_routines.Add( c );
			EngineHost.Resume( c );
			return c;
		}
	}

	public class YieldInstruction {}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal object m_wait;
		internal int m_frame;
		internal bool m_done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_until;
		/// <summary>
		/// The end is fixed at construction, so a cached instance yielded later may not wait; Unity
		/// times each yield afresh.
		/// </summary>
		public WaitForSeconds( float seconds ) { m_until = Time.time + seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_done;
	}
}
