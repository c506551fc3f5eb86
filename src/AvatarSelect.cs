/*
 * Drives a four-avatar carousel. RotateLeft and RotateRight step m_avatar with wrap-around and
 * swap which animation tree is active, while Update eases the transform toward the matching angle.
 * OnEnable resets every tree and lock icon, and SetAvatarLocked marks an avatar as taken.
 */
using UnityEngine;

public class AvatarSelect : MonoBehaviour {
	public int m_avatar;
	public AnimationTree[] m_avatarAnimationTrees;
	
	public GameObject[] m_avatarLockIcons;
	private Transform m_transform;
	
	public float m_rotationSpeed = 5.0f;
	
	void Start()
	{
		m_transform = transform;
		
		m_avatarAnimationTrees[m_avatar].SendRequest("setActive");
	}
	
	public void OnEnable()
	{
		for (int i = 0; i < 4; ++i)
		{
			m_avatarAnimationTrees[i].SendRequest("setInactive");
			m_avatarLockIcons[i].SetActiveRecursively(false);
		}
		
		m_avatarAnimationTrees[m_avatar].SendRequest("setActive");
	}
	
	public void SetAvatarLocked(int i)
	{
		m_avatarLockIcons[i].SetActiveRecursively(true);
	}
	
	void Update()
	{
		// Avatars sit 90 degrees apart around Y, so avatar 2 targets a 180 degree turn.
		Quaternion targetRotation = Quaternion.Euler(new Vector3(0, m_avatar * 90));
		
		// Moves a fraction of the remaining angle each frame, so turning slows as it nears the
		// target.
		m_transform.localRotation = Quaternion.Lerp(m_transform.localRotation, targetRotation, m_rotationSpeed * Time.deltaTime);
	}
	
	public void RotateLeft()
	{
		m_avatarAnimationTrees[m_avatar].SendRequest("setInactive");
		
		// Wraps below zero back to 3, keeping m_avatar within the four entries.
		--m_avatar;
		if (m_avatar < 0)
			m_avatar = 3;
		
		m_avatarAnimationTrees[m_avatar].SendRequest("setActive");
	}
	
	public void RotateRight()
	{
		m_avatarAnimationTrees[m_avatar].SendRequest("setInactive");
		
		++m_avatar;
		// Wraps past 3 back to 0.
		if (m_avatar > 3)
			m_avatar = 0;
		
		m_avatarAnimationTrees[m_avatar].SendRequest("setActive");
	}
}
