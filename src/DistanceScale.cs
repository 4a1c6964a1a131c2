/*
 * Writes a distance score to a text mesh with a metre suffix, so "120" shows as "120 m".
 */
using UnityEngine;

public class DistanceScale : MonoBehaviour
{
    public tk2dTextMesh textDisplay;
    public float maxfontscaling = 5.0f;
    public float fontScaleTime = 1.0f;

    public void ShowScoreAnimation(string scoreText)
    {
        textDisplay.text = scoreText + " m";
    }

}
