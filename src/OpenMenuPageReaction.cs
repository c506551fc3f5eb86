/*
 * Button reaction that opens m_pageToOpen through MenuTree.
 */
using Framework;

public class OpenMenuPageReaction : GUIEventReaction
{
	public MenuPage m_pageToOpen;
	
	public override void OnButtonClick(GUIButton button)
	{
		MenuTree.Instance.OpenPage(m_pageToOpen);
	}
}
