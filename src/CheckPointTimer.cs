/*
 * Runs a whole-second countdown shown on a text mesh, which other code can extend with
 * UpdateCheckPointTimer; at zero it stops ticking and updating the text.
 */
using UnityEngine;

public class CheckPointTimer : MonoBehaviour
{

	private float currentTime;

	public int initialTime = 10;

	public int nextCheckPointTimer = 10;

	public tk2dTextMesh timer;

	void Awake()
	{
		nextCheckPointTimer = initialTime;
	}

	// Update is called once per frame
	void Update()
	{
		if (nextCheckPointTimer > 0)
		{
			currentTime += Time.deltaTime;

			if (currentTime >= 1.0f)
			{
				currentTime = 0;
				nextCheckPointTimer--;
			}

			timer.text = nextCheckPointTimer.ToString();
		}
	}

	public void UpdateCheckPointTimer(int cTime)
	{
		nextCheckPointTimer += cTime;
	}
}
