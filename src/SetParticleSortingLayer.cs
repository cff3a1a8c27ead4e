/*
 * Puts this object's particles on a named sorting layer at Start, with a sorting order taken from
 * a counter shared by all instances.
 */
using UnityEngine;

public class SetParticleSortingLayer : MonoBehaviour
{
	
	public string sortingLayerName;
	
	void Start()
	{
		if(GetComponent<ParticleRenderer>() != null)
		{
			GetComponent<ParticleRenderer>().sortingLayerName = sortingLayerName;	
			GetComponent<ParticleRenderer>().sortingOrder = SORT_ORDER ++;
		}
		else
		{
			particleSystem.renderer.sortingLayerName = sortingLayerName;	
			particleSystem.renderer.sortingOrder = SORT_ORDER ++;
		}
	}
	
	/// <summary>
	/// Post-incremented in Start, so the first instance gets 0, the second 1, and so on.
	/// </summary>
	public static int SORT_ORDER = 0;
	
}
