/*
 * Drives the daily mission menu from DailyMissions' static events, subscribed while enabled.
 * Mission data fills in the description, reward amount, reward icon and progress bar from the
 * DailyMissions instance. Either mission-exists event shows the entry button. A pending reward
 * fills the details and shows both the reward button and the entry button. Collecting the reward
 * hides the entry button and the popup. Start hides both buttons until an event shows them.
 */
using UnityEngine;

public class DailyMissionMenuGUI : MonoBehaviour
{
	public DailyMissions dailyMissions;

	public ArabicDisplay missionDetails;

	public tk2dTextMesh rewardAmount;

	public Renderer gemRenderer;

	public Renderer coinRenderer;

	public tk2dClippedSprite progressBar;

	public Transform dailyMissionPopup;

	public GameObject dailyMissionButton;

	public tk2dButton rewardButton;

	public Renderer rewardButtonRendrer;

	public Renderer rewardNotification;

	private void Start()
	{
		this.HideButton();
		this.HideRewardButton();
		// If no object has this name, the Inspector value is kept, and FillMissionDetails does
		// nothing while it is unset.
		if (GameObject.Find("_DailyMissions"))
		{
			this.dailyMissions = GameObject.Find("_DailyMissions").GetComponent<DailyMissions>();
		}
	}

	private void OnEnable()
	{
		DailyMissions.DailyMissionRecieved += new DailyMissions.DailyMissionDataHandler(this.FillMissionDetails);
		DailyMissions.DailyMissionDoesntExistsRecieved += new DailyMissions.DailyMissionDoesntExistsHandler(this.ShowButton);
		DailyMissions.DailyMissionExistsRecieved += new DailyMissions.DailyMissionExistsHandler(this.ShowButton);
		// Handlers on one event run in the order added, so a pending reward fills the details,
		// then shows the reward button, then the entry button.
		DailyMissions.DailyPendingRewardRecieved += new DailyMissions.DailyMissionPendingRewardsHandler(this.FillMissionDetails);
		DailyMissions.DailyPendingRewardRecieved += new DailyMissions.DailyMissionPendingRewardsHandler(this.ShowRewardButton);
		DailyMissions.DailyPendingRewardRecieved += new DailyMissions.DailyMissionPendingRewardsHandler(this.ShowButton);
		DailyMissions.DailyMissionRewardCollected += new DailyMissions.DailyMissionRewardClickedHandler(this.HideButton);
		DailyMissions.DailyMissionRewardCollected += new DailyMissions.DailyMissionRewardClickedHandler(this.HidePopup);
	}

	private void OnDisable()
	{
		// Each removal matches a handler added in OnEnable, so a disabled or destroyed menu isn't
		// called by these static events.
		DailyMissions.DailyMissionRecieved -= new DailyMissions.DailyMissionDataHandler(this.FillMissionDetails);
		DailyMissions.DailyMissionDoesntExistsRecieved -= new DailyMissions.DailyMissionDoesntExistsHandler(this.ShowButton);
		DailyMissions.DailyMissionExistsRecieved -= new DailyMissions.DailyMissionExistsHandler(this.ShowButton);
		DailyMissions.DailyPendingRewardRecieved -= new DailyMissions.DailyMissionPendingRewardsHandler(this.FillMissionDetails);
		DailyMissions.DailyPendingRewardRecieved -= new DailyMissions.DailyMissionPendingRewardsHandler(this.ShowRewardButton);
		DailyMissions.DailyPendingRewardRecieved -= new DailyMissions.DailyMissionPendingRewardsHandler(this.ShowButton);
		DailyMissions.DailyMissionRewardCollected -= new DailyMissions.DailyMissionRewardClickedHandler(this.HideButton);
		DailyMissions.DailyMissionRewardCollected -= new DailyMissions.DailyMissionRewardClickedHandler(this.HidePopup);
	}

	private void FillMissionDetails()
	{
		if (this.dailyMissions)
		{
			this.missionDetails.ShowText(this.dailyMissions.currentMissionInfo.missionDescription);
			if (this.rewardAmount)
			{
				this.rewardAmount.text = this.dailyMissions.currentMissionInfo.missionRewardAmount.ToString();
				this.rewardAmount.Commit();
			}
			// Only GEMS and GOLD switch the icons; any other reward type leaves both renderers as
			// they were.
			switch (this.dailyMissions.currentMissionInfo.missionReward)
			{
			case DailyMissionReward.GEMS:
				this.coinRenderer.enabled = false;
				this.gemRenderer.enabled = true;
				break;
			case DailyMissionReward.GOLD:
				this.coinRenderer.enabled = true;
				this.gemRenderer.enabled = false;
				break;
			}
			if (this.progressBar)
			{
				Debug.Log("Current Goal for percentage " + this.dailyMissions.CurrentReachedGoal());
				float progress = this.CalculateProgressPercentage(this.dailyMissions.CurrentReachedGoal(), this.dailyMissions.currentMissionInfo.missionGoal);
				Debug.Log("Percentage Reached " + progress);
				// Capped at 1: 7 of 10 gives 0.7, while 12 of 10 gives 1.2 and is cut to 1.
				if (progress > 1f)
				{
					progress = 1f;
				}
				// Only the clip rect's width changes; x, y and height are kept.
				this.progressBar.ClipRect = new Rect(this.progressBar.ClipRect.x, this.progressBar.ClipRect.y, progress, this.progressBar.ClipRect.height);
			}
		}
	}

	private float CalculateProgressPercentage(int reachedGoal, int finalGoal)
	{
		return (float)reachedGoal / finalGoal;
	}

	private void HidePopup()
	{
		if (this.dailyMissionPopup)
		{
			this.dailyMissionPopup.localPosition = new Vector3(0f, 1500f, -30f);
		}
	}

	private void ShowPopup()
	{
		if (this.dailyMissionPopup)
		{
			this.dailyMissionPopup.localPosition = new Vector3(0f, 0f, -30f);
		}
	}

	private void ShowButton()
	{
		if (this.dailyMissionButton)
		{
			this.dailyMissionButton.SetActive(true);
		}
	}

	private void HideButton()
	{
		if (this.dailyMissionButton)
		{
			this.dailyMissionButton.SetActive(false);
		}
	}

	private void ShowRewardButton()
	{
		if (this.rewardButton)
		{
			this.rewardButton.enabled = true;
			this.rewardButtonRendrer.enabled = true;
			// The notification renderer is enabled only while DailyMissions reports RewardReady.
			if (this.rewardNotification && this.dailyMissions.RewardReady)
			{
				this.rewardNotification.enabled = true;
			}
		}
	}

	private void HideRewardButton()
	{
		if (this.rewardButton)
		{
			this.rewardButton.enabled = false;
			this.rewardButtonRendrer.enabled = false;
		}
	}

	private void CollectReward()
	{
		if (this.dailyMissions)
		{
			// SendMessage calls every method named CollectReward on that object's components, and
			// with no receiver it logs an error.
			this.dailyMissions.SendMessage("CollectReward");
		}
	}
}
