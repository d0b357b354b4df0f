/*
 * Drives a character's Animator: every third idle tick plays a random idle variant, idle restarts
 * only in GameScene or Intro, playback can be frozen, the parent object destroyed, and a sound
 * played in Intro.
 */
using System;
using UnityEngine;

public class MaleckiAnimator : MonoBehaviour {

	public int idleCounter = 0;
	
	public bool animate = true;

	void kill(){
		Destroy(transform.parent.gameObject);
	}

	void idleDodavanje(){
		idleCounter += 1;
		if (idleCounter == 3){
			// Range(0,100) gives 0 to 99, so 51 to 99 (49 of 100 values) pick the first state.
			if(UnityEngine.Random.Range(0,100) > 50){
				GetComponent<Animator>().Play("Malecki trepnuo");
			}
			else{
				GetComponent<Animator>().Play("Malecki gledagore");
			}
			idleCounter = 0;
		}
	}

	void resetIdle(){
		if(!animate)
			return;

		if(Application.loadedLevelName == "GameScene" || Application.loadedLevelName == "Intro"){
			idleCounter = 0;
			GetComponent<Animator>().Play("Malecki idle");
		}
	}

	void endAnimator(){
		// Speed zero freezes the current frame rather than stopping the state.
		GetComponent<Animator>().speed = 0;
	}

	void playSound(){
		if(Application.loadedLevelName == "Intro" && SoundManager.soundOn && !StartScreenScript.stopJede){
			GameObject.Find("soundMaliJede").GetComponent<AudioSource>().Play();
		}
	}
}
