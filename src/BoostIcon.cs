/*
 * One boost in the selection grid. init stores the model and the manager, gives all three state
 * visuals the same sprite name, writes the price, and then calls reinit to pick a state. reinit
 * clears the click handlers and hides everything first, then shows exactly one of the locked,
 * inactive or active visuals and wires its click to the matching manager callback. Because it
 * clears first, the manager can call reinit after every dust change without stacking handlers.
 */
using UnityEngine;

public class BoostIcon : MonoBehaviour {

	public GameObject active;
	public GameObject inActive;
	public GameObject locked;

	public GameObject boostValue;
	public UILabel boostValueLabel;

	public UISprite activeSprite;
	public UISprite inActiveSprite;
	public UISprite lockedSprite;

	private BoostModel _boostModel;
	private BoostAreaManager _boostManager;

	public void init(BoostModel boost, BoostAreaManager boostManager)
	{
        _boostModel = boost;
        this._boostManager = boostManager;

		activeSprite.spriteName = "15_" + boost.id + "_1";
        inActiveSprite.spriteName = "15_" + boost.id + "_1";
        lockedSprite.spriteName = "15_" + boost.id + "_1";

		boostValueLabel.text = boost.price.ToString();

		reinit();
	}

	public void reinit()
	{
		this.clean();
		if (!_boostManager.isBoostUnlocked(_boostModel))
		{
            locked.SetActive(true);
            active.SetActive(false);
            inActive.SetActive(false);
            boostValue.SetActive(false);

            UIEventListener.Get(locked).onClick += this.onLockedButtonClicked;

            return;
        }
        // Not available or not accessible on this level: the icon is inactive and its price is
        // hidden.
        if (!_boostManager.isAvailable(_boostModel) || !_boostManager.isAccesibleOnNextLevel(_boostModel, _boostManager._levelName))
		{
            locked.SetActive(false);
            active.SetActive(false);
            inActive.SetActive(true);
            boostValue.SetActive(false);

            UIEventListener.Get(inActive).onClick += this.onInActiveButtonClicked;

            return;
        }
        // Only too expensive: the icon is still inactive, but the price stays visible.
        if (!_boostManager.canAfford(_boostModel))
		{
            locked.SetActive(false);
            active.SetActive(false);
            inActive.SetActive(true);
            boostValue.SetActive(true);

            UIEventListener.Get(inActive).onClick += this.onInActiveButtonClicked;

            return;
        }
		
        // Passes every check, so a click reaches boostIconClicked, which can buy the boost.
        locked.SetActive(false);
        active.SetActive(true);
        inActive.SetActive(false);
        boostValue.SetActive(true);

        UIEventListener.Get(active).onClick += this.onActiveButtonClicked;
    }

    void clean()
    {
        if (UIEventListener.Get(inActive).onClick != null)
        {
            UIEventListener.Get(inActive).onClick -= this.onInActiveButtonClicked;
        }
        if (UIEventListener.Get(active).onClick != null)
        {
            UIEventListener.Get(active).onClick -= this.onActiveButtonClicked;
        }
        if (UIEventListener.Get(locked).onClick != null)
        {
            UIEventListener.Get(locked).onClick -= this.onLockedButtonClicked;
        }

        locked.SetActive(false);
        active.SetActive(false);
        inActive.SetActive(false);
        boostValue.SetActive(false);
    }

	private void onLockedButtonClicked(GameObject button)
    {
        _boostManager.lockedBoostIconClicked(_boostModel);
    }

    private void onActiveButtonClicked(GameObject button)
    {
        _boostManager.boostIconClicked(_boostModel);
    }

    private void onInActiveButtonClicked(GameObject button)
    {
        _boostManager.inActiveBoostIconClicked(_boostModel);
    }
}
