using UnityEngine;

public class StartSceneSetup : MonoBehaviour
{
	public GUIPageContainer m_selectionGUIContainer;
	void Start()
	{
		m_selectionGUIContainer.SetActivePage(Framework.SingletonBehaviour<MainGame>.Instance.ActiveCourse, false);
	}
}
