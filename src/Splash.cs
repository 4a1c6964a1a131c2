/*
 * Shows each splash texture in turn for waitTime seconds. On the first run it then records
 * HasPlayed = 1 and loads the "Language" scene; on later runs it loads "0_Loading". With three
 * textures and the default 3 s, loading starts after about 9 s.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour
{
	
	public Texture[] splashScreens;
	public Texture loadTexture;
	private int hasPlayed;
	
	public static string levelToLoad = string.Empty;
	
	public float waitTime = 3f;
	
	private bool isFirstTime = true;

	
	void OnGUI()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadTexture);
	}
	
	void Start ()
	{
		hasPlayed = PlayerPrefs.GetInt("HasPlayed");
		Time.timeScale = 1;
		StartCoroutine(SplashDisplay());
	}
	
	IEnumerator SplashDisplay()
	{
		int currentSplash = 0;
		while ( true )
		{
			// The next OnGUI draws this texture over the whole screen.
			loadTexture=splashScreens[currentSplash];
			yield return new WaitForSeconds (waitTime);
			currentSplash++;
			if (currentSplash == splashScreens.Length) 
			{
				yield return null;
				break;
			}
			yield return null;
			continue;
		}
		
		if(hasPlayed == 0)
		{
			PlayerPrefs.SetInt("HasPlayed",1);
			
			StartCoroutine(LoadStage("Language"));
			
		}
		else
		{
			StartCoroutine(LoadStage("0_Loading"));
		}
		
	}
	
	IEnumerator LoadStage(string levelName) 
	{
		AsyncOperation syncOp = Application.LoadLevelAsync(levelName);
		// Clears the static name; nothing else in this class reads it.
		levelToLoad = string.Empty;
		while(!syncOp.isDone) 
		{
			yield return new WaitForEndOfFrame();
		}
	}	
}
