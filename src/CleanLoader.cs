/*
 * On destruction it logs, unloads unused assets and forces garbage collection.
 */
using UnityEngine;

public class CleanLoader : MonoBehaviour
{

	void OnDestroy() {
		Debug.Log("cleanLoader");
		
		Destroy(this);
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
}
