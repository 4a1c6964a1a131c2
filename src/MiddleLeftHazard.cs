/*
 * Toggles a hazard-light object on and off and dims or brightens its button sprite to match.
 * Update looks up the indicator by name each frame until it is found, so a toggle does nothing to
 * the lights before that object exists.
 */
using UnityEngine;

public class MiddleLeftHazard : MonoBehaviour
{
    public GameObject flasherHazard;
    public GameObject flasherButton;
    GameObject camIn;
    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
        if (flasherHazard == null)
        {
            flasherHazard = GameObject.Find("Indicator Holder");
        }
    }

    void hazardLightOnOff()
    {
       
        // Color is a struct, so the changed alpha only takes effect once it is assigned back to
        // the sprite.
        Color colr = flasherButton.GetComponent<tk2dSprite>().color;

        if ( flasherHazard != null && flasherHazard.activeSelf)
        {
            Debug.Log("160");
           // Switching off lowers alpha by 0.5 and switching on raises it by 0.5.
           colr.a -= 0.5f;
            flasherButton.GetComponent<tk2dSprite>().color = colr;
            flasherHazard.SetActive(false);
        }
        else if (flasherHazard != null)
        {
            flasherHazard.SetActive(true);
            colr.a += 0.5f;
            flasherButton.GetComponent<tk2dSprite>().color = colr;
            Debug.Log("255");
        }
        
    }
}
