/*
 * On start, loads the start scene in the background, then unloads assets no longer referenced.
 */
using UnityEngine;
using System.Collections;
using Framework;

public class LoadScene : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// The coroutine runs on FrameworkObject.Instance rather than on this component.
		FrameworkObject.Instance.StartCoroutine(LoadSceneThing());
	}
	
	IEnumerator LoadSceneThing()
	{
		yield return Application.LoadLevelAsync("Start Scene");
		// Runs only after the load has finished.
		Resources.UnloadUnusedAssets();
	}
}
