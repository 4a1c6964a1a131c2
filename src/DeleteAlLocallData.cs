using UnityEngine;

public class DeleteAlLocallData : MonoBehaviour {
	public bool deleteData;
	void Awake () {
	
		// Awake clears both stores before any Start in the scene can read them.
		if(deleteData){
			PlayerPrefs.DeleteAll();
			CryptoPlayerPrefs.DeleteAll();
		
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
