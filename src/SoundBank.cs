using UnityEngine;

// A set of clips played by index or at random through SoundManager.
public class SoundBank : MonoBehaviour
{
	public AudioClip[] m_clips;
}
