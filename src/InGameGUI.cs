/*
 * Holds the in-game UI objects that InGame drives: shot control, win board, out-of-bounds text and
 * tee slider. ShowWinBoard sets the text of the first SpriteText child, if there is one, and plays
 * the enter animation. HideWinBoard only plays the exit animation; RestartLevel later deactivates
 * the board.
 */
using UnityEngine;

using Framework;

public class InGameGUI : SingletonBehaviour<InGameGUI>
{
    public override void Awake()
    {
        // Assigns the singleton instance directly in Awake.
        _instance = this;
    }

    public void EnableShotControl(bool enable)
    {
        m_shotControl.SetActiveRecursively(enable);
    }

    public void ShowWinBoard(string text)
    {
        m_winText.SetActiveRecursively(true);

        SpriteText sText = m_winText.transform.GetComponentInChildren<SpriteText>();
        if (sText != null)
            sText.Text = text;
        m_winText.animation.Play("UI Text Board Enter");
    }

    public void HideWinBoard()
    {
        InGameGUI.Instance.m_winText.animation.Play("UI Text Board Exit");
    }

    public GameObject m_winText;
    public GameObject m_OOBText;
    public GUISlider m_ballAdjustmentSlider;

    public GameObject m_shotControl;
}
