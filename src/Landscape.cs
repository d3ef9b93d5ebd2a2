/*
 * Data-only component holding three materials and a road width.
 */
using UnityEngine;

public class Landscape : MonoBehaviour {
	public Material roadMaterial;
	public Material offroadMaterial;
	public Material wallMaterial;
	public float roadWidth = 5;
}
