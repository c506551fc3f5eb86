using UnityEngine;

// One sound SoundManager plays: its source, and the volume it fades towards.
public class AudioChannel
{
	public AudioSource m_source;
	public bool m_music;
	public float m_volume;
	public float m_targetVolume;
	public float m_fadeSpeed;
}
