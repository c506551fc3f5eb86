/*
 * Hides the menu at Awake. Each click flips its visibility and pauses the game while it is
 * visible.
 */
using UnityEngine;

public class InGameMenuToggle : GUIEventReaction
{
    public GameObject m_inGameMenu;

    public void Awake()
    {
        m_inGameMenu.SetActiveRecursively(false);
    }

    public override void OnButtonClick(GUIButton button)
    {
        m_inGameMenu.SetActiveRecursively(!m_inGameMenu.active);
        InGame.Instance.PauseGame(m_inGameMenu.active);
    }
}
