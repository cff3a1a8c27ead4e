// Stand-in for iTween: plain, written from its callers. Not the plug-in.
using System.Collections;
using UnityEngine;

// One running fade, as a component on the faded object: the renderer material's "_Color" alpha moves
// to "alpha" over "time" seconds, then "oncomplete" is sent with "oncompleteparams" to "oncompletetarget".
public class iTween : MonoBehaviour
{
	private Material material;
	private float from, to, duration, elapsed;
	private string onComplete;
	private object onCompleteParams;
	private GameObject onCompleteTarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		iTween fade = target.AddComponent<iTween>();
		fade.material = target.renderer != null ? target.renderer.material : null;
		fade.from = fade.material != null ? fade.material.GetColor("_Color").a : 1f;
		fade.to = System.Convert.ToSingle(args["alpha"]);
		fade.duration = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		fade.onComplete = args["oncomplete"] as string;
		fade.onCompleteParams = args["oncompleteparams"];
		fade.onCompleteTarget = (args["oncompletetarget"] as GameObject) ?? target;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration > 0f && elapsed < duration ? elapsed / duration : 1f;
		if (material != null)
		{
			Color c = material.GetColor("_Color");
			c.a = from + (to - from) * t;
			material.SetColor("_Color", c);
		}
		if (t < 1f) return;
		Destroy(this);
		if (!string.IsNullOrEmpty(onComplete) && onCompleteTarget != null)
			onCompleteTarget.SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
	}
}
