/*
 * Runs a power-up that suspends police road blocks for a set time. It becomes ready once the road
 * block controller has placed totalBlocksNeeded blocks, and a progress bar is clipped to that
 * ratio. Activating it turns road blocks off, clears them and plays the car's effect and sound.
 * While blocks are off, a countdown in seconds is shown. When the countdown runs out, the counter
 * is reset to -1 and blocks are turned back on and repositioned.
 */
using UnityEngine;

public class FreeRoadPowerup : MonoBehaviour {

	public int totalBlocksNeeded = 10;
	public float powerUpTimeMin = 2.0f;
	public DifficultyControlledPoliceBlocks roadBlocksController;
	public tk2dTextMesh powerUptimer;
	public GameObject policePowerUpTextHolder;
    public GameObject policePowerUpBtn;
	public tk2dClippedSprite policePowerUpBar;
    public GameObject powerUpReadyText;

    private float currentTime = 0;
    private bool powerUpReady = false;
    

    void Start()
    {
        powerUpTimeMin *= 60;
        policePowerUpBtn.SetActive(true);
        policePowerUpTextHolder.SetActive(false);
        powerUpReadyText.SetActive(false);

    }

	void Update () {
        if (roadBlocksController.totalBlocksPassed >= totalBlocksNeeded && !powerUpReady)
        {
            powerUpReady = true;
            powerUpReadyText.SetActive(true);
            Debug.Log("Power Up Ready");
        }

        if (roadBlocksController.isActiveAndEnabled)
        {
            // totalBlocksPassed is a float, so the division keeps fractions; e.g. 5 of 10 blocks
            // clips the bar to half height.
            policePowerUpBar.ClipRect = new Rect(0, 0, 1, roadBlocksController.totalBlocksPassed / totalBlocksNeeded);
        }
		
		
		if(roadBlocksController.RoadBlocksActive == false)
		{
            currentTime += Time.deltaTime;
			
            
			if(currentTime > powerUpTimeMin)
			{
                currentTime = 0;
				roadBlocksController.totalBlocksPassed = -1;
				powerUpReady = false;
                roadBlocksController.RoadBlocksActive = true;
				roadBlocksController.ResetBlocks();

                powerUptimer.text = string.Empty;
                policePowerUpBtn.SetActive(true);
                policePowerUpTextHolder.SetActive(false);
                Debug.Log("Restart Police");
			}
			else
			{
                // Shows whole seconds left, truncated; e.g. 120 - 37.6 shows 82.
                powerUptimer.text = ((int)(powerUpTimeMin - currentTime)).ToString();
			}
		}	
	}

    private void ActivatePowerUp()
    {
        if (powerUpReady)
        {
            policePowerUpTextHolder.SetActive(true);
            powerUpReadyText.SetActive(false);
            policePowerUpBtn.SetActive(false);
            roadBlocksController.RoadBlocksActive = false;
            roadBlocksController.ResetBlocks();
            roadBlocksController.car.policePowerupEffect.Play(true);
            roadBlocksController.car.policePowerUpSound.Play();
            Debug.Log("Stop Police");

        }


    }
}
