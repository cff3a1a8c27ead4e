/*
 * A base behaviour for pooled scene objects that switches their animator, colliders, particle
 * effects and sprites on or off according to their horizontal position. Start finds the pool
 * manager, the sound manager and the "-ActivateObject" marker, and Init caches the components and
 * hides the object. PoolObjectUpdate then runs once at once and every 0.5 s after a 1.5 s delay.
 * An inactive object turns on when it lies between the pool manager's x and the marker's x, and an
 * active object goes back to the pool once it passes left of the pool manager.
 */
using UnityEngine;

public class PoolObjectController : MonoBehaviour {

	protected Animator _animator;
    protected Collider2D[] _colliders;
	protected SpriteRenderer[] _sprites;
	
	public ParticleSystem[] permanentParticleEffects;
	
	protected bool _active;
	
	protected Transform _minRange;
	protected Transform _maxRange;
	protected PoolManager _poolManager;
	
	protected Transform trans;
	protected SoundManager _soundManager;
	
	/// <summary>
	/// The width of the first child sprite's bounds, or 10 when the object has no sprites; it
	/// delays activation until the object's left side is inside the window.
	/// </summary>
	protected float _offset;
	
	public bool alwaysActiveCollider;
	
	public virtual void Start() {
		_poolManager = GameObject.Find("-PoolManager").GetComponent<PoolManager>();
		_soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		_minRange = _poolManager.transform;
		_maxRange =  GameObject.Find("-ActivateObject").transform; 
		
		trans = gameObject.transform;
		
		Init ();
		PoolObjectUpdate();
		this.InvokeRepeating("PoolObjectUpdate", 1.5f, 0.5f);
	}
	
	protected virtual void Init(){
        _active = false;
		
        if(gameObject.GetComponent<Animator>() != null) {
			_animator = gameObject.GetComponent<Animator>();
		}
		
		_colliders = gameObject.GetComponents<Collider2D>();
		
		_sprites = GetComponentsInChildren<SpriteRenderer>();
		if(_sprites!=null && _sprites.Length>0) {
			_offset = _sprites[0].bounds.size.x;
		} else {
			_offset = 10;
		}
        setObjectState(_active);
    }

    protected virtual void backToPool() {
		_active = false;
		setObjectState(false);
		_poolManager.backToPool(gameObject);
	}
	
	protected virtual void activeObjectOnScene() {
		setObjectState(true);
	}

	protected virtual void PoolObjectUpdate(){
		if(_active){			
			if(trans.position.x < _minRange.position.x){ 
				_active = false;
				backToPool();
			}

		}else {			
			// For example, with x = 20, _offset = 4, min = 0 and max = 30, 20 − 4 = 16 lies
			// strictly between the bounds, so the object activates.
			if(trans.position.x - _offset > _minRange.position.x){
				if(trans.position.x - _offset < _maxRange.position.x){
					_active = true;
					activeObjectOnScene();
				}
			}
		}
	}
	
	protected virtual void setObjectState(bool state) {
		if(_animator != null) {
			_animator.enabled = state;
		}
		
		// alwaysActiveCollider leaves the colliders enabled while the object is hidden.
		if(_colliders!=null && !alwaysActiveCollider) {
			foreach(Collider2D c in _colliders) {				
				c.enabled = state;
			}
		}
		
		if(state) {	
			foreach(ParticleSystem ps in permanentParticleEffects){
				ps.renderer.enabled=state;
				ps.Play(true);
			} 
		}else{
			foreach(ParticleSystem ps in permanentParticleEffects){
				ps.renderer.enabled=state;
				ps.Stop();
			} 
		}
		
		if(_sprites!=null) {
			foreach(SpriteRenderer sprite in _sprites){
				sprite.renderer.enabled=state;
			} 
		}
	}
	
	public bool active() {
	    return _active;
	}
	
    private void OnDestroy() {
        Destroy(gameObject);
    }
}
