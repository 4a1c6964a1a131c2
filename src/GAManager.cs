/*
 * Keeps one analytics object alive across scene loads and destroys duplicates. It dispatches
 * queued hits and starts a session on Start, and stops the session on destroy.
 */
using UnityEngine;

public class GAManager : MonoBehaviour {

	private GoogleAnalyticsV3 gav3;

	static GAManager instance;
	void Awake()
	{
		if (instance) {
			Destroy (this.gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}

	void Start () {
		gav3 = gameObject.GetComponent <GoogleAnalyticsV3>();
		gav3.DispatchHits ();
		gav3.StartSession ();
	}
	
	void OnDestroy () {
		if(gav3 != null)
			gav3.StopSession();
	}
}
