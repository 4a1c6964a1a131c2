/*
 * Fades a description label in and out in 0.4-second legs and sets its text, reshaping it with
 * ArabicFixer when the saved language is Arabic or none is saved.
 */
using UnityEngine;
using ArabicSupport;

public class TextFadeInOut : MonoBehaviour
{

    public tk2dTextMesh descText;

    public void StartEffect()
    {

        // The alpha tween drives ChangeTextAlpha, which keeps the colour and changes only the
        // alpha.
        LeanTween.value(gameObject, 0, 1, 0.4f).setLoopPingPong().setRepeat(2).setOnUpdate(ChangeTextAlpha);
    }

    public void ChangeTextAlpha(float val)
    {
        descText.color = new Color(descText.color.r, descText.color.g, descText.color.b, val);
    }

    public void SetText(string showText)
    {
        if (PlayerPrefs.GetString("Language", "Arabic") == "Arabic")
            descText.text = ArabicSupport.ArabicFixer.Fix(showText);
        else
            descText.text = showText;
    }
}
