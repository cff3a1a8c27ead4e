/*
 * Base for all boosts: no-op lifecycle hooks that subclasses override, with boostItemHit granting
 * no points by default.
 */
using UnityEngine;

public class Boost {

	protected BoostModel _model;
	protected bool _isAvailable;

	public Boost(BoostModel model, bool isAvailable){
		_model = model;
		_isAvailable = isAvailable;
	}

	public virtual void initGameplay(PoolManager poolManager){}
	public virtual void afterInit(){}
	public virtual void playLevel(){}
	public virtual int boostItemHit(GameObject gameObject, int score){ return 0; }
	public virtual void Update() { }
}
