using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves a pooled object back and forth along the path from its level placement (tweenVec) at
/// tweenSpeed units per second. Path points are in the same space as the placement position.
/// </summary>
public class SplineObjectComponent : MonoBehaviour {

	// samples used to measure the path length
	private const int LENGTH_SAMPLES = 20;

	private GoSpline _spline;
	private float _speed;
	private float _pathLength;
	private float _progress;
	private int _direction = 1;

	/// <summary>
	/// Called each time the object is (re)placed; a path of fewer than two points, or no speed,
	/// leaves it where it was placed.
	/// </summary>
	public void initialize(float tweenSpeed, List<Vector3> tweenVector) {
		_spline = null;
		_progress = 0f;
		_direction = 1;
		_speed = tweenSpeed;

		if (tweenVector == null || tweenVector.Count < 2 || tweenSpeed <= 0f) {
			return;
		}

		_spline = new GoSpline(new List<Vector3>(tweenVector), false);
		_spline.buildPath();
		_pathLength = measurePath();
		if (_pathLength <= 0f) {
			_spline = null;
			return;
		}
		transform.localPosition = _spline.getPointOnPath(0f);
	}

	void Update () {
		if (_spline == null || GameConst.GAME_PAUSE) {
			return;
		}

		_progress += _direction * _speed * Time.deltaTime / _pathLength;
		// At either end it turns round.
		if (_progress >= 1f) {
			_progress = 1f;
			_direction = -1;
		} else if (_progress <= 0f) {
			_progress = 0f;
			_direction = 1;
		}
		transform.localPosition = _spline.getPointOnPath(_progress);
	}

	private float measurePath() {
		float length = 0f;
		Vector3 last = _spline.getPointOnPath(0f);
		for (int i = 1; i <= LENGTH_SAMPLES; i++) {
			Vector3 point = _spline.getPointOnPath((float)i / LENGTH_SAMPLES);
			length += Vector3.Distance(last, point);
			last = point;
		}
		return length;
	}
}
