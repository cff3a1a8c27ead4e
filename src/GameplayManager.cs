/*
 * Sets up a level on Start while the game is paused. It prepares boosts, registers controllers and
 * animators and disables them, loads the level, and removes already-collected trumpet parts and
 * tears from the pool. It then sets boosts up against the pool, closes pool initialization, starts
 * music, records the level as last played and saves. activateGameController and
 * deactivateGameController switch the pause flag, controllers, animators and sounds together.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GameplayManager : MonoBehaviour
{
    public LevelLoader levelLoader;
    public PoolManager poolManager;
    public HeartAnimationController heartAnimationController;
    public HUDHearts heartHUD;

    public BackgroundController backgroundController;
    public GrassController grassController;
    public PlayerController playerController;
    public PlayerManager playerManager;

    public Animator playerAnimator;
    public Animator firstWingsAnimator;
    public Animator secondWingsAnimator;

    private SoundManager _soundManager;
    private DataBank _dataBank;

    public ProgressBarInGame progressBar;
    public Collider2D[]     colliders;


    private List<MonoBehaviour> _controllers = new List<MonoBehaviour>();
    private List<Animator> _animators = new List<Animator>();

    private BoostsGameManager _boostManager;
    

    // Use this for initialization
    void Start ()
    {
        // Set first, so every Update that checks GAME_PAUSE does nothing during setup.
        GameConst.GAME_PAUSE = true;
        _soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        _dataBank     = GameObject.Find("-GameController").GetComponent <DataBank>();
        _boostManager = gameObject.GetComponent<BoostsGameManager>();
        // Must run before checkAvailableBoosts, which passes the pool to the boosts created here.
        _boostManager.init();

        _controllers.Add(heartAnimationController);
        _controllers.Add(backgroundController);
        _controllers.Add(grassController);
        _controllers.Add(playerController);
        // Disabling also stops all sound effects and music, so startMusic has to come later in
        // Start.
        changeControllersStatus(false);

        _animators.Add(playerAnimator);
        _animators.Add(firstWingsAnimator);
        _animators.Add(secondWingsAnimator);
        changeAnimatorStatus(false);

        levelLoader.Init();

        // Pool entries are removed before poolManager.endInitialization. Boosts receive the pool
        // before it and afterInit after it.
        checkAvailableTrumptusParts();

        checkAvailableTears();

        checkAvailableBoosts();
        poolManager.endInitialization();
        _boostManager.afterInit();

        startMusic();
        progressBar.Init();

        // The level name is recorded before saving, so the save includes it.
        _dataBank.userModel.lastPlayedLevel = GameConst.levelName;
        GameObject.Find("-GameController").GetComponent<ConfigManager>().saveGame(false);
    }

    private void checkAvailableBoosts()
    {
        _boostManager.initBoosts(poolManager);
    }

    private void checkAvailableTrumptusParts()
    {
        if (_dataBank.levelModelDict.ContainsKey(GameConst.levelName)){
            foreach(string part in _dataBank.levelModelDict[GameConst.levelName].collectedTrumpetParts){
                // Each collected trumpet part's name is a pool key, and removing it keeps that
                // part out of the pool for this level.
                poolManager._poolDictionary.Remove(part);
            }
        }
    }

    private void checkAvailableTears(){
        // IndexOf returns -1 when the level is not in the list of levels with tears turned off.
        // Each heart colour with a collected count above zero does two things: it turns on that
        // tear in the animation and the HUD, and it removes that heart from the pool. For example,
        // black = 1 and red = 0 shows only the black tear.
        if (_dataBank.levelModelDict.ContainsKey(GameConst.levelName) && Array.IndexOf(GameConst.levelsWithTurnedOffTears, GameConst.levelName) == -1) {
            if (_dataBank.levelModelDict[GameConst.levelName].collectedHeartsBlack > 0){
                heartAnimationController.turnOnTear(true, false, false, false);
                heartHUD.turnOnTear(true, false, false, false);
                poolManager._poolDictionary.Remove(GameConst.HEARTS_BLACK);
            }
            
            if (_dataBank.levelModelDict[GameConst.levelName].collectedHeartsBlue > 0){
                heartAnimationController.turnOnTear(false, true, false, false);
                heartHUD.turnOnTear(false, true, false, false);
                poolManager._poolDictionary.Remove(GameConst.HEARTS_BLUE);
            }
            
            if (_dataBank.levelModelDict[GameConst.levelName].collectedHeartsRed > 0){
                heartAnimationController.turnOnTear(false, false, true, false);
                heartHUD.turnOnTear(false, false, true, false);
                poolManager._poolDictionary.Remove(GameConst.HEARTS_RED);
            }
            
            if (_dataBank.levelModelDict[GameConst.levelName].collectedHeartsYellow > 0){
                heartAnimationController.turnOnTear(false, false, false, true);
                heartHUD.turnOnTear(false, false, false, true);
                poolManager._poolDictionary.Remove(GameConst.HEARTS_YELLOW);
            }
        }
    }

    public void deactivateGameController()
    {
        GameConst.GAME_PAUSE = true;
        changeControllersStatus(false);
        changeAnimatorStatus(false);
    }

    public void activateGameController()
    {
        GameConst.GAME_PAUSE = false;
        changeControllersStatus(true);
        changeAnimatorStatus(true);
    }

    /// <summary>
    /// Colliders are switched on their own; pausing and resuming do not touch them.
    /// </summary>
    public void changeColliderStatus(bool status){
        foreach(Collider2D collider in colliders){
            collider.enabled = status;
        }
    }

    private void changeControllersStatus(bool status)
    {
        // Pausing stops all effects and music. Resuming plays only the wings sound and does not
        // restart the music.
        if (!status){
            GameConst.GAME_PAUSE = true;
            _soundManager.stopAllSfxSounds();
            _soundManager.stopMusic();
        } else {
            GameConst.GAME_PAUSE = false;
            _soundManager.playSfx(GameConst.SOUND_WINGS,true);
        }
        for (int i = 0; i < _controllers.Count; i++)
        {
            // Controllers left unassigned are skipped.
            if (_controllers[i] != null)
            {
                _controllers[i].enabled = status;
            }
        }
    }

    private void changeAnimatorStatus(bool status)
    {
        // There is no null check here, so every animator field must be assigned before Start runs.
        for (int i = 0; i < _animators.Count; i++)
        {
            _animators[i].enabled = status;
        }
    }

    private void startMusic()
    {
        // Music plays only when the level has an entry in the config dictionary.
        if (_dataBank.levelConfigDict.ContainsKey(GameConst.levelName)){
            _soundManager.playMusic(_dataBank.levelConfigDict[GameConst.levelName].mainSoundName);
            Debug.Log("play");
        }
    }
}
