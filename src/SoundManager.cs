using UnityEngine;
using System.Collections.Generic;

// Plays every sound on its own AudioSource at volume x level. The levels follow MainGame's sound
// and music volumes, which it sets here.
public class SoundManager : Framework.SingletonBehaviour<SoundManager>
{
	public AudioClip m_buttonClickSound;

	List<AudioChannel> m_channels = new List<AudioChannel>();
	bool m_muted = false;
	float m_soundLevel = 1.0f;
	float m_musicLevel = 1.0f;

	public float SoundLevel
	{
		get { return m_soundLevel; }
		set { m_soundLevel = value; }
	}

	public float MusicLevel
	{
		get { return m_musicLevel; }
		set { m_musicLevel = value; }
	}

	/// <summary>
	/// Fades follow Time.deltaTime, so they hold while the pause menu has stopped time; the
	/// sounds are muted then anyway.
	/// </summary>
	void Update()
	{
		for (int i = m_channels.Count - 1; i >= 0; i--)
		{
			AudioChannel channel = m_channels[i];
			channel.m_volume = Mathf.MoveTowards(channel.m_volume, channel.m_targetVolume, channel.m_fadeSpeed * Time.deltaTime);

			// Music ends with its scene; finished sounds and music faded out are dropped.
			if (channel.m_source == null)
			{
				m_channels.RemoveAt(i);
			}
			else if (!channel.m_source.isPlaying || channel.m_volume <= 0.0f)
			{
				Destroy(channel.m_source.gameObject);
				m_channels.RemoveAt(i);
			}
			else
			{
				SetVolume(channel);
			}
		}
	}

	void SetVolume(AudioChannel channel)
	{
		channel.m_source.volume = channel.m_volume * (channel.m_music ? m_musicLevel : m_soundLevel);
	}

	AudioChannel Play(AudioClip clip, Vector3 position, float volume, bool music)
	{
		GameObject source = new GameObject("Sound");
		// Music belongs to the scene that plays it; the other sounds are kept across loads.
		if (!music)
			source.transform.parent = transform;
		source.transform.position = position;

		AudioChannel channel = new AudioChannel();
		channel.m_source = source.AddComponent<AudioSource>();
		channel.m_source.clip = clip;
		channel.m_source.loop = music;
		channel.m_source.mute = m_muted;
		channel.m_music = music;
		channel.m_volume = volume;
		channel.m_targetVolume = volume;
		SetVolume(channel);
		channel.m_source.Play();

		m_channels.Add(channel);

		return channel;
	}

	// Looping music that starts at startVolume and fades to volume over fadeTime seconds.
	public AudioChannel PlayMusic(AudioClip clip, float startVolume, float volume, float fadeTime)
	{
		AudioChannel channel = Play(clip, transform.position, startVolume, true);
		FadeMusic(channel, volume, fadeTime);

		return channel;
	}

	public void FadeMusic(AudioChannel channel, float targetVolume, float time)
	{
		channel.m_targetVolume = targetVolume;
		channel.m_fadeSpeed = Mathf.Abs(targetVolume - channel.m_volume) / time;
	}

	public void PlayAt(SoundBank bank, int index, Vector3 position, float volume)
	{
		PlaySoundAt(bank.m_clips[index], position, volume);
	}

	public void PlayRandomAt(SoundBank bank, Vector3 position, float volume)
	{
		PlayAt(bank, Random.Range(0, bank.m_clips.Length), position, volume);
	}

	public void PlaySoundAt(AudioClip clip, Vector3 position, float volume)
	{
		Play(clip, position, volume, false);
	}

	public void PlayButtonClickSound()
	{
		PlaySoundAt(m_buttonClickSound, transform.position, 1.0f);
	}

	public void MuteAllSounds()
	{
		SetMuted(true);
	}

	public void UnmuteAllSounds()
	{
		SetMuted(false);
	}

	// Every source in the scene: the ones played here and the others (the rolling ball, the course pieces).
	void SetMuted(bool muted)
	{
		m_muted = muted;
		foreach (AudioSource source in FindObjectsOfType(typeof(AudioSource)))
		{
			source.mute = muted;
		}
	}

	/// <summary>
	/// Stops every sound but the music. When the level is being left, the other sources in the
	/// scene (the rolling ball, the course pieces) stop too.
	/// </summary>
	public void StopAllSounds(bool leavingLevel)
	{
		foreach (AudioChannel channel in m_channels)
		{
			if (!channel.m_music)
			{
				channel.m_source.Stop();
			}
		}

		if (leavingLevel)
		{
			foreach (AudioSource source in FindObjectsOfType(typeof(AudioSource)))
			{
				if (!m_channels.Exists(channel => channel.m_source == source))
				{
					source.Stop();
				}
			}
		}
	}
}
