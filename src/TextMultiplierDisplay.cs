/*
 * Shows a combo multiplier that grows by one with each StartEffect call and drops back to zero
 * after multiplierResetTime seconds with no new call. Each call restarts the timer, resets the
 * text to half scale, writes "x N" and pulses the size and alpha.
 */
using UnityEngine;

public class TextMultiplierDisplay : MonoBehaviour
{

    public tk2dTextMesh multiplierText;
    public int currentMultiplier = 0;
    float multipliertimer = 0;
    public float multiplierResetTime=3;

    public void StartEffect()
    {
        // Example with the default reset time of 3: stunts within three seconds of each other show
        // x 1, x 2 and x 3. After a three-second gap the next one shows x 1 again.
        currentMultiplier += 1;
        multipliertimer = 0;
        multiplierText.scale = new Vector3(0.5f, 0.5f, 1);

        if (currentMultiplier > 0)
            SetText("x " + currentMultiplier.ToString());

        // Size pulses between 0.5 and 0.8, because the scale was set to 0.5 just above.
        LeanTween.value(gameObject, multiplierText.scale.x, multiplierText.scale.x + 0.3f, 0.4f).setLoopPingPong().setRepeat(2).setOnUpdate(ChangeTextSize);
        LeanTween.value(gameObject, 0, 1, 0.4f).setLoopPingPong().setRepeat(2).setOnUpdate(ChangeTextAlpha);
    }

    public void ChangeTextSize(float val)
    {
        multiplierText.scale = new Vector3(val, val, multiplierText.scale.z);
    }
    public void ChangeTextAlpha(float val)
    {
        multiplierText.color = new Color(multiplierText.color.r, multiplierText.color.g, multiplierText.color.b, val);
    }

    public void SetText(string showText)
    {
        multiplierText.text = showText;
    }

    void Update()
    {
        // The timer only runs while a multiplier is showing, and it resets to zero on every
        // StartEffect.
        if (currentMultiplier > 0)
        {
            multipliertimer += Time.deltaTime;
        }

        if (multipliertimer >= multiplierResetTime)
        {
            currentMultiplier = 0;
            multipliertimer = 0;
        }
    }
}
