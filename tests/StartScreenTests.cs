using System;
using UnityEngine;
using Xunit;

// The start screen ("Intro"): jobs S1-S6 of JOBS.md and the lives and coins there (L1, L2).
public class StartScreenTests
{
	// Starts "Intro" with a language already chosen (so the picker stays shut); seed sets more PlayerPrefs first.
	static void Begin(Action seed = null)
	{
		Play.Fresh(null);
		PlayerPrefs.SetString("choosenLanguage", "_en");
		if (seed != null) seed();
		Host.Start("Intro");
		Host.Run(1.5f);
	}

	// Ends the program and starts it again on the same PlayerPrefs file.
	static void Restart()
	{
		PlayerPrefs.Save();
		string prefs = PlayerPrefs.path;
		Play.Fresh(null);
		PlayerPrefs.Use(prefs);
		Host.Start("Intro");
		Host.Run(0.5f);
	}

	static string Shown(string name) { return GameObject.Find(name).Animator().state; }
	static float HeartShop() { return GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed; }
	static string Sprite(string name) { return GameObject.Find(name).SpriteRenderer().sprite.name; }
	static bool Playing(string name) { return GameObject.Find(name).GetComponent<AudioSource>().isPlaying; }
	static TextMesh Label(string name) { return GameObject.Find(name).TextMesh(); }
	static void Lives(string message) { GameObject.Find("LifeManager").SendMessage(message); }
	static void DailyLast(double hoursAgo) { PlayerPrefs.SetString("LastDailyRewards" + ServerManager.userID, NotificationManager.serverNow.AddHours(-hoursAgo).ToString()); }

	[Fact]
	public void PlayShowsTheStoryThenTheMapAndATapSkipsIt()
	{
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
		Host.Tap(0, 0);
		Host.Run(1.5f);
		Assert.Equal("MAPA scena", Application.loadedLevelName);
	}

	[Fact]
	public void APickedLanguageSetsTextsAndFontsAndComesBackAtTheNextStart()
	{
		Play.Fresh();
		Host.Run(2);
		Assert.Equal("Language ulazi", GameObject.Find("Languages_0").GetComponent<Animation>().playing);
		Host.Tap("_jp");
		Assert.Equal("_jp", PlayerPrefs.GetString("choosenLanguage"));
		Font korean = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
		foreach (string label in new[] { "lifeTimer", "facebookText", "dailyText", "tapJoyFreeText" }) Assert.Same(korean, Label(label).font);
		Assert.Equal("Free coins", Label("tapJoyFreeText").text);
		Assert.Equal("flag_jp", Sprite("ButtonLanguage"));

		Restart();
		Assert.Equal("_jp", LanguageManager.chosenLanguage);
		Assert.Same(GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont, Label("facebookText").font);
		Assert.Equal("flag_jp", Sprite("ButtonLanguage"));
		Assert.Null(GameObject.Find("Languages_0").GetComponent<Animation>().playing);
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
		Begin(() => { DailyLast(25); PlayerPrefs.SetInt("DailyRewardsDay", 1); });
		Assert.True(NotificationManager.dailyOut);
		Assert.Equal("Inapp izlazi", Shown("DailyScreen"));
		Assert.Empty(Host.Active("Day1"));
		Host.Tap("DailyScreen/Day2/collectDaily");
		Assert.Equal(340, CoinManager.coins);
		Assert.Equal("Inapp izlazi 0", Shown("DailyScreen"));
		Assert.False(NotificationManager.dailyOut);
	}

	[Fact]
	public void DailyRewardIsDueADayAfterTheLastAndCountsFollowingDaysUpToFive()
	{
		Begin();
		Func<double, int, int> check = (hoursAgo, lastDay) =>
		{
			if (hoursAgo > 0) DailyLast(hoursAgo);
			if (lastDay > 0) PlayerPrefs.SetInt("DailyRewardsDay", lastDay); else PlayerPrefs.DeleteKey("DailyRewardsDay");
			NotificationManager.dailyOut = false;
			Lives("ChecklNotificationDailyRewards");
			return NotificationManager.dailyOut ? PlayerPrefs.GetInt("DailyRewardsDay") : 0;
		};
		Assert.Equal(0, check(23.9, 1));
		Assert.Equal(1, check(25, 0));
		Assert.Equal(3, check(30, 2));
		Assert.Single(Host.Active("Day3"));
		Assert.Empty(Host.Active("Day2"));
		Assert.Equal(5, check(47, 5));
		Assert.Equal(1, check(49, 4));
		Assert.Equal(0, check(0, 1));
	}

	[Fact]
	public void ExitSavesTheLivesSnapshotEndsTheProgramAndTheNextStartReadsItBack()
	{
		Begin();
		Lives("ReduceLife");
		Host.Run(10);
		float count = LifeManager.startCount;
		Host.Tap("ButtonExit");
		Assert.True(Host.quit);
		Assert.Equal(4, PlayerPrefs.GetInt("LIVES"));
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
		Assert.Equal(-1, HeartShop());
		Assert.Equal("Inapp izlazi", Shown("DailyScreen"));
		Assert.False(Host.quit);

		Host.Tap("addLife");
		Host.Tap("zivot kupovina/buyLife");
		Host.Tap("zivot kupovina/buyLife");
		Assert.Equal("Inapp izlazi", Shown("inAppScreen"));
		Host.Key("Escape");
		Assert.Equal("Inapp izlazi 0, Inapp izlazi", Shown("DailyScreen") + ", " + Shown("inAppScreen"));
		Host.Key("Escape");
		Assert.Equal("Inapp izlazi 0, Inapp izlazi", Shown("inAppScreen") + ", " + Shown("FacebookScreen"));
		Host.Key("Escape");
		Assert.Equal("Inapp izlazi 0", Shown("FacebookScreen"));
		Assert.False(Host.quit);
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
		Assert.Equal(4, LifeManager.lifeLeft);
		Assert.Equal("30:00", Label("lifeTimer").text);

		Begin(() => { PlayerPrefs.SetInt("LIVES", 3); PlayerPrefs.SetFloat("count", 12); });
		Assert.Equal("00:11", Label("lifeTimer").text);
		Host.Run(12);
		Assert.Equal(4, LifeManager.lifeLeft);
		Assert.StartsWith("29:5", Label("lifeTimer").text);
		Lives("ReduceLife");
		Host.Run(0.1f);
		Assert.Equal(3, LifeManager.lifeLeft);
		Assert.StartsWith("29:5", Label("lifeTimer").text);
	}

	[Fact]
	public void AtStartLivesRefillForTheTimeAwayAndALevelLeftPausedCostsALife()
	{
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
		Assert.Equal(5, startAway(300));
		Assert.Equal(LanguageManager.fullHpText, Label("lifeTimer").text);

		Begin(() => PlayerPrefs.SetInt("TakeLife", 1));
		Assert.Equal(4, LifeManager.lifeLeft);
		Assert.False(PlayerPrefs.HasKey("TakeLife"));
	}

	[Fact]
	public void BuyingALifeCostsItsPriceAndWithTooFewCoinsOpensTheCoinStore()
	{
		Begin(() => PlayerPrefs.SetInt("LIVES", 4));
		Host.Tap("addLife");
		Host.Tap("zivot kupovina/buyLife");
		Assert.Equal(300 - LifeManager.lifePrice, CoinManager.coins);
		Assert.Equal(5, LifeManager.lifeLeft);
		Assert.Equal(-1, HeartShop());

		Lives("ReduceLife");
		CoinManager.coins = LifeManager.lifePrice - 1;
		Host.Tap("addLife");
		Assert.Equal("Inapp izlazi", Shown("inAppScreen"));
		Assert.Equal(-1, HeartShop());
		Assert.Equal(LifeManager.lifePrice - 1, CoinManager.coins);
		Assert.Equal(4, LifeManager.lifeLeft);
	}

	[Fact]
	public void AdjustFontSizeBreaksLongTextsAndShrinksToFit()
	{
		Play.Fresh(null);
		TextMesh label = Host.Create("label", typeof(TextMesh)).GetComponent<TextMesh>();
		label.characterSize = 0.2f;
		label.text = "Log in with Facebook to keep your progress safe!";
		label.AdjustFontSize(true, true);
		Assert.Equal("Log in with Facebook to\nkeep your progress safe!", label.text);
		Assert.Equal(0.2f * 14 / 24, label.characterSize, 5);

		label.text = "ABCDEFGHIJKLMNOPQRST";
		label.AdjustFontSize(true, false);
		Assert.Equal("ABCDEFGHIJ\nKLMNOPQRST", label.text);
		Assert.Equal(0.2f, label.characterSize, 5);

		label.text = "Restore all purchases";
		label.AdjustFontSize(false, true);
		Assert.Equal("Restore all purchases", label.text);
		Assert.Equal(0.2f * 14 / 21, label.characterSize, 5);
	}
}
