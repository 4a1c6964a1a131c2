using UnityEngine;
using Parse;

public class ParseManager : MonoBehaviour {

	public static GameInformation gi;
	
	
	
    public static void UserSignUp(string userName, string userEmail ="")
    {
		Debug.Log("Setting Up A new user");
		

			
		var user = new ParseUser
		{
			Username = FB.UserId,
			Password = "Password",
			Email = userEmail
           
		};
		user["name"]= userName;
		user["coins"]= GlobalData.Instance.Coins;
		user["gems"]= GlobalData.Instance.Diamonds;
		user["keys"]= GlobalData.Instance.Keys;
		user["level"]= GlobalData.Instance.Level;
		user["cars"]= gi.deviceUnlockedCars;

		user.SignUpAsync().ContinueWith(t =>
			{
				if (t.IsCanceled)
				{
				}
				else if (t.IsFaulted)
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
