/*
 * On the first Update, assigns the Cubemapper's render texture to every listed texture property
 * found on each material of this renderer; the flag limits this to one pass.
 */
using UnityEngine;

public class CubemapperUtil : MonoBehaviour
{
	public Cubemapper thisCubemapper;

	public string[] cubemapKeywords;

	private bool isCubemapSet;

	private void Update()
	{
		if (!this.isCubemapSet)
		{
			this.SetCubemap();
			this.isCubemapSet = true;
		}
	}

	private void SetCubemap()
	{
		Material[] materials = base.renderer.materials;
		foreach (Material material in materials)
		{
			foreach (string name in this.cubemapKeywords)
			{
				if (material.HasProperty(name))
				{
					material.SetTexture(name, this.thisCubemapper.GetRenderTexture());
				}
			}
		}
	}
}
