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
				if (Singleton<T>._instance == null)
				{
					Singleton<T>._instance = new T();
				}
				
				return Singleton<T>._instance;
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
				return SingletonBehaviour<T>._instance;
			}
		}

		public static bool hasInstance
		{
			get
			{
				if (SingletonBehaviour<T>.Instance == null)
				{
					return false;
				}

				return true;
			}
		}

		public virtual void Awake()
		{
			if (SingletonBehaviour<T>._instance == null)
			{
				SingletonBehaviour<T>._instance = this as T;
			}
			else
			{
				UnityEngine.Object.Destroy(this.gameObject);
			}

		}

		public virtual void OnDestroy()
		{
			if (SingletonBehaviour<T>._instance == this as T)
			{
				SingletonBehaviour<T>._instance = null;
			}
		}
	}
}
