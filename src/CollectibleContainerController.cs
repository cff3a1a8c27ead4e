/*
 * Decides which collectible display a level shows, switches the matching child container on and
 * can replay the badge animation afterwards. initialize reads user progress and level
 * configuration from the DataBank on "-GameController". A special levelJ case uses overall trumpet
 * progress, while other levels choose dust, tears, or tears with trumpet parts from their config.
 * Each "on"/"off" pair is set before the animator runs, because the animator only animates badges
 * whose "on" child is active. The return value reports whether a container was switched on.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectibleContainerController : MonoBehaviour {

    public GameObject dust;                 //dust instead of collectibles

    public GameObject tears;                //tears only
    public GameObject tearsAndTrumptus;     //tears and trumptus parts

    public GameObject trumptusLevelJ;       //blank trumptus space, when ON - only one max can be collected

    private DataBank _dataBank;

    /// <summary>
    /// Returns true when a container was activated. It returns false when the level is missing from
    /// either dictionary, when the chosen dust object is unassigned, or when a level has trumpet
    /// parts but no tears, because that combination matches none of the branches.
    /// </summary>
    public bool initialize(string levelName, bool animate=false) {

        _dataBank = GameObject.Find("-GameController").GetComponent<DataBank>();

        bool shouldBeAnimated = false;

        // levelJ gets its own layout only while the user holds every trumpet part and the trumpet
        // manager still reports incomplete trumpets. In any other state levelJ falls through to
        // the config-based branch below.
        if (levelName == "levelJ" && _dataBank.userModel.allTrumptusPartsCollected && !_dataBank.trumpetPartsManager.areAllTrumpetsCollected()) {
			// While the trumpets boost is active, levelJ shows dust instead of the trumpet slots.
			if (_dataBank.isBoostActive("trumpets")) {
				if (dust != null) {
					dust.SetActive (true);
					shouldBeAnimated = true;
				}
			} else {
				trumptusLevelJ.SetActive (true);
				GameObject trump1 = trumptusLevelJ.transform.FindChild ("trumptus1").gameObject;
				GameObject trump2 = trumptusLevelJ.transform.FindChild ("trumptus2").gameObject;
				// Exactly one missing trumptus name lights the first slot and leaves the second
				// off. Any other count, including zero or two, leaves both slots off.
				if (_dataBank.trumpetPartsManager.getMissingTrumptusNames ().Count == 1) {
					trump1.transform.FindChild ("on").gameObject.SetActive (true);
					trump1.transform.FindChild ("off").gameObject.SetActive (false);
					trump2.transform.FindChild ("on").gameObject.SetActive (false);
					trump2.transform.FindChild ("off").gameObject.SetActive (true);
				} else {
					trump1.transform.FindChild ("on").gameObject.SetActive (false);
					trump1.transform.FindChild ("off").gameObject.SetActive (true);
					trump2.transform.FindChild ("on").gameObject.SetActive (false);
					trump2.transform.FindChild ("off").gameObject.SetActive (true);
				}
				shouldBeAnimated = true;
			}
        } else if (_dataBank.levelModelDict.ContainsKey(levelName) && _dataBank.levelConfigDict.ContainsKey(levelName)) {

            bool isTrumptus = false;
            bool isTear = false;

            // A level counts as having trumpet parts when its config lists at least one part name.
            if (_dataBank.levelConfigDict[levelName].trumpet_parts_available.Length > 0) {
                isTrumptus = true;
            }
            if (_dataBank.levelConfigDict[levelName].tearsAvailable) {
                isTear = true;
            }

            if (!isTear && !isTrumptus) {
                if (dust != null) {
                    dust.SetActive(true);
                    shouldBeAnimated = true;
                }
            } else if (isTear && !isTrumptus) {
                tears.SetActive(true);
                tears.GetComponent<CollectedTearsContainer>().initialize(levelName);
                shouldBeAnimated = true;
            } else if (isTear && isTrumptus) {
                // Only the first two configured parts get a slot. A slot is lit when this level's
                // collected list contains that part's name: parts [a, b] with collected [b] give
                // trumptus1 off and trumptus2 on.
                tearsAndTrumptus.SetActive(true);
                tearsAndTrumptus.GetComponent<CollectedTearsContainer>().initialize(levelName);
                //load trumptus switch
                List<string> collectedTrumpetParts = _dataBank.levelModelDict[levelName].collectedTrumpetParts;
                if (_dataBank.levelConfigDict[levelName].trumpet_parts_available.Length > 0) {
                    GameObject trumptus1 = tearsAndTrumptus.transform.FindChild("trumptus1").gameObject;
                    trumptus1.SetActive(true);
                    if (collectedTrumpetParts.IndexOf(_dataBank.levelConfigDict[levelName].trumpet_parts_available[0]) >= 0) {
                        trumptus1.transform.FindChild("on").gameObject.SetActive(true);
                        trumptus1.transform.FindChild("off").gameObject.SetActive(false);
                    } else {
                        trumptus1.transform.FindChild("on").gameObject.SetActive(false);
                        trumptus1.transform.FindChild("off").gameObject.SetActive(true);
                    }
                }
                if (_dataBank.levelConfigDict[levelName].trumpet_parts_available.Length > 1) {
                    GameObject trumptus2 = tearsAndTrumptus.transform.FindChild("trumptus2").gameObject;
                    trumptus2.SetActive(true);
                    if (collectedTrumpetParts.IndexOf(_dataBank.levelConfigDict[levelName].trumpet_parts_available[1]) >= 0) {
                        trumptus2.transform.FindChild("on").gameObject.SetActive(true);
                        trumptus2.transform.FindChild("off").gameObject.SetActive(false);
                    } else {
                        trumptus2.transform.FindChild("on").gameObject.SetActive(false);
                        trumptus2.transform.FindChild("off").gameObject.SetActive(true);
                    }
                }
                shouldBeAnimated = true;
            }
        }

        // Runs after every SetActive above, so the animator's activeInHierarchy checks see the
        // final on/off state. If there is no animator component, nothing is animated.
        if (animate) {
            CollectibleContainerAnimator animator = GetComponent<CollectibleContainerAnimator>();
            if (animator != null) {
                animator.animate();
            }
        }
        
        return shouldBeAnimated;
    }

}
