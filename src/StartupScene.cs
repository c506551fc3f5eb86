/*
 * Chooses the first scene. A returning player, marked by the PlayedGame key, gets the loading
 * screen and the start scene. Otherwise the language chooser starts loading without a loading
 * screen or waiting.
 */
using UnityEngine;
using System.Collections;

public class StartupScene : MonoBehaviour {
	public GameObject _loadingScreen;
	
	IEnumerator Start () {
		if (PlayerPrefs.HasKey("PlayedGame")) {
			_loadingScreen.SetActiveRecursively(true);
			yield return Application.LoadLevelAsync("Start Scene");
		} else {
			Application.LoadLevelAsync("ChooseLanguage");
		}
		
		// The coroutine still ends with a one-frame yield in both cases.
		yield return 0;
	}
}
