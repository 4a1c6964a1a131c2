/*
 * Animates the player's level-progress bar from empty up to GlobalData.LevelBarLenght, and
 * refreshes the current level number every frame.
 */
using UnityEngine;
using System.Collections;


public class LevelingBar : MonoBehaviour {

	public tk2dSprite frontLevelBar, backLevelBar;
	public tk2dTextMesh levelText;

	// Use this for initialization
	void Start ()
    {
        frontLevelBar.scale = Vector3.zero;
        StartCoroutine(ScaleBarOverTime());
	}
	
	// Update is called once per frame
	void Update ()
    {
        levelText.text = GlobalData.Instance.Level.ToString();
	}

	/// <summary>
	/// Grows the front bar by up to one unit per second. A length above 1 means at least one full
	/// level, so each time the bar passes 1 it resets to zero and one is subtracted from the stored
	/// length. For example, 1.3 fills once, drops to 0.3, then fills to 0.3.
	/// </summary>
	IEnumerator ScaleBarOverTime()
	{
        ScaleBackLevelBar();
        while (frontLevelBar.scale.x < GlobalData.Instance.LevelBarLenght)
        {
            frontLevelBar.scale = new Vector3(Mathf.MoveTowards(frontLevelBar.scale.x, GlobalData.Instance.LevelBarLenght, Time.deltaTime), 1, 1);
            if (frontLevelBar.scale.x > 1)
            {
                frontLevelBar.scale = Vector3.zero;     
                GlobalData.Instance.LevelBarLenght--;
                ScaleBackLevelBar();
            }
            yield return new WaitForEndOfFrame();
        }
	}

    /// <summary>
    /// The back bar shows the target: full while more than one level remains, otherwise the
    /// remaining fraction.
    /// </summary>
    void ScaleBackLevelBar()
    {
        if (GlobalData.Instance.LevelBarLenght > 1)
        {
            backLevelBar.scale = Vector3.one;
        }
        else
        {
            backLevelBar.scale = new Vector3(GlobalData.Instance.LevelBarLenght, 1, 1);
        }
    }
}
