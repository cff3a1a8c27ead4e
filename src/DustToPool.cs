/*
 * Returns any object tagged as dust that enters this trigger to the assigned pool manager.
 */
using UnityEngine;

public class DustToPool : MonoBehaviour
{
    public PoolManager poolManager;

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag.Equals(GameConst.DUST_TAG)){
            poolManager.backToPool(collider.gameObject);
        }
    }
}
