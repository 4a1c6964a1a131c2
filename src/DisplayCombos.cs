/*
 * Queues stunt text and score pairs and shows them one at a time. AddStuntScore appends to the
 * list. Three seconds after Start, a coroutine begins checking the list every half second. On each
 * check it takes the oldest entry, hands its text and score to the fade and drop-down displays,
 * pulses the multiplier display, and removes the entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ArabicSupport;

[System.Serializable]
public class StuntScore
{

    public string stuntText;
    public string stuntScore;

}

public class DisplayCombos : MonoBehaviour
{
    public TextFadeInOut infoText;
    public TextDropDown scoreText;
    public TextMultiplierDisplay multiplierText;

    public List<StuntScore> stuntScores;

    // Use this for initialization
    void Start()
    {
		StartCoroutine(DisplayStuntScores());
    }

    /// <summary>
    /// Runs for the life of the component. At most one entry is shown per half-second tick, so a
    /// burst of three stunts takes about 1.5 seconds to drain.
    /// </summary>
    IEnumerator DisplayStuntScores()
    {
        yield return new WaitForSeconds(3);

        while (true)
        {
            if (stuntScores.Count > 0)
            {
                infoText.SetText(stuntScores[0].stuntText);
                scoreText.SetText(stuntScores[0].stuntScore);

                infoText.StartEffect();
                scoreText.StartEffect();
                multiplierText.StartEffect();

                // Removing index 0 keeps the queue first-in, first-out.
                stuntScores.RemoveAt(0);
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    public void AddStuntScore(string stext, string sScore)
    {
        StuntScore newStunt = new StuntScore();
        newStunt.stuntScore = sScore;
        newStunt.stuntText = stext;

        stuntScores.Add(newStunt);
    }

}
