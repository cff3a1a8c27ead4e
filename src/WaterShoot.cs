/*
 * Fires water or Trumptus bullets from spawnPoint at GameConst.currentOpponent. A Trumptus shot
 * also runs a blur on texturePlaneMaterial: it switches on _ActiveEffect, sets _BlurPosX to 0.3,
 * advances it by 0.04 each frame in Update, and after one second resetValue sets it back to -1 and
 * switches the effect off.
 */
using UnityEngine;

public class WaterShoot : MonoBehaviour
{

    public GameObject spawnPoint;
    public Transform bullet;

    public Transform trumptusBullet;
    public Material texturePlaneMaterial;
    private bool trumptusEffect = false;

    /// <summary>
    /// -1 is also the value resetValue writes, matching the effect's off state.
    /// </summary>
    float startEffectPos = -1f;

    public void shoot()
    {
        GameObject boostShoot = (GameObject)Object.Instantiate(bullet.gameObject, spawnPoint.transform.position, Quaternion.identity);
        boostShoot.transform.position = spawnPoint.transform.position;
        boostShoot.transform.rotation = Quaternion.identity;
        boostShoot.GetComponent<WaterBullet>().Shoot(GameConst.currentOpponent);
    }

    public void trumptusShoot()
    {
        GameObject boostShoot = (GameObject)Object.Instantiate(trumptusBullet.gameObject, spawnPoint.transform.position, Quaternion.identity);
        boostShoot.transform.position = spawnPoint.transform.position;
        boostShoot.transform.rotation = Quaternion.identity;
        boostShoot.GetComponent<TrumptusBullet>().Shoot(GameConst.currentOpponent);

        startEffectPos = 0.3f;
        trumptusEffect = true;
        texturePlaneMaterial.SetFloat("_ActiveEffect", 1f);
        texturePlaneMaterial.SetFloat("_BlurPosX", startEffectPos);

        // The sweep is tied to frame rate. At 60 frames per second, _BlurPosX climbs from 0.3 to
        // about 2.7 before the reset.
        Invoke("resetValue", 1f);
    }

    void resetValue()
    {
        trumptusEffect = false;
        texturePlaneMaterial.SetFloat("_BlurPosX", -1f);
        texturePlaneMaterial.SetFloat("_ActiveEffect", 0f);
    }

    void Update()
    {
        if (trumptusEffect)
        {
            startEffectPos += 0.04f;
            texturePlaneMaterial.SetFloat("_BlurPosX", startEffectPos);
        }
    }
}
