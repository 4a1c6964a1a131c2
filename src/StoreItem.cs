/*
 * One purchasable package: toBuy chooses the store tab it appears on, paymentValue is shown as its
 * price and boughtValue as its quantity.
 */
using UnityEngine;

[System.Serializable]
public class StoreItem {
	public StoreMenu.StoreType toBuy;
	public string packgeID;
	
	
	
	public string packgeTitle_Ar;
	
	public string packgeTitle_En;
	
	public bool isIconContatianText;
	public string packgeIconSpriteName;
	public float paymentValue;	
	public string sku; 
	
	
	public int boughtValue;
}
