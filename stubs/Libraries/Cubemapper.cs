// Stand-in for Cubemapper, a component that renders its surroundings into a texture for
// reflections: nothing is rendered here, so it hands out a blank texture.
using UnityEngine;

public class Cubemapper : MonoBehaviour
{
	Texture2D texture;

	/// <summary>The rendered texture: a blank one, the same each time.</summary>
	public Texture GetRenderTexture()
	{
		if (texture == null) texture = new Texture2D(1, 1);
		return texture;
	}
}
