/*
 * At start, puts the plate texture chosen by GlobalData.CurrentPlateId onto the shared plate
 * material.
 */
using UnityEngine;

public class SetPlates : MonoBehaviour {

	public Texture2D[] Plates;
	public Material Plate;
	// Use this for initialization
	void Start () {

        Plate.SetTexture("_MainTex", Plates[GlobalData.Instance.CurrentPlateId]);
	}
}
