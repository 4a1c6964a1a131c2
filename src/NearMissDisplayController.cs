/*
 * Counts near misses into a capped multiplier and plays a sound for each one. ShowNearMiss raises
 * the multiplier by one until it reaches maxNearMissMultiplier and then only plays the sound.
 */
using UnityEngine;
using System.Collections;

public class NearMissDisplayController : MonoBehaviour
{
    public tk2dTextMesh NearMissText;
    public tk2dTextMesh nearMissRewardText;
    public AudioClip nearMissSound;
    int nearMissMultiplier = 1;
    public int maxNearMissMultiplier = 9;

    public int nearMissCurrentMultiplier
    {
        get
        {
            return nearMissMultiplier;
        }

        set
        {
            nearMissMultiplier = value;
        }
    }

    public IEnumerator ShowNearMiss(int reward = 0)
    {
        // With the default cap of 9, the multiplier climbs from 1 up to 9 and then stays at 9.
        if (nearMissCurrentMultiplier < maxNearMissMultiplier)
        {
            nearMissCurrentMultiplier += 1;
        }

        audio.PlayOneShot(nearMissSound);

        // All of the work is done before this single yield.
        yield return null;
    }

    void HideNearMiss()
    {
        // Hiding moves the label to local x -10.
        NearMissText.transform.localPosition = new Vector3(-10, 0, 0);
    }


}
