/*
 * Shows the drift label and score fully opaque while GameInfo's last drift score is positive, and
 * hides them once it is zero or below. It checks every frame while the score is positive;
 * otherwise it waits two seconds before setting alpha to 0.
 */
using UnityEngine;
using System.Collections;

public class TextDriftScoreDisplay : MonoBehaviour
{

    public tk2dTextMesh infoText;
    public tk2dTextMesh scoreText;

    public GameInfo gameInfo;

    // Use this for initialization
    void Start()
    {

        StartCoroutine(ScoreEffect());

    }

    IEnumerator ScoreEffect()
    {
        while (true)
        {
            if (gameInfo.lastDriftScore > 0)
            {
                infoText.color = new Color(infoText.color.r, infoText.color.g, infoText.color.b, 1);
                scoreText.color = new Color(scoreText.color.r, scoreText.color.g, scoreText.color.b, 1);
				yield return null;
            }
            else
            {
                // The wait comes before the hide, so the text stays up two seconds after the score
                // drops. A return to a positive score is only noticed after that wait.
                yield return new WaitForSeconds(2);
                infoText.color = new Color(infoText.color.r, infoText.color.g, infoText.color.b, 0);
                scoreText.color = new Color(scoreText.color.r, scoreText.color.g, scoreText.color.b, 0);
            }
        }
    }
}
