/*
 * One of the selected-boost slots. init shows the boost's big sprite, its price and the cancel
 * button, and subscribes the cancel click. Cancelling calls setInactive with the slot's own id.
 */
using UnityEngine;

public class BoostSlot : MonoBehaviour {

	public GameObject cancelButton;

	public GameObject boostValue;
	public UILabel boostValueLabel;

	public UISprite boostSprite;

	public BoostModel _boostModel {set;get;}

	public BoostAreaManager _boostManager;

	private int _id;

	// Use this for initialization
	void Start () {

	}

	public void init(BoostModel boost)
	{
		_boostModel = boost;

		cancelButton.SetActive(true);

		boostValueLabel.text = boost.price.ToString();
		boostValue.SetActive(true);

		boostSprite.spriteName = "15_" + boost.id + "_big";
		boostSprite.gameObject.SetActive(true);

		UIEventListener.Get(cancelButton).onClick += onCancelClicked;
	}

	public int getId()
	{
		return _id;
	}

	public void setId(int pId)
	{
		_id = pId;
	}

	private void onCancelClicked(GameObject button)
	{
		setInactive(_id);
	}

	public void setInactive(int id)
	{
		// The id is stored first because showBoostArea passes each slot's index here.
		this._id = id;

		// Called while _boostModel is still set, because boostUnselected reads its price for the
		// refund.
		_boostManager.boostUnselected(this);

		cancelButton.SetActive(false);

		boostValue.SetActive(false);

		boostSprite.gameObject.SetActive(false);

		boostValueLabel.text = string.Empty;

		_boostModel = null;
	}
}
