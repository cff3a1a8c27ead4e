/*
 * Shows in the HUD the four tear colours collected during a level, and raises the boost-unlocked
 * popup once all four have been picked up. Colours restored from saved state go through
 * turnOnTear, which only records flags; Start later turns those flags into visible sprites.
 * Pickups during play go through the add methods, which count, show and pulse the sprite and then
 * check for the unlock. The unlock depends on the collected flags, not the counters, so repeated
 * pickups of one colour do not count towards it.
 */
using UnityEngine;
using System.Collections;
using System;

public class HUDHearts : MonoBehaviour {

    public BoostUnlockedPopup boostPopupController;

    /// <summary>
    /// Pickup counts per colour for this component's lifetime; they can go above one.
    /// </summary>
    public int blackCounter = 0;
    public int blueCounter = 0;
    public int redCounter = 0;
    public int yellowCounter = 0;

    [SerializeField]
    public GameObject black;
    [SerializeField]
    public GameObject blue;
    [SerializeField]
    public GameObject red;
    [SerializeField]
    public GameObject yellow;

    /// <summary>
    /// Set by turnOnTear or by the add methods; this class never clears them.
    /// </summary>
    private bool isBlackCollected = false;
    private bool isBlueCollected = false;
    private bool isRedCollected = false;
    private bool isYellowCollected = false;
    private bool isBoostUnlocked = false;

    void Start() {
        // Levels listed in levelsWithTurnedOffTears hide the whole tear HUD.
        if (Array.IndexOf(GameConst.levelsWithTurnedOffTears, GameConst.levelName) != -1) {
            gameObject.SetActive(false);
        }

        // Applies the flags that turnOnTear recorded before Start ran.
        if (isBlackCollected) {
            black.SetActive(true);
        }
        if (isBlueCollected) {
            blue.SetActive(true);
        }
        if (isRedCollected) {
            red.SetActive(true);
        }
        if (isYellowCollected) {
            yellow.SetActive(true);
        }
    }

    /// <summary>
    /// Only records flags. The sprites follow them in Start, so calls made after Start leave the
    /// sprites hidden. The unlock check does not run until the next add call.
    /// </summary>
    public void turnOnTear(bool black, bool blue, bool red, bool yellow) {
        if (black) {
            this.isBlackCollected = true;
        }
        if (blue) {
            this.isBlueCollected = true;
        }
        if (red) {
            this.isRedCollected = true;
        }
        if (yellow) {
            this.isYellowCollected = true;
        }
    }

    public void addBlack() {
        blackCounter++;
        isBlackCollected = true;
        black.SetActive(true);
        // Pulses the sprite down to 0.8 over 0.1 s; BackToNormalSize returns it to full size after
        // another 0.1 s.
        TweenScale.Begin(black.gameObject, 0.1f, new Vector3(0.8f, 0.8f, 0.8f));
        StartCoroutine(BackToNormalSize(black));
        checkUnlockedBoost();
    }
    public void addBlue() {
        blueCounter++;
        isBlueCollected = true;
        blue.SetActive(true);
        TweenScale.Begin(blue.gameObject, 0.1f, new Vector3(0.8f, 0.8f, 0.8f));
        StartCoroutine(BackToNormalSize(blue));
        checkUnlockedBoost();
    }
    public void addRed() {
        redCounter++;
        isRedCollected = true;
        red.SetActive(true);
        TweenScale.Begin(red.gameObject, 0.1f, new Vector3(0.8f, 0.8f, 0.8f));
        StartCoroutine(BackToNormalSize(red));
        checkUnlockedBoost();
    }
    public void addYellow() {
        yellowCounter++;
        isYellowCollected = true;
        yellow.SetActive(true);
        TweenScale.Begin(yellow.gameObject, 0.1f, new Vector3(0.8f, 0.8f, 0.8f));
        StartCoroutine(BackToNormalSize(yellow));
        checkUnlockedBoost();
    }

    private IEnumerator BackToNormalSize(GameObject go) {
        yield return new WaitForSeconds(0.1f);
        TweenScale.Begin(go, 0.1f, new Vector3(1f, 1f, 1f));
    }

    private void checkUnlockedBoost() {
        // Shown once, on the pickup that completes the four colours.
        if (!isBoostUnlocked && isBlackCollected && isBlueCollected && isRedCollected && isYellowCollected) {
            isBoostUnlocked = true;
            boostPopupController.showPopup();
        }
    }

}
