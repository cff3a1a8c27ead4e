/*
 * Same pulsing shield and progress cut-off as ShieldBoost, but setEnable toggles isShieldOn, which
 * PlayerManager also checks against enemies, dragons, bullets, fog, shooting stars and water hits.
 */
using UnityEngine;

public class ShieldPlusBoost : ShieldBoost {

	public ShieldPlusBoost(BoostModel model, bool isAvailable, PlayerController playerController, GameObject shield) : base(model, isAvailable, playerController, shield){ }

	protected override void setEnable(bool enable){
		if(enable){			
			_playerController.playerManager.isShieldOn = true;
			if(_shield != null){
				_shield.SetActive(true);
				_sprites = _shield.GetComponentsInChildren<SpriteRenderer>();
				_shieldColor = _sprites[0].color;
			}
		}else{
			_playerController.playerManager.isShieldOn = false;
			if(_shield != null){
				_shield.SetActive(false);
			}
		}
	}
}
