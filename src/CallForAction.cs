using UnityEngine;

public class CallForAction : MonoBehaviour {
	public UIPanelBase panel;
	
	protected void Start () {
		Invoke("showCallForAction",0.1f);
	}

	void showCallForAction () {
#if UNITY_ANDROID
		UIPanelManager manager = ComponentHelper.GetParentComponent<UIPanelManager>(panel);
		manager.BringIn(panel);
#endif
	}
}
