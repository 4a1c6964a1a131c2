using UnityEngine;

/// <summary>
/// One store pack; IAPStoreManager fills packId and Coins from its product list.
/// </summary>
public class PackageInformation : MonoBehaviour
{
	public IAPStoreManager IAPStore;
	[HideInInspector]
	public string packId;
	[HideInInspector]
	public int Coins;

	public void GetPackage()
	{
		IAPStore.BuyInAppPackage(packId, Coins);
	}
}
