// Stand-in for UnityEngine (Unity 4 engine API): plain renderers, materials, sprites, textures, TextMesh and IMGUI that keep the values set; nothing is drawn. Not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }

		Material _material;
		[System.NonSerialized] bool _own;   // an Instantiate'd copy starts without its own material, like Unity

		// Like Unity: reading material makes this renderer's own copy of the shared material once.
		public Material material
		{
			get
			{
				if (!_own) { _material = _material != null ? new Material(_material) : new Material(); _own = true; }
				return _material;
			}
			set { _material = value; _own = true; }
		}

		public Material sharedMaterial
		{
			get { return _material; }
			set { _material = value; _own = false; }
		}

		internal virtual Vector3 LocalSize { get { return new Vector3(1f, 1f, 0f); } }

		public Bounds bounds { get { return Shape.Box(transform, Vector3.zero, LocalSize); } }

		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;

		internal override Vector3 LocalSize { get { return sprite != null ? sprite.bounds.size : Vector3.zero; } }
	}

	public class MeshRenderer : Renderer { }

	public class ParticleRenderer : Renderer { }

	// The renderer Unity keeps beside every ParticleSystem (reached through .renderer).
	public sealed class ParticleSystemRenderer : Renderer { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

		public Material() { _colors["_Color"] = Color.white; }

		public Material(Material source)
		{
			name = source.name;
			foreach (var kv in source._colors) _colors[kv.Key] = kv.Value;
			foreach (var kv in source._floats) _floats[kv.Key] = kv.Value;
			foreach (var kv in source._textures) _textures[kv.Key] = kv.Value;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetColor(string propertyName, Color value) { _colors[propertyName] = value; }
		public Color GetColor(string propertyName) { Color c; return _colors.TryGetValue(propertyName, out c) ? c : Color.clear; }
		public void SetFloat(string propertyName, float value) { _floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float f; return _floats.TryGetValue(propertyName, out f) ? f : 0f; }
		public void SetTexture(string propertyName, Texture value) { _textures[propertyName] = value; }
		public Texture GetTexture(string propertyName) { Texture t; return _textures.TryGetValue(propertyName, out t) ? t : null; }

		public bool HasProperty(string propertyName)
		{
			return _colors.ContainsKey(propertyName) || _floats.ContainsKey(propertyName) || _textures.ContainsKey(propertyName);
		}
	}

	public sealed class Sprite : Object
	{
		public Bounds bounds { get; set; } = new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		Color[] _pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			_pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height) _pixels[y * width + x] = color;
		}

		public Color GetPixel(int x, int y)
		{
			return x >= 0 && y >= 0 && x < width && y < height ? _pixels[y * width + x] : Color.clear;
		}

		public void Apply() { }
	}

	public sealed class RenderTexture : Texture
	{
		public int depth { get; set; }

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
		}

		public bool Create() { return true; }
		public void Release() { }
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public float characterSize { get; set; } = 1f;
		public int fontSize { get; set; }
	}

	public sealed class GUIStyleState
	{
		public Texture2D background { get; set; }
		public Color textColor { get; set; } = Color.black;
	}

	public sealed class GUIStyle
	{
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	// Immediate-mode GUI: keeps its state, draws nothing; buttons are never pressed.
	public class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }

		public static void Label(Rect position, Texture image, GUIStyle style) { }
		public static void Label(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void Box(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return false; }
	}
}
