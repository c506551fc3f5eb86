/*
 * Plays m_sound at this object's position when one specific collider enters its trigger.
 */
using UnityEngine;
using Framework;

public class PlaySoundOnTrigger : MonoBehaviour {
	
	public AudioClip m_sound;
	
	//filter collision checks against everything
	public Collider m_expectedCollider;
	
	void OnTriggerEnter(Collider other)
	{
		// Other colliders are ignored. If m_expectedCollider is unset, the sound never plays.
		if (m_expectedCollider == other)
		{
			SoundManager.Instance.PlaySoundAt(m_sound, transform.position, 1.0f);
		}
	}
	
}
