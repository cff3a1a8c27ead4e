/*
 * Drives two legacy particle emitters as one dust effect. Start moves both renderers to the
 * "Effects" sorting layer. ActivateDust and DeactivateDust switch emission for both together.
 */
using UnityEngine;

public class DustParticleController : MonoBehaviour
{

    public GameObject particle2;
    public GameObject particle3;

    // Use this for initialization
    void Start()
    {
        particle2.GetComponent<ParticleRenderer>().renderer.sortingLayerName = "Effects";
        particle3.GetComponent<ParticleRenderer>().renderer.sortingLayerName = "Effects";
    }

    public void ActivateDust(){
        particle2.particleEmitter.emit = true;
        particle3.particleEmitter.emit = true;
    }

    public void DeactivateDust(){
        particle2.particleEmitter.emit = false;
        particle3.particleEmitter.emit = false;
    }
}
