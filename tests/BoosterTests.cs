/*
 * Drives the game scene through Host taps, drags and frame runs to check boosters, idle hints,
 * automatic reshuffles, the pause menu, continues, the out-of-lives panel, tutorial levels and the
 * rate prompt. Every test starts from Open, which resets the game and seeds PlayerPrefs before the
 * scene loads. Results are read from statics such as CoinManager.coins and from private
 * InGameManager state, reached by reflection through Get and Chain. Swipe and Within build on
 * Chain and Host.Run, so a test can play a real move or wait for an event instead of using fixed
 * delays. WinAnd chains wins through the win screen to count level loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Boosters, hints, pause, continue, out of lives, tutorials and the rate prompt (jobs G11-G14, G16-G18).
public class BoosterTests
{
	// Opens a level of world 1 as the map hands it over, PlayerPrefs seeded first.
	static InGameManager Open(int level, params (string key, int value)[] prefs)
	{
		// Prefs are written after the reset and before Host.Start, and LoadWorld and LoadLevel are
		// statics, so the scene reads all of them while it starts; the three seconds let start-up
		// finish before the test touches the board.
		Play.Fresh(null);
		foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
		InGameManager.LoadWorld = 1;
		InGameManager.LoadLevel = level;
		Host.Start("GameScene");
		Host.Run(3);
		return Game();
	}
	static InGameManager Game() { return GameObject.Find("Main Camera").GetComponent<InGameManager>(); }
	/// <summary>
	/// GetField returns null for a name InGameManager lacks, so a misspelt field fails here with a
	/// NullReferenceException rather than with an assertion.
	/// </summary>
	static T Get<T>(InGameManager g, string field) { return (T)typeof(InGameManager).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(g); }
	/// <summary>
	/// Cast over the two-dimensional matrix enumerates every cell in the same fixed order on each
	/// call, so two snapshots can be compared index by index, as the shuffle and refusal tests do.
	/// </summary>
	static GemScript[] Gems(InGameManager g) { return g.glavnaMatrica.Cast<GemScript>().ToArray(); }
	static bool Chain(InGameManager g, float c1, float r1, float c2, float r2)
	{
		// checkLanac is private; it takes two (column, row) positions, and its bool tells whether
		// that pair makes a chain.
		MethodInfo m = typeof(InGameManager).GetMethod("checkLanac", BindingFlags.Instance | BindingFlags.NonPublic);
		return (bool)m.Invoke(g, new object[] { new Vector2(c1, r1), new Vector2(c2, r2) });
	}
	// Swipes the first pair that makes a chain, as a player who spots it would.
	static void Swipe(InGameManager g)
	{
		// Columns are scanned in the outer loop and rows in the inner one, and each cell is tried
		// against the next row and the next column; the bounds check comes first, so checkLanac
		// never gets a cell off the board.
		for (int c = 0; c < g.brojKolona; c++)
			for (int r = 0; r < g.brojVrsta; r++)
				foreach (var (c2, r2) in new[] { (c, r + 1), (c + 1, r) })
					if (c2 < g.brojKolona && r2 < g.brojVrsta && Chain(g, c, r, c2, r2)) { Host.Drag(c, r, c2, r2); return; }
		// Getting here means no adjacent pair chains; the reshuffle test relies on this to prove
		// the board was fixed.
		throw new Exception("no move on the board");
	}
	static bool Within(float seconds, Func<bool> happened)
	{
		// Polls in 0.05 second steps and stops at the first step where the condition holds, so a 4
		// second limit is about 80 steps at most and a quick event returns early.
		for (float t = 0; t < seconds; t += 0.05f)
		{
			Host.Run(0.05f);
			if (happened()) return true;
		}
		return false;
	}
	// The tutorial text as read, whatever line breaks the font fitting put in.
	static void Says(string expected) { Assert.Equal(expected.Replace('\n', ' '), GameObject.Find("tutText").GetComponent<TextMesh>().text.Replace('\n', ' ')); }
	/// <summary>
	/// Current is the state of the coin store's Animator; the tests expect "Inapp izlazi" there
	/// once the store has been opened.
	/// </summary>
	static string Store() { return GameObject.Find("inAppScreen").GetComponent<Animator>().Current; }

	[Fact]
	public void EachBoosterChargesItsCoinsAndDoesItsPart()
	{
		// Coins go 400 → 200 for kill-one on cell (3,3), then 200 → 90 for make-special, then 90 →
		// 40 for shuffle, so the charges are 200, 110 and 50.
		InGameManager g = Open(7, ("coins", 400));
		GemScript target = g.glavnaMatrica[3, 3];
		Host.Tap("KillOneButton");
		Host.Tap(3, 3); Host.Run(2);
		Assert.Equal(200, CoinManager.coins);
		Assert.True(target == null);

		// Of the two taps only one is charged (200 − 110 = 90), and only one special appears.
		Host.Tap("MakeButton");
		Host.Tap("MakeButton");
		Assert.Equal(90, CoinManager.coins);
		Assert.Single(Gems(g), x => x.tipLoptice.GemType == GemTypeEnum.SpecialSuper);

		GemScript[] before = Gems(g);
		Host.Tap("ShuffleButton"); Host.Run(2);
		// The second tap finds 40 coins, under the 50 the first tap charged, and costs nothing.
		Host.Tap("ShuffleButton");
		Assert.Equal(40, CoinManager.coins);
		// Some cell now holds a gem that sat in another cell before, so the shuffle moved the
		// existing gems instead of making new ones.
		Assert.Contains(Gems(g).Where((x, i) => x != before[i]), x => before.Contains(x));
	}

	// The make-special booster looks for a special already made over every cell, also on a board with more
	// columns than rows.
	[Fact]
	public void MakeSpecialWorksOnABoardWiderThanItIsTall()
	{
		// Resources keeps loaded assets in a private static dictionary; a TextAsset placed under
		// level 7's key makes the level load this board of six lines of nine cells, hence the 54
		// gems.
		var tables = (Dictionary<string, UnityEngine.Object>)typeof(Resources).GetField("loaded", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		tables["Tables/TableLevel7"] = new TextAsset { content = "9\n6\n5\n" + string.Concat(Enumerable.Repeat("000000000\n", 6)) + "ScoreInTurns\n1000\n2000\n3000\n15" };
		InGameManager g = Open(7, ("coins", 400));
		// The entry is removed once the level has loaded, so later tests read the level's own
		// table again.
		tables.Remove("Tables/TableLevel7");
		Assert.Equal(54, Gems(g).Length);
		Host.Tap("MakeButton");
		// 400 − 110 = 290, the same charge as on the square board.
		Assert.Equal(290, CoinManager.coins);
		Assert.Single(Gems(g), x => x.tipLoptice.GemType == GemTypeEnum.SpecialSuper);
	}

	[Fact]
	public void BoostersAreRefusedWithoutCoinsAndOpenTheCoinStore()
	{
		// 40 coins is below every booster charge seen in the first test (50, 110 and 200).
		InGameManager g = Open(7, ("coins", 40));
		GemScript[] before = Gems(g);
		foreach (string booster in new[] { "ShuffleButton", "MakeButton", "KillOneButton" })
		{
			Host.Tap(booster);
			Assert.Equal("Inapp izlazi", Store());
		}
		// The tap on (3,3) would kill a gem if kill-one had been armed; an identical board with no
		// special on it shows that none of the three taps took effect.
		Host.Tap(3, 3); Host.Run(2);
		Assert.Equal(40, CoinManager.coins);
		Assert.Equal(before, Gems(g));
		Assert.DoesNotContain(before, x => x.tipLoptice.IsSpecial());
	}

	[Fact]
	public void AnIdleBoardShowsAMoveThreeSecondsAfterTheLastTouch()
	{
		InGameManager g = Open(7);
		// The tap at (-5,-5) is off the board but still counts as a touch, so it restarts the idle
		// timer.
		Host.Run(3);
		Host.Tap(-5, -5); Host.Run(2.5f);
		// 2.5 seconds after the touch no hint is chosen yet and the field still holds (-1,-1); 0.7
		// seconds more passes the 3 second mark.
		Assert.Equal(Vector2.one * -1, Get<Vector2>(g, "_animirana1"));
		Host.Run(0.7f);
		Vector2 a = Get<Vector2>(g, "_animirana1"), b = Get<Vector2>(g, "animirana2");
		Assert.True(Chain(g, a.x, a.y, b.x, b.y));
		Assert.Equal("Tip", g.glavnaMatrica[(int)a.x, (int)a.y].transform.GetChild(0).GetComponent<Animation>().playing);
	}

	[Fact]
	public void ABoardWithNoMoveReshufflesItself()
	{
		InGameManager g = Open(7);
		Host.Set(g, "levelScoreCap", 100000f);
		// Colouring each gem by (column + row) mod 5 gives cells in a line distinct colours, e.g.
		// (0,0), (1,0), (2,0) get 0, 1, 2, so the board starts with nothing to match and the game
		// has to notice it.
		foreach (GemScript gem in Gems(g)) gem.tipLoptice.GemColor = (GemColorEnum)((int)(gem.polozajUmatrici.x + gem.polozajUmatrici.y) % 5);
		Assert.True(Within(4, () => g.shuffling));
		// The board counts as settled only once shuffling is over and no gems are moving; only
		// then does Swipe prove that a move exists.
		Assert.True(Within(10, () => !g.shuffling && InGameManager.brojLopticaKojeSeKrecu.Count == 0));
		Assert.False(InGameManager.endOfGame);
		Swipe(g);
	}

	[Fact]
	public void PauseTogglesSoundAndMusicAndRestartAndMenuEachTakeALife()
	{
		InGameManager g = Open(7);
		Host.Tap("ButtonPause");
		Assert.True(InGameManager.paused);
		Host.Tap("ButtonSound");
		Host.Tap("ButtonMusic");
		Assert.False(SoundManager.soundOn || SoundManager.musicOn);
		Assert.Equal("musicOffSprite", GameObject.Find("ButtonMusic").GetComponent<SpriteRenderer>().sprite.name);
		// One second lets the pause panel close before paused is read.
		Host.Tap("ButtonCancel"); Host.Run(1);
		Assert.False(InGameManager.paused);

		// A move is played first, so the restart has a changed score and move count to reset.
		Swipe(g); Host.Run(3);
		GemScript[] before = Gems(g);
		Host.Tap("ButtonPause");
		Host.Tap("Interfejs Gameplay_pauza/ButtonRestart"); Host.Run(4);
		// Restart costs a life and rebuilds the level: score 0, the full 15 moves, and every gem a
		// new object.
		Assert.Equal(4, LifeManager.lifeLeft);
		Assert.Equal(0, InGameManager.score);
		Assert.Equal(15, InGameManager.movesSoFar);
		Assert.DoesNotContain(Gems(g), x => before.Contains(x));
		Assert.False(g.restarting);

		Host.Tap("ButtonPause");
		Host.Tap("Interfejs Gameplay_pauza/ButtonMenu"); Host.Run(4);
		// Going back to the menu costs another life (4 → 3) and loads the map.
		Assert.Equal(3, LifeManager.lifeLeft);
		Assert.Equal("MAPA scena", Application.loadedLevelName);
	}

	[Fact]
	public void OutOfMovesContinueBuysFiveMovesAndEndTakesALife()
	{
		InGameManager g = Open(7);
		Host.Set(g, "levelScoreCap", 100000f);
		// With movesSoFar at 1, the swipe below uses the last move.
		InGameManager.movesSoFar = 1;
		Swipe(g); Host.Run(4);
		Assert.Equal(LanguageManager.outOfMovesText, GameObject.Find("outOfMovesText").GetComponent<TextMesh>().text);
		Host.Tap("ContinueButton");
		// Continue charges coins and gives exactly 5 moves; the timed test below shows the charge
		// is 100 (150 → 50).
		Assert.Equal(200, CoinManager.coins);
		Assert.Equal(5, InGameManager.movesSoFar);
		Assert.False(InGameManager.endOfGame);

		InGameManager.movesSoFar = 1;
		Swipe(g); Host.Run(4);
		// This time the game ends; End then takes a life (4 left) and no coins.
		Assert.True(InGameManager.endOfGame);
		Host.Tap("EndButton");
		Assert.Equal(4, LifeManager.lifeLeft);
		Assert.Equal(200, CoinManager.coins);
	}

	[Fact]
	public void ContinueOnATimedLevelRestartsTheClockAndNeedsItsCoins()
	{
		Open(8, ("coins", 150));
		Host.Tap(-5, -5);
		InGameManager.secondsSoFar = 2;
		Host.Run(6);
		Host.Tap("ContinueButton");
		Assert.Equal(50, CoinManager.coins);
		// 5.5 seconds after continuing, the clock reads 10.
		Host.Run(5.5f);
		Assert.Equal(10, InGameManager.secondsSoFar);
		Host.Run(14);
		Assert.True(InGameManager.endOfGame);
		// The second continue finds 50 coins, fewer than the 100 it costs, so the game stays over
		// and the coin store opens.
		Host.Tap("ContinueButton");
		Assert.True(InGameManager.endOfGame);
		Assert.Equal("Inapp izlazi", Store());
	}

	[Fact]
	public void OutOfLivesThePanelSellsALifeOrGoesBackToTheMap()
	{
		// With one life, the restart spends it and the out-of-lives panel opens instead of the
		// level restarting.
		InGameManager g = Open(7, ("LIVES", 1));
		Host.Tap("ButtonPause");
		Host.Tap("Interfejs Gameplay_pauza/ButtonRestart");
		Animation panel = GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>();
		Assert.Equal(0, LifeManager.lifeLeft);
		Assert.True(Get<bool>(g, "outOfLives"));
		GemScript[] before = Gems(g);
		// Buying a life with coins closes the panel (its animation played backwards, speed -1),
		// and the held restart goes through with new gems.
		Host.Tap("addLife"); Host.Tap("buyLife"); Host.Run(4);
		Assert.Equal(1, LifeManager.lifeLeft);
		Assert.Equal(200, CoinManager.coins);
		Assert.Equal(-1, panel["izlazi win"].speed);
		Assert.DoesNotContain(Gems(g), x => before.Contains(x));

		Host.Tap("ButtonPause");
		Host.Tap("Interfejs Gameplay_pauza/ButtonRestart");
		// The purchase started by "mega" is logged as not paid, so nothing changes and the scene
		// stays; the next tap, at (3,3), goes to the map with still 0 lives.
		Host.Tap("mega"); Host.Run(4);
		Assert.Contains("OpenIAB: purchase sweetmega: not paid", Host.log);
		Assert.Equal("GameScene", Application.loadedLevelName);
		Host.Tap(3, 3); Host.Run(4);
		Assert.Equal("MAPA scena", Application.loadedLevelName);
		Assert.Equal(0, LifeManager.lifeLeft);
	}

	[Fact]
	public void TutorialLevelGuidesItsMovesAndIsWonWhenItsMovesRunOut()
	{
		InGameManager g = Open(1);
		Says(LanguageManager.swipeLRText);
		// The two guided drags are the tutorial's moves, (1,4) to (2,4) and then (6,5) to (6,4);
		// each text changes only after its move.
		Host.Drag(1, 4, 2, 4); Host.Run(3);
		Says(LanguageManager.swipeUDText);
		Host.Run(2);
		Host.Drag(6, 5, 6, 4); Host.Run(3);
		Says(LanguageManager.GJKeepText);
		// 8 moves remain after the guided ones; Swipe plays the rest.
		Assert.Equal(8, InGameManager.movesSoFar);
		Host.Tap(-5, -5); Host.Run(2);
		// The loop stops on a win or when moves run out, and the asserts then require both, so the
		// tutorial is won by using every move.
		while (InGameManager.movesSoFar > 0 && !g.win)
		{
			Swipe(g); Host.Run(3);
		}
		Assert.Equal(0, InGameManager.movesSoFar);
		Assert.True(g.win);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorijalNivo1"));
	}

	[Fact]
	public void ATutorialLevelOnceWonPlaysNormally()
	{
		// Once tutorijalNivo3 is 1, the level starts with no tutorial and with its usual 15 moves.
		InGameManager done = Open(3, ("tutorijalNivo3", 1));
		Assert.False(Get<bool>(done, "tutorijalActive"));
		Assert.Equal(15, InGameManager.movesSoFar);
	}

	// Wins the level (its score goal) and taps a button of the win screen.
	static void WinAnd(string button)
	{
		InGameManager g = Game();
		// The score is set far above the goal; Within waits up to 60 seconds for the private
		// animiranjeDoKraja flag, then the named win-screen button is tapped and the next load
		// gets 3 seconds.
		InGameManager.score = 100000;
		Assert.True(Within(60, () => Get<bool>(g, "animiranjeDoKraja")));
		Host.Tap("Interfejs Gameplay_Kraj win/" + button); Host.Run(3);
	}

	// A player who has won world 1 once replays each level for its second star and goes on to the next through the
	// curtain, which counts the load; levels 6 and on are not won by score alone, so the tenth load comes after a
	// trip through the map to level 7.
	[Fact]
	public void AfterTenLevelLoadsTheRatePromptShowsUntilRatingOpensTheStorePage()
	{
		// Every world 1 level starts at one star with more stars unlocked, so each NextStar replay
		// is a win for a further star.
		Open(1, Enumerable.Range(1, 20).Select(l => ("world1star" + l, 1)).Append(("world1UnlockedMoreStars", 1)).ToArray());
		// Four rounds of NextStar and Next give eight curtain loads and leave the player on level
		// 5.
		for (int level = 1; level <= 4; level++) { WinAnd("ButtonNextStar"); WinAnd("ButtonNext"); }
		WinAnd("ButtonNextStar");
		WinAnd("ButtonMenu"); Host.Run(2);
		Host.Tap("Mapa Svetovi_1"); Host.Run(3);
		Host.Tap("nivo7"); Host.Run(2);
		Host.Tap("ButtonPlay"); Host.Run(4);
		WinAnd("ButtonNextStar");
		InGameManager g = Game();
		WinAnd("ButtonNext");
		// The rate prompt holds the scene: the same InGameManager is still there after Next.
		Assert.Same(g, Game());
		Assert.Equal((3, 3), (PlayerPrefs.GetInt("world1star5"), PlayerPrefs.GetInt("world1star7")));
		Assert.Equal("Inapp izlazi", GameObject.Find("RateScreen").GetComponent<Animator>().state);
		Host.Tap("RateScreen/cancel"); Host.Run(2);
		// Cancelling lets the held load go ahead.
		Assert.NotSame(g, Game());

		// Setting IntroAnimationManager.brojac back to 10 makes the next load show the prompt
		// again, since cancelling did not stop it.
		IntroAnimationManager.brojac = 10;
		g = Game();
		WinAnd("ButtonNextStar");
		Assert.Same(g, Game());
		Host.Tap("RateScreen/RateButton"); Host.Run(2);
		Assert.Contains(Host.log, l => l.StartsWith("Application.OpenURL: https://play.google.com/store/apps/details?id="));
		// Rating opens the store page, stores Rate = 1 and then lets the load go ahead.
		Assert.Equal(1, PlayerPrefs.GetInt("Rate"));
		Assert.NotSame(g, Game());

		// With Rate set, the same count no longer holds the scene.
		IntroAnimationManager.brojac = 10;
		g = Game();
		WinAnd("ButtonNext");
		Assert.NotSame(g, Game());
	}
}
