/*
 * Links the options controls to MainGame settings. Start loads the current volumes into the
 * sliders and registers callbacks. Each slide saves the value to PlayerPrefs and MainGame, and the
 * tutorial toggle is synced on every enable.
 */
using UnityEngine;

public class OptionsPage : MonoBehaviour {
	public GUISlider m_musicSlider;
	public GUISlider m_soundSlider;
	public GUIToggleButton m_showTutorialToggle;
	
	void Start()
	{
		m_musicSlider.Value = MainGame.Instance.MusicVolume;
		m_soundSlider.Value = MainGame.Instance.SoundVolume;
		
		// Sliders report changes only through these callbacks, which are registered after the
		// initial values are loaded.
		m_musicSlider.OnSlide = new GUISlider.OnSlideCallback(OnMusicSlideCallback);
		m_soundSlider.OnSlide = new GUISlider.OnSlideCallback(OnSoundSlideCallback);
	}
	
	void OnEnable()
	{
		if (MainGame.hasInstance)
		{
			m_showTutorialToggle.SetValue(MainGame.Instance.ShowTutorial);
		}
	}
	
	public void OnMusicSlideCallback(GUISlider slider, float value)
	{
		// Persisted under its own key and applied to MainGame at the same time.
		PlayerPrefs.SetFloat("musicVolume", value);
		MainGame.Instance.MusicVolume = value;
	}
	
	public void OnSoundSlideCallback(GUISlider slider, float value)
	{
		PlayerPrefs.SetFloat("soundVolume", value);
		MainGame.Instance.SoundVolume = value;
	}
	
	public void ToggleShowTutorial()
	{
		// Flips the toggle first, then reads the result back, so MainGame receives the new state.
		m_showTutorialToggle.Toggle();
		bool showTutorial = m_showTutorialToggle.GetValue();
		MainGame.Instance.ShowTutorial = showTutorial;
	}
	
}
