/*
 * Holds only a public tab order integer.
 */
using UnityEngine;

public class XPButton : MonoBehaviour {
	public int tabOrder;
}
