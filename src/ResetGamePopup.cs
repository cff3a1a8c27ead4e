/*
 * Confirmation popup whose buttons are subscribed once the show finishes and unsubscribed when it
 * hides.
 */
using UnityEngine;

public class ResetGamePopup : BasePopupController {

	public GameObject resetButton;
	public GameObject resumeButton;	

	protected override void onFinishShow()
	{
		UIEventListener.Get (resetButton).onClick += onResetClickedHandler;
		UIEventListener.Get (resumeButton).onClick += onResumeClickedHandler;
		
		base.onFinishShow ();
	}	
	
	private void onResetClickedHandler(GameObject button)
	{
		// Resets the config, then reinitialises the controllers with false; the popup itself is
		// not hidden here.
		ConfigManager configManager = GameObject.Find ("-GameController").GetComponent<ConfigManager> ();   
		configManager.resetConfig();

		ApplicationManager appManager = GameObject.Find ("-GameController").GetComponent<ApplicationManager> (); 
		appManager.initControllers(false);

	}
	
	private void onResumeClickedHandler(GameObject button)
	{
		HidePopup ();
	}
	
	public override void HidePopup()
	{		
		// Handlers are removed before the base hide so a later show does not add them twice.
		UIEventListener.Get (resetButton).onClick -= onResetClickedHandler;
		UIEventListener.Get (resumeButton).onClick -= onResumeClickedHandler;
		
		base.HidePopup ();
	}	
}
