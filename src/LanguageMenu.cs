using UnityEngine;

/// <summary>
/// The "Language" scene's chooser: each language button saves its language and goes on to loading.
/// </summary>
public class LanguageMenu : MonoBehaviour
{
	public void Arabic()
	{
		ChooseLanguage("Arabic");
	}

	public void English()
	{
		ChooseLanguage("English");
	}

	void ChooseLanguage(string language)
	{
		PlayerPrefs.SetString("Language", language);
		Application.LoadLevel("0_Loading");
	}
}
