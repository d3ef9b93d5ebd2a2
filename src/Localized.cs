/*
 * Localizes every SpriteText, UIButton and TextMesh below this object by treating its current text
 * as a key for Strings.Get, and sets the font on each SpriteText. It then removes itself, so it
 * runs once.
 */
using UnityEngine;

public class Localized : MonoBehaviour {
	protected void Start () {
		SpriteText[] texts = gameObject.GetComponentsInChildren<SpriteText>();
		foreach (SpriteText text in texts) {
			text.SetFont(Strings.GetFont(),Strings.GetFontMaterial());
			text.Text = Strings.Get(text.Text);
		}
		UIButton[] buttons = gameObject.GetComponentsInChildren<UIButton>();
		foreach (UIButton button in buttons) {
			button.Text = Strings.Get(button.Text);
		}
		TextMesh[] tm = gameObject.GetComponentsInChildren<TextMesh>();
		foreach (var t in tm) {
			t.text = Strings.Get(t.text);
		}

		Destroy (this);
	}

}
