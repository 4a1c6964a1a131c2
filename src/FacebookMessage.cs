using UnityEngine;

public class FacebookMessage : MonoBehaviour {

	public static string messageToSet;
	public tk2dTextMesh textToSet;

	/// <summary>
	/// The text is refreshed on every enable, so messageToSet must be assigned before the object is
	/// activated.
	/// </summary>
	void OnEnable()
	{
		textToSet.text = ArabicSupport.ArabicFixer.Fix(messageToSet);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
