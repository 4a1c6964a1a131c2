/*
 * Turns every assigned brake light flare on or off together; they start hidden when the component
 * starts.
 */
using UnityEngine;

public class BrakeLights : MonoBehaviour
{

	public LensFlare[] brakes;

	void Start()
	{
		HideBrakeLights();
	}

	public void ShowBrakeLights()
	{
		foreach (LensFlare brakeLight in brakes)
			brakeLight.enabled = true;
	}

	public void HideBrakeLights()
	{
		foreach (LensFlare brakeLight in brakes)
			brakeLight.enabled = false;
	}
}
