/*
 * Shows a full-screen loading image in the saved language, Arabic by default, while a scene loads
 * asynchronously. It loads the scene named in the static LoadDetails.levelToLoad, or mainLevel
 * when that name is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public static class LoadDetails
{
	public static string levelToLoad  = string.Empty;
	public static int carToLoad = 0;
}

public class Loading : MonoBehaviour
{
	public Texture loadTextureArabic;
	public Texture loadTextureEnglish;
	public String mainLevel = "Main Menu";

	void OnGUI()
	{
		// A language other than Arabic or English draws nothing.
		if(PlayerPrefs.GetString("Language","Arabic")=="Arabic")
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadTextureArabic);
		}
		if(PlayerPrefs.GetString("Language","Arabic")=="English")
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadTextureEnglish);
		}
	}
	void Start ()
	{
		if (LoadDetails.levelToLoad == string.Empty) 
		{
			StartCoroutine(LoadStage(mainLevel));
		} 
		else 
		{
			StartCoroutine(LoadStage(LoadDetails.levelToLoad));
		}
	}
	IEnumerator LoadStage(string levelName) 
	{
		AsyncOperation syncOp = Application.LoadLevelAsync(levelName);
		// Cleared right after the load starts, so the next visit falls back to mainLevel unless a
		// new name is set.
		LoadDetails.levelToLoad = string.Empty;
		while(!syncOp.isDone) 
		{
			yield return new WaitForEndOfFrame();
		}
	}	
}
