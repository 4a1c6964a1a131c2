/*
 * Shows a Facebook login prompt two seconds after start when the player is not logged in,
 * ConnectToFacebook is 0, and TotalGameSessions is a positive multiple of 3 (3, 6, 9 and so on).
 * The prompt is shown and hidden by moving fbpopup on screen or 1000 units above it.
 */
using UnityEngine;


public class FacebookPopup : MonoBehaviour {

		public Transform fbpopup;
		public FacebookManager facebookManager;
		// Use this for initialization
		void Start () {
			Invoke("ShowPopup", 2f);
		}

		void ShowPopup()
		{
				if(!FB.IsLoggedIn && PlayerPrefs.GetInt("TotalGameSessions") > 0 && PlayerPrefs.GetInt("TotalGameSessions")%3 == 0 && PlayerPrefs.GetInt("ConnectToFacebook") == 0){
						fbpopup.localPosition = Vector3.zero + new Vector3(0, 0, -20);
				}

		}

		void HidePopup()
		{
				fbpopup.localPosition = new Vector3(0, 1000, -20);
		}

		void LoginToFacebook()
		{
				HidePopup();
				facebookManager.LogIn();
		}
}
