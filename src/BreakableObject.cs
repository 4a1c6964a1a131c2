/*
 * Rewards the player for driving into a breakable prop and can put its pieces back: Awake records
 * each child's local pose, a Player trigger while the game runs adds the destruction score and
 * plays a sound, and ResetObject restores the recorded poses and deactivates the prop.
 */
using UnityEngine;

public class BreakableObject : MonoBehaviour
{

	private GameInfo gameInfo;

	private Vector3[] initchildpos;

	private Quaternion[] initchildRot;

	public Transform[] childtrans;
	bool resetEnabled;

	private Transform car;

	private int destroyReward;

	public AudioClip ObsticleSound;

	private GameObject _gameObject;


	/*Destroy challenge */
	public DailyMissions dailyMissions;


	void Awake()
	{
		childtrans = GetComponentsInChildren<Transform>(true);	//including the not active also
		initchildpos = new Vector3[childtrans.Length];
		initchildRot = new Quaternion[childtrans.Length];

		// Starts at 1, so index 0, which GetComponentsInChildren fills with this object's own
		// transform, is never recorded or restored.
		for (int i = 1; i < childtrans.Length; i++)
		{
			initchildpos[i] = childtrans[i].localPosition;
			initchildRot[i] = childtrans[i].localRotation;
		}
		gameInfo = GameObject.FindGameObjectWithTag("GameInfo").GetComponent<GameInfo>();

		_gameObject = gameObject;
	}

	void Start()
	{
		car = ControlScript.newVehicle.transform;
		destroyReward = GlobalData.Instance.playerDestroyBonus;
		if (GameObject.Find("_DailyMissions"))
		{
			dailyMissions = GameObject.Find("_DailyMissions").GetComponent<DailyMissions>();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			// Hits after game over give nothing.
			if(gameInfo != null && !gameInfo.isGameOver)
			{
				gameInfo.AddDestructionScore(destroyReward);
				audio.PlayOneShot(ObsticleSound);
				if (dailyMissions)
					dailyMissions.PlayerDailyMissionProcess(DailyMissionTypes.DESTROY, 1);

			}
		}	
	}

	public void ResetObject()
	{
		// Each piece needs a Rigidbody; its motion is cleared before its pose is put back.
		for (int i = 1; i < childtrans.Length; i++)
		{
			childtrans[i].rigidbody.velocity = Vector3.zero;
			childtrans[i].rigidbody.angularVelocity = Vector3.zero;
			childtrans[i].localPosition = initchildpos[i];
			childtrans[i].localRotation = initchildRot[i];
			_gameObject.SetActive(false);
		}
	}
}
