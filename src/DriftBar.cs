/*
 * Moves a bar sprite left to show a draining meter and right to refill it. Depletion begins
 * startDepletionTime seconds after Start and then moves the sprite every frame until its local x
 * reaches endPoint. While other code sets isFilling, the sprite moves back toward the world x it
 * had at Start.
 */
using UnityEngine;

public class DriftBar : MonoBehaviour
{
    public tk2dSprite barSprite;
    public float FillRate = 1.0f;
    public float DepletionRate = 2.0f;
    public float endPoint = -3;
    public int startDepletionTime = 5;

    public bool isFilling = false;
    bool startDepletion = false;
    Vector3 initPosition;

    void Start()
    {
        initPosition = barSprite.transform.position;

        Invoke("StartDepletion", startDepletionTime);
    }

    void StartDepletion()
    {
        startDepletion = true;
    }

    void Update()
    {
        if (startDepletion && barSprite != null)
        {
            if (barSprite.transform.localPosition.x > endPoint)
            {
                // The speed is DepletionRate units per second. When this move and the fill below
                // both apply in one frame they add, giving 1 - 2 = -1 unit per second with the
                // defaults, so the bar still drains.
                barSprite.transform.position += Vector3.left * DepletionRate * Time.deltaTime;
            }
            else
            {
                // Stop depletion
            }
        }


        if (isFilling && barSprite != null)
        {
            // Filling stops once the sprite is back at its starting world x, so the bar never
            // grows past where it began.
            if (barSprite.transform.position.x < initPosition.x)
            {
                barSprite.transform.position += Vector3.right * FillRate * Time.deltaTime;
            }
        }
    }
}
