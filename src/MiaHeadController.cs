/*
 * Switches the player character's head and wing visuals and forwards one collider call to the
 * gameplay manager. The happy-head methods toggle happyHead and every object in headToHide in
 * opposite directions, so the two always show opposite states.
 */
using UnityEngine;

public class MiaHeadController : MonoBehaviour 
{	
	public GameObject[] headToHide;
	public GameObject happyHead;
	public GameObject hitHead;
    public GameObject firstWings;
    public GameObject secondWings;
	
	public PlayerController playerController;
    // must be assigned in the inspector
    public GameplayManager gameplayManager;

    public void showHappyHead()
	{
		happyHead.SetActive(true);
		for (int i = 0; i < headToHide.Length; i++)
		{
			headToHide[i].SetActive(false);
		}
	}

	public void hideHappyHead()
	{
		happyHead.SetActive(false);
		for (int i = 0; i < headToHide.Length; i++)
		{
			headToHide[i].SetActive(true);
		}
	}

	/// <summary>
	/// Only activates hitHead. Nothing here deactivates it again.
	/// </summary>
	public void showHitHead()
	{
		hitHead.SetActive(true);
	}

    /// <summary>
    /// Both wing objects need an Animator with a "stop" bool parameter.
    /// </summary>
    public void stopWings()
    {
        firstWings.GetComponent<Animator>().SetBool("stop", true);
        secondWings.GetComponent<Animator>().SetBool("stop", true);
    }

    public void enableCollider()
    {
        gameplayManager.changeColliderStatus(false);
    }

    public void stopGamePlayeManager()
    {
    }
}
