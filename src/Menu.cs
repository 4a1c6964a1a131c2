/*
 * One screen of the main menu, shown and hidden by moving its local position between showLocation
 * and hideLocation rather than by deactivating it. Awake finds the MainMenuManager by tag.
 * ReturnBackMenu asks that manager to go to prevMenuId, and does nothing if none was found.
 */
using UnityEngine;


public class Menu : MonoBehaviour
{
    private MainMenuManager menuManager;
    public int menuId;
    public int prevMenuId;
    public bool hasBackground;
    public bool hasBack;
    public bool hasNext;
    public bool hasLowerBar;

    public Vector3 hideLocation = new Vector3(0, 1000, 0);
    public Vector3 showLocation = new Vector3(0, 0, 0);

    void Awake()
    {
        menuManager = GameObject.FindGameObjectWithTag("MainMenu").GetComponent<MainMenuManager>();
    }

    public void HideMenu()
    {
        this.transform.localPosition = hideLocation;
    }

    /// <summary>
    /// Lets other components on this object react through an OnMenuReady method; no receiver is
    /// required.
    /// </summary>
    public void DoneShowing()
    {
        this.SendMessage("OnMenuReady", SendMessageOptions.DontRequireReceiver);
    }

    public void ShowMenu()
    {
        this.transform.localPosition = showLocation;
    }

    public void ReturnBackMenu()
    {
        if (menuManager != null)
            StartCoroutine(menuManager.GoToMenu(prevMenuId));
    }
}
