/*
 * Two singleton bases. Singleton<T> builds its one instance with new T() the first time Instance
 * is read. SingletonBehaviour<T> lets the first component to run Awake claim the static slot,
 * destroys the game object of any later copy, and clears the slot when the claiming component is
 * destroyed. Each closed generic type gets its own _instance.
 */
using System;
namespace Framework
{
	public abstract class Singleton<T>
		where T : class, new()
	{
		static Singleton()
		{
		}

		protected Singleton()
		{
		}

		protected static T _instance;
		
		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new T();
				}
				
				return _instance;
			}
		}
	}

	public abstract class SingletonBehaviour<T> : UnityEngine.MonoBehaviour
		where T : class
	{
		protected SingletonBehaviour()
		{
		}

		protected static T _instance;

		public static T Instance
		{
			get
			{
				return _instance;
			}
		}

		/// <summary>
		/// This only reads Instance and never creates anything, so it stays false until some
		/// component of this type has run Awake.
		/// </summary>
		public static bool hasInstance
		{
			get
			{
				if (Instance == null)
				{
					return false;
				}

				return true;
			}
		}

		public virtual void Awake()
		{
			if (_instance == null)
			{
				_instance = this as T;
			}
			else
			{
				UnityEngine.Object.Destroy(this.gameObject);
			}

		}

		public virtual void OnDestroy()
		{
			if (_instance == this as T)
			{
				_instance = null;
			}
		}
	}
}
