/*
 * Shows one of a set of configured popup messages in a text mesh, reshaping the text with
 * ArabicFixer when the saved language is Arabic, and hides the popup by moving it off to the side.
 */
using UnityEngine;
using ArabicSupport;

public class AdsPopupMsgs : MonoBehaviour {
	public tk2dTextMesh message;
    public string[] messageTxt;

    public void ShowMessage(int msgId=0)
    {
        // An id outside the array, or a missing text mesh, leaves the current text as it is.
        if (message && msgId >= 0 && msgId < messageTxt.Length)
        {
            if(PlayerPrefs.GetString("Language", "Arabic")=="Arabic")
            { message.text = ArabicSupport.ArabicFixer.Fix(messageTxt[msgId]); 
            }

            else
                message.text = messageTxt[msgId];
        }
    }

    public void Hide()
    {
        // Only x changes, to 1000, which puts the popup far outside the visible area; y and z are
        // kept.
        transform.localPosition = new Vector3(1000, transform.localPosition.y, transform.localPosition.z);

    }
}
