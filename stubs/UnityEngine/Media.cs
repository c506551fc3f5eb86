// Stands in for the Unity engine: animations, sounds, renderers, materials, lights and particles, silent and blank.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
	}

	// Clips carry no curves: playing one only takes its length of time. Playing a clip stops the others.
	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		AnimationState[] m_states = new AnimationState[0];
		AnimationState m_current;
		float m_start;

		void Start() { if( playAutomatically ) Play(); }

		public AnimationState this[string name] { get { return System.Array.Find( m_states, s => s.name == name ); } }
		public IEnumerator GetEnumerator() { return m_states.GetEnumerator(); }
		public AnimationClip GetClip( string name ) { return this[name] != null ? this[name].clip : null; }

		public void AddClip( AnimationClip clip, string name )
		{
			m_states = System.Array.FindAll( m_states, s => s.name != name );
			System.Array.Resize( ref m_states, m_states.Length + 1 );
			m_states[m_states.Length - 1] = new AnimationState { name = name, clip = clip };
		}

		public bool Play()
		{
			if( clip == null ) return false;
			if( this[clip.name] == null ) AddClip( clip, clip.name );
			return Play( clip.name );
		}
		public bool Play( string name )
		{
			if( this[name] == null ) return false;
			m_current = this[name];
			m_start = Time.time;
			return true;
		}
		public void Stop() { m_current = null; }
		public void Sample() {}

		public bool IsPlaying( string name ) { return m_current != null && m_current.name == name && Time.time - m_start < m_current.clip.length; }
		public bool isPlaying { get { return m_current != null && IsPlaying( m_current.name ); } }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	// Silent: a sound only takes its clip's length of time.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1.0f;
		public bool loop, mute;
		float m_volume = 1.0f;
		bool m_playing;
		float m_start;

		// Plays on awake, as Unity's does by default.
		void Awake() { if( clip != null ) Play(); }

		// Kept between 0 and 1, as Unity keeps it.
		public float volume { get { return m_volume; } set { m_volume = Mathf.Clamp01( value ); } }
		public void Play() { m_playing = true; m_start = Time.time; }
		public void Stop() { m_playing = false; }
		/// <summary>
		/// Pitch is ignored and time is scaled: Unity's sound at pitch 2 ends in half the length
		/// and plays on at a time scale of 0.
		/// </summary>
		public bool isPlaying { get { return m_playing && clip != null && ( loop || Time.time - m_start < clip.length ); } }
	}

	public class Texture : Object {}

	public class Texture2D : Texture {}

	public class Shader : Object
	{
		public static int globalMaximumLOD;
		static Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

		public static Shader Find( string name )
		{
			// Any name yields a shader here, made on first ask; Unity's Find returns null for a
			// name it doesn't know.
			if( !s_shaders.ContainsKey( name ) ) s_shaders[name] = new Shader { name = name };
			return s_shaders[name];
		}
	}

	public class Material : Object
	{
		public Color color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
		public Shader shader;
		public Texture mainTexture;
		internal Renderer m_owner;

		public Material( Material source )
		{
			if( source == null ) return;
			name = source.name;
			color = source.color;
			shader = source.shader;
			mainTexture = source.mainTexture;
		}
	}

	public class Renderer : Component
	{
		Material[] m_materials = new Material[1];

		public Material sharedMaterial
		{
			get { return m_materials.Length > 0 ? m_materials[0] : null; }
			set { m_materials = new Material[] { value }; }
		}

		// The first read swaps the shared materials for this renderer's own copies.
		public Material[] materials
		{
			get
			{
				if( System.Array.Exists( m_materials, m => m == null || m.m_owner != this ) )
					m_materials = System.Array.ConvertAll( m_materials, m => m != null && m.m_owner == this ? m : new Material( m ) { m_owner = this } );
				// The stored array itself comes back, so writing into it changes the renderer;
				// Unity hands back a copy.
				return m_materials;
			}
		}
		public Material material { get { return materials.Length > 0 ? materials[0] : null; } }
	}

	public class MeshRenderer : Renderer {}

	public class Light : Behaviour {}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEmission, maxEmission;
	}
}
