using UnityEngine;

public class AnimationSwitcher : MonoBehaviour {

    public bool isRotateAnimation;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
        // The bool is set on every frame, so changes to isRotateAnimation take effect at once.
        if (isRotateAnimation)
        {
                GetComponent<Animator>().SetBool("showCase", true);
        }
        else
        {
            GetComponent<Animator>().SetBool("showCase", false);
        }
	}

}
