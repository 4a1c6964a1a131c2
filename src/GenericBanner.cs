/*
 * Handles a tap on a promotional banner: GoToStore runs the action chosen by bannerType in the
 * inspector, then hides the banner. Start must have run before the MissinDone and RateUs cases,
 * which use the menu manager it finds.
 */
using UnityEngine;


public class GenericBanner : MonoBehaviour {

public enum BannerType
{
    MissinDone,ConnectFacebook, BuyCar,RateUs
}

    public BannerType bannerType;
    /// <summary>
    /// Car index passed to CarSelectMenu.GoToCar for BuyCar banners. It is static, so every banner
    /// shares it, and it must be set before the tap.
    /// </summary>
    public static int paramterToPass;
	MainMenuManager mmm;
	// Use this for initialization
	void Start () {
		mmm = GameObject.Find("_MainMenuManager").GetComponent<MainMenuManager>();
	}

    public void GoToStore()
    {
		Debug.Log(bannerType);
		switch(bannerType){
			case(BannerType.ConnectFacebook):
				GameObject.Find("_Facebook").GetComponent<FacebookManager>().LogIn();
				Debug.Log("Connect To Facebook");
				break;

			case(BannerType.BuyCar):
				GameObject.Find("MainMenu").GetComponent<CarSelectMenu>().GoToCar(paramterToPass);
				break;
				
			case(BannerType.MissinDone):
				mmm.GoToMenuNoEnum(2,false);
				break;
				
			case(BannerType.RateUs):
				GameObject.Find("Store").GetComponent<StoreMenu>().SetStoreFree();
				mmm.GoToMenuNoEnum(5,false);
				break;
				
			default:
				break;
		
		}
		
		Hide();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

}
