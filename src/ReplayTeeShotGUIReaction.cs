/*
 * The no button starts the next shot. Any other button restarts the level straight to the tee
 * shot. Either way the target object is then hidden.
 */
using UnityEngine;

public class ReplayTeeShotGUIReaction : GUIEventReaction {

    public GUIButton m_yesButton;
    public GUIButton m_noButton;

    public GameObject m_targetObject;

    public override void OnButtonClick(GUIButton button)
    {
        if (m_noButton == button)
        {
            InGame.Instance.StartNextShot();
        }
        else
        {
            InGame.Instance.RestartLevel(false);
        }

        m_targetObject.SetActiveRecursively(false);
    }
}
