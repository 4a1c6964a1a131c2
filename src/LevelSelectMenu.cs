/*
 * Steps through stages with next and previous buttons. It shows the current stage's name (shaped
 * for Arabic), its thumbnail and a highlighted dot, and locks the stage when the player's level is
 * below its requirement. Stage holds the inspector data for each entry.
 */
using UnityEngine;
using ArabicSupport;

[System.Serializable]
public class Stage
{
	public string levelSpriteName;
	public string levelName;
	/// <summary>
	/// Player level that unlocks this stage, compared with GlobalData.Instance.Level.
	/// </summary>
	public int levelNeeded;
}

public class LevelSelectMenu : MonoBehaviour {

	public  tk2dSprite[] dots;
	public  tk2dSprite thumbnail;
	public Stage[] Stages;
	public GameObject lockSprite;
	public GameObject nextButton;
	public tk2dTextMesh levelLocked;
	public tk2dTextMesh  txt_levelname;
	public int currentLevel;
	// Use this for initialization
	void Start () {
		currentLevel = 0;
		txt_levelname.text = ArabicFixer.Fix(
			Stages[0].levelName);
	}
	
	// Update is called once per frame
	void Update () {
	}

	public  void NextLevel()
	{
		// Bounded by dots.Length, so Stages needs at least as many entries as dots.
		if(currentLevel + 1 < dots.Length )
		{
			currentLevel += 1;
			ShowLevel();
		}

	}


	public  void PrevLevel()
	{
		if(currentLevel -1 >= 0 )
		{
			
			currentLevel -= 1;
			ShowLevel();
		}
	}


	void ShowLevel()
	{
		// Every dot gets sprite "part 24", and then the current one gets "part 23".
		for(int i = 0; i < dots.Length; i++)
		{
			dots[i].SetSprite(dots[i].GetSpriteIdByName("part 24"));
		}
		txt_levelname.text =  ArabicFixer.Fix(Stages[currentLevel].levelName);

		dots[currentLevel].SetSprite(dots[currentLevel].GetSpriteIdByName("part 23"));
		thumbnail.SetSprite(Stages[currentLevel].levelSpriteName);
		CheckAvailabilty();

	}

	void CheckAvailabilty()
	{
		// With levelNeeded 5 and player level 3, the stage is locked, the text reads "Level 5
		// Needed To Unlock This Stage" and the next button is hidden.
		if(Stages[currentLevel].levelNeeded > GlobalData.Instance.Level)
		{
			levelLocked.transform.parent.gameObject.SetActive(true);
			levelLocked.text = "Level " + Stages[currentLevel].levelNeeded + " Needed To Unlock This Stage";
			lockSprite.SetActive(true);
			nextButton.SetActive(false);
		}
		else
		{
			levelLocked.transform.parent.gameObject.SetActive(false);
			lockSprite.SetActive(false);
			nextButton.SetActive(true);

		}
	}

	void OnMenuReady()
	{
	}
}
