/*
 * Runs the plate screen of the customization menu. It pages through groups of plate buttons,
 * labels each button in Arabic or English by ownership and price, and puts the chosen plate
 * texture on a shared material. GlobalData holds and persists which plates are owned and which one
 * is selected. A purchase takes two steps: BuyPlate checks the balance and stores the plate index
 * in partId. The confirmation popup then calls ConfirmBuyWIthCoins or ConfirmBuyWithDiamonds,
 * which record the plate, charge its price and select it.
 */
using UnityEngine;
using ArabicSupport;

public class CustomizationStoreManager : MonoBehaviour
{
	public Material CurrentUsedPlate;
	public Texture[] Plates;
	public GameObject[] Batches;
	private int CurrentBatchId=0;
	
	public Transform PlatesMenu;
	public Vector3 PlatesMenuPos;
	private int PreviousSelected=0;
	private int partId;
	private int coins;

	public Vector3 currentBatchPos=new Vector3(1.11f,1.79f,0f);
	public Vector3 batchHidePos=new Vector3(1000f,1000f,0f);

	public MainMenuManager mmm;

	public CustomizationPartDetails[] PlatesDetails;

	public void Start()
	{
		Invoke("SetPlates",0.5f);
	}

	public void SetPlates()
	{
		// The loop starts at 1, so only the first group stays where the scene placed it;
		// CurrentBatchId starts at 0 to match.
		for(int i = 1; i < Batches.Length; i++)
		{
			Batches[i].transform.localPosition = batchHidePos;

		}

		if(PlayerPrefs.GetString("Language","Arabic")=="Arabic")
		{
			PlatesDetails[0].SelectButton.GetComponentInChildren<tk2dTextMesh>().text = ArabicFixer.Fix("إختر");
		}else
		{
			PlatesDetails[0].SelectButton.GetComponentInChildren<tk2dTextMesh>().text = "Select";

		}

		// Plate 0 is labelled as selectable without checking ownership; GlobalData also marks it
		// owned on a fresh install.
		PlatesDetails[0].SelectButton.transform.GetChild(0).gameObject.SetActive(false);
		for(int i=1;i<PlatesDetails.Length;++i)
		{
			if(GlobalData.Instance.getBoughtPlate(i)==1)
			{
				PlatesDetails[i].Bought=true;
				if(PlayerPrefs.GetString("Language","Arabic")=="Arabic")
				{
					PlatesDetails[i].SelectButton.GetComponentInChildren<tk2dTextMesh>().text = ArabicFixer.Fix("إختر");
				}else
				{
					PlatesDetails[i].SelectButton.GetComponentInChildren<tk2dTextMesh>().text = "Select";
					
				}
				PlatesDetails[i].SelectButton.transform.GetChild(0).gameObject.SetActive(false);
			}
			else
			{
				// An unbought plate shows its coin price, or its diamond price when the coin price
				// is 0.
				if(PlatesDetails[i].getCoinPrice()!=0)
					PlatesDetails[i].SelectButton.GetComponentInChildren<tk2dTextMesh>().text =PlatesDetails[i].getCoinPrice().ToString();
				else
					PlatesDetails[i].SelectButton.GetComponentInChildren<tk2dTextMesh>().text = PlatesDetails[i].getDiamondPrice().ToString();
				
			}
		}
		
		// PreviousSelected is set to the saved id first, so setCurrentPlate takes its equal-id
		// branch and only marks that plate as selected.
		this.PreviousSelected=GlobalData.Instance.CurrentPlateId;
		setCurrentPlate(this.PreviousSelected);
	}
	
	/// <summary>
	/// Puts plate _id's texture on the shared material. Switching to another plate relabels the old
	/// one as selectable and the new one as selected, then saves the id in GlobalData. Choosing the
	/// current plate again only refreshes its label and hides its first child.
	/// </summary>
	public void setCurrentPlate(int _id)
	{
		CurrentUsedPlate.SetTexture("_MainTex",Plates[_id]);
		if(this.PreviousSelected != _id)
		{
			if(PlayerPrefs.GetString("Language","Arabic")=="Arabic")
			{
				this.PlatesDetails[this.PreviousSelected].SelectButton.GetComponentInChildren<tk2dTextMesh>().text = ArabicFixer.Fix("إختر");
				PlatesDetails[_id].SelectButton.GetComponentInChildren<tk2dTextMesh>().text = ArabicFixer.Fix("مختار");
			}else
			{
				this.PlatesDetails[this.PreviousSelected].SelectButton.GetComponentInChildren<tk2dTextMesh>().text = "select";
				
				PlatesDetails[_id].SelectButton.GetComponentInChildren<tk2dTextMesh>().text = "selected";
			}
			this.PreviousSelected=_id;
			
			GlobalData.Instance.CurrentPlateId=_id;
			Debug.Log(GlobalData.Instance.CurrentPlateId);
		}else
		{
			PlatesDetails[_id].SelectButton.transform.GetChild(0).gameObject.SetActive(false);
			if(PlayerPrefs.GetString("Language","Arabic")=="Arabic")
			{
				PlatesDetails[_id].SelectButton.GetComponentInChildren<tk2dTextMesh>().text = ArabicFixer.Fix("مختار");
			}else
			{					
				PlatesDetails[_id].SelectButton.GetComponentInChildren<tk2dTextMesh>().text = "selected";
			}
		}

	}

	public void ShowNextBatch()
	{
		// Hides the group now shown and shows the next one; at the last group nothing changes.
		if(CurrentBatchId < Batches.Length - 1)
		{
			Batches[CurrentBatchId].transform.localPosition = batchHidePos;
			CurrentBatchId++;
			Batches[CurrentBatchId].transform.localPosition = currentBatchPos;
		}

	}
	
	public void ShowPreviousBatch()
	{
		
		// At the first group nothing changes.
		if(CurrentBatchId > 0)
		{
			Batches[CurrentBatchId].transform.localPosition = batchHidePos;
			CurrentBatchId--;
			Batches[CurrentBatchId].transform.localPosition = currentBatchPos;
		}

	}
	public void ShowPlatesMenu()
	{
		this.PlatesMenu.position = PlatesMenuPos;
	}
	
	public void HidePlatesMenu()
	{
		// Hiding moves the menu to y = 1000 instead of deactivating it.
		this.PlatesMenu.position = new Vector3(0, 1000, 0);		
	}

	/// <summary>
	/// Returns true when the balance in the chosen currency covers _price and the confirmation
	/// popup has been opened; nothing is charged here. Otherwise it sets the currency that the
	/// not-enough popup reports and returns false.
	/// </summary>
	public bool BuyPlate(int _partId,int _price,bool _CoinsUsed)
	{
		Debug.Log("call from buyplate");
		if(_CoinsUsed)
		{
			if(GlobalData.Instance.Coins>=_price)
			{
				this.partId=_partId;
				if(_CoinsUsed)
				{
					// The popup's OK action later calls this method, which reads the partId stored
					// just above.
					MsgBoxIsSure.okFuntion=this.ConfirmBuyWIthCoins;
				}else
				{
					MsgBoxIsSure.okFuntion=this.ConfirmBuyWithDiamonds;
				}
				this.mmm.ConfirmationPopUp();
				return true;
			}else
			{
				MsgBoxNotEnough.vr=VirtualCurrency.coins;
				this.mmm.NotEnoughPopUp();
				return false;
			}

		}else
		{
			if(GlobalData.Instance.Diamonds>=_price)
			{
				this.partId=_partId;
				if(_CoinsUsed)
				{
					MsgBoxIsSure.okFuntion=this.ConfirmBuyWIthCoins;
				}else
				{
					MsgBoxIsSure.okFuntion=this.ConfirmBuyWithDiamonds;
				}
				this.mmm.ConfirmationPopUp();
				return true;
			}else
			{
				MsgBoxNotEnough.vr=VirtualCurrency.gems;
				this.mmm.NotEnoughPopUp();	
				return false;

			}
		}
	}
	
	/// <summary>
	/// Records the plate as bought and resets its label. It then subtracts the plate's own diamond
	/// price and selects the plate, so setCurrentPlate updates both the old and the new labels.
	/// </summary>
	public void ConfirmBuyWithDiamonds()
	{
		GlobalData.Instance.setBoughtPlates(partId);
		
		PlatesDetails[partId].SelectButton.GetComponentInChildren<tk2dTextMesh>().text = "select";
		PlatesDetails[partId].SelectButton.transform.GetChild(0).gameObject.SetActive(false);
		
		GlobalData.Instance.Diamonds-=PlatesDetails[partId].getDiamondPrice();
		this.setCurrentPlate(partId);
	}
	public void ConfirmBuyWIthCoins()
	{
		GlobalData.Instance.setBoughtPlates(partId);
		
		PlatesDetails[partId].SelectButton.GetComponentInChildren<tk2dTextMesh>().text = "select";
		PlatesDetails[partId].SelectButton.transform.GetChild(0).gameObject.SetActive(false);
		
		GlobalData.Instance.Coins-=PlatesDetails[partId].getCoinPrice();
		this.setCurrentPlate(partId);
	}
	
}
