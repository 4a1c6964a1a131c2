/*
 * Each time the object is enabled, paints one material slot of its renderer with the player's
 * chosen car paint colours and decal.
 */
using UnityEngine;


public class CarMaterialModifier : MonoBehaviour 
{
	public int carBody;
	
	void OnEnable ()
	{
		renderer.materials[carBody].SetColor("_Color",GlobalData.Instance.playerCarPaint.diffuseColor);
		renderer.materials[carBody].SetColor("_SpecColor",GlobalData.Instance.playerCarPaint.specularColor);
		renderer.materials[carBody].SetColor("_ReflectColor",GlobalData.Instance.playerCarPaint.reflectionColor);
		// A missing decal clears _MainTex, so an earlier texture is not left on the body.
		if(GlobalData.Instance.playerCarPaint.decals!=null)
			renderer.materials[carBody].SetTexture("_MainTex",GlobalData.Instance.playerCarPaint.decals);
		else
			renderer.materials[carBody].SetTexture("_MainTex",null);
	}
}
