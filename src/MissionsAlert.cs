/*
 * On enable, shows the first child as an alert badge only when the current mission set is
 * finished. A button press hides the badge, but only in that finished state. The handler is added
 * on enable and removed on disable, so it is registered once per activation.
 */
using UnityEngine;

public class MissionsAlert : MonoBehaviour {

	public MissionsManager mm;
	
	void OnEnable()
	{
		mm = GlobalData.Instance.mm;
		if (mm.IsMissionSetFinished) 
		{
			transform.GetChild(0).gameObject.SetActive(true);
		}
		else 
		{
			transform.GetChild(0).gameObject.SetActive(false);
		}
		GetComponent<tk2dButton>().ButtonDownEvent += HideAlert;	
	}
	
	void OnDisable()
	{
		GetComponent<tk2dButton>().ButtonDownEvent -= HideAlert;	
	}
	
	void HideAlert(tk2dButton button)
	{
		if(!mm.IsMissionSetFinished) return;
		transform.GetChild(0).gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
