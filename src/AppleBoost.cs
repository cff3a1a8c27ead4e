/*
 * Gives a stacking bonus: each apple collected adds a number of dust credits, and every dust
 * collected afterwards spends one. The bonus HUD, the looping boost music and the static IS_ON
 * flag stay in step with the credits until they run out. PlayerManager reads IS_ON to choose the
 * apple sound for shielded hits.
 */
using UnityEngine;

public class AppleBoost : Boost {

	/// <summary>
	/// Static, so the apple and apple-plus instances share it. Any available one sets it in its
	/// constructor, so initGameplay drops the apple pool only when no apple boost constructed so
	/// far was available.
	/// </summary>
	public static bool isAnyAppleEnabled = false;

	protected int NO_OF_BONUS_DUSTS = 10;

	protected HudApple _appleHud;
	protected int _dustBonusValue;
	public static bool IS_ON = false;

	private SoundManager _soundManager;

	public AppleBoost(BoostModel model, bool isAvailable, HudApple appleHud) : base(model, isAvailable){
		IS_ON = false;
		_soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		_appleHud = appleHud;
		if(isAvailable){
			isAnyAppleEnabled = true;
		}
	}
	
	public override void initGameplay(PoolManager poolManager){
		if(!_isAvailable && !isAnyAppleEnabled){
			poolManager._poolDictionary.Remove("Apple");
		}
		_appleHud.setEnabled(false);
	}

	public override int boostItemHit(GameObject gameObject, int score){
		if(gameObject.tag == GameConst.APPLE_TAG){
			// Credits stack: two apples collected before any dust give 20 credits here, or 30 with
			// ApplePlusBoost.
			_dustBonusValue += NO_OF_BONUS_DUSTS;
			_appleHud.setValue(_dustBonusValue);
			_appleHud.setEnabled(true);
			IS_ON = true;
			if(!_soundManager.SfxIsPlaying(SoundNameConst.BOOST_APPLE_BOOST_ACTIVATED_MUSIC)){
				_soundManager.playSfx(SoundNameConst.BOOST_APPLE_BOOST_ACTIVATED_MUSIC, true);
			}
			
			gameObject.GetComponent<BoostCollectibleObject>().collect();
		}else if(gameObject.tag == GameConst.DUST_TAG && _dustBonusValue > 0){
			--_dustBonusValue;
			_appleHud.setValue(_dustBonusValue);

			if(_dustBonusValue == 0){
				IS_ON = false;
				_appleHud.setEnabled(false);
				_soundManager.stopSfx(SoundNameConst.BOOST_APPLE_BOOST_ACTIVATED_MUSIC);
			}

			// While credits remain, dust points pass through unchanged; any other case returns 0.
			return score;
		}
		return 0;
	}
}
