// Stand-in of the UI kit: panels under a manager that keeps their history, buttons that invoke a
// method of a script when tapped, texts and progress bars. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIPanelBase : MonoBehaviour { }

public class UIPanel : UIPanelBase { }

/// <summary>
/// Only the current panel, the last of the history, is active.
/// </summary>
public class UIPanelManager : MonoBehaviour
{
	public static UIPanelManager instance;
	readonly List<UIPanelBase> history = new List<UIPanelBase>();

	public UIPanelBase CurrentPanel { get { return history.Count > 0 ? history[history.Count - 1] : null; } }

	protected void OnEnable()
	{
		instance = this;
		if (history.Count == 0) history.AddRange(GetComponentsInChildren<UIPanelBase>());
	}

	public void BringIn(string panelName)
	{
		foreach (UIPanelBase panel in GetComponentsInChildren<UIPanelBase>(true))
			if (panel.name == panelName) BringIn(panel);
	}

	public void BringIn(UIPanelBase panel)
	{
		if (CurrentPanel) CurrentPanel.gameObject.SetActiveRecursively(false);
		history.Add(panel);
		panel.gameObject.SetActiveRecursively(true);
	}

	public void MoveBack()
	{
		if (history.Count < 2) return;
		CurrentPanel.gameObject.SetActiveRecursively(false);
		history.RemoveAt(history.Count - 1);
		CurrentPanel.gameObject.SetActiveRecursively(true);
	}
}

public class SpriteText : MonoBehaviour
{
	public string Text = "";
	public Color color = Color.white;
	public Font font;
	public Material fontMaterial;

	public void SetColor(Color color) { this.color = color; }

	public void SetFont(Font font, Material fontMaterial)
	{
		this.font = font;
		this.fontMaterial = fontMaterial;
	}
}

public class UIButton : MonoBehaviour
{
	public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }

	public SpriteText spriteText;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;
	public bool controlIsEnabled = true;
	public CONTROL_STATE controlState;

	public string Text {
		get { return spriteText.Text; }
		set { spriteText.Text = value; }
	}

	public bool Disabled { get { return !enabled || !controlIsEnabled || controlState == CONTROL_STATE.DISABLED; } }

	public void SetControlState(CONTROL_STATE state) { controlState = state; }

	/// <summary>
	/// A tap, as the start hands it: invokes the method unless the button is disabled or has none.
	/// </summary>
	public void Tap()
	{
		if (!Disabled && !string.IsNullOrEmpty(methodToInvoke)) scriptWithMethodToInvoke.Invoke(methodToInvoke, 0);
	}
}

public class UIProgressBar : MonoBehaviour
{
	public float Value;
}
