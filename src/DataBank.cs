/*
 * Central store for shared game state: the user model, per-level models and configs keyed by level
 * name, boost pairings, the analytics tracker and a TrumpetPartsManager built on this instance.
 * Start fills the boost pair table and logs a game-start event. The boost methods walk
 * userModel.boostModels, where a null slot means no boost. Saving goes through a ConfigManager on
 * the same GameObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections.Specialized;

public class DataBank : MonoBehaviour {

    public AnalyticsTracker tracker;

    public OrderedDictionary boostDict = new OrderedDictionary();
    /// <summary>
    /// Maps each boost id to its paired id, or to an empty string when it has none. Each filled
    /// pair is listed both ways, e.g. snake1 to snake2 and snake2 to snake1.
    /// </summary>
    public Dictionary<string, string> boostPairs = new Dictionary<string, string>();

    //set dynamically
    [HideInInspector]
    public String[] levelOrder;
    [HideInInspector]
    public String[] trumptusParts;
    [HideInInspector]
    public bool isRestarting;

    public UserModel userModel
    {
        get;
        set;
    }

    public Dictionary<string, LevelModel> levelModelDict
    {
        get;
        set;
    }

    public Dictionary<string, LevelConfig> levelConfigDict
    {
        get;
        set;
    }

    [HideInInspector]
    public TrumpetPartsManager trumpetPartsManager;

    [HideInInspector]
    public NextSceneParams nextSceneParam = new NextSceneParams();
    
   
    // Use this for initialization
    void Start()
    {
        // Created in Start, so it is null until Start has run.
        trumpetPartsManager = new TrumpetPartsManager(this);

        boostPairs.Add("apple", "appleplus");
        boostPairs.Add("appleplus", "apple");
        boostPairs.Add("butterfly", string.Empty);
        boostPairs.Add("swirl", string.Empty);
        boostPairs.Add("snake1", "snake2");
        boostPairs.Add("snake2", "snake1");
        boostPairs.Add("trumpet", "trumpets");
        boostPairs.Add("shield1", "shield2");
        boostPairs.Add("shield2", "shield1");
        boostPairs.Add("star", string.Empty);
        boostPairs.Add("x2", string.Empty);
        boostPairs.Add("trumpets", "trumpet");

        tracker = new AnalyticsTracker();
        tracker.TrackerLogEvent(AnalyticsTracker.GAME_STARTED_EVENT, false);
      
    }

    /// <summary>
    /// Null slots are skipped. The result is true as soon as any slot's id matches.
    /// </summary>
    public bool isBoostActive(string boostId)
    {
        foreach (BoostModel bm in userModel.boostModels)
        {
            if (bm == null)
                continue;

            if(bm.id == boostId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Clears every filled slot. With giveBackDust the slot's price is added back to collectedDust.
    /// Otherwise a purchase event is logged with the "BOOST_NAME_" prefix stripped, so
    /// "BOOST_NAME_FOO" becomes "FOO". The game is saved in either case.
    /// </summary>
    public void resetBoosts(bool giveBackDust)
    {
        int arrSize = userModel.boostModels.Length;
        for (int i = 0; i < arrSize; i++)
        {
            if (userModel.boostModels[i] != null)
            {
                // Give back dust for boost.
                if (giveBackDust)
                {
                    userModel.collectedDust += userModel.boostModels[i].price;
                }
                else //Just for stats reasons
                {
                    Dictionary<string, string> eventParams = new Dictionary<string, string>();
                    string boostLogName = userModel.boostModels[i].nameId;
                    boostLogName = boostLogName.Replace("BOOST_NAME_", string.Empty);
                    eventParams.Add("boostName", boostLogName);

                    tracker.TrackerLogEvent(AnalyticsTracker.BUY_BOOST_EVENT, eventParams, false);

                }

                userModel.boostModels[i] = null;
            }
        }

        GetComponent<ConfigManager>().saveGame(false);
    }

    /// <summary>
    /// Clears only slots whose id is "trumpets" and always logs them as bought. It neither refunds
    /// dust nor saves.
    /// </summary>
    public void resetTurmpetsBoost()
    {
        int arrSize = userModel.boostModels.Length;
        for (int i = 0; i < arrSize; i++)
        {
            if (userModel.boostModels[i] != null )
            {
                if (userModel.boostModels[i].id == "trumpets")
                {
                    Dictionary<string, string> eventParams = new Dictionary<string, string>();
                    string boostLogName = userModel.boostModels[i].nameId;
                    boostLogName = boostLogName.Replace("BOOST_NAME_", string.Empty);
                    eventParams.Add("boostName", boostLogName);

                    tracker.TrackerLogEvent(AnalyticsTracker.BUY_BOOST_EVENT, eventParams, false);

                    userModel.boostModels[i] = null;
                }


            }
        }
    }


    public void saveGame()
    {
        GetComponent<ConfigManager>().saveGame(false);
    }

    /// <summary>
    /// A level counts as unlocked when its position in levelOrder is at or before the last unlocked
    /// one. With order a, b, c and last unlocked b, levels a and b pass and c does not. A name
    /// missing from levelOrder gets index -1 and passes whenever the last unlocked level is in the
    /// list.
    /// </summary>
    public bool isLevelUnlocked(string levelName)
    {
        if (Array.IndexOf(levelOrder, userModel.lastUnlockedLevel) >= Array.IndexOf(levelOrder, levelName))
        {
            return true;
        } else 
        {
            return false;
        }
    }

}

/// <summary>
/// Two destination strings, both empty by default.
/// </summary>
public class NextSceneParams
{
    public string nextSceneDestination = string.Empty;
    public string nextSceneLevel = string.Empty;
}
