/*
 * Makes a chain of bones trail its first bone in the XY plane. Start records positions and
 * neighbour spacing. Each Update, in chain order, turns every later bone about Z by its parent's
 * swing and pulls it back to its starting distance from that parent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BonesController : MonoBehaviour {
	public List<GameObject> bonesList;
	private List<Vector3> lastPositions;
	private List<Vector3> offsets;

	// Use this for initialization
	private void Start () {
		lastPositions = new List<Vector3>();
		offsets = new List<Vector3>();
		for (int i = 0; i < bonesList.Count; i++)
		{
			lastPositions.Add(bonesList[i].transform.position);
		}
		for (int i = 1; i < bonesList.Count; i++)
		{
			offsets.Add(bonesList[i - 1].transform.position - bonesList[i].transform.position);
		}
	}
	
	// Update is called once per frame
	private void Update () {
		for (int i = 1; i < bonesList.Count; i++)
		{
			Vector3 currDirection = bonesList[i].transform.position - bonesList[i - 1].transform.position;
			// Uses the parent's position from last frame, because the parent has already moved in
			// this pass.
			Vector3 lastDirection = bonesList[i].transform.position - lastPositions[i - 1];
			float angle = Vector3.Angle(currDirection, lastDirection);
			float cross = currDirection.x * lastDirection.y - currDirection.y * lastDirection.x;
			if (cross > 0)
			{
				angle *= -1f;
			}
			bonesList[i].transform.Rotate(new Vector3(0f, 0f, angle));
			currDirection.Normalize();
			// Keeps the spacing from Start: with spacing 0.5 and a current distance of 0.8, the
			// bone moves in to 0.5 from its parent.
			currDirection *= offsets[i - 1].magnitude;
			
			bonesList[i].transform.position = bonesList[i - 1].transform.position + currDirection;
		}
		for (int i = 0; i < bonesList.Count; i++)
		{
			lastPositions[i] = bonesList[i].transform.position;
		}
	}
}
