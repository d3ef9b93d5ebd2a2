using UnityEngine;

public static class ComponentHelper
{
	/// <summary>
	/// The nearest T on the component's object or above it.
	/// </summary>
	public static T GetParentComponent<T>(Component component) where T : Component
	{
		for (Transform t = component.transform; t; t = t.parent) {
			T result = t.GetComponent<T>();
			if (result) return result;
		}
		return null;
	}
}
