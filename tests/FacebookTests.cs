/*
 * Tests Facebook login, logout and progress sync against a game server run in this process. xUnit
 * builds a new FacebookTests for each test, so every test gets its own server. The constructor
 * points GAME_SERVER and http_proxy at that server, and Dispose logs out, stops the server and
 * restores both variables. Start simulates a launch of the game, optionally over a PlayerPrefs
 * file kept from an earlier launch, and Known builds a server-side player so a test can seed cloud
 * progress before logging in.
 */
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

// Facebook login and the game's server (jobs F1-F4), with the server stand-in started in this process.
public class FacebookTests : IDisposable
{
	const string Id = "1000"; // the sign-in stand-in's user when GAME_FB_USER is not set
	readonly Server server = Server.Start();
	readonly string gameServer = Environment.GetEnvironmentVariable("GAME_SERVER"), proxy = Environment.GetEnvironmentVariable("http_proxy");

	public FacebookTests()
	{
		// Both variables are set before any test code runs, so the game's requests go to this
		// server.
		Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
		Environment.SetEnvironmentVariable("http_proxy", server.Url);
	}

	public void Dispose()
	{
		FB.Logout();
		server.Dispose();
		Environment.SetEnvironmentVariable("GAME_SERVER", gameServer);
		Environment.SetEnvironmentVariable("http_proxy", proxy);
	}

	// A start of the program: the sign-in session of the last one is gone, PlayerPrefs are kept in prefsFile
	// (a new install when null), the language is chosen; the test seeds more PlayerPrefs before Intro loads.
	static void Start(string prefsFile, params (string key, int value)[] prefs)
	{
		// Logging out first makes the launch begin without a session, unless the saved prefs make
		// it log in by itself.
		FB.Logout();
		Play.Fresh(null);
		// Reusing the file of an earlier launch after the reset is what makes this a restart
		// rather than a new install.
		if (prefsFile != null) PlayerPrefs.Use(prefsFile);
		PlayerPrefs.SetString("choosenLanguage", "_en");
		foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
		Host.Start("Intro");
		Host.Run(2);
	}

	static void LogIn()
	{
		// Tap's result is asserted, so a missing login button fails here.
		Assert.True(Host.Tap("ButtonFBLogin"));
		Host.Run(1);
	}

	static string Shown(string name) { return Host.Show(name).Trim(); }

	static Player Known(string id, int coins, params (int level, int stars, int score)[] levels)
	{
		Player p = new Player { FbId = id, Registered = true, FirstName = "Test", Coins = coins };
		foreach (var l in levels) p.Levels[l.level] = new Level { Stars = l.stars, Score = l.score };
		return p;
	}

	[Fact]
	public void LoginRegistersThePlayerAndHidesTheButton()
	{
		Play.Fresh();
		Host.Run(2);
		Host.Key("Escape");
		LogIn();

		Player p = server.GetPlayer(FB.UserId);
		Assert.True(p.Registered);
		Assert.Equal("Test", p.FirstName);
		Assert.Equal("Serbia", p.Country);
		// A new registration gets 300 coins.
		Assert.Equal(300, p.Coins);
		Assert.Empty(Host.Active("ButtonFBLogin"));
		Assert.Equal(FB.UserId, PlayerPrefs.GetString("FbId"));
		Assert.True(ServerManager.serverReady);
	}

	[Fact]
	public void LogOutFromOptionsBringsTheLoginButtonBack()
	{
		Start(null);
		LogIn();
		Assert.True(Host.Tap("Options"));
		Host.Run(0.5f);
		Assert.True(Host.Tap("ButtonFBLogOut"));
		Host.Run(0.5f);

		Assert.False(FB.IsLoggedIn);
		// Logout clears the saved autoLogin and registered keys and the user id, so the next
		// launch does not log in by itself.
		Assert.False(PlayerPrefs.HasKey("autoLogin"));
		Assert.False(PlayerPrefs.HasKey("registered"));
		Assert.Equal("", ServerManager.userID);
		Assert.Single(Host.Active("ButtonFBLogin"));
		Assert.DoesNotContain(Host.log, l => l.Contains("Exception"));
	}

	[Theory]
	[InlineData("LocalProgres")]
	[InlineData("cloudProgres")]
	public void KnownPlayerWithLocalProgressChoosesWhichToKeep(string choice)
	{
		// The server has three stars on levels 1 and 2 and 777 coins, while the device has 2 stars
		// and 1200 points on level 1 and 0 stars on level 2; the two disagree, so the
		// keep-progress panel must ask.
		server.SetPlayer(Known(Id, 777, (1, 3, 5001), (2, 3, 5002)));
		Start(null, ("world1star1", 2), ("HighScoreW1L1", 1200), ("world1star2", 0));
		Assert.True(Host.Tap("ButtonFBLogin"));
		Host.Run(0.2f);
		Assert.True(GameObject.Find("keepProgres").Animator().GetCurrentAnimatorStateInfo(0).IsName("Inapp izlazi"));

		Assert.True(Host.Tap(choice));
		Host.Run(1);
		Player p = server.GetPlayer(Id);
		if (choice == "LocalProgres")
		{
			// Keeping local progress overwrites the server even downward: level 2 drops from 3
			// stars to 0.
			Assert.Equal(2, p.Levels[1].Stars);
			Assert.Equal(1200, p.Levels[1].Score);
			Assert.Equal(0, p.Levels[2].Stars);
			Assert.Equal(2, PlayerPrefs.GetInt("world1star1"));
		}
		else
		{
			// Keeping cloud progress copies stars, high score and coins onto the device.
			Assert.Equal(3, PlayerPrefs.GetInt("world1star1"));
			Assert.Equal(5001, PlayerPrefs.GetInt("HighScoreW1L1"));
			Assert.Equal(3, PlayerPrefs.GetInt("world1star2"));
			Assert.Equal(777, CoinManager.coins);
			Assert.Equal(3, p.Levels[1].Stars);
		}
	}

	[Fact]
	public void WonLevelAndCoinsReachTheServerAndComeBackAtTheNextStart()
	{
		Start(null);
		LogIn();
		string id = FB.UserId, prefsFile = PlayerPrefs.path;
		// A win of level 1 with three stars, as InGameManager saves it, and coins earned.
		PlayerPrefs.SetInt("world1star1", 3);
		PlayerPrefs.SetInt("HighScoreW1L1", 4200);
		PlayerPrefs.SetInt("world1star2", 0);
		ServerManager.activeObject.SetProgress(1, 2, 0, 0);
		ServerManager.activeObject.SetProgress(1, 1, 3, 4200);
		CoinManager.AddCoins(25);
		Host.Run(0.5f);

		Player p = server.GetPlayer(id);
		Assert.Equal(3, p.Levels[1].Stars);
		Assert.Equal(4200, p.Levels[1].Score);
		Assert.Equal(0, p.Levels[2].Stars);
		// 300 starting coins + 25 = 325.
		Assert.Equal(325, p.Coins);
		Assert.False(PlayerPrefs.HasKey("oldProgress"));

		// Level 2 is won on another device; the next start logs in by itself and the map shows both.
		p.Levels[2] = new Level { Stars = 2, Score = 900 };
		// Saving before Start lets the restart read the same file.
		PlayerPrefs.Save();
		Start(prefsFile);
		Assert.True(FB.IsLoggedIn);
		Assert.Equal(2, PlayerPrefs.GetInt("world1star2"));
		Host.Tap("ButtonPlay");
		Host.Run(10);
		Assert.Equal("MAPA scena", Application.loadedLevelName);
		// 3 stars on level 1 + 2 on level 2 = 5 on both counters.
		Assert.Contains("text=\"5/600\"", Shown("zvezdceUkupnoL"));
		Assert.Contains("text=\"5/20\"", Shown("skupljeneZvezde1"));
	}

	[Fact]
	public void EveryFullWorldOfTheServersProgressUnlocksItsMoreStars()
	{
		// Server levels 1-40 are full and level 41 is started; level 40 lands on world2star20, at
		// 20 levels to a world, so worlds 1 and 2 are both full.
		server.SetPlayer(Known(Id, 300, Enumerable.Range(1, 40).Select(l => (l, 3, 1000)).Append((41, 0, 0)).ToArray()));
		Start(null);
		LogIn();
		Assert.Equal(3, PlayerPrefs.GetInt("world2star20"));
		Assert.Equal(1, PlayerPrefs.GetInt("world1UnlockedMoreStars"));
		Assert.Equal(1, PlayerPrefs.GetInt("world2UnlockedMoreStars"));
	}

	[Fact]
	public void ProgressAndCoinsMadeWhileTheServerIsDownAreSentAtTheNextStart()
	{
		server.SetPlayer(Known(Id, 300));
		Start(null);
		LogIn();
		string prefsFile = PlayerPrefs.path;
		// With the server address on port 1 of the loopback address, the sync calls below fail, as
		// the empty level list shows.
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:1");
		PlayerPrefs.SetInt("world1star1", 2);
		ServerManager.activeObject.SetProgress(1, 1, 2, 800);
		CoinManager.AddCoins(40);
		Host.Run(0.5f);
		Assert.Empty(server.GetPlayer(Id).Levels);
		// The unsent coins wait in coinsToAdd until a later sync.
		Assert.Equal(40, PlayerPrefs.GetInt("coinsToAdd"));

		Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
		// A purchase recorded before then keeps them.
		OpenIAB.Billing.SetPaid("sweetsmall");
		OpenIABGoogleInappManager.activeObject.MakePurchase(600);
		Host.Run(0.5f);
		PlayerPrefs.Save();
		Start(prefsFile);
		Player p = server.GetPlayer(Id);
		Assert.Equal(2, p.Levels[1].Stars);
		Assert.Equal(800, p.Levels[1].Score);
		// 300 + 40 held back + 600 bought = 940, on the server and on the device.
		Assert.Equal(940, p.Coins);
		Assert.Equal(940, CoinManager.coins);
		Assert.False(PlayerPrefs.HasKey("oldProgress"));
		Assert.False(PlayerPrefs.HasKey("coinsToAdd"));
	}
}
