/*
 * Data-only component holding two materials, a ground collider and a width.
 */
using UnityEngine;

public class Rump : MonoBehaviour {
	public Material tubeMaterial;
	public Material pylonMaterial;
	public Collider ground;
	public float width = 2.0f;
}
