using UnityEngine;


[System.Serializable]
public class PracticeModeHole
{
	public string m_sceneName;
	public string m_buttonText;
}
/// <summary>
/// Practice mode GUI creator.
/// </summary>
public class PracticeModeGUICreator : MonoBehaviour 
{


}
