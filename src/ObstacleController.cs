/*
 * Holds an obstacle's collision group and hit flag, and plays a hit sound named by the group's
 * enum index.
 */
using UnityEngine;

[SerializeField]
public class ObstacleController : PoolObjectController {

	[HideInInspector]
	public string hitAnimationTriger = "isHit_";

	public bool isHit;
	public CollisionGroup grupID;

	public override void Start(){
		base.Start();
		int groupID = (int) grupID;
		// Replaces the default trigger name with the group's index, so BUILDINGS gives "2" and the
		// enum order matters.
		hitAnimationTriger = groupID.ToString();
	}

	public void HitObject(bool hit) {
		if (hit) {
			int groupID = (int) grupID;

			_soundManager.playSfx(GameConst.SOUND_HIT_OBSTACLE_PREFIX + groupID);
			
			if (grupID == CollisionGroup.TREES) {
				_soundManager.playSfx("ups");
			}
		}

		isHit = hit;
	}
	
	public enum CollisionGroup {
		TREES, STONES_ROCKS_HILLS, BUILDINGS, BERRIES, DRAGON_EGG, SHOOTING_STAR, WATER_CANNONS
	};
}
