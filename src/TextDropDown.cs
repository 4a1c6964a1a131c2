/*
 * Animates a score label that fades in and out while it drops from local y 1.9 to 1.5 over 0.4
 * seconds. SetText reshapes the text with ArabicFixer when the saved language is Arabic.
 */
using UnityEngine;
using ArabicSupport;

public class TextDropDown : MonoBehaviour
{

    public tk2dTextMesh scoreText;

    public void StartEffect()
    {
        // Alpha ping-pongs between 0 and 1 with a repeat count of 2, while the drop below runs
        // once.
        LeanTween.value(gameObject, 0, 1, 0.4f).setLoopPingPong().setRepeat(2).setOnUpdate(ChangeTextAlpha);
        // Both tweens start together on the same object, so the fade and the drop play at the same
        // time.
        LeanTween.value(gameObject, 1.90f, 1.50f, 0.4f).setEase(LeanTweenType.linear).setOnUpdate(ChangeTextPosition);
    }

    public void ChangeTextAlpha(float val)
    {
        scoreText.color = new Color(scoreText.color.r, scoreText.color.g, scoreText.color.b, val);
    }
    public void ChangeTextPosition(float val)
    {
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, val, gameObject.transform.localPosition.z);
    }

    public void SetText(string showText)
    {
        // With no saved Language key the default is Arabic, so the text is reshaped unless English
        // or another language was stored.
        if (PlayerPrefs.GetString("Language", "Arabic") == "Arabic")
            scoreText.text = ArabicSupport.ArabicFixer.Fix(showText, false, false);
        else
            scoreText.text = showText;
    }

}
