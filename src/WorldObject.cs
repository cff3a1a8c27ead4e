using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One placement read from a level file; PoolManager keys it by Name, the prefab name.
/// </summary>
public class WorldObject {
	public string Name { get; set; }
	public Vector3 Position { get; set; }
	public Vector3 Rotation { get; set; }
	public Vector3 Scale { get; set; }
	public bool AttachToBG { get; set; }
	// -99 keeps the prefab's own sorting order
	public int layer { get; set; }
	// 0 is loose dust
	public int dustGroup { get; set; }
	public float TweenSpeed { get; set; }
	public List<Vector3> TweenVector { get; set; }
}
