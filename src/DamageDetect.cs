/*
 * Tracks whether the player car has crashed and plays the crash sequence. The sequence swaps the
 * intact renderer for the crash renderer, shows a brief white full-screen flash, plays smoke and
 * sound, and starts the GameInfo GameEnd coroutine. A crash comes from a DamagingTrigger trigger,
 * from a call to CrashCar, or from a collision with a damaging object or traffic car whose force
 * exceeds MaxDamageResistence. OnCollisionEnter only records the collision, and the next
 * FixedUpdate measures its force. canCrash and isCrashed gate every path, so the sequence runs
 * once until isCrashed is set back to false.
 */
using UnityEngine;

public class DamageDetect : MonoBehaviour
{

    public Renderer mainRenderer;
    public Renderer crashRenderer;
    public ParticleSystem smokeParticles;
    public AudioSource crashSound;

    /// <summary>
    /// Compared against the measured force magnitude divided by 1000.
    /// </summary>
    public float MaxDamageResistence = 2000;
    private bool crashed = false;
    public bool isCrashed { get { return crashed; } set { crashed = value; } }
    private GUITexture flashTex = new GUITexture();
    private Color flashColor = new Color(1F, 1F, 1F, 0.8F);
    public bool canCrash = true;


    //colider
    private bool fCollided;
    private Vector3 fLastVel;
    private Collision fCollision;


    private GameInfo gameInfo;

    void Awake()
    {

        // A 1x1 white texture stretched over the screen through pixelInset forms the flash
        // overlay, which starts disabled.
        Texture2D tempTexture = new Texture2D(1, 1);
        tempTexture.SetPixel(0, 0, Color.white);
        tempTexture.Apply();

        GameObject flashObj = new GameObject("Flash");
        flashObj.transform.localScale = new Vector3(0, 0, 1);
        flashTex = flashObj.AddComponent<GUITexture>();
        flashTex.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
        flashTex.color = flashColor;
        flashTex.texture = tempTexture;
        flashTex.enabled = false;



        mainRenderer.enabled = true;
        crashRenderer.enabled = false;

    }
    void Start()
    {
        gameInfo = GameObject.FindGameObjectWithTag("GameInfo").GetComponent<GameInfo>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "DamagingObjects" || collision.gameObject.tag == "TrafficCar")
        {
            fCollision = collision;
            fCollided = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "DamagingTrigger" && canCrash && !isCrashed)
        {
            isCrashed = true;
            mainRenderer.enabled = false;
            crashRenderer.enabled = true;
            flashScreen(0.05f);

            if (gameInfo)
                gameInfo.StartCoroutine("GameEnd");

            if (smokeParticles)
                smokeParticles.Play();

            if (crashSound)
                crashSound.Play();
        }
    }

    void FixedUpdate()
    {
        if (fCollided)
        {
            fCollided = false;

            // The velocity change over one physics step, divided by the step time and multiplied
            // by mass, gives the force. For example, mass 1000 losing 10 m/s in 0.02 s gives
            // 500,000, which is 500 after the division by 1000.
            Vector3 impulse = (this.rigidbody.velocity - fLastVel) / Time.fixedDeltaTime;
            Vector3 force = this.rigidbody.mass * impulse;

            OnAfterCollision(fCollision, force);
        }

        // Stored every step, so the next collision is measured against the velocity from the step
        // before it.
        fLastVel = this.rigidbody.velocity;
    }


    private void OnAfterCollision(Collision col, Vector3 force)
    {
        if (canCrash && !isCrashed)
        {
            float totalForceInThouthandKilogramsPerSecond = (force.magnitude) / 1000;

            if (totalForceInThouthandKilogramsPerSecond > MaxDamageResistence)
            {
                isCrashed = true;
                mainRenderer.enabled = false;
                crashRenderer.enabled = true;
                flashScreen(0.05f);

                if (gameInfo)
                    gameInfo.StartCoroutine("GameEnd");

                if (smokeParticles)
                    smokeParticles.Play();

                if (crashSound)
                    crashSound.Play();
            }
        }
    }

    public void CrashCar()
    {
        if (canCrash && !isCrashed)
        {
            isCrashed = true;
            mainRenderer.enabled = false;
            crashRenderer.enabled = true;
            flashScreen(0.05f);

            if (gameInfo)
                gameInfo.StartCoroutine("GameEnd");

            if (smokeParticles)
                smokeParticles.Play();

            if (crashSound)
                crashSound.Play();

        }
    }
    public void ResetToOriginalRenderers()
    {
        mainRenderer.enabled = true;
        crashRenderer.enabled = false;
        flashScreen(0.05f);

        if (smokeParticles)
            smokeParticles.Stop();

        if (crashSound)
            crashSound.Stop();
    }

    public void flashScreen(float duration = 1f)
    {
        flashTex.enabled = true;
        // Invoke counts scaled time, so multiplying by timeScale keeps the flash at about duration
        // real seconds; e.g. 0.05 at timeScale 0.5 waits 0.025 scaled seconds.
        Invoke("stopScreenFlash", duration * Time.timeScale);
    }
    public void stopScreenFlash()
    {
        flashTex.enabled = false;
    }

}
