using UnityEngine;
using Framework;

public class PlayMusicScript : MonoBehaviour
{	
	public AudioClip m_musicClip;	//Must be clip bound to its own AudioSource, one clip per speaker
	private AudioChannel m_musicSource;
	
	void Start()
	{
		m_musicSource = SoundManager.Instance.PlayMusic(m_musicClip, 0.05f, 0.25f, 0.1f);
	}
	
	public void Shutdown()
	{
		SoundManager.Instance.FadeMusic(m_musicSource, 0, 0.5f);
	}
}
