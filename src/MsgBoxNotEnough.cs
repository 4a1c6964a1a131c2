/*
 * Fills the not-enough-currency popup each time it is enabled, according to the static vr the
 * caller sets just before opening it. For coins, gems or keys it builds the message, shows the
 * matching icon, writes a fixed count and switches the store to that currency's tab. GoToStore
 * opens menu 5 and closes the popup. On disable, the text returns to originalText.
 */
using UnityEngine;


/// <summary>
/// Arabic wording for one currency. The entries in texts must be in the order coins, gems, keys,
/// because OnEnable reads indexes 0, 1 and 2.
/// </summary>
[System.Serializable]
public class NotEnoughText
{
	public VirtualCurrency virtualCurrency;
	public string arabicText;
}

public class MsgBoxNotEnough : MonoBehaviour 
{
	/// <summary>
	/// Static, so callers can set it without a reference to the popup. It must be set before the
	/// popup is enabled, because OnEnable reads it at once.
	/// </summary>
	public static VirtualCurrency vr;
	MainMenuManager mmm;
    public NotEnoughText[] texts;
	public string originalText;
	public tk2dTextMesh textToModify;
    public GameObject coin;
    public GameObject gem;
    public GameObject key;
    public GameObject gemCoinCount;
	// Use this for initialization
	void Start () 
	{
		// Found in Start, so GoToStore and Hide depend on Start having run; OnEnable does not use
		// it.
		mmm = GameObject.Find("_MainMenuManager").GetComponent<MainMenuManager>();
	}
	
	void OnEnable () 
    {
		Debug.Log("Set Message Not Enough To " + vr.ToString());
        switch(vr)
        {
            case(VirtualCurrency.coins):

                // Arabic is the default when no Language preference is stored. The Arabic message
                // is the currency text followed by originalText, each passed through ArabicFixer.
                if (PlayerPrefs.GetString("Language", "Arabic") == "Arabic")
                {
                    textToModify.text = ArabicSupport.ArabicFixer.Fix(texts[0].arabicText) + " "+ ArabicSupport.ArabicFixer.Fix(originalText);
                }
                else
                {
                    textToModify.text = "You don't have enough Coins";
                }
                coin.SetActive(true);
                gem.SetActive(false);
                key.SetActive(false);
                // A fixed figure for this popup; it is not read from any balance.
                gemCoinCount.GetComponent<tk2dTextMesh>().text = "150";
				Debug.Log(textToModify.text);
                GameObject.Find("Store").GetComponent<StoreMenu>().SetStoreCoins();

                break;

            case (VirtualCurrency.gems):

                if (PlayerPrefs.GetString("Language", "Arabic") == "Arabic")
                {
                    textToModify.text = ArabicSupport.ArabicFixer.Fix(texts[1].arabicText) +" "+ ArabicSupport.ArabicFixer.Fix(originalText);
                }
                else
                {
                    textToModify.text = "You don't have enough Gems";
                }
                coin.SetActive(false);
                gem.SetActive(true);
                key.SetActive(false);
                gemCoinCount.GetComponent<tk2dTextMesh>().text = "3";
				Debug.Log(textToModify.text);
                GameObject.Find("Store").GetComponent<StoreMenu>().SetStoreGems();

                break;

            case (VirtualCurrency.keys):

                if (PlayerPrefs.GetString("Language", "Arabic") == "Arabic")
                {
                   textToModify.text = ArabicSupport.ArabicFixer.Fix(texts[2].arabicText) +" "+ ArabicSupport.ArabicFixer.Fix(originalText);
                }
                else
                {
                    textToModify.text = "You don't have enough Keys";
                }
                coin.SetActive(false);
                gem.SetActive(false);
                key.SetActive(true);
                gemCoinCount.GetComponent<tk2dTextMesh>().text = "2";
				Debug.Log(textToModify.text);
                GameObject.Find("Store").GetComponent<StoreMenu>().SetStoreKeys();

                break;

        }

    }

    void OnDisable()
    {
       textToModify.text =  ArabicSupport.ArabicFixer.Fix(originalText);
    }
	
	public void GoToStore()
	{
		// mmm is already a MainMenuManager; GetComponent fetches the same type from its object.
		mmm.GetComponent<MainMenuManager>().GoToMenuNoEnum(5,false);
		Debug.Log("Going to the store");
		Hide();
	}

	public void Hide()
	{
		mmm.NotEnoughPopUp();
	}
}
