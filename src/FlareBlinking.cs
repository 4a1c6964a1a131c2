/*
 * Toggles the LensFlare every repeatTime seconds, starting one second after Start, while flareOn
 * is true; StopBlinking cancels the repeat.
 */
using UnityEngine;

public class FlareBlinking : MonoBehaviour
{
	private LensFlare lensFlare;

	public bool flareOn = true;

	public float repeatTime = 0.5f;

	private void Start()
	{
		this.lensFlare = base.GetComponent<LensFlare>();
		this.StartBlinking();
	}

	public void StartBlinking()
	{
		base.InvokeRepeating("Blink", 1f, this.repeatTime);
	}

	private void Blink()
	{
		if (this.flareOn)
		{
			this.lensFlare.enabled = !this.lensFlare.enabled;
		}
	}

	public void StopBlinking()
	{
		base.CancelInvoke("Blink");
	}
}
