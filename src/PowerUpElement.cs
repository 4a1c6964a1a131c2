/*
 * One upgradeable power-up in the power-up menu. Its level is stored in PlayerPrefs under
 * _POWERUP_KEY plus id, starting from currentPowerUpLevel's inspector value. The entry of
 * powerUplevels at that level gives the next upgrade's price and currency and the duration written
 * to GlobalData.powerUpsDuration[id]. LevelUp checks the balance, then opens either the
 * confirmation box with LevelUpCoins or LevelUpDiamonds as its OK action, or the not-enough popup
 * for that currency. FillBars shows one filled segment per level.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// One level entry: the currency and price of the upgrade from this level, and the power-up
/// duration at this level.
/// </summary>
[System.Serializable]
public class PowerUpLevel
{
    public RewardType pricetype;
    public int price;
    public int duration;
}

public class PowerUpElement : MonoBehaviour {


    private const string _POWERUP_KEY = "PowerUpLevels_";
	private const string _BARS_PARENT_NAME = "LevelsBar";
    private const string _BARS_SPRITE_EMPTY = "part 20";
    private const string _BARS_SPRITE_FULL = "part 19";
    private const string _BARS_SPRITE_MAX = "part 19";
    private const string _ICON_SPRITE_COINS = "Coins";
    private const string _ICON_SPRITE_DIAMONDS = "Daimond";
    private const string _POWERUP_SPRITE_COLLAPSED = "part 22";
    private const string _POWERUP_SPRITE_EXPANDED = "part 18";
    private const string _BUTTON_SPRITE_EXPAND = "part 107";
    private const string _BUTTON_SPRITE_LEVELUP = "part 21";
    private const float _ACTIVEBUTTON_POSITION_BEFORE = -0.45f;
    private const float _ACTIVEBUTTON_POSITION_AFTER = -1.25f;

    /// <summary>
    /// Upgrading stops here: LevelUp returns at once when the stored level equals this value.
    /// </summary>
    public const int _MAX_POWER_LEVEL = 10;
	
	public tk2dSprite ico_price;
	
	public PowerUpsMenu powerUpManager;
    public PowerUpType type;
    public int id;
    public string powerUpName;
	public PowerUpLevel[] powerUplevels;
	/// <summary>
	/// The inspector value is only the first-run default; Start replaces it with the stored level.
	/// </summary>
	public int currentPowerUpLevel = 1;
    public tk2dTextMesh txt_price;
    public GameObject description;
    public tk2dSprite upgradeCostType;
    public tk2dSprite activeButton;
    public MainMenuManager mmm;

    /// <summary>
    /// Maps a price currency to its icon sprite. Start adds entries only for Coins and Gems.
    /// </summary>
    private Dictionary<RewardType, string> iconNames = new Dictionary<RewardType, string>();

    public void ActiveButton()
    {
        Debug.Log("ID : " + id);
        powerUpManager.ActivatePowerUp(id);
    }


    void Start () {
        iconNames.Add(RewardType.Coins, _ICON_SPRITE_COINS);
        iconNames.Add(RewardType.Gems, _ICON_SPRITE_DIAMONDS);

        mmm = GameObject.Find("_MainMenuManager").GetComponent<MainMenuManager>();
        // On first run, stores the default level so the read below finds a value.
        if (!PlayerPrefs.HasKey(_POWERUP_KEY + id))
            PlayerPrefs.SetInt(_POWERUP_KEY + id, currentPowerUpLevel);
        
		currentPowerUpLevel = PlayerPrefs.GetInt(_POWERUP_KEY + id);
		// Indexed by level, not level minus one: at stored level 1, powerUplevels[1] is used.
		// Reaching _MAX_POWER_LEVEL reads index 10, so the array needs entries 0 through 10.
		txt_price.text = powerUplevels[currentPowerUpLevel].price.ToString();
		ico_price.SetSprite(iconNames[powerUplevels[currentPowerUpLevel].pricetype]);
        GlobalData.Instance.powerUpsDuration[id] = powerUplevels[currentPowerUpLevel].duration;
		FillBars();
	}

    public void CollapseElement()
    {
        SetHideableActive(false);
        // Only y changes, to -0.45 here and -1.25 when expanded; x and z are kept.
        activeButton.transform.localPosition = new Vector3(activeButton.transform.localPosition.x, _ACTIVEBUTTON_POSITION_BEFORE, activeButton.transform.localPosition.z);
        activeButton.SetSprite(_BUTTON_SPRITE_EXPAND);
        GetComponent<tk2dSprite>().SetSprite(_POWERUP_SPRITE_COLLAPSED);
    }

    public void ExpandElement()
    {
        SetHideableActive(true);
        activeButton.SetSprite(_BUTTON_SPRITE_LEVELUP);
        activeButton.transform.localPosition = new Vector3(activeButton.transform.localPosition.x, _ACTIVEBUTTON_POSITION_AFTER, activeButton.transform.localPosition.z);
        GetComponent<tk2dSprite>().SetSprite(_POWERUP_SPRITE_EXPANDED);
    }

    private void SetHideableActive(bool activation)
    {
        txt_price.gameObject.SetActive(activation);
        description.SetActive(activation);
        upgradeCostType.gameObject.SetActive(activation);
    }

    public void LevelUp()
    {
        // The stored level is compared; the level-up methods keep it equal to currentPowerUpLevel.
        if (PlayerPrefs.GetInt(_POWERUP_KEY + id) == _MAX_POWER_LEVEL)
            return;

        if (powerUplevels[currentPowerUpLevel].pricetype == RewardType.Coins)
        {
            //if have enough coins
            if (powerUplevels[currentPowerUpLevel].price <= GlobalData.Instance.Coins)
            {
                // The player is charged only on confirmation; MsgBoxIsSure clears this callback
                // when it is disabled.
                MsgBoxIsSure.okFuntion = LevelUpCoins;
                mmm.ConfirmationPopUp();
            
            }

            else
            {
                MsgBoxNotEnough.vr = VirtualCurrency.coins;
                mmm.NotEnoughPopUp();
            }
        }

        else if (powerUplevels[currentPowerUpLevel].pricetype == RewardType.Gems)
        {
            if (powerUplevels[currentPowerUpLevel].price <= GlobalData.Instance.Diamonds)
            {
				MsgBoxIsSure.okFuntion = LevelUpDiamonds;
                mmm.ConfirmationPopUp();
				
            }
            else
            {
                MsgBoxNotEnough.vr = VirtualCurrency.gems;
                mmm.NotEnoughPopUp();
            }
        }
    }


    /// <summary>
    /// OK action of the confirmation box. It deducts the current level's price, advances and saves
    /// the level, then refreshes price, icon, duration and bars from the new level's entry.
    /// </summary>
    void LevelUpDiamonds()
    {
        GlobalData.Instance.Diamonds -= powerUplevels[currentPowerUpLevel].price;
        currentPowerUpLevel++;
        PlayerPrefs.SetInt(_POWERUP_KEY + id, currentPowerUpLevel);
        
        txt_price.text = powerUplevels[currentPowerUpLevel].price.ToString();

        ico_price.SetSprite(iconNames[powerUplevels[currentPowerUpLevel].pricetype]);
        GlobalData.Instance.powerUpsDuration[id] = powerUplevels[currentPowerUpLevel].duration;
        FillBars();
    }

    /// <summary>
    /// Same steps as LevelUpDiamonds, paid in coins.
    /// </summary>
    void LevelUpCoins()
    {
        GlobalData.Instance.Coins -= powerUplevels[currentPowerUpLevel].price;
        currentPowerUpLevel++;
        PlayerPrefs.SetInt(_POWERUP_KEY + id, currentPowerUpLevel);
        
        txt_price.text = powerUplevels[currentPowerUpLevel].price.ToString();

        ico_price.SetSprite(iconNames[powerUplevels[currentPowerUpLevel].pricetype]);
        GlobalData.Instance.powerUpsDuration[id] = powerUplevels[currentPowerUpLevel].duration;
        FillBars();
    }

	/// <summary>
	/// Marks the first currentPowerUpLevel children of the LevelsBar child as full and the rest as
	/// empty; for example, level 3 with ten segments fills segments 0 to 2.
	/// </summary>
	void FillBars()
	{
		List<Transform> areas = new List<Transform>();
		areas.AddRange(transform.FindChild(_BARS_PARENT_NAME).GetAllChilds());
		
		for(int i=0;i<areas.Count;i++)
		{
			if(i < currentPowerUpLevel)
			{
                areas[i].gameObject.GetComponent<tk2dSprite>().SetSprite(_BARS_SPRITE_FULL);
			}
			else
			{
                areas[i].gameObject.GetComponent<tk2dSprite>().SetSprite(_BARS_SPRITE_EMPTY);
			}
		}
	}
}
