using UnityEngine;

/// <summary>
/// Takes the text typed for the car and keeps it in GlobalData.
/// </summary>
public class TestDrawing : MonoBehaviour
{
	public void ConfirmChangeText(string text)
	{
		GlobalData.Instance.OnCarText = text;
	}
}
