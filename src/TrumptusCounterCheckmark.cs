/*
 * Shows one of four child objects for a checkmark slot. Assigning statusValue stores the state,
 * activates the matching child and deactivates the other three.
 */
using UnityEngine;

public class TrumptusCounterCheckmark : MonoBehaviour {
	public enum STATUS {
		ACTUAL = 0x00,
		COLLECTED = 0x01,
		NOT_COLLECTED = 0x02,
		STANDARD = 0x03,
	}

	public GameObject actual;
	public GameObject collected;
	public GameObject notCollected;
	public GameObject standard;
	/// <summary>
	/// STANDARD is only stored in the field here. No child is switched until the setter first runs.
	/// </summary>
	private STATUS _statusValue = STATUS.STANDARD;

	public STATUS statusValue {
		get{return _statusValue;}
		set {
			_statusValue = value;
			// Each case sets all four children explicitly, so what is shown never depends on the
			// previous state.
			switch(value) {
			case STATUS.ACTUAL: {
				actual.SetActive(true);
				collected.SetActive(false);
				notCollected.SetActive(false);
				standard.SetActive(false);
				break;
			}
			case STATUS.COLLECTED: {
				actual.SetActive(false);
				collected.SetActive(true);
				notCollected.SetActive(false);
				standard.SetActive(false);
				break;
			}
			case STATUS.NOT_COLLECTED: {
				actual.SetActive(false);
				collected.SetActive(false);
				notCollected.SetActive(true);
				standard.SetActive(false);
				break;
			}
			case STATUS.STANDARD: {
				actual.SetActive(false);
				collected.SetActive(false);
				notCollected.SetActive(false);
				standard.SetActive(true);
				break;
			}
			}
		}
	}
 }
