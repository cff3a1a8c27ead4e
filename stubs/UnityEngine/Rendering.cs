// Stand-in for UnityEngine (Unity 4 engine API): plain renderers, materials, sprites, textures, TextMesh and IMGUI that keep the values the game reads back; nothing is drawn. Not the engine.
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

		internal virtual Vector3 LocalSize { get { return new Vector3(1f, 1f, 0f); } }

		public Bounds bounds { get { return Shape.Box(transform, Vector3.zero, LocalSize); } }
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

		public Material() { _colors["_Color"] = Color.white; }

		public Material(Material source)
		{
			name = source.name;
			foreach (var kv in source._colors) _colors[kv.Key] = kv.Value;
			foreach (var kv in source._floats) _floats[kv.Key] = kv.Value;
		}

		public void SetColor(string propertyName, Color value) { _colors[propertyName] = value; }
		public Color GetColor(string propertyName) { Color c; return _colors.TryGetValue(propertyName, out c) ? c : Color.clear; }
		public void SetFloat(string propertyName, float value) { _floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float f; return _floats.TryGetValue(propertyName, out f) ? f : 0f; }
		public void SetTexture(string propertyName, Texture value) { }
	}

	public sealed class Sprite : Object
	{
		public Bounds bounds { get; set; } = new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));
	}

	public class Texture : Object { }

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }

		public void SetPixel(int x, int y, Color color) { }

		public void Apply() { }
	}

	public sealed class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { }
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}

	public sealed class GUIStyleState
	{
		public Texture2D background { get; set; }
	}

	public sealed class GUIStyle
	{
		public GUIStyleState normal { get; } = new GUIStyleState();
	}

	public enum EventType { Layout, Repaint }

	// The GUI event OnGUI runs for: Unity calls OnGUI once per event, at least a Layout and a Repaint each frame.
	public sealed class Event
	{
		public static Event current { get; internal set; }
		public EventType type { get; internal set; }
	}

	// Immediate-mode GUI: keeps its state, draws nothing.
	public class GUI
	{
		public static int depth { get; set; }

		public static void Label(Rect position, Texture image, GUIStyle style) { }
	}
}
