using UnityEngine;

/// <summary>
/// Asks a question on its panel; the Yes and No buttons call the matching handler.
/// </summary>
public class YesNoPanel : MonoBehaviour
{
	public delegate void Handler();
	
	public UIPanelBase panel;
	public SpriteText text;
	
	private Handler yes;
	private Handler no;
	
	protected void Start()
	{
		useGUILayout = false;
	}
	
	public void Quest(string question, Handler yes, Handler no)
	{
		this.yes = yes;
		this.no = no;
		text.Text = question;
		ComponentHelper.GetParentComponent<UIPanelManager>(panel).BringIn(panel);
	}
	
	public void Yes()
	{
		answer(yes);
	}
	
	public void No()
	{
		answer(no);
	}
	
	void answer(Handler handler)
	{
		ComponentHelper.GetParentComponent<UIPanelManager>(panel).MoveBack();
		if (handler != null) handler();
	}
}
