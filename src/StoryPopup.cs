/*
 * Pages through the story screens inside a centring UIGrid. ShowPopup logs the open, lights only
 * the first page indicator and centres on the first page; onFinishShow then switches to story
 * music and subscribes Play. nextPage and prevPage move within the page array, and centerFinish
 * keeps currentPage and the indicator in line with the page the grid settled on. Hiding restores
 * home music, and clean destroys the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryPopup : BasePopupController {
	public GameObject playButton;
	HomeScreen homeScreen;
	public UIGrid grid;
	public GameObject currentPageGraph;
	public GameObject[] pageIndicator;
	private int currentPage;

	SoundManager _soundManager;
	public GameObject[] pageContainer;
	GameObject currentSubPage;
	int maxPage;

	public override void ShowPopup (object data)
	{
		base.ShowPopup (data);
		// Find home screen
		homeScreen = GameObject.Find("Home").GetComponent<HomeScreen>();
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("buttonName","StoryPopup");
		GameObject.Find("-GameController").GetComponent<DataBank>().tracker.TrackerLogEvent(AnalyticsTracker.BUTTON_TOUCH_EVENT,parameters,false);
		
		for (int i=0; i<pageIndicator.Length; i++) {
			pageIndicator[i].SetActive(false);
		}
		// maxPage equals the number of pages; pageIndicator needs at least as many entries, one
		// per page.
		maxPage = pageContainer.Length;
		currentPage = 0;
		currentPageGraph = pageIndicator[currentPage];
		currentPageGraph.SetActive(true);

		currentSubPage = pageContainer[currentPage];
		grid.GetComponent<UICenterOnChild>().CenterOn(currentSubPage.transform);
		grid.GetComponent<UICenterOnChild>().onFinished += centerFinish;

	}

	protected override void onFinishShow()
	{
		base.onFinishShow();
		_soundManager = GameObject.Find ("SoundManager").GetComponent<SoundManager>();

		_soundManager.stopMusic();
		_soundManager.playMusic(SoundNameConst.STORY_BG_MUSIC);

		UIEventListener.Get(playButton).onClick += onPlayButtonTouchHandler;
	}

	void stratPlayRecenterSound() {
		_soundManager.playSfx("scroll_down");
	}
	
	void centerFinish() {
		// Page objects must be named by their index, e.g. "2" for the third page, because the name
		// is parsed to pick the indicator; int.Parse throws on any other name.
		int currentChild = int.Parse(grid.GetComponent<UICenterOnChild>().centeredObject.name);
		currentPage = currentChild;
		
		
		if (!pageIndicator[currentChild].Equals(currentPageGraph)) {
			currentPageGraph.SetActive(false);
			pageIndicator[currentChild].SetActive(true);
			currentPageGraph = pageIndicator[currentChild];
		}
	}
	
	protected override void OnExitButtonTouchHandler(GameObject button)
	{   	
		grid.GetComponent<UICenterOnChild>().CenterOn(pageContainer[0].transform);
		_soundManager.playSfx(SoundNameConst.TAP_GO_BACK_TO_HOME);
		base.OnExitButtonTouchHandler (button);
	}
	
	private void onPlayButtonTouchHandler(GameObject button)
	{
		_soundManager.playSfx(SoundNameConst.PLAY_BUTTON);
		// Play unsubscribes itself before handing over to the home screen, so a second tap does
		// nothing.
		UIEventListener.Get(playButton).onClick -= onPlayButtonTouchHandler;
		homeScreen.onPlayClickedHandler(button);
	}

	public void nextPage() {
		if (currentPage < maxPage - 1) {
			currentPage++;
			currentSubPage = pageContainer[currentPage];
			grid.GetComponent<UICenterOnChild>().CenterOn(currentSubPage.transform);
		}
	}

	public void prevPage() {
		if (currentPage > 0) {
			currentPage--;
			currentSubPage = pageContainer[currentPage];
			grid.GetComponent<UICenterOnChild>().CenterOn(currentSubPage.transform);
		}
	}
	
	protected override void onFinishHide()
	{
		// _soundManager is set only once onFinishShow has run, so a popup hidden before that
		// leaves the music alone. Clearing it makes a second hide skip the music change.
		if (_soundManager != null) {
			_soundManager.stopMusic ();
			_soundManager.playMusic (SoundNameConst.HOME_MUSIC);
			_soundManager = null;
		}
		UIEventListener.Get(playButton).onClick -= onPlayButtonTouchHandler;
		
		base.onFinishHide ();
	}

	protected override void clean ()
	{
		base.clean ();
		Destroy(this.gameObject);
		Resources.UnloadUnusedAssets();
	}
	
}
