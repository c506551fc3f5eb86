/*
 * Switches language from the main menu, opens the chosen page, re-localizes every LocalizedAsset
 * under MainGame, and reloads the start scene.
 */
using UnityEngine;

public class ChooseLanguageFromMainReaction : GUIEventReaction
{
	public LanguageCode _language;
	public MenuPage m_pageToOpen;

	public override void OnButtonClick(GUIButton button)
	{
		Language.SwitchLanguage(_language);
		
		MenuTree.Instance.OpenPage(m_pageToOpen);

		GameObject inGameGUI = MainGame.Instance.transform.FindChild("MainGame GUI Root").gameObject;
		// GetComponentsInChildren without arguments skips inactive objects, so the GUI root is
		// switched on to include its assets and switched off again afterwards.
		inGameGUI.SetActiveRecursively(true);

		LocalizedAsset[] localizedAssets = MainGame.Instance.gameObject.GetComponentsInChildren<LocalizedAsset>();
		foreach (LocalizedAsset localizedAsset in localizedAssets)
			localizedAsset.LocalizeAsset();
	
		inGameGUI.SetActiveRecursively(false);

		MainGame.Instance.LoadScene("Start Scene");
	}
}
