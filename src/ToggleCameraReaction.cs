/*
 * Each click switches InGame between the ball camera and the aerial camera.
 */
using UnityEngine;

using Framework;

public class ToggleCameraReaction : GUIEventReaction {

    public override void OnButtonClick(GUIButton button)
    {
        InGame.Instance.ToggleCamera();
    }
}
