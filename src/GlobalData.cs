/*
 * Keeps the player's saved progress, currency, settings and plate choices in one lazily created
 * instance. The private constructor loads each value from CryptoPlayerPrefs, or from PlayerPrefs
 * for a few of them. Where a key is missing it assigns a default, often through the property,
 * which also saves that default. Each setter writes the prefs first and then the field, keeping
 * memory and storage equal. Coins, diamonds, keys, level and ads are held and stored with a fixed
 * constant added, and their getters subtract it again.
 */
using UnityEngine;
using System;
using Parse;

public class GlobalData
{
	private int currentPlateId ;
	private string onCarText;
	
	//Old Constants :
	private const string _KEY_COINS = "Coins_Valmelor";
	private const string _KEY_DIAMONDS = "Diamonds_Valmelor";
	private const string _KEY_ADS = "Ads_Valmelor";
	private const string _KEY_LEVEL = "Level_Valmelor";
	private const string _KEY_KEYS = "Keys_Valmelor";
	private const string _KEY_SCORE_TOP = "TopScore_Valmelor";
	private const string _KEY_SCORE_TOTAL = "TotalScore_Valmelor";
	private const string _KEY_BAR_LENGTH = "BarLength_Valmelor";
	private const string _KEY_IS_DOUBLE_COINS = "DoubleCoins_Valmelor";
	private const string _KEY_SETTING_MUSIC = "SettingMusic_Valmelor";
	private const string _KEY_SETTING_SOUND = "SettingSound_Valmelor";
	private const string _KEY_MENU_ENTERING = "MenusLoaded_Valmelor";
	private const string _KEY_CAR_LEVEL_LOCKED = "CarLevelLocked_Valmelor";
	private const string _KEY_USER_EXIST_ON_PARSE = "UserExistOnParse_Valmelor";
	
	//Encryption Salt
	private const int _ENCRYPTION_SALT_DIAMONDS = 234;
	private const int _ENCRYPTION_SALT_COINS = 432;
	private const int _ENCRYPTION_SALT_KEYS = 111;
	private const int _ENCRYPTION_SALT_LEVELS = 666;
	private const int _ENCRYPTION_SALT_ADS = 777;
	
	//Data
	private static GlobalData instance;
	
	//Currency
	private int coins;
	private int diamonds;
	private int Ads;
	private int level;
	private int keys;
	
	//Single Plyer Data
	private int topScore;
	private int totalScore;
	private int menuLoaded;
	private int carLevelLocked;
	
	private bool isDoubleCoin;
	private bool isMusicOn;
	private bool isSoundOn;
	private bool isUserExist;
	
	private float levelBarLenght;
	
	//Constants
	private int doubleCoinPrice;
	
	public int playerCarID;
	public int playerPaintID;
	
	public Paint playerCarPaint;
	
	public int playerDistanceBonus;
	public int playerSpinBonus;
	public int playerNearMissBonus;
	public int playerJumpBonus;
	public int playerDestroyBonus;
	public int playerDriftPerSecondScore; 
	
	public bool promoBannerShown = false;
	public MissionsManager mm;
	
	public int[] powerUpsDuration = new int[4];
	public int saveMePrice=3;
	
	public int goToMenu = -1;
	
	public enum PowerUpsNames
	{
		Magnet,
		Nitrous,
		Invincibility,
		DoubleCoin
	}
	
	//Constructors
	private GlobalData ()
	{
		
		//Cars
		if(CryptoPlayerPrefs.HasKey("playerCarId"))
			playerCarID = CryptoPlayerPrefs.GetInt("playerCarId");
		else
			PlayerCarID = 0;
		
		playerCarPaint = new Paint();
		
		//Currency
		if(CryptoPlayerPrefs.HasKey(_KEY_COINS))
			coins = CryptoPlayerPrefs.GetInt(_KEY_COINS);
		else
			Coins = 1000;
		
		// As with coins above, a saved value is copied raw into the field, since it already
		// includes the offset. A missing one goes through the property instead: Diamonds = 30
		// saves and holds 264, and Diamonds then reads back 30.
		if(CryptoPlayerPrefs.HasKey(_KEY_DIAMONDS))
			diamonds = CryptoPlayerPrefs.GetInt(_KEY_DIAMONDS);
		else
			Diamonds = 30;
		
		if(CryptoPlayerPrefs.HasKey(_KEY_LEVEL))
			level = CryptoPlayerPrefs.GetInt(_KEY_LEVEL);
		else
			Level = 0;
		
		if(CryptoPlayerPrefs.HasKey(_KEY_CAR_LEVEL_LOCKED))
			carLevelLocked = CryptoPlayerPrefs.GetInt(_KEY_CAR_LEVEL_LOCKED);
		else
			carLevelLocked = 0;
		
		keys = 1000000;
		//Single Plyer Data
		if(CryptoPlayerPrefs.HasKey(_KEY_SCORE_TOP))
			topScore = CryptoPlayerPrefs.GetInt(_KEY_SCORE_TOP);
		else
			TopScore = 0;
		
		if(CryptoPlayerPrefs.HasKey(_KEY_MENU_ENTERING))
			menuLoaded = CryptoPlayerPrefs.GetInt(_KEY_MENU_ENTERING);
		else
			menuLoaded = 0;
		
		if(CryptoPlayerPrefs.HasKey(_KEY_SCORE_TOTAL))
			totalScore = CryptoPlayerPrefs.GetInt(_KEY_SCORE_TOTAL);
		else
			TotalScore = 0;
		
		//Single Plyer Data
		if(CryptoPlayerPrefs.HasKey(_KEY_BAR_LENGTH))
			levelBarLenght = CryptoPlayerPrefs.GetFloat(_KEY_BAR_LENGTH);
		else
			levelBarLenght = 0;
		
		//Double Coin
		if(CryptoPlayerPrefs.HasKey(_KEY_IS_DOUBLE_COINS))
			isDoubleCoin = CryptoPlayerPrefs.GetInt(_KEY_IS_DOUBLE_COINS) == 1;
		else
			isDoubleCoin = false;
		
		//Music Key
		if(CryptoPlayerPrefs.HasKey(_KEY_SETTING_MUSIC))
			isMusicOn = _KEY_SETTING_MUSIC.GetBool();
		else
			isMusicOn = true;
		
		//Sound Key
		if(CryptoPlayerPrefs.HasKey(_KEY_SETTING_SOUND))
			isSoundOn = _KEY_SETTING_SOUND.GetBool();
		else
			isSoundOn = true;
		
		if(PlayerPrefs.HasKey(_KEY_USER_EXIST_ON_PARSE))
			isUserExist = _KEY_USER_EXIST_ON_PARSE.GetBool();
		else
			isUserExist = false;

		//plate
		if(CryptoPlayerPrefs.HasKey("CurrentPlateId") )
			currentPlateId = CryptoPlayerPrefs.GetInt("CurrentPlateId");
		else
		{
			// A fresh install selects plate 0 and marks plate 0 as owned.
			currentPlateId =0;
			CryptoPlayerPrefs.SetInt("CurrentPlateId",0);
			CryptoPlayerPrefs.SetInt("Plate0",1);
		}
		//get onCartext
		if(PlayerPrefs.HasKey("onCarText"))
		{
			// The car text uses plain PlayerPrefs, not CryptoPlayerPrefs.
			onCarText= PlayerPrefs.GetString("onCarText");
		}else
			onCarText= string.Empty;
		
	}
	
	//Mission Manager Stuff
	public int AdsCheck( int id)
	{
		// Reads a separate counter for each id, stored under the ads key with the id appended, for
		// example "Ads_Valmelor3"; it returns 0 when never set.
		return CryptoPlayerPrefs.GetInt(_KEY_ADS + id.ToString(),0);
	}
	public void SetAdsCheck(int id)
	{
		// Increments that counter by one, reading and writing the same key.
		CryptoPlayerPrefs.SetInt(_KEY_ADS + id.ToString(), CryptoPlayerPrefs.GetInt(_KEY_ADS + id.ToString()) + 1);
	}
	
	//Mutators
	public float LevelBarLenght 
	{
		get{return levelBarLenght;}
		set 
		{	
			// Stored as a float, with no offset added.
			CryptoPlayerPrefs.SetFloat(_KEY_BAR_LENGTH, value);
			levelBarLenght = value;
		}
	}
	
	public bool IsUserExist 
	{
		get{return isUserExist;}
		
		set 
		{
			_KEY_USER_EXIST_ON_PARSE.SetBool(value);
			isUserExist = value;
		}
	}
	
	public int Keys
	{
		// Keys = 5 stores 116, then fires KeysChanged if a handler is attached.
		get{ return keys - _ENCRYPTION_SALT_KEYS; }
		
		set
		{	
			CryptoPlayerPrefs.SetInt(_KEY_KEYS, value + _ENCRYPTION_SALT_KEYS);
			keys = value + _ENCRYPTION_SALT_KEYS;
			if(KeysChanged != null)
				KeysChanged();
		}
	}
	
	/// <summary>
	/// Invoked after every Keys assignment, including the one in LoadDeviceData.
	/// </summary>
	public Action KeysChanged;
	
	public int CarLevelLocked
	{
		get{return carLevelLocked;}
		
		set 
		{
			CryptoPlayerPrefs.SetInt(_KEY_CAR_LEVEL_LOCKED, value);
			carLevelLocked = value;
		}
	}
	//cars
	public int PlayerCarID
	{
		get
		{
			return playerCarID;
		}
		
		set
		{
			// Saved under "playerCarId", the same key the constructor reads.
			CryptoPlayerPrefs.SetInt("playerCarId",value);
			playerCarID = value;
		}
	}
	
	public int TopScore
	{
		get{return topScore;}
		
		set 
		{
			CryptoPlayerPrefs.SetInt(_KEY_SCORE_TOP, value);
			topScore = value;
		}
	}
	
	public int MenuLoaded
	{
		get{return menuLoaded;}
		
		set 
		{
			CryptoPlayerPrefs.SetInt(_KEY_MENU_ENTERING, value);
			menuLoaded = value;
			
		}
	}
	
	public int TotalScore
	{
		get{return totalScore;}
		
		set 
		{	
			CryptoPlayerPrefs.SetInt(_KEY_SCORE_TOTAL, value);
			totalScore = value;
		}
	}
	
	/// <summary>
	/// Read-only; within this class only BuyDoubleCoins turns it on, and it saves the flag as 1.
	/// </summary>
	public bool IsDoubleCoins 
	{
		get{return isDoubleCoin;}
	}
	
	public bool IsMusicOn 
	{
		get{return isMusicOn;}
		
		set 
		{
			_KEY_SETTING_MUSIC.SetBool(value);
			isMusicOn = value;
		}
	}
	
	public bool IsSoundOn 
	{
		get{return isSoundOn;}
		
		set 
		{
			_KEY_SETTING_SOUND.SetBool(value);
			isSoundOn = value;
		}
	}
	
	public int Level
	{
		// Same offset scheme as Coins: Level = 2 stores 668.
		get{return level - _ENCRYPTION_SALT_LEVELS;}
		
		set
		{
			CryptoPlayerPrefs.SetInt(_KEY_LEVEL, value + _ENCRYPTION_SALT_LEVELS);
			level = value + _ENCRYPTION_SALT_LEVELS;
		}
	}
	
	public int Coins
	{
		get{return coins - _ENCRYPTION_SALT_COINS;}
		
		set
		{
			CryptoPlayerPrefs.SetInt(_KEY_COINS, value + _ENCRYPTION_SALT_COINS);
			coins = value + _ENCRYPTION_SALT_COINS;
		}
	}
	
	/// <summary>
	/// Uses the base ads key with no id appended, unlike AdsCheck; ads = 1 stores 778.
	/// </summary>
	public int ads
	{
		get{return Ads - _ENCRYPTION_SALT_ADS;}
		
		set
		{
			CryptoPlayerPrefs.SetInt(_KEY_ADS, value + _ENCRYPTION_SALT_ADS);
			Ads = value + _ENCRYPTION_SALT_ADS;
		}
	}
	
	public int Diamonds
	{
		get{return diamonds - _ENCRYPTION_SALT_DIAMONDS;}
		
		set
		{
			CryptoPlayerPrefs.SetInt(_KEY_DIAMONDS, value + _ENCRYPTION_SALT_DIAMONDS);
			diamonds = value + _ENCRYPTION_SALT_DIAMONDS;
		}
	}
	
	//Other Stuff
	public bool BuyDoubleCoins()
	{
		// Subtracting through Diamonds saves the new balance before the double-coin flag is set
		// and saved.
		if(Diamonds >= doubleCoinPrice)
		{
			Diamonds -= doubleCoinPrice;
			isDoubleCoin = true;
			CryptoPlayerPrefs.SetInt(_KEY_IS_DOUBLE_COINS, 1);
			return true;
		}
		return false;
	}
	
	public void LoadDeviceData()
	{
		
		// Each read value already includes the salt, which is taken off before the setter adds it
		// again; e.g. 1432 stored coins stay 1432 (1000 coins).
		Instance.Coins = CryptoPlayerPrefs.GetInt(_KEY_COINS) - _ENCRYPTION_SALT_COINS;
		Instance.Diamonds = CryptoPlayerPrefs.GetInt(_KEY_DIAMONDS) - _ENCRYPTION_SALT_DIAMONDS;
		Instance.Keys = CryptoPlayerPrefs.GetInt(_KEY_KEYS) - _ENCRYPTION_SALT_KEYS;
		Instance.Level = CryptoPlayerPrefs.GetInt(_KEY_LEVEL) - _ENCRYPTION_SALT_LEVELS;
	}
	
	/// <summary>
	/// Creates the instance on first access, which runs all of the loading in the constructor.
	/// </summary>
	public static GlobalData Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new GlobalData();
			}
			return instance;
		}
	}
	
	public Action<int> OnSoundMute;
	public Action<int> OnMusicMute;
	
	public void MuteMusic()
	{
	}
	
	public void MuteSound()
	{
	}
	
	//plates functions
	
	public void setBoughtPlates(int _id)
	{
		// Marks plate _id as bought under "Plate" plus the id; getBoughtPlate then reads back 1.
		CryptoPlayerPrefs.SetInt("Plate"+_id,1);
	}
	public int getBoughtPlate(int _id)
	{
		// Returns -1 when unbought.
		return CryptoPlayerPrefs.GetInt("Plate"+_id,-1);
	}
	
	public int CurrentPlateId
	{
		get{ return this.currentPlateId;}
		set
		{
			Debug.Log("seeting PlateId");
			// Written through to CryptoPlayerPrefs so the choice survives a restart;
			// CustomizationStoreManager sets it whenever another plate is chosen.
			CryptoPlayerPrefs.SetInt("CurrentPlateId",value);
			this.currentPlateId=value;
		}
	}
	
	public string OnCarText
	{
		get{ return this.onCarText;}
		set
		{
			Debug.Log("setting oncarText="+value);
			// Stored in plain PlayerPrefs, matching the constructor's read.
			PlayerPrefs.SetString("onCarText",value);
			this.onCarText=value;
		}
	}
}
