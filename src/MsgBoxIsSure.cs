/*
 * Confirmation box: Ok runs the static okFuntion set by the caller, then closes the box through
 * the menu manager. Disabling clears the callback, so a later box cannot rerun an earlier action.
 */
using UnityEngine;

public class MsgBoxIsSure : MonoBehaviour {
	
	public static System.Action okFuntion;
	
	void OnEnable()
	{
		
	}
	
	void OnDisable()
	{
		okFuntion = null;	
	}
	
	public void HideMsg()
	{
		GameObject.Find("_MainMenuManager").GetComponent<MainMenuManager>().ConfirmationPopUp();
	}
	
	public void Ok()
	{
		if(okFuntion != null) okFuntion();
		HideMsg();
	}
}
