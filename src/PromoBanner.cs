/*
 * Banner that, when tapped, looks up the main menu manager, opens menu 5 through it, and then
 * deactivates its own object.
 */
using UnityEngine;

public class PromoBanner : MonoBehaviour
{
    MainMenuManager mmm;
    // Use this for initialization
    void Start()
    {
        mmm = GameObject.Find("_MainMenuManager").GetComponent<MainMenuManager>();
    }

    public void GoToStore()
    {
        GameObject.Find("_MainMenuManager").GetComponent<MainMenuManager>().GoToMenuNoEnum(5, false);
        Hide();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

}
