/*
 * On start, shows the selection page for MainGame's active course, passing false as the second
 * flag.
 */
using UnityEngine;

public class StartSceneSetup : MonoBehaviour
{
	public GUIPageContainer m_selectionGUIContainer;
	void Start()
	{
		m_selectionGUIContainer.SetActivePage(MainGame.Instance.ActiveCourse, false);
	}
}
