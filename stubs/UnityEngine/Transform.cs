// Stand-in for UnityEngine (Unity 4 engine API): Transform hierarchy with position, rotation and scale. Not the engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> kids = new List<Transform>();
		Vector3 _localPosition;
		Quaternion _localRotation = Quaternion.identity;
		Vector3 _localScale = Vector3.one;

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = Quaternion.Normalized(value); } }

		// World = parent position + parent rotation * (parent scale * local); scale ignores rotation.
		public Vector3 position
		{
			get { return parentT == null ? _localPosition : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, _localPosition); }
			set
			{
				if (parentT == null) { _localPosition = value; return; }
				Vector3 d = Quaternion.Inverse(parentT.rotation) * (value - parentT.position), s = parentT.lossyScale;
				_localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Vector3 lossyScale { get { return parentT == null ? _localScale : Vector3.Scale(parentT.lossyScale, _localScale); } }

		public Quaternion rotation
		{
			get { return parentT == null ? _localRotation : parentT.rotation * _localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentT)) return;
			for (Transform t = p; t != null; t = t.parentT) if (ReferenceEquals(t, this)) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool before = go.activeInHierarchy;
			if (parentT != null) parentT.kids.Remove(this);
			parentT = p;
			if (p != null) p.kids.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			Runtime.ActiveChanged(go, before);
		}

		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int index) { return kids[index]; }
		public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }

		// Finds a direct child by name (inactive ones too); "a/b" walks a path.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform k in t.kids) if (!k.destroyed && k.name == part) { next = k; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 eulerAngles) { localRotation = _localRotation * Quaternion.Euler(eulerAngles); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
	}
}
