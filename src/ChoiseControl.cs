/*
 * On the first non-Korean launch, shows the control choice panel once. Each button stores the
 * choice in UserPrefs.Buttons and goes back.
 */
using UnityEngine;

public class ChoiseControl : MonoBehaviour {
	public UIPanelBase panel;
	
	protected void Start () {
		if (Application.systemLanguage!=SystemLanguage.Korean) {
			Invoke("show",0.1f);
		}
	}

	void show () {
		// A missing key reads as 0, so the flag is set before the panel shows and it never shows
		// again.
		if (PlayerPrefs.GetInt("choiseControl")==0) {
			PlayerPrefs.SetInt("choiseControl",1);
			UIPanelManager manager = ComponentHelper.GetParentComponent<UIPanelManager>(panel);
			manager.BringIn(panel);
		}
	}
	
	
	public void Tilt()
	{
		UserPrefs.Buttons = false;
		UIPanelManager manager = ComponentHelper.GetParentComponent<UIPanelManager>(panel);
		manager.MoveBack();
	}
	
	public void Buttons()
	{
		UserPrefs.Buttons = true;
		UIPanelManager manager = ComponentHelper.GetParentComponent<UIPanelManager>(panel);
		manager.MoveBack();
	}	
	
}
