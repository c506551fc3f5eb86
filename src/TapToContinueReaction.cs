/*
 * Forwards any click as a Continue message to the target, without requiring a receiver.
 */
using UnityEngine;

public class TapToContinueReaction : GUIEventReaction {


    public MonoBehaviour m_targetBehaviour;

    public override void OnButtonClick(GUIButton button)
    {
        m_targetBehaviour.SendMessage("Continue", SendMessageOptions.DontRequireReceiver);
    }
}
