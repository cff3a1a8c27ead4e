/*
 * Plays a resume countdown each time the object is enabled. The labels fade and scale in and out
 * one after another, and a sound plays after half a second. When the last label's tween completes,
 * the pause flag is cleared, normal time is restored and the object is disabled. The tweens use
 * time-scale independent updates, so they advance while Time.timeScale is 0.
 */
using System;
using Holoville.HOTween.Core;
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class PauseCountdown : MonoBehaviour {
	private GameObject emptyGo;
	public List<UILabel> labels;
	private int counter;

	private void OnEnable() {
		foreach (var item in labels) {
			item.alpha = 0f;
			item.gameObject.transform.localScale = Vector3.zero;
		}
		counter = 0;
		tweenLabel (null);
		// The empty GameObject only serves as a tween target for a 0.5 s delay; playCounterSound
		// destroys it.
		emptyGo = new GameObject ();
		TweenParms param = new TweenParms();
		param.NewProp("localScale", Vector3.zero);
		param.UpdateType(UpdateType.TimeScaleIndependentUpdate);
		param.OnComplete(playCounterSound, emptyGo);
		param.AutoKill(true);
		HOTween.To(emptyGo.transform, 0.5f, param);
	}

	private void playCounterSound(TweenEvent tweenEvent) {
		GameObject.Find ("SoundManager").GetComponent<SoundManager>().playSfx("Play_1_2_3");
		Destroy((GameObject) tweenEvent.parms[0]);
	}

	private void tweenLabel(TweenEvent tweenEvent) {

		if (counter < labels.Count) {
			TweenParms param = new TweenParms();
			param.NewProp("alpha", 1f);
			param.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			// The label's index goes to OnComplete, so checkEndCondition ends the pause when index
			// labels.Count - 1 finishes, e.g. index 2 of 3 labels.
			param.OnComplete(checkEndCondition, counter);
			param.OnStepComplete(tweenLabel);
			param.AutoKill(true);
			param.Loops(2, LoopType.Yoyo);
			param.Ease(EaseType.Linear);
			HOTween.To(labels[counter], 0.9f, param);

			TweenParms scaleParam = new TweenParms();
			scaleParam.NewProp("localScale", Vector3.one);
			scaleParam.UpdateType(UpdateType.TimeScaleIndependentUpdate);
			scaleParam.AutoKill(true);
			scaleParam.Loops(2, LoopType.Yoyo);
			HOTween.To(labels[counter].gameObject.transform, 0.88f, scaleParam);
			counter++;
		}
	}

	private void checkEndCondition(TweenEvent tweenEvent) {
		if ((int) tweenEvent.parms[0] >= labels.Count-1) {
			endPause();
		}
	}

	private void endPause ()
	{
		GameConst.GAME_PAUSE = false;
		Time.timeScale = 1;
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSfx(GameConst.SOUND_WINGS, true);
		gameObject.SetActive(false);
	}
}
