/*
 * Activates its object and plays the unlock animation.
 */
using UnityEngine;

public class HoleUnlockUI : MonoBehaviour
{
	public Animation _unlockAnim;

	public void ShowUnlock()
	{
		gameObject.SetActiveRecursively(true);
		_unlockAnim.Play();
	}
}
