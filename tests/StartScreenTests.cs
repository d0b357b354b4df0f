/*
 * Drives the start screen through the test host: each test resets the engine with
 * Play.Fresh(null), seeds PlayerPrefs keys, starts "Intro", advances game time with Host.Run, then
 * taps objects by name and reads back animator states, sprites, labels, audio and the game's
 * statics. Restart stands for a new program launch on the same prefs file, and its steps must run
 * in order because Play.Fresh switches PlayerPrefs to a new temporary file. Most expectations are
 * timings or counts traced from seeded values, such as hours since the last daily reward or
 * minutes spent away.
 */
using System;
using UnityEngine;
using Xunit;

// The start screen ("Intro"): jobs S1-S6 of JOBS.md and the lives and coins there (L1, L2).
public class StartScreenTests
{
	// Starts "Intro" with a language already chosen (so the picker stays shut); seed sets more PlayerPrefs first.
	static void Begin(Action seed = null)
	{
		// No scene starts here, so the keys set below already exist when "Intro" starts.
		Play.Fresh(null);
		PlayerPrefs.SetString("choosenLanguage", "_en");
		if (seed != null) seed();
		Host.Start("Intro");
		Host.Run(1.5f);
	}

	// Ends the program and starts it again on the same PlayerPrefs file.
	static void Restart()
	{
		// Save before Fresh, which points PlayerPrefs at a new empty file; the old path is kept
		// and Use switches back to it after the reset.
		PlayerPrefs.Save();
		string prefs = PlayerPrefs.path;
		Play.Fresh(null);
		PlayerPrefs.Use(prefs);
		Host.Start("Intro");
		Host.Run(0.5f);
	}

	static string Shown(string name) { return GameObject.Find(name).Animator().state; }
	/// <summary>
	/// The tests read speed 1 as the heart shop opening and -1 as it playing backwards, that is,
	/// closing.
	/// </summary>
	static float HeartShop() { return GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed; }
	static string Sprite(string name) { return GameObject.Find(name).SpriteRenderer().sprite.name; }
	static bool Playing(string name) { return GameObject.Find(name).GetComponent<AudioSource>().isPlaying; }
	static TextMesh Label(string name) { return GameObject.Find(name).TextMesh(); }
	static void Lives(string message) { GameObject.Find("LifeManager").SendMessage(message); }
	/// <summary>
	/// Stores the last daily reward time as server time minus the given hours, under a key that
	/// includes the user id.
	/// </summary>
	static void DailyLast(double hoursAgo) { PlayerPrefs.SetString("LastDailyRewards" + ServerManager.userID, NotificationManager.serverNow.AddHours(-hoursAgo).ToString()); }

	[Fact]
	public void PlayShowsTheStoryThenTheMapAndATapSkipsIt()
	{
		// At 5 s the story is still on screen with its skip label; by 11 s the map has loaded on
		// its own.
		Begin();
		Host.Tap("ButtonPlay");
		Host.Run(5);
		Assert.Equal("Intro", Application.loadedLevelName);
		Assert.Equal(LanguageManager.skipText, Label("Skip").text);
		Host.Run(6);
		Assert.Equal("MAPA scena", Application.loadedLevelName);

		Begin();
		Host.Tap("ButtonPlay");
		Host.Run(2);
		// A tap 2 s in skips the rest, so the map is up by 3.5 s instead of after the full story.
		Host.Tap(0, 0);
		Host.Run(1.5f);
		Assert.Equal("MAPA scena", Application.loadedLevelName);
	}

	[Fact]
	public void APickedLanguageSetsTextsAndFontsAndComesBackAtTheNextStart()
	{
		// Default scene "Intro" with no chosen language, so the language picker animates in.
		Play.Fresh();
		Host.Run(2);
		Assert.Equal("Language ulazi", GameObject.Find("Languages_0").GetComponent<Animation>().playing);
		Host.Tap("_jp");
		Font korean = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
		foreach (string label in new[] { "lifeTimer", "facebookText", "dailyText", "tapJoyFreeText" }) Assert.Same(korean, Label(label).font);
		Assert.Equal(("_jp", "無料コイン", "flag_jp"), (PlayerPrefs.GetString("choosenLanguage"), Label("tapJoyFreeText").text, Sprite("ButtonLanguage")));

		// After a restart the stored "_jp" is applied without the picker, whose animation stays
		// null.
		Restart();
		Assert.Same(GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont, Label("facebookText").font);
		Assert.Equal(("_jp", "flag_jp", null), (LanguageManager.chosenLanguage, Sprite("ButtonLanguage"), GameObject.Find("Languages_0").GetComponent<Animation>().playing));
	}

	[Fact]
	public void SoundAndMusicTurnOffAndOnAndHoldAcrossScenesAndRestarts()
	{
		Begin();
		Host.Tap("Options");
		Assert.Equal(1, GameObject.Find("Options holder").GetComponent<Animation>()["Options pretisnut sound"].speed);
		Host.Tap("ButtonSound");
		Host.Tap("ButtonMusic");
		Assert.Equal("soundOffSprite musicOffSprite Malecki kulira", Sprite("ButtonSound") + " " + Sprite("ButtonMusic") + " " + Shown("MALECKI2"));
		Assert.False(Playing("musicIntro"));

		Restart();
		Assert.Equal("soundOffSprite musicOffSprite Malecki kulira", Sprite("ButtonSound") + " " + Sprite("ButtonMusic") + " " + Shown("MALECKI2"));
		Assert.False(Playing("musicIntro"));
		Application.LoadLevel("MAPA scena");
		Host.Run(0.5f);
		Assert.False(Playing("musicMapa"));

		Application.LoadLevel("Intro");
		Host.Run(1.5f);
		Host.Tap("ButtonMusic");
		Assert.Equal("musicOnSprite Malecki peva", Sprite("ButtonMusic") + " " + Shown("MALECKI2"));
		Assert.True(Playing("musicIntro"));
	}

	[Fact]
	public void ADueDailyRewardShowsAndCollectingAddsItsCoins()
	{
		// Day 1 was collected 25 hours ago, so the screen opens on day 2; collecting it lifts the
		// 300 starting coins to 340.
		Begin(() => { DailyLast(25); PlayerPrefs.SetInt("DailyRewardsDay", 1); });
		Assert.Equal((true, "Inapp izlazi", 0), (NotificationManager.dailyOut, Shown("DailyScreen"), Host.Active("Day1").Count));
		Host.Tap("DailyScreen/Day2/collectDaily");
		Assert.Equal((340, "Inapp izlazi 0", false), (CoinManager.coins, Shown("DailyScreen"), NotificationManager.dailyOut));
	}

	[Fact]
	public void DailyRewardIsDueADayAfterTheLastAndCountsFollowingDaysUpToFive()
	{
		Begin();
		// Returns the day the daily screen would show, or 0 when it is not due; hoursAgo 0 keeps
		// the stored time and lastDay 0 deletes the day key.
		Func<double, int, int> check = (hoursAgo, lastDay) =>
		{
			if (hoursAgo > 0) DailyLast(hoursAgo);
			if (lastDay > 0) PlayerPrefs.SetInt("DailyRewardsDay", lastDay); else PlayerPrefs.DeleteKey("DailyRewardsDay");
			NotificationManager.dailyOut = false;
			Lives("ChecklNotificationDailyRewards");
			return NotificationManager.dailyOut ? PlayerPrefs.GetInt("DailyRewardsDay") : 0;
		};
		// 23.9 h is not due; 30 h after day 2 gives day 3; 47 h after day 5 stays at 5; at 49 h
		// after day 4 the count starts again at 1.
		Assert.Equal(0, check(23.9, 1));
		Assert.Equal(1, check(25, 0));
		Assert.Equal(3, check(30, 2));
		Assert.Equal((1, 0), (Host.Active("Day3").Count, Host.Active("Day2").Count));
		Assert.Equal(5, check(47, 5));
		Assert.Equal(1, check(49, 4));
	}

	[Fact]
	public void ExitSavesTheLivesSnapshotEndsTheProgramAndTheNextStartReadsItBack()
	{
		Begin();
		// One life lost (5 to 4) starts the refill countdown, which is then read 10 s later.
		Lives("ReduceLife");
		Host.Run(10);
		float count = LifeManager.startCount;
		Host.Tap("ButtonExit");
		Assert.Equal((true, 4), (Host.quit, PlayerPrefs.GetInt("LIVES")));
		// The saved countdown may lag the value read before the tap by at most 0.1 s.
		Assert.InRange(PlayerPrefs.GetFloat("count"), count - 0.1f, count);

		Restart();
		Assert.Equal(4, LifeManager.lifeLeft);
		Assert.InRange(LifeManager.startCount, count - 5, count);
	}

	[Fact]
	public void BackClosesOneThingAtATimeThenLeaves()
	{
		Begin(() => { DailyLast(25); PlayerPrefs.SetInt("LIVES", 3); PlayerPrefs.SetInt("coins", 150); });
		Assert.Equal("Inapp izlazi", Shown("FacebookScreen"));
		Host.Tap("addLife");
		Assert.Equal(1, HeartShop());
		Host.Key("Escape");
		Assert.Equal((-1f, "Inapp izlazi", false), (HeartShop(), Shown("DailyScreen"), Host.quit));

		Host.Tap("addLife");
		Host.Tap("zivot kupovina/buyLife");
		Host.Tap("zivot kupovina/buyLife");
		Assert.Equal("Inapp izlazi", Shown("inAppScreen"));
		Host.Key("Escape");
		Assert.Equal("Inapp izlazi 0, Inapp izlazi", Shown("DailyScreen") + ", " + Shown("inAppScreen"));
		Host.Key("Escape");
		Assert.Equal("Inapp izlazi 0, Inapp izlazi", Shown("inAppScreen") + ", " + Shown("FacebookScreen"));
		Host.Key("Escape");
		Assert.Equal(("Inapp izlazi 0", false), (Shown("FacebookScreen"), Host.quit));
		Host.Key("Escape");
		Assert.True(Host.quit);
	}

	[Fact]
	public void LivesLostInALevelComeBackOneByOneShownOnTheLifeTimer()
	{
		Begin();
		Assert.Equal(LanguageManager.fullHpText, Label("lifeTimer").text);
		// The board sends ReduceLife when a level fails or is left.
		Lives("ReduceLife");
		Host.Run(0.1f);
		Assert.Equal((4, "30:00"), (LifeManager.lifeLeft, Label("lifeTimer").text));

		// 3 lives with 12 s left on the timer: after 12 s the fourth life returns and a new
		// 30-minute countdown begins, so the timer reads "29:5x"; losing a life then drops to 3
		// without restarting that countdown.
		Begin(() => { PlayerPrefs.SetInt("LIVES", 3); PlayerPrefs.SetFloat("count", 12); });
		Assert.Equal("00:11", Label("lifeTimer").text);
		Host.Run(12);
		Assert.Equal((4, "29:5"), (LifeManager.lifeLeft, Label("lifeTimer").text.Substring(0, 4)));
		Lives("ReduceLife");
		Host.Run(0.1f);
		Assert.Equal((3, "29:5"), (LifeManager.lifeLeft, Label("lifeTimer").text.Substring(0, 4)));
	}

	[Fact]
	public void AtStartLivesRefillForTheTimeAway()
	{
		// Seeds 2 lives, 600 s (10 min) on the timer and a saved clock time the given minutes ago.
		// For 45 min: 10 min gives life 3, 30 more gives life 4, and the last 5 min leave 25 min
		// on the timer.
		Func<double, int> startAway = minutes =>
		{
			DateTime saved = DateTime.Now.AddMinutes(-minutes);
			Begin(() =>
			{
				PlayerPrefs.SetInt("LIVES", 2);
				PlayerPrefs.SetFloat("count", 600);
				PlayerPrefs.SetInt("yearM", saved.Year); PlayerPrefs.SetInt("monthM", saved.Month); PlayerPrefs.SetInt("dayM", saved.Day);
				PlayerPrefs.SetInt("hoursM", saved.Hour); PlayerPrefs.SetInt("minutesM", saved.Minute); PlayerPrefs.SetInt("secondsM", saved.Second);
			});
			return LifeManager.lifeLeft;
		};
		Assert.Equal(4, startAway(45));
		Assert.InRange(LifeManager.startCount, 25 * 60 - 5, 25 * 60);
		// 300 minutes away covers every missing life, so lives reach the maximum of 5 and the
		// label shows full.
		Assert.Equal(5, startAway(300));
		Assert.Equal(LanguageManager.fullHpText, Label("lifeTimer").text);
	}

	[Fact]
	public void ALevelLeftWhileTheAppIsInTheBackgroundCostsALifeAtTheNextStart()
	{
		Begin();
		InGameManager.LoadWorld = 1;
		InGameManager.LoadLevel = 1;
		Application.LoadLevel("GameScene");
		Host.Run(1);
		// The app goes to the background mid-level and the program is then relaunched; the next
		// start takes the life and removes the TakeLife key.
		Host.Pause(true);
		Restart();
		Assert.Equal((4, false), (LifeManager.lifeLeft, PlayerPrefs.HasKey("TakeLife")));
	}

	[Fact]
	public void BuyingALifeCostsItsPriceAndWithTooFewCoinsOpensTheCoinStore()
	{
		Begin(() => PlayerPrefs.SetInt("LIVES", 4));
		Host.Tap("addLife");
		Host.Tap("zivot kupovina/buyLife");
		// With 4 lives, buying costs lifePrice out of the 300 starting coins, fills to 5 and
		// closes the heart shop.
		Assert.Equal((300 - LifeManager.lifePrice, 5, -1f), (CoinManager.coins, LifeManager.lifeLeft, HeartShop()));

		Lives("ReduceLife");
		// One coin short of the price: the coin store opens and neither coins nor lives change.
		CoinManager.coins = LifeManager.lifePrice - 1;
		Host.Tap("addLife");
		Assert.Equal("Inapp izlazi", Shown("inAppScreen"));
		Assert.Equal((LifeManager.lifePrice - 1, 4, -1f), (CoinManager.coins, LifeManager.lifeLeft, HeartShop()));
	}
}
