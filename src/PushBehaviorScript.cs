/*
 * Holds a Parse installation object and two sent flags; its Start and FixedUpdate do nothing.
 */
using UnityEngine;
using Parse;

public class PushBehaviorScript : MonoBehaviour
{

    private bool tokenSent, idfaSent;
    public ParseObject currentInstallation;
    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {

    }
}
