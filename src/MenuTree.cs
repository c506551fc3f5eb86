/*
 * Singleton that keeps exactly one menu page open at a time. Start hides every listed page and
 * reopens the page ID saved in MainGame. OpenPage hides the current page, shows the new one and
 * writes its ID back to MainGame.
 */
using UnityEngine;
using Framework;

public class MenuTree : SingletonBehaviour<MenuTree>
{
	public MenuPage m_root;
	private MenuPage m_activePage;
	
	public MenuPage[] m_pages;
	
	void Start()
	{
		foreach (MenuPage page in m_pages)
		{
			if (page != null)
			{
				// Turning each page on then off leaves every listed page hidden before the saved
				// page opens.
				page.gameObject.SetActiveRecursively(true);
				page.gameObject.SetActiveRecursively(false);
			}
		}
		
		//intialize to save out menu state or default to root
		OpenPage(MainGame.Instance.ActiveMenuPage);
	}
	
	public void OpenPage(MenuPage page)
	{
		// A null page is ignored and the current page stays open.
		if (page == null)
			return;
			
		if (m_activePage != null)
			m_activePage.Outro();
		
		page.Intro();
		m_activePage = page;

		//save out new page
		MainGame.Instance.ActiveMenuPage = page.ID;

	}
	
	/// <summary>
	/// Takes the first listed page with this ID. An unknown ID changes nothing.
	/// </summary>
	public void OpenPage(int id)
	{
		foreach (MenuPage page in m_pages)
		{
			if (page != null && page.ID == id)
			{
				OpenPage(page);
				break;
			}
		}
	}
}
