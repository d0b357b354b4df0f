using System;
using UnityEngine;

public class LifeManager : MonoBehaviour
{
	// Lives refill one by one, one every lifeInterval seconds, up to maxLives.
	const int maxLives = 5;
	const float lifeInterval = 30 * 60;

	public static int lifeLeft = maxLives;
	public static int lifePrice = 100;
	// Seconds until the next life comes back.
	public static float startCount = lifeInterval;

	TextMesh lifeTimer;

	void Awake()
	{
		name = "LifeManager";
		DontDestroyOnLoad(gameObject);
		LoadSnapshot();
		if (PlayerPrefs.HasKey("TakeLife"))
		{
			// The game was left while a level was paused: that level costs a life.
			PlayerPrefs.DeleteKey("TakeLife");
			ReduceLife();
		}
	}

	// Reads back what was saved at the last exit (and at every change of lives): the lives, the countdown and the
	// moment they were saved. The time that has passed since then refills lives.
	void LoadSnapshot()
	{
		if (!PlayerPrefs.HasKey("LIVES"))
		{
			return;
		}
		lifeLeft = PlayerPrefs.GetInt("LIVES");
		startCount = PlayerPrefs.HasKey("count") ? PlayerPrefs.GetFloat("count") : lifeInterval;
		if (PlayerPrefs.HasKey("yearM"))
		{
			DateTime saved = new DateTime(PlayerPrefs.GetInt("yearM"), PlayerPrefs.GetInt("monthM"), PlayerPrefs.GetInt("dayM"),
				PlayerPrefs.GetInt("hoursM"), PlayerPrefs.GetInt("minutesM"), PlayerPrefs.GetInt("secondsM"));
			double passed = (DateTime.Now - saved).TotalSeconds;
			if (passed > 0)
			{
				Refill((float)passed);
			}
		}
		if (lifeLeft >= maxLives)
		{
			startCount = lifeInterval;
		}
	}

	void Refill(float seconds)
	{
		while (lifeLeft < maxLives && seconds >= startCount)
		{
			seconds -= startCount;
			lifeLeft++;
			startCount = lifeInterval;
		}
		if (lifeLeft < maxLives)
		{
			startCount -= seconds;
		}
	}

	void SaveSnapshot()
	{
		PlayerPrefs.SetInt("dayM", DateTime.Now.Day);
		PlayerPrefs.SetInt("yearM", DateTime.Now.Year);
		PlayerPrefs.SetInt("hoursM", DateTime.Now.Hour);
		PlayerPrefs.SetInt("minutesM", DateTime.Now.Minute);
		PlayerPrefs.SetInt("monthM", DateTime.Now.Month);
		PlayerPrefs.SetInt("secondsM", DateTime.Now.Second);
		PlayerPrefs.SetFloat("count", startCount);
		PlayerPrefs.SetInt("LIVES", lifeLeft);
		PlayerPrefs.Save();
	}

	void AddLife()
	{
		if (lifeLeft < maxLives)
		{
			lifeLeft++;
		}
		if (lifeLeft >= maxLives)
		{
			startCount = lifeInterval;
		}
		SaveSnapshot();
	}

	void ReduceLife()
	{
		if (lifeLeft >= maxLives)
		{
			startCount = lifeInterval;
		}
		if (lifeLeft > 0)
		{
			lifeLeft--;
		}
		SaveSnapshot();
	}

	void Update()
	{
		if (lifeLeft < maxLives)
		{
			int before = lifeLeft;
			Refill(Time.deltaTime);
			if (lifeLeft != before)
			{
				SaveSnapshot();
			}
		}

		if (lifeTimer == null)
		{
			GameObject label = GameObject.Find("lifeTimer");
			if (label == null)
			{
				return;
			}
			lifeTimer = label.GetComponent<TextMesh>();
		}
		if (lifeLeft >= maxLives)
		{
			lifeTimer.text = LanguageManager.fullHpText;
		}
		else
		{
			int seconds = (int)Math.Ceiling(startCount);
			lifeTimer.text = (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
		}
	}
}
