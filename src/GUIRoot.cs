/*
 * Moves this object to the GUI manager's position on Start.
 */
using UnityEngine;

[AddComponentMenu("Framework/GUI/GUI Root")]
public class GUIRoot : MonoBehaviour {
	private void Start() 
	{
		transform.position = GUIManager.Instance.transform.position;
	}
}
