/*
 * Toggles the player car's drift friction through its FrictionModifier and switches the button
 * sprite to the on or off image to match the returned state.
 */
using UnityEngine;

public class DriftController : MonoBehaviour {
	
	
	private FrictionModifier frictionModifier;
	public tk2dSprite buttonSprite;
	
	
	void Start () 
	{
		frictionModifier = ControlScript.newVehicle.gameObject.GetComponent<FrictionModifier>();
	}

	
	private void ModifyFriction()
	{
		if(frictionModifier != null)
		{
			if(frictionModifier.AdjustFriction())
			{
				buttonSprite.spriteId = buttonSprite.GetSpriteIdByName("Drift on");
			}
			else
			{
				buttonSprite.spriteId = buttonSprite.GetSpriteIdByName("Drift Off");
			}
		}
	}
}
