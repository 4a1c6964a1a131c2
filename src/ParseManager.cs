/*
 * Signs up a Parse user whose username is FB.UserId and whose password is a random value kept in
 * PlayerPrefs, attaching the local coins, gems, keys, level and unlocked cars. The static gi must
 * be assigned elsewhere before UserSignUp is called.
 */
using UnityEngine;
using Parse;

public class ParseManager : MonoBehaviour {

	public static GameInformation gi;
	
	
	
    public static void UserSignUp(string userName, string userEmail ="")
    {
		Debug.Log("Setting Up A new user");
		
		// Each install signs up with its own random password, made once and kept for its logins.
		if (!PlayerPrefs.HasKey("ParsePassword")) PlayerPrefs.SetString("ParsePassword", System.Guid.NewGuid().ToString("N"));

			
		var user = new ParseUser
		{
			Username = FB.UserId,
			Password = PlayerPrefs.GetString("ParsePassword"),
			Email = userEmail
           
		};
		user["name"]= userName;
		user["coins"]= GlobalData.Instance.Coins;
		user["gems"]= GlobalData.Instance.Diamonds;
		user["keys"]= GlobalData.Instance.Keys;
		user["level"]= GlobalData.Instance.Level;
		user["cars"]= gi.deviceUnlockedCars;

		// The outcome is only logged; a failed sign-up is not retried and local data is unchanged.
		user.SignUpAsync().ContinueWith(t =>
			{
				if (t.IsCanceled)
				{
					Debug.LogError("User sign up cancelled");
				}
				else if (t.IsFaulted)
				{
					Debug.LogError("User sign up failed: " + t.Exception);
				}
				else
				{
					Debug.Log("User Synced");
				}
			});
		

	}
	
    public static void UserLogOut()
    {
	}

    
     
    void Start()
    {
	}
  
    
    // Update is called once per frame
    void Update () 
    {
    }
	
	
}
