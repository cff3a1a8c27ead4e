/*
 * Shields the player from obstacles until the in-game progress bar passes half full, when the
 * boost is available. initGameplay sets the player's obstacle-proof flag and shows the shield.
 * Update then pulses the shield sprites' alpha each frame and switches everything off for good at
 * the cut-off. initGameplay must run before Update, which reads the progress bar it looks up.
 */
using UnityEngine;

public class ShieldBoost : Boost {

	protected PlayerController _playerController;
	protected GameObject _shield;

	protected SpriteRenderer[] _sprites;	// shield sprites 
	protected Color _shieldColor;			// alpha (reference) of shield texture

	/// <summary>
	/// Target alpha, set to 1.5 or -0.5 so the Lerp, which only approaches its target, actually
	/// reaches 1 or 0 and flips direction.
	/// </summary>
	protected float tweenDest;

	bool isFinished = false;
	ProgressBarInGame progressBar;

	public ShieldBoost(BoostModel model, bool isAvailable, PlayerController playerController, GameObject shield) : base(model, isAvailable){
		_playerController = playerController;
		_shield = shield;
	}

	public override void initGameplay(PoolManager poolManager){
		if(_isAvailable){
			progressBar = GameObject.Find("ProgressBarInGame").GetComponent<ProgressBarInGame>();
			Debug.Log("preg: " + progressBar);
			setEnable(true);
		}
	}

	/// <summary>
	/// Caches every child sprite and the first one's colour, whose RGB is reused while only alpha
	/// changes.
	/// </summary>
	protected virtual void setEnable(bool enable){
		if(enable){
			_playerController.playerManager.isObstackleProff = true;
			if(_shield != null){
				_shield.SetActive(true);
				_sprites = _shield.GetComponentsInChildren<SpriteRenderer>();
				_shieldColor = _sprites[0].color;
			}
		}else{
			_playerController.playerManager.isObstackleProff = false;
			if(_shield != null){
				_shield.SetActive(false);
			}
		}
	}

	public override void Update(){
		if(_isAvailable && !isFinished){
			if(_sprites != null){
				float alpha = _sprites[0].color.a;
				if(alpha <= 0){
					tweenDest = 1.5f;
				}else if(alpha >= 1){
					tweenDest = -0.5f;
				}
				foreach(SpriteRenderer sr in _sprites){
					sr.color = new Color(_shieldColor.r, _shieldColor.g, _shieldColor.b, Mathf.Lerp(sr.color.a, tweenDest, Time.deltaTime * 1.5f));
				}
			}
			// isFinished stops all further work, so the shield turns off exactly once.
			if(progressBar.foreground.fillAmount > 0.5){
				isFinished = true;
				setEnable(false);
			}
		}
	}
}
