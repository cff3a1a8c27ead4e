/*
 * Shows or hides an apple counter in the HUD and writes its value as text; the object hides itself
 * at Start unless setEnabled(true) was called first.
 */
using UnityEngine;

public class HudApple : MonoBehaviour {

    public UILabel counter;
    private bool _enabled = false;

	// Use this for initialization
	void Start () {
        if (_enabled) {
            this.gameObject.SetActive(true);
        } else {
            this.gameObject.SetActive(false);
        }
	}
	
	public void setEnabled(bool value) {
        _enabled = value;
        if (_enabled) {
            this.gameObject.SetActive(true);
        } else {
            this.gameObject.SetActive(false);
        }
    }

    public void setValue(int value) {
        counter.text = value.ToString();
    }

}
