/*
 * Each call flips the plates menu: it is shown at MenuShowPos or parked at y 1000. The "Plate
 * Customization" flag on the animator at the main camera's root is set to match, and "Camera Text"
 * is cleared either way. PlatesShown records the current state.
 */
using UnityEngine;

public class ShowOrHidePlatesMenu : MonoBehaviour {

    public bool PlatesShown = false;
    public Vector3 MenuShowPos;
    public Transform PlatesMenu;

    public void showOrHidePlatesMenu()
    {
        if (PlatesShown == false)
        {
            PlatesMenu.localPosition = MenuShowPos;
            Camera.main.transform.root.GetComponent<Animator>().SetBool("Plate Customization", true);
            if (Camera.main.transform.root.GetComponent<Animator>().GetBool("Camera Text") == true)
            {
                Camera.main.transform.root.GetComponent<Animator>().SetBool("Camera Text", false);
            }
            PlatesShown = true;
        }
        else
        {
            // y 1000 places the menu out of view.
            PlatesMenu.localPosition = new Vector3(0f, 1000f, 0f);
            Camera.main.transform.root.GetComponent<Animator>().SetBool("Plate Customization", false);
            if (Camera.main.transform.root.GetComponent<Animator>().GetBool("Camera Text") == true)
            {
                Camera.main.transform.root.GetComponent<Animator>().SetBool("Camera Text", false);
            }
            PlatesShown = false;
        }
    }
}
