/*
 * Shows which of the four heart colours were collected in a level. For black, blue, red and
 * yellow, it activates the child named "on" and deactivates "off" when that colour's count in the
 * level model is above zero, and does the reverse otherwise. The data bank is looked up on every
 * call, and levelName must be a key of levelModelDict.
 */
using UnityEngine;

public class CollectedTearsContainer : MonoBehaviour {

	public GameObject black;
	public GameObject blue;
	public GameObject red;
	public GameObject yellow;

    private DataBank _dataBank;

	public void initialize(string levelName)
	{
        _dataBank = GameObject.Find("-GameController").GetComponent<DataBank>();

        // A count of 0 shows "off", and any count of 1 or more shows "on". These are the same four
        // counts that BoostAreaManager.isAvailable requires to be above zero.
        if (_dataBank.levelModelDict[levelName].collectedHeartsBlack > 0)
        {
            this.black.transform.FindChild("on").gameObject.SetActive(true);
            this.black.transform.FindChild("off").gameObject.SetActive(false);
        }
        else
        {
            this.black.transform.FindChild("on").gameObject.SetActive(false);
            this.black.transform.FindChild("off").gameObject.SetActive(true);
        }

        if (_dataBank.levelModelDict[levelName].collectedHeartsBlue > 0)
        {
            this.blue.transform.FindChild("on").gameObject.SetActive(true);
            this.blue.transform.FindChild("off").gameObject.SetActive(false);
        }
        else
        {
            this.blue.transform.FindChild("on").gameObject.SetActive(false);
            this.blue.transform.FindChild("off").gameObject.SetActive(true);
        }

        if (_dataBank.levelModelDict[levelName].collectedHeartsRed > 0)
        {
            this.red.transform.FindChild("on").gameObject.SetActive(true);
            this.red.transform.FindChild("off").gameObject.SetActive(false);
        }
        else
        {
            this.red.transform.FindChild("on").gameObject.SetActive(false);
            this.red.transform.FindChild("off").gameObject.SetActive(true);
        }

        if (_dataBank.levelModelDict[levelName].collectedHeartsYellow > 0)
        {
            this.yellow.transform.FindChild("on").gameObject.SetActive(true);
            this.yellow.transform.FindChild("off").gameObject.SetActive(false);
        }
        else
        {
            this.yellow.transform.FindChild("on").gameObject.SetActive(false);
            this.yellow.transform.FindChild("off").gameObject.SetActive(true);
        }
	}
}
