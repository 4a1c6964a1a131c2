// Stand-in for the engine's cameras, animation, effects and textures (Camera, Animation, Animator,
// ParticleSystem, LensFlare, TrailRenderer, GUITexture, Gizmos, Texture2D): nothing is drawn here;
// these are plain state holders that keep what the game sets and plays.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				return GameObject.FindGameObjectsWithTag("MainCamera")
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		/// <summary>Perspective projection: pixels from the bottom left, z the distance in front.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z;
			float halfWidth = halfHeight * pixelWidth / pixelHeight;
			if (p.z == 0) return new Vector3(pixelWidth * 0.5f, pixelHeight * 0.5f, 0);
			return new Vector3((p.x / halfWidth + 1) * 0.5f * pixelWidth, (p.y / halfHeight + 1) * 0.5f * pixelHeight, p.z);
		}
	}

	/// <summary>Legacy animation: keeps which clip plays and the clips queued after it. Clips have
	/// no length here, so a playing clip plays until another is played.</summary>
	public class Animation : Behaviour
	{
		string playing;
		readonly List<string> queued = new List<string>();

		public bool Play(string animation)
		{
			playing = animation;
			queued.Clear();
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFadeQueued(string animation)
		{
			if (playing == null) playing = animation;
			else queued.Add(animation);
		}
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void SetBool(string name, bool value) { bools[name] = value; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		/// <summary>Particles emitted so far: they never die here.</summary>
		public int particleCount { get; private set; }

		public void Play() { isPlaying = true; }
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Emit(int count) { particleCount += count; }
		public void Simulate(float t, bool withChildren, bool restart) { }
	}

	public class LensFlare : Behaviour
	{
		public float brightness = 1;
	}

	public class TrailRenderer : Renderer { }

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	/// <summary>Pixels kept as RGBA bytes, bottom row first; EncodeToPNG hands back those raw bytes.</summary>
	public partial class Texture2D
	{
		byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		byte[] Pixels { get { return pixels ?? (pixels = new byte[width * height * 4]); } }

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= width || y >= height) return;
			int i = (y * width + x) * 4;
			Pixels[i] = Byte(color.r); Pixels[i + 1] = Byte(color.g); Pixels[i + 2] = Byte(color.b); Pixels[i + 3] = Byte(color.a);
		}
		static byte Byte(float f) { return (byte)Mathf.RoundToInt(Mathf.Clamp01(f) * 255); }

		public void Apply() { }
		/// <summary>Nothing is rendered here, so there is no screen to read: the pixels stay as they are.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public byte[] EncodeToPNG() { return (byte[])Pixels.Clone(); }
	}
}
