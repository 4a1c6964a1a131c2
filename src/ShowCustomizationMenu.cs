/*
 * When the menu is ready, flips the plates menu between shown and hidden.
 */
using UnityEngine;

public class ShowCustomizationMenu : MonoBehaviour
{
    public ShowOrHidePlatesMenu platesMenuControl;

    public void OnMenuReady()
    {
        platesMenuControl.showOrHidePlatesMenu();
    }
}
