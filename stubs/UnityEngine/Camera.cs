// Stand-in for UnityEngine (Unity 4 engine API): plain Camera that maps screen points through an orthographic view; renders nothing. Not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;

		/// <summary>
		/// If no camera is tagged MainCamera, this gives the first enabled camera; Unity gives null
		/// then.
		/// </summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
				{
					if (!c.enabled) continue;
					if (c.gameObject.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
					if (c.enabled) list.Add(c);
				return list.ToArray();
			}
		}

		public void Render() { }

		// World units per screen pixel for the orthographic view.
		float UnitsPerPixel { get { return Screen.height > 0 ? 2f * orthographicSize / Screen.height : 0f; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 pos = transform.position;
			float k = UnitsPerPixel;
			return new Vector3(pos.x + (p.x - Screen.width * 0.5f) * k, pos.y + (p.y - Screen.height * 0.5f) * k, pos.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 pos = transform.position;
			float k = UnitsPerPixel;
			if (k == 0f) return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, p.z - pos.z);
			return new Vector3((p.x - pos.x) / k + Screen.width * 0.5f, (p.y - pos.y) / k + Screen.height * 0.5f, p.z - pos.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)));
		}
	}
}
