using UnityEngine;

public class LevelSelectReaction : GUIEventReaction
{
	public string m_sceneName;
	//hack for multiplayer so it can start the hole without having gone into the hole prefab
	public bool m_isFromHoleSelect = true;
	
	// Load a new level with the current levelID
	public override void OnButtonClick(GUIButton button)
	{
		if (m_isFromHoleSelect)
		{
			GUIPageContainer guiPageContainer = this.transform.parent.parent.parent.GetComponent<GUIPageContainer>();
			if (guiPageContainer != null)
				MainGame.Instance.ActiveCourse = guiPageContainer.GetActivePage();
		}
		MainGame.Instance.StartNewGame(m_sceneName);
	}
}
