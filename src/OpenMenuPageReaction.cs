using Framework;

public class OpenMenuPageReaction : GUIEventReaction
{
	public MenuPage m_pageToOpen;
	
	public override void OnButtonClick(GUIButton button)
	{
		SingletonBehaviour<MenuTree>.Instance.OpenPage(m_pageToOpen);
	}
}
