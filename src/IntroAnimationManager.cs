/*
 * Keeps this object across scene loads and, in GameScene, reloads the scene for the next level,
 * except that once ten reloads are counted and no "Rate" preference exists, it plays the rate
 * screen instead.
 */
using System;
using UnityEngine;

public class IntroAnimationManager : MonoBehaviour
{
	/// <summary>
	/// Static, so the reload count survives each GameScene reload.
	/// </summary>
	public static int brojac;

	private void Start()
	{
		DontDestroyOnLoad(gameObject);
		if (!name.Contains("Intro2"))
		{
			name = "Intro 1";
		}
		GetComponent<Renderer>().material.renderQueue = 3000;
	}

	private void funkOdlazi()
	{
		if (Application.loadedLevelName == "GameScene")
		{
			if (brojac >= 10 && !PlayerPrefs.HasKey("Rate"))
			{
				GameObject.Find("RateScreen").Animator().Play("Inapp izlazi");
				// Resets without loading, so the next ten calls reload again before the rate
				// screen can return.
				brojac = 0;
				return;
			}
			brojac++;
			InGameManager.NextLevel = true;
			Application.LoadLevel("GameScene");
		}
	}

	private void OdlaziAnim()
	{
		if (SoundManager.soundOn)
		{
			GameObject.Find("soundIntroOdlazi").GetComponent<AudioSource>().Play();
		}
	}
}
