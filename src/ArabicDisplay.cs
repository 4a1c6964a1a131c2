/*
 * Puts an Arabic string, shaped by ArabicFixer, into a tk2d text mesh when the saved language is
 * Arabic or the object is tagged "language"; otherwise it only resets the letter spacing. Awake
 * applies the inspector string, and ShowText applies a new one later.
 */
using UnityEngine;
using ArabicSupport;

public class ArabicDisplay : MonoBehaviour {

	public string ArabicString;
    tk2dTextMesh textMesh ;
	void Awake()
    {
        textMesh = gameObject.GetComponent<tk2dTextMesh>();
	    // A missing "Language" key counts as Arabic, so a fresh install shows Arabic text.
	    if(PlayerPrefs.GetString("Language","Arabic")=="Arabic" || gameObject.CompareTag("language"))
		{
				if (textMesh != null)
				{
					textMesh.Spacing = -0.02f;
					textMesh.text = ArabicFixer.Fix(ArabicString);
				}
		}

		else
		{
			if (textMesh != null)
			{
				textMesh.Spacing = 0f;
			}
		}

    }
    public void ShowText(string araString)
    {
    	if(PlayerPrefs.GetString("Language","Arabic")=="Arabic" || gameObject.CompareTag("language"))
		{
        textMesh.text = ArabicFixer.Fix(araString );
    	textMesh.Spacing = -0.02f;

    	 textMesh.Commit();
		}else
		{
			textMesh.Spacing = 0f;
		}
    }
}
