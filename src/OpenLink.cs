using UnityEngine;


/// <summary>
/// Button that marks itself once clicked, using a PlayerPrefs key named after the object.
/// </summary>
public class OpenLink : MonoBehaviour {

    public string iosLink;
    public string androidLink;
    // Use this for initialization
    void Start()
    {
        // if the button has been clicked before;
        if (PlayerPrefs.HasKey(gameObject.name))
        {
            // Child 0 is the clicked mark.
            transform.GetChild(0).gameObject.SetActive(true);
        }

        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    void GoToLink()
    {
        // Only androidLink is opened; iosLink is not read here.
        Application.OpenURL(androidLink);
        PlayerPrefs.SetInt(gameObject.name, 1);
    }

}
