/*
 * Fills one store button for the selected store tab from its StoreItem: price, quantity, title in
 * Arabic or English, package icon, price icon and background sprite. SetStore is the entry point;
 * it finds the first item for the tab and passes its index to three update methods, each of which
 * finds child objects by fixed names. Buy sends that same item to the StoreMenu four levels up.
 * buttonData is filled in Awake, so SetStore must come after Awake.
 */
using UnityEngine;
using System.Collections.Generic;
	using ArabicSupport;
	

/// <summary>
/// Names of the item sprite and of the price currency icon for one store tab.
/// </summary>
class ButtonData {
	public string spriteName;
	public string priceIconName;
	
	public ButtonData(string sprite_name, string prices_symobl){
		spriteName = sprite_name;
		priceIconName = prices_symobl;
	}
}


public class StoreButton : MonoBehaviour {
	
	
	const string _QUANTITY_GAMEOBJECT_NAME = "itemQuantity";	
	const string _SPRITE_GAMEOBJECT_NAME = "itemSprite";
	const string _PRICE_GAMEOBJECT_NAME = "price";
	const string _PACKGE_ICON_GAMEOBJECT_NAME = "packgeIcon";
	const string _PACKGE_TITLE_GAMEOBJECT_NAME = "title";
	const string _PRICE_ICONE_GAMEOBJECT_NAME = "priceIcon";
	const string _SPRITE_PACKGE_ICON_ARABIC_POSTFIX = "Arabic";
	
	const string _SPRITE_PROMO = "Button_Offer_" ;
	const string _SPRITE_NORMAL  = "TatweefStoreButton" ;
	
	
	#region ENUMS
	
	public enum CoinType
	{
		Coins,
		Gems,
		Keys
	}
	
	#endregion
	
	
	bool isPromo = false;
	
	#region INITIALIZATIONS
	
	public string ar_txt_gem ;
	
	public StoreItem[] storeItems;
	Dictionary<StoreMenu.StoreType,ButtonData> buttonData = new Dictionary<StoreMenu.StoreType, ButtonData>();

	
	StoreMenu.StoreType currentStoreType;
	
	
	
	#endregion 
	
	
	void OnEnable(){
		
	}
	
	void OnDisable(){
		
	}
	
	void Awake () {

		
		// Gems are priced with the money icon, while coins and keys use the gem icon.
		buttonData.Add(StoreMenu.StoreType.Gems , new ButtonData("Gem","Dollar Big"));
		buttonData.Add(StoreMenu.StoreType.Coins , new ButtonData("Coin","Gem"));
		buttonData.Add(StoreMenu.StoreType.Keys , new ButtonData("key","Gem"));

	}
	
	
	
	private void Start(){

	}
	
	private bool updatedParseConfig = false; 
	
	
	
	private void UpdatePrices(){
		
		if(currentStoreType == StoreMenu.StoreType.Gems){
			
			SetStore(StoreMenu.StoreType.Gems);
		}
	}
	
	
	
	
	public void SetStore(StoreMenu.StoreType selectedStoreType){
		
		
		currentStoreType = selectedStoreType ;
		// If no item matches the tab, the index is -1 and indexing storeItems fails, so every tab
		// in use needs an item.
		ChangeText(FindIndexAt(selectedStoreType),selectedStoreType);
		
		ChangePromoBanner(FindIndexAt(selectedStoreType),selectedStoreType);
		ChangeButtonIcons(FindIndexAt(selectedStoreType),selectedStoreType);
		

	}
	
	
	
	private int FindIndexAt(StoreMenu.StoreType st){
		
		for(int i = 0 ; i < storeItems.Length ; i++){
			if(storeItems[i].toBuy == st){		
				return i;
			}
			
		}
			
		return -1; // index is not found ..
		
	}
	
	

	
	private void Buy(){
	
		
		// The StoreMenu must sit exactly four parents above this button.
		transform.parent.parent.parent.parent.GetComponent<StoreMenu>().processPurchase(storeItems[FindIndexAt(currentStoreType)]);
	
	}
	
	
	private void ChangeText(int index, StoreMenu.StoreType sType ){
		string price = storeItems[index].paymentValue.ToString();
		transform.FindChild(_PRICE_GAMEOBJECT_NAME).GetComponent<tk2dTextMesh>().text = price;
		
		transform.FindChild(_SPRITE_GAMEOBJECT_NAME).GetComponent<tk2dSprite>().SetSprite ( buttonData[sType].spriteName  );
		transform.FindChild(_QUANTITY_GAMEOBJECT_NAME).GetComponent<tk2dTextMesh>().text = storeItems[index].boughtValue.ToString();
		
		
		// set text
		if(PlayerPrefs.GetString("Language",_SPRITE_PACKGE_ICON_ARABIC_POSTFIX) == _SPRITE_PACKGE_ICON_ARABIC_POSTFIX){
			
			// Language defaults to Arabic when unset, and Arabic titles go through ArabicFixer.Fix
			// before display.
			transform.FindChild(_PACKGE_TITLE_GAMEOBJECT_NAME).GetComponent<tk2dTextMesh>().text = ArabicFixer.Fix( storeItems[index].packgeTitle_Ar ); 
			
		}else{
		
			
			transform.FindChild(_PACKGE_TITLE_GAMEOBJECT_NAME).GetComponent<tk2dTextMesh>().text = storeItems[index].packgeTitle_En;
		}
		
		
		
	}
	
	
	private void ChangePromoBanner(int index , StoreMenu.StoreType storeType){
		
		
		
		if(  storeType == StoreMenu.StoreType.Gems ){
			
			
			// Only the gem tab can show the promo look; the Arabic promo sprite adds the same
			// suffix used for icons.
			if(isPromo){
				
				GameObject.Find("_MainMenuManager").GetComponent<MainMenuManager>().ShowPromoBanner();
				if(PlayerPrefs.GetString("Language",_SPRITE_PACKGE_ICON_ARABIC_POSTFIX) == _SPRITE_PACKGE_ICON_ARABIC_POSTFIX){
					
					GetComponent<tk2dSprite>().SetSprite(_SPRITE_PROMO + _SPRITE_PACKGE_ICON_ARABIC_POSTFIX);
				}else{
					GetComponent<tk2dSprite>().SetSprite(_SPRITE_PROMO  );
					
				}
				
			}else{
				GetComponent<tk2dSprite>().SetSprite(_SPRITE_NORMAL );
				
				
			}
			
			
			
		}else{
			
			
			GetComponent<tk2dSprite>().SetSprite(_SPRITE_NORMAL );	

		}
		
	
	}
	
	
	void ChangeButtonIcons(int index , StoreMenu.StoreType storeType){
		
		
		
		
		transform.FindChild(_PACKGE_ICON_GAMEOBJECT_NAME).GetComponent<tk2dSprite>().SetSprite(storeItems[index].packgeIconSpriteName);
		
		// The plain icon set above is replaced by its Arabic variant only when the icon holds text
		// and the language is Arabic.
		if(storeItems[index].isIconContatianText && PlayerPrefs.GetString("Language",_SPRITE_PACKGE_ICON_ARABIC_POSTFIX) == _SPRITE_PACKGE_ICON_ARABIC_POSTFIX){
			transform.FindChild(_PACKGE_ICON_GAMEOBJECT_NAME).GetComponent<tk2dSprite>().SetSprite(storeItems[index].packgeIconSpriteName +_SPRITE_PACKGE_ICON_ARABIC_POSTFIX);
		}
		
		// The price icon depends on the tab, not on the item.
		transform.FindChild(_PRICE_ICONE_GAMEOBJECT_NAME).GetComponent<tk2dSprite>().SetSprite(buttonData[storeType].priceIconName);
		
	}
	
	
	
}
