using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One alternative dust path of a path group; LevelLoader picks one per group and spreads dustCount
/// dust along it.
/// </summary>
public class DustSpline {
	public string name;
	public Vector3 position;
	public Vector3 rotation;
	public Vector3 scale;
	public bool attachToBG;
	public int layer;
	public float tweenSpeed;
	public List<Vector3> tweenVector;
	public int dustGroup;
	public int dustCount;
	// radius of the random offset of each dust
	public float dustRand;
	public int dustPathGroup;
}
