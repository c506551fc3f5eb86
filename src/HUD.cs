/*
 * Singleton holding the HUD's text sprites; the setters write shot and par strings straight into
 * their SpriteText.
 */
using UnityEngine;

public class HUD : Framework.SingletonBehaviour<HUD>
{
    public SpriteText m_shotText;
    public SpriteText m_parText;
    public SpriteText m_holeNameText;
    public GameObject m_tutorialRoot;
    public SpriteText m_tutorialText;

    public void SetParText(string parText)
    {
        m_parText.Text = parText;
    }

    public void SetShotText(string shotText)
    {
        m_shotText.Text = shotText;
    }
}
