/*
 * On enable, shows the lock overlay _root only when MainGame reports the linked hole's scene as
 * still locked. Without a MainGame instance, it leaves the overlay as it is.
 */
using UnityEngine;
using Framework;

public class HoleLock : MonoBehaviour {
	public LevelSelectReaction _holeReaction;
	public GameObject _root;

	void OnEnable()
	{
		if(MainGame.hasInstance)
		{
			bool isHoleUnlocked = MainGame.Instance.m_gameCoursesDetails.IsHoleUnlocked(_holeReaction.m_sceneName);
			
			if (isHoleUnlocked)
			{
				_root.SetActiveRecursively(false);
			}
			else
			{
				_root.SetActiveRecursively(true);
			}
		}
	}

}
