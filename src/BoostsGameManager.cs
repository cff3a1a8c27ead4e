/*
 * Builds Boost objects from the data bank and passes lifecycle calls on to them. Boosts the user
 * owns come from userModel.boostModels. Every other id in boostDict becomes an unavailable boost.
 * Setup calls go to both groups: init first, because it fills the lists, then initBoosts,
 * afterInit and playLevel. Frame updates and hit scoring reach owned boosts only.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoostsGameManager : MonoBehaviour {

    private List<Boost> listOfBoosts = new List<Boost>();
    private List<Boost> unavailableBoosts = new List<Boost>();
    private BoostFactory boostFactory;
    private DataBank _dataBank;

    public void init(){
        _dataBank = GameObject.Find ("-GameController").GetComponent <DataBank>();

        boostFactory = gameObject.GetComponent<BoostFactory>();
        // The static flag is reset before the factory creates any boost.
        AppleBoost.isAnyAppleEnabled = false;

        List<string> availabelBoosts = new List<string>();

        foreach (BoostModel model in _dataBank.userModel.boostModels){
            if (model != null){
                Boost boost = boostFactory.createBoost(model, true);
                if (boost != null){
                    listOfBoosts.Add(boost);
                }

                // The id is recorded even when the factory returns null. Such a model is therefore
                // not recreated as an unavailable boost.
                availabelBoosts.Add(model.id);
            }
        }

        foreach (string id in _dataBank.boostDict.Keys){
            if (!availabelBoosts.Contains(id)){
                BoostModel model = (BoostModel) _dataBank.boostDict[id];
                Boost boost = boostFactory.createBoost(model, false);
                if (boost != null){
                    unavailableBoosts.Add(boost);
                }
            }
        }
    }

    public void initBoosts(PoolManager poolManager)
    {
        foreach (Boost boost in listOfBoosts)
        {
            boost.initGameplay(poolManager);
        }

        foreach (Boost boost in unavailableBoosts)
        {
            boost.initGameplay(poolManager);
        }
    }

    public void afterInit()
    {
        foreach (Boost boost in listOfBoosts)
        {
            boost.afterInit();
        }

        foreach (Boost boost in unavailableBoosts)
        {
            boost.afterInit();
        }
    }

    public void playLevel()
    {
        foreach (Boost boost in listOfBoosts){
            boost.playLevel();
        }

        foreach (Boost boost in unavailableBoosts)
        {
            boost.playLevel();
        }
    }

    /// <summary>
    /// Each owned boost receives the original score, not the running total, and its return value is
    /// added on top. For example, score 10 with boosts returning 5 and 0 gives 15.
    /// </summary>
    public int boostItemHit(GameObject gameObject, int score = 0){
        int newScore = score;
        foreach (Boost boost in listOfBoosts){
            newScore += boost.boostItemHit(gameObject,score);
        }
        return newScore;
    }

    /// <summary>
    /// Unavailable boosts receive the setup calls but no per-frame updates.
    /// </summary>
    void Update() {
        foreach (Boost boost in listOfBoosts){
            boost.Update();
        }
    }
}
