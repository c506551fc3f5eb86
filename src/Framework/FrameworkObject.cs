namespace Framework
{
	using UnityEngine;

	// Runs coroutines that must outlive a scene change. Its GameObject is kept across loads, so the
	// framework singletons placed on it come along, and their copies in a later scene remove
	// themselves.
	public class FrameworkObject : SingletonBehaviour<FrameworkObject>
	{
		public override void Awake()
		{
			base.Awake();

			if (_instance == this)
			{
				DontDestroyOnLoad(gameObject);
			}
		}
	}
}
