using UnityEngine;

/// <summary>
/// The popup that restore purchases opens.
/// </summary>
public class HideRestorePerchasesPopup : MonoBehaviour
{
	public void showPopup()
	{
		gameObject.SetActive(true);
	}
}
