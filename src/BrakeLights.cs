using UnityEngine;

/// <summary>
/// Switches every LensFlare in brakes on or off together. Lights start off.
/// </summary>
public class BrakeLights : MonoBehaviour
{

	public LensFlare[] brakes;

	void Start()
	{
		HideBrakeLights();
	}

	public void ShowBrakeLights()
	{
		foreach (LensFlare melon in brakes)
			melon.enabled = true;
	}

	public void HideBrakeLights()
	{
		foreach (LensFlare melon in brakes)
			melon.enabled = false;
	}
}
