/*
 * Marks level buttons as locked or open by player level, and moves the popup into or out of view.
 * For each level, objects named after it plus "_btn" or "_locked" are looked up by name.
 */
using UnityEngine;

public class LevelSelectPopup : MonoBehaviour {

	public  int[] LevelNeededtolock;
	public GameObject[] Levels;
	public GameObject Left;
	public GameObject Right;

	// Use this for initialization
	void Start () 
	{
		LockButtons();
	}

	public void LockButtons()
	{

		// Starts at 1, so Levels[0] is never locked. LevelNeededtolock is read at the same index
		// and must be at least as long as Levels.
		for(int i = 1; i < Levels.Length; i++)
		{
			if(GlobalData.Instance.Level < LevelNeededtolock[i])//lock it
			{
				// A locked level is dimmed to 40% alpha and its "_btn" object is turned off; an
				// open level has its "_locked" object turned off.
				Levels[i].GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0.4f);
				GameObject.Find(Levels[i].name + "_btn").SetActive(false);
				GameObject.Find(Levels[i].name + "_locked");
			}
			else //unlock it
			{
				GameObject.Find(Levels[i].name + "_locked").SetActive(false);
			}
		}
	}

	public void OpenPopup()
	{
		transform.localPosition = new Vector3(0,0,transform.localPosition.z);
		Left.SetActive(false);
		Right.SetActive(false);
	}

	public void ClosePopup()
	{
		// Closing parks the popup at y 999, out of view, and brings the side arrows back.
		transform.localPosition = new Vector3(0,999,transform.localPosition.z);
		Left.SetActive(true);
		Right.SetActive(true);
	}

	// Update is called once per frame
	void Update () 
	{
	}
}
