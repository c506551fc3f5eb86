using UnityEngine;
using Framework;

public class PatternedAnimationTrigger : MonoBehaviour
{
	//basic animation
	public Animation m_animation;
	
	//if simple repeating pattern is involved, will automatically advance index and reset back to zero
	public AnimationDelayPair[] m_sequence;
	private int m_nextIndex;
	private string m_nextAnimation = string.Empty;
	
	private GameTimer m_Timer = new GameTimer(0.5f);

	// Use this for initialization
	void Start ()
	{
		//starting up actions
		m_nextIndex = 0;
		m_nextAnimation = m_sequence[m_nextIndex].m_animationName;
		m_Timer.SetTimerLength(m_sequence[m_nextIndex].m_timeDelayBeforeTrigger);
	}
	
	// Update is called once per frame
	void Update ()
	{		
		if (m_Timer.Update(GameTime.deltaTime))
		{
			// Handle update...
			m_animation.Play(m_nextAnimation);
			if (m_sequence[m_nextIndex].m_soundToPlayOnTrigger != null)
			{
				SoundManager.Instance.PlaySoundAt(m_sequence[m_nextIndex].m_soundToPlayOnTrigger, m_animation.transform.position, 0.5f);
			}

			++m_nextIndex;
			if (m_nextIndex >= m_sequence.Length)
			{
				m_nextIndex = 0;
			}

			m_nextAnimation = m_sequence[m_nextIndex].m_animationName;
			m_Timer.SetTimerLength(m_sequence[m_nextIndex].m_timeDelayBeforeTrigger);
			m_Timer.Reset();	//without this it doesn't work
		}
	}
	
	[System.Serializable]
	public class AnimationDelayPair
	{
		public float m_timeDelayBeforeTrigger;
		public string m_animationName;
		public AudioClip m_soundToPlayOnTrigger;
	}
}
