/*
 * Toggles the music and sound flags stored in GlobalData and keeps the button sprites in step. It
 * also loads the language scene and opens a privacy page.
 */
using UnityEngine;

public class SettingsMenu : MonoBehaviour {
	public AudioSource music;

	public tk2dSprite musicButton;
	public tk2dSprite soundButton;
	private const string _SPRITE_MUTE = "part 68";
	private const string _SPRITE_ON = "part 69";
	// Use this for initialization
	void Start () {
		// The listener is set to full volume and unpaused on load, whatever an earlier scene left.
		AudioListener.volume = 1;
		AudioListener.pause = false;
		SetSoundButton();
		SetMusicButton();
	}

	public void MusicButton()
	{
		if(GlobalData.Instance.IsMusicOn)
		{
			GlobalData.Instance.IsMusicOn = false;
			music.enabled = false;
		}
		else
		{
			GlobalData.Instance.IsMusicOn = true;
			music.enabled = true;
		}
		SetMusicButton();
	}
	
	/// <summary>
	/// Also sets music.enabled from the flag, so at start the AudioSource follows the saved
	/// setting.
	/// </summary>
	void SetMusicButton()
	{
		if(GlobalData.Instance.IsMusicOn)
		{
			musicButton.SetSprite(_SPRITE_ON);
			music.enabled = true;
		}
		else
		{
			music.enabled = false;
			musicButton.SetSprite(_SPRITE_MUTE);
		}
	}

	public void languages()
	{
		Application.LoadLevel("Language");
	}

	public void PrivacyPolicy()
	{
		Application.OpenURL("http://publisher.example/privacy-policy/");
	}

	/// <summary>
	/// Only the flag and the sprite change here; no audio source is touched.
	/// </summary>
	public void SoundButton()
	{
		if(GlobalData.Instance.IsSoundOn)
		{

			GlobalData.Instance.IsSoundOn = false;

		}
		else
		{
			GlobalData.Instance.IsSoundOn = true;
		}
		SetSoundButton();
	}
	
	
	void SetSoundButton()
	{
		if(GlobalData.Instance.IsSoundOn)
		{
			soundButton.SetSprite(_SPRITE_ON);
		}
		else
		{
			soundButton.SetSprite(_SPRITE_MUTE);
		}
	}

}
