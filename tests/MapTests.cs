/*
 * Tests the level map scene by loading it as if arriving from the start screen or from a level,
 * with PlayerPrefs seeded from "key=value" strings, and then drives it with Host taps, drags and
 * keys. Load resets the game, creates the language manager and seeds the prefs. It then sets the
 * statics the map reads on start, previousLevel and loadSvetUcitavanje, before starting the scene.
 * Checks read the scene back through object names, sprite names, texts and the animation names
 * Host.Show reports.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The level map ("MAPA scena"): browsing, worlds, level info, unlocking, stars and back.
public class MapTests
{
	// Loads the map from the start screen after seeding PlayerPrefs as "key=value" (ints).
	static LevelSelectionScript Map(params string[] prefs) { return Load("Intro", -1, prefs); }
	// Loads the map as on leaving a level of the given world.
	static LevelSelectionScript Back(int world, params string[] prefs) { return Load("GameScene", world, prefs); }
	static LevelSelectionScript Load(string from, int world, string[] prefs)
	{
		Play.Fresh(null);
		// The start screen makes the language manager that the map's labels read.
		UnityEngine.Object.Instantiate(Resources.Load("LanguageManager") as GameObject);
		// Each entry is split at '='; int.Parse throws on a value that is not an integer, so only
		// int prefs can be seeded this way.
		foreach (string p in prefs) PlayerPrefs.SetInt(p.Split('=')[0], int.Parse(p.Split('=')[1]));
		StartScreenScript.previousLevel = from;
		// Map passes -1 and leaves every world closed; Back passes the world that the map then
		// opens, as M2 shows.
		LevelSelectionScript.loadSvetUcitavanje = world;
		Host.Start("MAPA scena");
		Host.Run(3);
		return GameObject.Find("Main Camera").GetComponent<LevelSelectionScript>();
	}

	static string Text(string name) { return GameObject.Find(name).TextMesh().text; }
	static float WorldsX() { return GameObject.Find("Svetovi").transform.position.x; }
	/// <summary>
	/// A world counts as open when Host.Show lists its "Svet kliknut" animation.
	/// </summary>
	static bool Opened(string world) { return Host.Show(world).Contains("animation=\"Svet kliknut\""); }

	[Fact]
	public void M1_ArrowsAndDragsSnapToTheNextWorld()
	{
		Map();
		Host.Tap("ButtonRight");
		Host.Run(2);
		// One step moves the strip of worlds by 6 units, checked to 3 decimals; a 300 pixel drag
		// snaps to the same place as the arrow.
		Assert.Equal(-6, WorldsX(), 3);
		Assert.Equal("selectedIndicator", GameObject.Find("LevelIndicator1").SpriteRenderer().sprite.name);
		Assert.Equal("notSelectedIndicator", GameObject.Find("LevelIndicator0").SpriteRenderer().sprite.name);
		Host.Tap("ButtonLeft");
		Host.Run(2);
		Assert.Equal(0, WorldsX(), 3);
		Host.Drag(0, 0, -300, 0);
		Host.Run(2);
		Assert.Equal(-6, WorldsX(), 3);
		Host.Drag(0, 0, 300, 0);
		Host.Run(2);
		Assert.Equal(0, WorldsX(), 3);
	}

	[Fact]
	public void M2_AnOpenWorldShowsItsLevelsStarsAndBackClosesIt()
	{
		Back(1, "world1star1=3", "world1star2=1", "world1star3=0");
		Assert.True(Opened("Mapa Svetovi_1"));
		// The right arrow stops taking taps while a world is open.
		Assert.False(GameObject.Find("ButtonRight").GetComponent<Collider>().enabled);
		// Each sprite number is one more than the star count: 3 → starsSprites4, 1 →
		// starsSprites2, 0 → starsSprites1; level 4, which has no key, shows starsSprites0.
		string[] sprites = { "starsSprites4", "starsSprites2", "starsSprites1", "starsSprites0" };
		for (int i = 0; i < 4; i++) Assert.Equal(sprites[i], GameObject.Find("nivo" + (i + 1)).SpriteRenderer().sprite.name);
		Assert.Equal("20", GameObject.Find("nivo20").transform.FindChild("textnivo").TextMesh().text);
		Host.Tap("ButtonBack");
		Host.Run(1);
		Assert.Contains("Svet se vraca", Host.Show("Mapa Svetovi_1"));
		Assert.True(GameObject.Find("ButtonRight").GetComponent<Collider>().enabled);
		Host.Tap("Mapa Svetovi_1");
		Host.Run(1);
		Assert.True(Opened("Mapa Svetovi_1"));
		// Escape closes an open world the same way the back button does.
		Host.Key("Escape");
		Host.Run(1);
		Assert.Contains("Svet se vraca", Host.Show("Mapa Svetovi_1"));
	}

	[Fact]
	public void M3_AReachedLevelShowsItsInfoAndWithNoLivesTheNoLivesPanel()
	{
		// A star key of 0 marks level 8 as reached but not won; its high score shows in the info
		// panel.
		Map("world1star8=0", "HighScoreW1L8=1234");
		Host.Tap("Mapa Svetovi_1");
		Host.Tap("nivo8");
		Host.Run(1);
		Assert.Contains("IzlaziInfo", Host.Show("Interfejs Mapa_0"));
		Assert.Equal("8", Text("Level"));
		Assert.Equal("Score 200 points\nin 60 seconds", Text("Goal"));
		Assert.Equal("1234", Text("HighScore"));
		Host.Tap("ButtonCancel");
		Host.Run(1);
		Assert.Contains("OdlaziInfo", Host.Show("Interfejs Mapa_0"));
		// With no lives, the same tap opens the no-lives panel and the info panel stays away.
		LifeManager.lifeLeft = 0;
		Host.Tap("nivo8");
		Host.Run(1);
		Assert.Contains("IzlaziInfo", Host.Show("nolife"));
		Assert.Contains("OdlaziInfo", Host.Show("Interfejs Mapa_0"));
	}

	// A mission level started from its level info at each star tier plays that tier's line of its table: the moves
	// or seconds, and the goal (jelly cells, pieces to collect, rockets to stop, aliens to bring down).
	[Theory]
	[InlineData(6, "15 14 12", "6 6 6")]
	[InlineData(9, "60 50 45", "5 5 5")]
	[InlineData(12, "15 15 15", "20 24 28")]
	[InlineData(13, "60 60 60", "9 12 15")]
	[InlineData(14, "15 15 15", "12 16 20")]
	[InlineData(15, "60 60 60", "12 16 20")]
	[InlineData(16, "15 15 15", "2 3 4")]
	[InlineData(17, "60 60 60", "2 3 4")]
	[InlineData(18, "20 18 16", "2 2 2")]
	[InlineData(19, "60 50 45", "2 2 2")]
	public void M4_AMissionLevelStartsOnTheGoalOfItsStarTier(int level, string limits, string goals)
	{
		// Each tier reloads the map from a reset with the level's stars set to tier − 1, so tier 1
		// plays the first line of the table.
		for (int tier = 1; tier <= 3; tier++)
		{
			Map("world1UnlockedMoreStars=1", "world1star" + level + "=" + (tier - 1));
			Host.Tap("Mapa Svetovi_1");
			Host.Tap("nivo" + level);
			Host.Tap("ButtonPlay");
			Host.Run(4);
			InGameManager game = GameObject.Find("Main Camera").GetComponent<InGameManager>();
			var pieces = (game.collectCandy ?? new InGameManager.CandyForCollecting[0]).Concat(game.collectCandy2 ?? new InGameManager.CandyForCollecting[0]).ToArray();
			// The goal is the count of jelly cells when a jelly matrix exists, else the sum of the
			// pieces to collect, else bringDownNumber; e.g. level 12 at tier 2 expects 15 moves
			// and a goal of 24.
			int goal = game.jellyMatrica != null ? game.jellyMatrica.Cast<GemScript>().Count(j => j != null) : pieces.Length > 0 ? pieces.Sum(k => k.number) : game.bringDownNumber;
			// Turn missions report moves and timed ones report seconds.
			Assert.Equal(limits.Split(' ')[tier - 1] + " " + goals.Split(' ')[tier - 1], (game.IsTurnMission() ? InGameManager.movesSoFar : InGameManager.secondsSoFar) + " " + goal);
			if (game.tipNivoa[0] == GameTypes.RocketTurns || game.tipNivoa[0] == GameTypes.RocketTime) Assert.All(pieces, k => Assert.Equal(CollectTypeEnum.Rocket, k.tip));
			Assert.DoesNotContain(Host.log, l => l.Contains("Exception"));
		}
	}

	[Fact]
	public void M5_EnoughStarsUnlockTheNextWorldAndTheMapTakesTapsAgain()
	{
		string[] stars = new string[7];
		// Six levels at 3 stars and level 7 at 2 make 20 stars.
		for (int i = 0; i < 7; i++) stars[i] = "world1star" + (i + 1) + "=" + (i < 6 ? 3 : 2);
		LevelSelectionScript map = Back(1, stars);
		Assert.Equal(1, PlayerPrefs.GetInt("world2UnlockedAnim"));
		// -1 means no unlock animation is running, so the map takes taps again.
		Assert.Equal(-1, map.animiranjeOtkljucavanja);
		Assert.Equal(Color.white, GameObject.Find("Mapa Svetovi_2").SpriteRenderer().color);
		Host.Tap("Mapa Svetovi_2");
		Host.Run(1);
		Assert.True(Opened("Mapa Svetovi_2"));
		// Level 1 of the new world is reachable with 0 stars (starsSprites1).
		Assert.Equal("starsSprites1", GameObject.Find("nivo1").SpriteRenderer().sprite.name);
	}

	[Fact]
	public void M5_AQueuedWorldThatHasStarsAlreadyIsPassedOverAndTheNextUnlockPlays()
	{
		// World 1 is full (60 stars) and world 2 already has a star, so world 2's unlock animation
		// is passed over and world 3's plays.
		LevelSelectionScript map = Back(1, Enumerable.Range(1, 20).Select(l => "world1star" + l + "=3").Append("world2star1=3").ToArray());
		Host.Run(5);
		Assert.Equal(1, PlayerPrefs.GetInt("world3UnlockedAnim"));
		Assert.Equal(Color.white, GameObject.Find("Mapa Svetovi_3").SpriteRenderer().color);
		Assert.Equal(-1, map.animiranjeOtkljucavanja);
	}

	[Fact]
	public void M5_FiveHundredCoinsUnlockAWorldAndTooFewOpenTheStore()
	{
		LevelSelectionScript map = Map();
		// Before any coins are set, the 500-coin unlock opens the store and stores nothing.
		Host.Tap("otkljucaj2");
		Host.Run(1);
		Assert.Contains("Inapp izlazi", Host.Show("inAppScreen"));
		Assert.False(PlayerPrefs.HasKey("world2Unlocked"));
		Host.Key("Escape");
		CoinManager.coins = 800;
		Host.Tap("otkljucaj2");
		Host.Run(3);
		// 800 − 500 = 300, and world2Unlocked is stored as 3.
		Assert.Equal(300, CoinManager.coins);
		Assert.Equal(3, PlayerPrefs.GetInt("world2Unlocked"));
		Assert.Equal(-1, map.animiranjeOtkljucavanja);
		Host.Tap("Mapa Svetovi_2");
		Host.Run(1);
		Assert.True(Opened("Mapa Svetovi_2"));
	}

	[Fact]
	public void M6_CountersShowTheStarsAndARefreshRereadsThem()
	{
		// World 1 holds 3+2+1+0 = 6 stars and world 2 holds 2, 8 in all.
		Map("world1star1=3", "world1star2=2", "world1star3=1", "world1star4=0", "SvetOtkljucan2=2", "world2star1=2");
		Assert.Equal("8/600", Text("zvezdceUkupnoL"));
		Assert.Equal("6/20", Text("skupljeneZvezde1"));
		Assert.Equal("6/20", GameObject.Find("skupljeneZvezde1").transform.GetChild(0).TextMesh().text);
		Assert.Equal("2/20", Text("skupljeneZvezde2"));
		Host.Tap("Mapa Svetovi_1");
		// A server sync rewrites the keys and sends LoadStars to the map's camera.
		PlayerPrefs.SetInt("world1star4", 3);
		// After level 4 rises to 3 stars, world 1 has 9 stars and the total is 11.
		Camera.main.SendMessage("LoadStars");
		Assert.Equal("11/600", Text("zvezdceUkupnoL"));
		Assert.Equal("9/20", Text("skupljeneZvezde1"));
		Assert.Equal("starsSprites4", GameObject.Find("nivo4").SpriteRenderer().sprite.name);
	}

	[Fact]
	public void M7_BackOnTheMapClosesTheHeartShopThenLoadsTheStartScreen()
	{
		Map("LIVES=3");
		Host.Tap("addLife");
		// The first Escape only closes the heart shop, with its animation reversed; the second one
		// leaves for Intro.
		Host.Key("Escape");
		Host.Run(2);
		Assert.Equal(-1, GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed);
		Assert.Equal("MAPA scena", Application.loadedLevelName);
		Host.Key("Escape");
		Host.Run(2);
		Assert.Equal("Intro", Application.loadedLevelName);
	}

	[Fact]
	public void AWorldLeftByTappingAnotherOpensAgainAndALockedWorldStaysShut()
	{
		Map("SvetOtkljucan2=2");
		// World 3 is locked, so tapping it opens nothing.
		Host.Tap("Mapa Svetovi_3");
		Host.Run(1);
		Assert.False(Opened("Mapa Svetovi_3"));
		Host.Tap("Mapa Svetovi_1");
		// Tapping world 2 while world 1 is opening sends world 1 back.
		Host.Tap("Mapa Svetovi_2");
		Host.Run(1);
		Assert.Contains("Svet se vraca", Host.Show("Mapa Svetovi_1"));
		Host.Tap("Mapa Svetovi_1");
		Host.Run(1);
		Assert.True(Opened("Mapa Svetovi_1"));
	}

	[Fact]
	public void WinningAWorldsLastLevelUnlocksTheWorldTheStarsReachAndAnimatesIt()
	{
		// Every level of worlds 1-5 has 2 stars, and worlds 2-5 are unlocked with their animations
		// already seen; returning from world 5 unlocks world 6 and plays its animation.
		System.Collections.Generic.List<string> prefs = new System.Collections.Generic.List<string> { "world5UnlockedMoreStars=2" };
		for (int w = 1; w <= 5; w++)
		{
			for (int l = 1; l <= 20; l++) prefs.Add("world" + w + "star" + l + "=2");
			if (w > 1) prefs.AddRange(new[] { "world" + w + "Unlocked=2", "world" + w + "UnlockedAnim=1" });
		}
		LevelSelectionScript map = Back(5, prefs.ToArray());
		Host.Run(5);
		// loadSvetUcitavanje is reset to -1 once the map has used it.
		Assert.Equal(-1, LevelSelectionScript.loadSvetUcitavanje);
		Assert.Equal(1, PlayerPrefs.GetInt("world6UnlockedAnim"));
		Assert.Equal(Color.white, GameObject.Find("Mapa Svetovi_6").SpriteRenderer().color);
		Assert.Equal(-1, map.animiranjeOtkljucavanja);
	}
}
