/*
 * Keeps a list of child power-up elements. Activating one expands it and restacks the list;
 * activating the one already expanded buys it a level. Reaching level 4 is logged to Flurry and
 * Google Analytics.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerUpsMenu : MonoBehaviour 
{
    /// <summary>
    /// Indexed by the id passed to ActivatePowerUp, so the child order from FindChildsWithTag must
    /// match the ids.
    /// </summary>
    List<Transform> powerUps = new List<Transform>();

    public GoogleAnalyticsV3 gav3;

    public float spacing = 0.5f;
    public string elementsTag;

    /// <summary>
    /// Starts at 0, so activating id 0 first buys a level without expanding.
    /// </summary>
    int expandedPowerUp;

    const float _STARTING_ELEMENT_POSITION_Y = 2.5f;
    const float _SPACING_AFTER_EXPAND = 2.5f;
    
    void Start()
    {
        powerUps.AddRange(gameObject.transform.FindChildsWithTag(elementsTag));
    }

    public void ActivatePowerUp(int id)
    {
        if(id == expandedPowerUp)
            BuyLevelUp(id);
        else
            Expand(id);
    }

    void BuyLevelUp(int puID)
    {
        PowerUpElement ele = powerUps[puID].GetComponent<PowerUpElement>();

        ele.LevelUp();

        if(ele.currentPowerUpLevel == 4)
        {
            FlurryAnalytics.Instance().LogEvent("trig_powerup_" + ele.id);
                       
            gav3.LogEvent(new EventHitBuilder()
                          .SetEventCategory("Triggerable")
                          .SetEventAction("PowerUp").SetEventLabel(ele.id.ToString()));
        }
    }

    void Expand(int puID)
    {
        PowerUpElement ele = powerUps[puID].GetComponent<PowerUpElement>();

        powerUps.ForEach(pu => pu.GetComponent<PowerUpElement>().CollapseElement());

        ele.ExpandElement();

        float newTransY = _STARTING_ELEMENT_POSITION_Y;

        // Elements stack down from y 2.5, and the expanded one takes spacing times 2.5. With
        // spacing 0.5 and puID 1, the positions are 2.5, 2.0, 0.75 and 0.25.
        for (int i = 0; i < powerUps.Count; i++)
		{
            powerUps[i].localPosition = new Vector3(powerUps[i].localPosition.x, newTransY, powerUps[i].localPosition.z);

            if (puID == i)
                newTransY -= spacing * _SPACING_AFTER_EXPAND;
            else
                newTransY -= spacing;
		}

        expandedPowerUp = puID;
    }
}
