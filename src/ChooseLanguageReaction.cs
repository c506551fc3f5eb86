/*
 * Shows the loading screen, switches language, then begins loading the start scene in the
 * background.
 */
using UnityEngine;

public class ChooseLanguageReaction : GUIEventReaction
{
	public LanguageCode _language;
	public GameObject _loadingScreen;
	
	public override void OnButtonClick(GUIButton button)
	{
		_loadingScreen.SetActiveRecursively(true);
		Language.SwitchLanguage(_language);
		
		Application.LoadLevelAsync("Start Scene");
	}
}
