/*
 * HideButton switches between the customization menu and a full showcase view of the car. When the
 * main camera's Animator has Plate Customization or Camera Text set, it acts as the customization
 * menu's quit button instead. isPanelHidden records which view is active. Each toggle reparents
 * this button, switches the menu root and the other camera, sets the Animator's showCase flag and
 * resizes the button's collider.
 */
using UnityEngine;

public class FullCarMode : MonoBehaviour {
	private bool isPanelHidden,isCustomizationShown;
	public Transform customizeMenu;
	public GameObject otherCamera;

	public MenuButton CustimizationMenuQuitButton;

	void HideButton()
	{

		if (Camera.main.transform.root.GetComponent<Animator> ().GetBool ("Plate Customization") ||Camera.main.transform.root.GetComponent<Animator> ().GetBool ("Camera Text"))
		{
			CustimizationMenuQuitButton.ShowThisMenu();
			
		}
		else
		{
			
			Debug.Log ("Call");
			
			if(isPanelHidden)
			{
				
				// The button is reattached under the menu root only after it comes back. In the
				// other branch it is detached before the root is deactivated, so it stays active
				// while the menu is hidden.
				this.transform.parent = customizeMenu.root;
				
				customizeMenu.root.gameObject.SetActive(true);


				Camera.main.transform.root.GetComponent<Animator> ().SetBool ("showCase", false);
				otherCamera.SetActive(false);
				this.GetComponent<BoxCollider>().size = new Vector3 (7.02f, 5.1f, 1);
				
				isPanelHidden = false;
			}
			
			else
			{
				
				this.transform.parent = null;
				
				customizeMenu.transform.root.gameObject.SetActive(false);


				Camera.main.transform.root.GetComponent<Animator> ().SetBool ("showCase", true);
				otherCamera.SetActive(true);
				this.GetComponent<BoxCollider> ().size = new Vector3 (10, 7, 1);
				
				isPanelHidden = true;
				
			}
		}
		
	}

}
