/*
 * Runs the boost selection screen shown before a level. showBoostArea rebuilds the grid of boost
 * icons from the data bank, restores or clears the three-colour slots, and wires the home, level
 * list and play buttons. Icon clicks come back through boostIconClicked and the two other click
 * callbacks: each fills the description panel, and boostIconClicked may buy a boost into a slot
 * through insertIntoSlot. Slot cancels come back through boostUnselected. Prices are paid from and
 * refunded to userModel.collectedDust, chosen boosts are mirrored in userModel.boostModels by slot
 * id, the game is saved after each change, and every icon is then re-evaluated against the
 * remaining dust.
 */
using Holoville.HOTween.Core;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BoostAreaManager : MonoBehaviour
{
    public GameObject homeButton;
    public GameObject homeScreen;

    public GameObject levelListButton;
    public GameObject levelListScreen;

    public GameObject playButton;

    public UIPanel panel;
    public UIGrid grid;
    public GameObject boostIconPrefab;

    public GameObject dustCounterContainer;
    public UILabel totalDustLabel;

    public GameObject tearsContainer;
    public CollectedTearsContainer tearsController;

    public UILabel levelNumber;
    public UILabel selectedBoostsLabel;

    public GameObject descAvailable;
    public UILabel descAvailableName;
    public UILabel descAvailableDescription;

    public GameObject descUnavailable;
    public UILabel descUnavailableName;
    public UILabel descUnavailableDescription;

    public GameObject descLevel;
    public UILabel descLevelName;
    public UILabel descLevelDescription;

    public BoostAreaRainbowCustomize rainbowBoostCustomize;

    public List<BoostSlot> slots;

    public SceneChangeManager sceneChangeManager;

    private ConfigManager _configManager;

    private DataBank _dataBank;

    private SoundManager _soundManager;

    /// <summary>
    /// Read by BoostIcon.reinit, which passes it to isAccesibleOnNextLevel for each icon.
    /// </summary>
    [HideInInspector]
    public string _levelName;

    private int _actualTotalDustValue;

    private int _totalBoostPrice;

    /// <summary>
    /// Slot index that the next boost goes into when every slot is already full. It wraps to 0 past
    /// the last slot and is reset to 0 whenever a boost is removed.
    /// </summary>
    int lastInsetredIndex;

    /// <summary>
    /// Unsubscribes this screen's three button handlers. showBoostArea calls this first and then
    /// subscribes them again at its end, so reopening the screen leaves each handler attached at
    /// most once.
    /// </summary>
    void clean()
    {
        if (UIEventListener.Get(homeButton).onClick != null)
        {
            UIEventListener.Get(homeButton).onClick -= onHomeButtonClickedHandler;
        }

        if (UIEventListener.Get(levelListButton).onClick != null)
        {
            UIEventListener.Get(levelListButton).onClick -= onLevelListClickedHandler;
        }

        if (UIEventListener.Get(playButton).onClick != null)
        {
            UIEventListener.Get(playButton).onClick -= onPlayClickedHandler;
        }
    }

	public void showBoostArea(string level)
	{
		this.clean();

        _levelName = level;

        // These lookups must come before the slot loop below, because setInactive calls back into
        // boostUnselected, and boostUnselected uses the sound and config managers.
        _dataBank = GameObject.Find("-GameController").GetComponent<DataBank>();
        _soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        _configManager = GameObject.Find("-GameController").GetComponent<ConfigManager>();

        _soundManager.stopMusic();
        _soundManager.playMusic(SoundNameConst.BOOST_AREA_MUSIC);

		// Walks from the last child backward so indices stay valid while children are removed.
		// Each icon is detached before it is destroyed, so it no longer counts as a grid child
		// when the new icons are added, repositioned and reinitialised.
		for (var i = grid.transform.childCount - 1; i >= 0; i--)
		{
			GameObject go = grid.transform.GetChild(i).gameObject;
			go.transform.parent = null;
			UnityEngine.Object.DestroyImmediate(go);
		}

        foreach (string key in _dataBank.boostDict.Keys)
        {
            BoostModel boostModel = (BoostModel)_dataBank.boostDict[key];
            GameObject boostIcon = NGUITools.AddChild(grid.gameObject, boostIconPrefab);
            boostIcon.GetComponent<BoostIcon>().init(boostModel, this);

            // The prefix letter is 'A' plus the boost's level position in levelOrder: the second
            // level gives "B_" + key. A boost listed by no level gets index -1, which gives '@'.
            boostIcon.name = (char.ConvertFromUtf32(65 + System.Array.IndexOf(_dataBank.levelOrder, getBoostLevelName(boostModel)))) + "_" + key;
        }
        grid.Reposition();
        panel.Refresh();

        descLevel.SetActive(true);

        descAvailable.SetActive(false);
        descUnavailable.SetActive(false);

        tearsContainer.SetActive(false);
        dustCounterContainer.SetActive(true);

        descLevelName.text = Localization.Get("BOOST_AREA_TEXT_BIG");
        descLevelDescription.text = Localization.Get("BOOST_AREA_TEXT_SMALL");

        // The level letter is shown only for levels that have a config entry; levelNumber stays
        // empty until a boost is described.
        if (_dataBank.levelConfigDict.ContainsKey(_levelName))
        {
            selectedBoostsLabel.text = Localization.Get("BOOST_AREA_SELECTED_BOOSTS") + " "
                + Localization.Get("LEVEL_CAMELCASE_ITERATOR") + " " + (char.ConvertFromUtf32(65 + System.Array.IndexOf(_dataBank.levelOrder, _levelName)));
            levelNumber.text = string.Empty;
        }

        // Ids must be set before init or setInactive, because insertIntoSlot and boostUnselected
        // index userModel.boostModels by getId.
        for (int i = 0; i < slots.Count; i++)
        {
            slots[i].setId(i);
        }

        // When the screen opens for a level other than the one stored last time, every slot is
        // cleared, which refunds any boost it held through boostUnselected. For the same level,
        // the saved selection is restored.
        if (_levelName != _dataBank.userModel.nextLevelName)
        {
            for (int i = 0; i < slots.Count; i++)
            {
                slots[i].setInactive(i);
            }
            _dataBank.resetBoosts(true);
        }
        else
        {
            // Uses each saved entry's index as the slot index, so boostModels must not be longer
            // than slots.
            for (int i = 0; i < _dataBank.userModel.boostModels.Length; i++)
            {
                if (_dataBank.userModel.boostModels[i] != null)
                {
                    slots[i].init(_dataBank.userModel.boostModels[i]);
                }
                else
                {
                    slots[i].setInactive(i);
                }
            }
        }

        // Counted after the refund and the slots, so labels and icons show what can be spent now.
        totalDustLabel.text = _dataBank.userModel.collectedDust.ToString();
        // Runs after the dust total is final, so each icon's affordability reflects the refunded
        // amount.
        reinitBoostToSelectFrom();

        // Stores the level so that reopening the screen for the same level takes the restore
        // branch above.
        _dataBank.userModel.nextLevelName = _levelName;
        _configManager.saveGame(false);

        _dataBank.tracker.TrackerLogEvent(AnalyticsTracker.BOOST_AREA_OPEN, false);

        // Paints each rainbow stripe from its slot: a filled slot shows its boost's colour, and an
        // empty slot shows the default.
        updateRainbow();

        gameObject.SetActive(true);

        UIEventListener.Get(homeButton).onClick += onHomeButtonClickedHandler;
        UIEventListener.Get(levelListButton).onClick += onLevelListClickedHandler;
        UIEventListener.Get(playButton).onClick += onPlayClickedHandler;
    }

    private void reinitBoostToSelectFrom()
    {
        // Only icons created in showBoostArea remain as children, because the old ones were
        // detached.
        int count = grid.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            grid.transform.GetChild(i).GetComponent<BoostIcon>().reinit();
        }
    }

    /// <summary>
    /// The checks run in the same order as in BoostIcon.reinit: locked, then not available, then
    /// not accessible on this level, then too expensive. The first check that fails picks which
    /// panel and which counter are shown. Only a boost that passes all four gets the available
    /// panel.
    /// </summary>
    private void fillBoostDesc(BoostModel boostModel)
    {
        descAvailableName.text = Localization.Get(boostModel.nameId);
        descUnavailableName.text = Localization.Get(boostModel.nameId);
        descAvailableDescription.text = Localization.Get(boostModel.descriptionId);

        // The letter of the level that offers the boost, built the same way as the icon name
        // prefix.
        string letter = char.ConvertFromUtf32(65 + System.Array.IndexOf(_dataBank.levelOrder, getBoostLevelName(boostModel)));
        if (!isBoostUnlocked(boostModel))
        {
            descLevel.SetActive(false);
            descAvailable.SetActive(false);
            descUnavailable.SetActive(true);

            tearsContainer.SetActive(true);
            dustCounterContainer.SetActive(false);

            tearsController.initialize(getLevelNameThatUnlocksBoost(boostModel));
            descUnavailableDescription.text = Localization.Get("BOOST_AREA_TEXT_SMALL_LOCKED");
        }
        else if (!isAvailable(boostModel))
        {
            descLevel.SetActive(false);
            descAvailable.SetActive(false);
            descUnavailable.SetActive(true);

            tearsContainer.SetActive(true);
            dustCounterContainer.SetActive(false);

			tearsController.initialize(getLevelNameThatUnlocksBoost(boostModel));
            descUnavailableDescription.text = Localization.Get("BOOST_AREA_TEXT_SMALL_NOT_AVAILABLE_1") + " " + letter + " " + Localization.Get("BOOST_AREA_TEXT_SMALL_NOT_AVAILABLE_2");
        }
        else if (!isAccesibleOnNextLevel(boostModel, _levelName))
        {
            descLevel.SetActive(false);
            descAvailable.SetActive(false);
            descUnavailable.SetActive(true);

            tearsContainer.SetActive(false);
            dustCounterContainer.SetActive(true);

            descUnavailableDescription.text = Localization.Get("BOOST_AREA_TEXT_SMALL_NOT_ACCESIBLE");
        }
        else if (!canAfford(boostModel))
        {
            descLevel.SetActive(false);
            descAvailable.SetActive(false);
            descUnavailable.SetActive(true);

            tearsContainer.SetActive(false);
            dustCounterContainer.SetActive(true);

            // The missing amount: with 30 dust and a price of 50 it is 20.
            var dustNeeded = boostModel.price - _dataBank.userModel.collectedDust;

            descUnavailableDescription.text = Localization.Get("BOOST_AREA_TEXT_SMALL_CANT_AFFORD_1") + " " + dustNeeded + " " + Localization.Get("BOOST_AREA_TEXT_SMALL_CANT_AFFORD_2");
        }
        else
        {
            descLevel.SetActive(false);
            descAvailable.SetActive(true);
            descUnavailable.SetActive(false);

            tearsContainer.SetActive(false);
            dustCounterContainer.SetActive(true);
        }

        // Set for every case, replacing the empty text that showBoostArea left in levelNumber.
        levelNumber.text = Localization.Get("LEVEL_ITERATOR") + " " + letter;
    }

    /// <summary>
    /// Matches by id against the boosts currently held in the slots, not by reference.
    /// </summary>
    private bool isBoostSelected(BoostModel boostModel)
    {
        foreach (BoostSlot slot in slots)
        {
            if (slot._boostModel != null)
            {
                if (slot._boostModel.id == boostModel.id)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Sums the prices of the saved selection and skips empty entries: prices 30, empty and 20 give
    /// 50.
    /// </summary>
    private int getTotalPrice()
    {
        int totalPrice = 0;
        
        foreach (BoostModel model in _dataBank.userModel.boostModels)
        {
            if (model != null)
            {
                totalPrice += model.price;
            }
        }
        return totalPrice;
    }

    /// <summary>
    /// Does nothing for an empty slot. Otherwise it refunds the boost's price, clears the saved
    /// entry for this slot id, saves, and animates the counter by the refunded amount.
    /// </summary>
    public void boostUnselected(BoostSlot slot)
    {
        if (slot._boostModel != null)
        {
            _soundManager.playSfx(SoundNameConst.BOOST_AREA_REMOVE_SELECTED_BOOST);
            _soundManager.playSfx(SoundNameConst.BOOST_AREA_DUST_IS_CHANGED);
            _soundManager.playSfx(SoundNameConst.BOOST_AREA_ADDING_DUST);


            _dataBank.userModel.collectedDust += slot._boostModel.price;
            _dataBank.userModel.boostModels[slot.getId()] = null;
            _configManager.saveGame(false);

            totalDustLabel.gameObject.GetComponent<CounterUpdate>()
                    .counterUpdate(_dataBank.userModel.collectedDust, slot._boostModel.price);
            
            slot._boostModel = null;

            // A removal leaves a free slot, so the wrap-around replacement order starts again from
            // the first slot.
            lastInsetredIndex = 0;

            updateRainbow();
            reinitBoostToSelectFrom();
        }
    }

    private void updateRainbow()
    {
        for (int i = 0; i < slots.Count; i++)
        {
            if (slots[i]._boostModel != null)
            {
                rainbowBoostCustomize.setColor(i, slots[i]._boostModel.color);
            }
            else
            {
                rainbowBoostCustomize.setDefaultColor(i);
            }
        }
    }

    public void inActiveBoostIconClicked(BoostModel boostModel)
    {
        fillBoostDesc(boostModel);

        _soundManager.playSfx(SoundNameConst.BOOST_AREA_TAPPING_NOT_AVAILABLE);
    }

    public void lockedBoostIconClicked(BoostModel boostModel)
    {
        fillBoostDesc(boostModel);
        _soundManager.playSfx(SoundNameConst.BOOST_AREA_TAPPING_NOT_AVAILABLE);
    }

    /// <summary>
    /// The description is filled even when the boost is already in a slot. In that case the method
    /// stops, so it never buys the same boost twice.
    /// </summary>
    public void boostIconClicked(BoostModel boostModel)
    {
        fillBoostDesc(boostModel);

        if (isBoostSelected(boostModel)) return;

        ////TRY TO INSERT BOOST INTO MATCHING SLOT
        bool hasBeenInserted = false;
        // First choice: replace the slot holding this boost's pair from boostPairs. insertIntoSlot
        // refunds the paired boost when it charges for this one.
        foreach (BoostSlot slot in slots)
        {
            if (slot._boostModel != null)
            {
                if (slot._boostModel.id == _dataBank.boostPairs[boostModel.id])
                {
                    insertIntoSlot(slot, boostModel);
                    hasBeenInserted = true;
                    break;
                }
            }
        }

        // TRY TO INSERT BOOST INTO THE FIRST EMPTY SLOT
        if (!hasBeenInserted)
        {
            bool wasInserted = false;
            foreach (BoostSlot slot in slots)
            {
                if (slot._boostModel == null)
                {
                    insertIntoSlot(slot, boostModel);
                    wasInserted = true;

                    // After filling slot 0, the next replacement once all slots are full starts at
                    // slot 1.
                    if (slot.getId() == 0)
                    {
                        lastInsetredIndex = 1;
                    }
                    
                    break;
                }
            }                
            // All slots are full: replace the slot at lastInsetredIndex, then advance it. With
            // three slots and the index at 1, replacements go to slots 1, 2, then 0.
            if (!wasInserted)
            {
                if (lastInsetredIndex >= slots.Count)
                {
                    lastInsetredIndex = 0;
                }

                insertIntoSlot(slots[lastInsetredIndex], boostModel);
                lastInsetredIndex++;                
            }
        }
    }

    /// <summary>
    /// Refunds any boost already saved for this slot before charging for the new one. Example: 40
    /// dust, a slot holding a 30-price boost, and a new 50-price boost leave 40 + 30 - 50 = 20. The
    /// counter is given the change of 20 - 40 = -20.
    /// </summary>
    private void insertIntoSlot(BoostSlot slot, BoostModel boostModel)
    {
        slot.init(boostModel);
        int dustBefore = _dataBank.userModel.collectedDust;
        if (_dataBank.userModel.boostModels[slot.getId()] != null)
        {
            _dataBank.userModel.collectedDust += _dataBank.userModel.boostModels[slot.getId()].price;
            _dataBank.userModel.boostModels[slot.getId()] = null;
        }
        _dataBank.userModel.boostModels[slot.getId()] = boostModel;
        _dataBank.userModel.collectedDust -= boostModel.price;

        // The icons are re-evaluated with the new dust before saving and before the counter
        // animation starts.
        reinitBoostToSelectFrom();
        _configManager.saveGame(false);

		// The counting time is set before counterUpdate, so this animation uses it.
		totalDustLabel.gameObject.GetComponent<CounterUpdate>()._countingTime = 5000;
        totalDustLabel.gameObject.GetComponent<CounterUpdate>()
                .counterUpdate(_dataBank.userModel.collectedDust, _dataBank.userModel.collectedDust - dustBefore);

		rainbowBoostCustomize.setColor(slot.getId(), boostModel.color);
        _soundManager.playSfx(SoundNameConst.BOOST_AREA_ADD_BOOST_TO_SELECTED);
        _soundManager.playSfx(SoundNameConst.BOOST_AREA_DUST_IS_CHANGED);
    }

    /// <summary>
    /// Unsubscribes the buttons before leaving the scene and passes the chosen level through
    /// GameConst.levelName.
    /// </summary>
    private void onPlayClickedHandler(GameObject button)
    {
        clean();
        GameConst.levelName = _levelName;
        _soundManager.stopMusic();
        _soundManager.playSfx(SoundNameConst.BOOST_AREA_BACK_TO_LVL_OR_PLAY);
        sceneChangeManager.SwapScene(GameConst.SCENE_GAME);
    }

    private void onLevelListClickedHandler(GameObject button)
    {
        _soundManager.playSfx(SoundNameConst.BOOST_AREA_BACK_TO_LVL_OR_PLAY);
        _soundManager.stopMusic();
        _soundManager.playMusic(SoundNameConst.LEVEL_SELECTOR_MUSIC);
        this.gameObject.SetActive(false);
        levelListScreen.SetActive(true);
    }

    private void onHomeButtonClickedHandler(GameObject button)
	{
        _soundManager.playSfx(SoundNameConst.BOOST_AREA_BACK_TO_LVL_OR_PLAY);
        _soundManager.stopMusic();
        _soundManager.playMusic(SoundNameConst.HOME_MUSIC);
        this.gameObject.SetActive(false);
        homeScreen.SetActive(true);
    }

    /// <summary>
    /// Returns the first level in levelOrder whose boostsAvailable lists the boost id, or null if
    /// no level lists it.
    /// </summary>
    public string getLevelNameThatUnlocksBoost(BoostModel boostModel)
    {
        foreach (string levelName in _dataBank.levelOrder)
        {
            if (Array.IndexOf(_dataBank.levelConfigDict[levelName].boostsAvailable, boostModel.id) != -1)
            {
                return levelName;
            }
        }
        return null;
    }

    /// <summary>
    /// Scans levels in order and stops at lastUnlockedLevel without checking it. With the order A,
    /// B, C and B last unlocked, a boost listed only in B is still locked, while one listed in A is
    /// unlocked.
    /// </summary>
    public bool isBoostUnlocked(BoostModel boostModel)
    {
        bool returnValue = false;
        foreach (string levelName in _dataBank.levelOrder)
        {
            if (_dataBank.userModel.lastUnlockedLevel == levelName) break;
            if (Array.IndexOf(_dataBank.levelConfigDict[levelName].boostsAvailable, boostModel.id) != -1)
            {
                returnValue = true;
                break;
            }            
        }
        return returnValue;
    }

    /// <summary>
    /// The boost must be in the level's boosts list. "trumpet" and "trumpets" also need at least
    /// one configured trumpet part still uncollected; any other listed boost is accessible.
    /// </summary>
    public bool isAccesibleOnNextLevel(BoostModel boostModel, string levelName)
    {
        if (Array.IndexOf(_dataBank.levelConfigDict[levelName].boosts, boostModel.id) != -1)
        {
            if (boostModel.id == "trumpet")
            {
                // This comparison uses the screen's _levelName field rather than the levelName
                // parameter.
                if (_levelName == "levelJ")
                {
                    // With the flag set, any uncollected part in any level is enough. With the
                    // flag not set, execution falls through to return false.
                    if (_dataBank.userModel.allTrumptusPartsCollected)
                    {
                        foreach (string anyLevelName in _dataBank.levelOrder)
                        {
                            foreach (string trumpetPart in _dataBank.levelConfigDict[anyLevelName].trumpet_parts_available)
                            {
                                if (!_dataBank.levelModelDict[anyLevelName].collectedTrumpetParts.Contains(trumpetPart))
                                {
                                    return true;
                                }
                            }
                        }    
                        return false;
                    }
                }
                else
                {
                    // On any other level, only that level's own trumpet parts are checked.
                    foreach (string trumpetPart in _dataBank.levelConfigDict[levelName].trumpet_parts_available)
                    {
                        if (!_dataBank.levelModelDict[levelName].collectedTrumpetParts.Contains(trumpetPart))
                        {
                            return true;
                        }
                    }
                }                
                return false;
            }
            else if (boostModel.id == "trumpets")
            {
                // Checks every level's parts and returns true at the first part that has not been
                // collected.
                foreach (string anyLevelName in _dataBank.levelOrder)
                {
                    foreach (string trumpetPart in _dataBank.levelConfigDict[anyLevelName].trumpet_parts_available)
                    {
                        if (!_dataBank.levelModelDict[anyLevelName].collectedTrumpetParts.Contains(trumpetPart))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            else
            {
                return true;
            }            
        }

        return false;
    }

    /// <summary>
    /// Affordable outright if the price is within the dust. Otherwise the first slot holding this
    /// boost's pair decides, with its refund added: 10 dust plus a 45-price pair covers a price of
    /// 50, but not a price of 60.
    /// </summary>
    public bool canAfford(BoostModel boostModel)
    {
        if (boostModel.price <= _dataBank.userModel.collectedDust)
        {
            return true;
        }
        
        foreach (BoostSlot slot in slots)
        {
            if (slot._boostModel != null)
            {
                if (slot._boostModel.id == _dataBank.boostPairs[boostModel.id])
                {
                    if (boostModel.price <= (_dataBank.userModel.collectedDust + slot._boostModel.price))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // A boost already held in a slot counts as affordable.
                    if (slot._boostModel.id == boostModel.id)
                    {
                        return true;
                    }
                }
            }    
        }
        return false;
    }

    /// <summary>
    /// Available if any level that offers the boost has at least one heart of each of the four
    /// colours collected.
    /// </summary>
    public bool isAvailable(BoostModel boostModel)
    {
        foreach (string levelName in _dataBank.levelOrder)
        {
            if (Array.IndexOf(_dataBank.levelConfigDict[levelName].boostsAvailable, boostModel.id) != -1)
            {
                if (_dataBank.levelModelDict[levelName].collectedHeartsBlack > 0 &&
                 _dataBank.levelModelDict[levelName].collectedHeartsBlue > 0 &&
                 _dataBank.levelModelDict[levelName].collectedHeartsRed > 0 &&
                 _dataBank.levelModelDict[levelName].collectedHeartsYellow > 0)
                {
                    return true;
                }                
            }    
        }
        return false;
    }

    /// <summary>
    /// Same search as getLevelNameThatUnlocksBoost, but it returns "unavailable" instead of null
    /// when no level lists the boost.
    /// </summary>
    public string getBoostLevelName(BoostModel boostModel)
    {
        foreach (string levelName in _dataBank.levelOrder)
        {
            if (Array.IndexOf(_dataBank.levelConfigDict[levelName].boostsAvailable, boostModel.id) != -1)
            {
                return levelName;
            }           
        }
        return "unavailable";
    }
}
