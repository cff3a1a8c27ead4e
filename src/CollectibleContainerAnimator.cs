/*
 * Plays a reveal animation over the collected badges of a collectible container. animate takes the
 * "Sprite" under each badge whose "on" child is active, shrinks it to zero and schedules one Wait
 * coroutine for it. Tear badges are staggered first and trumpet-part badges follow. Each Wait
 * plays its pick-up sound and pops the badge to 1.2 scale, then BackToNormalSize settles it at 1.
 * animate looks up the SoundManager and the coroutines share it, so animate must run before any of
 * them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CollectibleContainerAnimator : MonoBehaviour {

    /// <summary>
    /// Kind codes passed to Wait to choose which pick-up sound is played.
    /// </summary>
    private const int TEAR = 0;
    private const int TRUMPTUS = 1;

    /// <summary>
    /// Badge roots; only those whose "on" child is active in the hierarchy are animated.
    /// </summary>
    public GameObject[] lightUpList;
    public GameObject[] trumptusList;

    private SoundManager _soundManager;

    public void animate() {

        _soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        List<Transform> activeLightUp = new List<Transform>();
        List<Transform> activeTrumptus = new List<Transform>();

        foreach (GameObject item in lightUpList) {
            if (item.transform.FindChild("on").gameObject.activeInHierarchy) {
                activeLightUp.Add(item.transform.FindChild("on").FindChild("Sprite"));
            }
        }

        foreach (GameObject item in trumptusList) {
            if (item.transform.FindChild("on").gameObject.activeInHierarchy) {
                activeTrumptus.Add(item.transform.FindChild("on").FindChild("Sprite"));
            }
        }

        // WaitForSeconds counts scaled time, so a timeScale left at 0 would stall every delayed
        // badge; it is reset here before any coroutine starts.
        Time.timeScale = 1f;

        for (int i=0; i<activeLightUp.Count; ++i) {
            activeLightUp[i].localScale = Vector3.zero;
            // Badge i starts after i × 0.2 s, so three tears start at 0, 0.2 and 0.4 s.
            StartCoroutine(Wait(activeLightUp[i], i * 0.2f, TEAR));
        }

        for (int i = 0; i < activeTrumptus.Count; ++i) {
            activeTrumptus[i].localScale = Vector3.zero;
            // Trumpet parts continue the sequence from the last tear's slot. With three tears the
            // parts start at 0.4 and 0.6 s, so the first part starts together with the last tear.
            StartCoroutine(Wait(activeTrumptus[i], (i + activeLightUp.Count - 1) * 0.2f, TRUMPTUS));
        }
    }

    private IEnumerator Wait(Transform badge, float delay, int kind) {
        yield return new WaitForSeconds(delay);

        if (kind == TEAR) {
            _soundManager.playSfx(GameConst.SOUND_PICK_UP_TEAR);
        } else if (kind == TRUMPTUS) {
            _soundManager.playSfx(GameConst.SOUND_PICK_UP_TRUMPTUS_PART);
        }

        // Grows the badge from zero to 1.2 over 0.3 s. The follow-up coroutine waits 0.4 s, which
        // lets this tween finish before the 0.1 s shrink back to 1.
        TweenScale.Begin(badge.gameObject, 0.3f, new Vector3(1.2f, 1.2f, 1.2f));
        StartCoroutine(BackToNormalSize(badge));
    }

    private IEnumerator BackToNormalSize(Transform badge) {
        yield return new WaitForSeconds(0.4f);
        TweenScale.Begin(badge.gameObject, 0.1f, new Vector3(1f, 1f, 1f));
    }

}
