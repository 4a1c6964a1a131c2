using UnityEngine;

public class GlowEffect : MonoBehaviour {
	public tk2dClippedSprite sprite;
	// Update is called once per frame
	void Update () {
	
		// Colour stays the same. Alpha ramps 0 to 1 to 0, each ramp lasting about 0.91 s (1 /
		// 1.1).
		sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,Mathf.PingPong(Time.time*1.1f,1));
	}
}
