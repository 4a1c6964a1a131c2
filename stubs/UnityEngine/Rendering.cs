// Stand-in for the engine's Renderer and Material: the renderer is not rebuilt here; these are
// plain state holders that keep what the game sets (enabled, materials, colours and textures by
// property name).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : Color.white; }
		public void SetColor(string property, Color value) { colors[property] = value; }
		public Texture GetTexture(string property) { Texture t; return textures.TryGetValue(property, out t) ? t : null; }
		public void SetTexture(string property, Texture value) { textures[property] = value; }
		/// <summary>No shader here: a material has the properties it holds a colour or texture for.</summary>
		public bool HasProperty(string property) { return colors.ContainsKey(property) || textures.ContainsKey(property); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] materialList = { new Material() };

		public Material material
		{
			get { return materialList.Length > 0 ? materialList[0] : null; }
			set { if (materialList.Length == 0) materialList = new Material[1]; materialList[0] = value; }
		}
		public Material[] materials { get { return materialList; } set { materialList = value; } }
	}

	public partial class Component
	{
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public sealed partial class GameObject
	{
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}
}
