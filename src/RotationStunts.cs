/*
 * Counts full spins of the player's car as stunts. Each physics step adds the car's yaw change to
 * a running total. When the total reaches 360 degrees while all wheels are grounded and forward
 * speed is above 18, the total resets, the count rises by one and stunt coins are awarded through
 * GameInfo.
 */
using UnityEngine;

public class RotationStunts : MonoBehaviour {
	
	public VehicleParent targetScript;
	float angle;
	float rotationAmount;
	Vector3 directionVector = Vector3.forward ;
	float totalFullRotations;
	public int stuntsCount;
    public Transform car;
    public GameInfo gameinfo; 
    public int stuntReward = 10;


    void Awake()
    {
        gameinfo = gameObject.GetComponent<GameInfo>();
        stuntReward = GlobalData.Instance.playerSpinBonus;

    }

	void Start () 
	{
	  
	  // The car comes from ControlScript.newVehicle, so that vehicle must exist by Start.
	  car = ControlScript.newVehicle.gameObject.transform;
	  targetScript = ControlScript.newVehicle.gameObject.GetComponent<VehicleParent>();
	}

	void FixedUpdate () 
	{
		Vector3 vel = car.TransformDirection(directionVector);
		float newAngle = Mathf.Atan2(vel.x, vel.z) * Mathf.Rad2Deg;
		// DeltaAngle takes the short way round, so going from 179 to -179 counts as 2 degrees, not
		// 358. Because the absolute value is used, turns in either direction add to the same
		// total.
		rotationAmount += Mathf.Abs(Mathf.DeltaAngle(angle, newAngle));
		angle = newAngle;
		totalFullRotations = rotationAmount / 360;

		// Spin built up in the air is kept until landing, so a 400-degree jump only scores once
		// the car is grounded and faster than 18.
		if (targetScript.allGrounded && targetScript.forwardSpeed > 18 && Mathf.FloorToInt(totalFullRotations) >= 1) {
			totalFullRotations = 0;
			rotationAmount = 0;
			stuntsCount++;

           	if(gameinfo)
                gameinfo.AddStuntCoins();
		}


	}

	public void ResetRotationCount() {
		rotationAmount = 0;
    }
}
