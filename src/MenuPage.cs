/*
 * A menu page with a sequential ID that MenuTree saves and looks up. Intro and Outro show or hide
 * its whole hierarchy.
 */
using UnityEngine;

public class MenuPage : MonoBehaviour
{
	private static int s_PageIDCounter = 0;

	public int m_ID;
	public int ID
	{
		get { return m_ID; }
	}
	
	public MenuPage()
	{
		// Each construction takes the next counter value.
		m_ID = s_PageIDCounter++;
	}
	
	public void Intro()
	{
		gameObject.SetActiveRecursively(true);
	}

	public void Outro()
	{
		gameObject.SetActiveRecursively(false);
	}
}
