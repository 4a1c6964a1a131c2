/*
 * Opens the on-screen keyboard for plate text, closes the plates menu and puts the camera animator
 * into text mode. Update then polls the keyboard and passes the entered text to TestDrawing.
 */
using UnityEngine;

public class EnterKeyboardText : MonoBehaviour {
	
	TouchScreenKeyboard keyboard;
	public TestDrawing text2Texture;
	public ShowOrHidePlatesMenu PlatesMenu;
	bool keyboardOpened = false;
	
	public void OpenKeyboard(){
		keyboard = TouchScreenKeyboard.Open("");
		keyboardOpened = true;
		
		if(PlatesMenu.PlatesShown){
			
			PlatesMenu.showOrHidePlatesMenu();
		}
		Camera.main.transform.root.GetComponent<Animator>().SetBool("Camera Text", true);
	}
	
	// Update is called once per frame
	void Update () {
		if (keyboard != null)
		{
			if (keyboard.done && keyboardOpened)
			{
				// Canceled input sends no text.
				if (keyboard.wasCanceled == false)
				{
					if(keyboard.text.Length > 22)
					{
						// Send at most 22 characters.
						text2Texture.ConfirmChangeText(keyboard.text.Substring(0, 22));
					}
					else
					text2Texture.ConfirmChangeText(keyboard.text);
					
					keyboard = null;
					keyboardOpened = false;
				}
				// The camera leaves text mode whether the input was confirmed or canceled.
				Camera.main.transform.root.GetComponent<Animator>().SetBool("Camera Text", false);
			}
		}
	}
}
