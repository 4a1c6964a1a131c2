/*
 * Scales a 0–1 position by screen width and height into pixels.
 */
using UnityEngine;

public class F : MonoBehaviour{

	public static Vector2 NormalViewPos(Vector2 pos)
	{
		return new Vector2(pos.x * Screen.width,pos.y * Screen.height);
	}
}
