/*
 * Buys or selects one plate part through CustomizationStoreManager. Start multiplies the Inspector
 * prices by fixed factors and the getters divide them back. At run time the fields therefore hold
 * scaled values, while getCoinPrice and getDiamondPrice return the prices that were set.
 */
using UnityEngine;

public class CustomizationPartDetails : MonoBehaviour {

    public CustomizationType customizationType = CustomizationType.Plate;
    private const int CustomizationPriceKey = 33;
    private const int CustomizationDiamondsKey = 126;
    public int Price = 0;
    public bool Bought;
    public int PartId;
    public int DaimondPrice = 0;
    public GameObject SelectButton;
	public CustomizationStoreManager manager;


    public enum CustomizationType
    {
        Plate,
        Text
    }


    void BuyOrSelectCustomizationPart()
    {

        // A result of -1 from getBoughtPlate means the plate is not owned; any other value selects
        // it.
        if (GlobalData.Instance.getBoughtPlate(PartId) == -1) // not bought
        {
            // A coin price of zero sends the part down the diamond path.
            if (Price == 0)
            {
                Debug.Log("Hellllo");
                this.BuyOrSelectCustomizationPartWithDiamonds();
                return;
            }


            // The last argument is true for a coin purchase and false for diamonds.
            manager.BuyPlate(PartId, getCoinPrice(), true);
        }
        else
        {
			Debug.Log("sending to manager");
            manager.setCurrentPlate(PartId);
        }
    }

    void BuyOrSelectCustomizationPartWithDiamonds()
    {
        if (GlobalData.Instance.getBoughtPlate(PartId) == -1) // not bought
        {
            manager.BuyPlate(PartId, getDiamondPrice(), false);
        }
        else
            manager.setCurrentPlate(PartId);
    }

    void Start()
    {
        // A price of 50 becomes 1650 here, and getCoinPrice returns 1650 / 33 = 50.
        Price = Price * CustomizationPriceKey;
        DaimondPrice = DaimondPrice * CustomizationDiamondsKey;
    }

    public int getCoinPrice()
    {
        return Price / CustomizationPriceKey;
    }

    public int getDiamondPrice()
    {
        return DaimondPrice / CustomizationDiamondsKey;
    }
}
