/*
 * Paint swatch button. Pressing it starts the parent Slider sliding, and SendMessageWithID asks
 * targetOject to check whether paint id is available. The press handler is added on enable and
 * removed on disable; the slider is found in Start.
 */
using UnityEngine;

public class PaintButton : MonoBehaviour {
	
	public int id;
	public GameObject targetOject;
	private Slider slider;
	// Use this for initialization
	void Start () {
		slider = transform.parent.GetComponent<Slider>();
	}
	
	void OnEnable()
	{
		GetComponent<tk2dButton>().ButtonDownEvent += btnDown;
	}
	
	void OnDisable()
	{
		GetComponent<tk2dButton>().ButtonDownEvent -= btnDown;
	}
	
	public void btnDown(tk2dButton x)
	{
		slider.StartSliding();
	}
	
	public void SendMessageWithID()
	{
		if(targetOject != null)
			targetOject.SendMessage("CheckPaintAvailability", id);
	}
}
