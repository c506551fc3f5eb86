/*
 * Finds which of the first four answer buttons was clicked and sends its index as ButtonPressed to
 * the target. A button not among them sends 0.
 */
using UnityEngine;

public class QuestionButtonReaction : GUIEventReaction {

    public override void OnButtonClick(GUIButton button)
    {
        int index = 0;
        for (int i = 0; i < 4; ++i)
        { 
            if (m_answerButtons[i] == button)
            {
                index = i;
                break;
            }
        }

        m_targetBehaviour.SendMessage("ButtonPressed", index, SendMessageOptions.DontRequireReceiver);

    }

    public MonoBehaviour m_targetBehaviour;

    public GUIButton[] m_answerButtons;
}
