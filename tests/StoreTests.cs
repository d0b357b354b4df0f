/*
 * Tests the coin store, paid purchases, offer walls and the rewarded video in each of the three
 * scenes against a local GameServer. Each test instance starts its own server, and the constructor
 * points GAME_SERVER, http_proxy and the default web proxy at it; Dispose puts back the values
 * captured before. These settings are process-wide, which is why tests run one at a time. Payment
 * stubs are marked paid per product before a tap, and results are checked through coins,
 * PlayerPrefs keys and lines in Host.log.
 */
using System;
using System.Linq;
using System.Net;
using UnityEngine;
using Xunit;

// The coin store, purchases, free coins and the rewarded video, in each of the three scenes (jobs C1, C2).
public class StoreTests : IDisposable
{
	/// <summary>
	/// Field initializers run before the constructor body, so the previous environment and proxy
	/// are captured before being overwritten.
	/// </summary>
	readonly GameServer.Server server = GameServer.Server.Start();
	readonly string gameServer = Environment.GetEnvironmentVariable("GAME_SERVER"), proxy = Environment.GetEnvironmentVariable("http_proxy");
	readonly IWebProxy webProxy = WebRequest.DefaultWebProxy;

	public StoreTests()
	{
		Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
		Environment.SetEnvironmentVariable("http_proxy", server.Url);
		// WebClient reads http_proxy once per process: point it at this test's server as well.
		WebRequest.DefaultWebProxy = new WebProxy(server.Url);
	}

	public void Dispose()
	{
		server.Dispose();
		Environment.SetEnvironmentVariable("GAME_SERVER", gameServer);
		Environment.SetEnvironmentVariable("http_proxy", proxy);
		WebRequest.DefaultWebProxy = webProxy;
	}

	// Starts at the start screen, as the game does, and goes on to the scene; the board plays world 1 level 8 (no tutorial).
	static void Open(string scene, int lives = 5)
	{
		Play.Fresh(null);
		PlayerPrefs.SetString("choosenLanguage", "_en");
		PlayerPrefs.SetInt("LIVES", lives);
		InGameManager.LoadWorld = 1;
		InGameManager.LoadLevel = 8;
		Host.Start("Intro");
		Host.Run(2);
		// Other scenes are reached from "Intro" after it has run for 2 s, the way a player arrives
		// there.
		if (scene != "Intro")
		{
			Application.LoadLevel(scene);
			Host.Run(3);
		}
		Assert.Equal(scene, Application.loadedLevelName);
	}

	static void Store(string button)
	{
		// Every store action first opens the coin store from AddCoins and checks that its animator
		// is in the open state.
		Assert.True(Host.Tap("AddCoins"));
		Assert.Contains("animator=\"Inapp izlazi\"", Host.Show("inAppScreen"));
		Assert.True(Host.Tap(button), button);
	}

	static void NoExceptions() { Assert.DoesNotContain(Host.log, l => l.Contains("Exception")); }

	[Theory]
	[InlineData("Intro")]
	[InlineData("MAPA scena")]
	[InlineData("GameScene")]
	public void StoreRefusesEveryUnpaidPurchase(string scene)
	{
		Open(scene);
		// Nine buttons: six coin packs go through OpenIAB, remove ads and restore go through
		// ZenvirixBinding, and the last through Fortumo.
		foreach (string pack in new[] { "small", "medium", "large", "mega", "giga", "tera", "Buttonremoveads", "ButtonRestore", "fortumoAndroid" })
		{
			Store(pack);
		}
		Host.Run(1);
		Assert.Equal(300, CoinManager.coins);
		Assert.False(PlayerPrefs.HasKey("RemoveAds"));
		Assert.False(PlayerPrefs.HasKey("Unlocked"));
		Assert.Equal(6, Host.log.Count(l => l.StartsWith("OpenIAB: purchase sweet") && l.EndsWith(": not paid")));
		Assert.Contains("ZenvirixBinding: in-app Buy RemoveAds: not paid", Host.log);
		Assert.Contains("ZenvirixBinding: in-app Buy Restore: not paid", Host.log);
		Assert.Contains(Host.log, l => l.StartsWith("Fortumo: payment") && l.EndsWith("not paid"));
		NoExceptions();
	}

	[Theory]
	[InlineData("Intro")]
	[InlineData("MAPA scena")]
	[InlineData("GameScene")]
	public void PaidPurchasesAreCreditedByTheGame(string scene)
	{
		Open(scene);
		// The tera pack credits 46500 coins and also sets RemoveAds.
		OpenIAB.Billing.SetPaid("sweettera");
		Store("tera");
		Assert.Equal(300 + 46500, CoinManager.coins);
		Assert.True(PlayerPrefs.HasKey("RemoveAds"));

		Open(scene);
		// A paid restore of "Levels" unlocks them, and a paid remove-ads purchase hides the
		// restore button.
		ZenvirixBinding.SetPaid("Levels");
		Store("ButtonRestore");
		Assert.Equal(1, PlayerPrefs.GetInt("Unlocked"));
		ZenvirixBinding.SetPaid("RemoveAds");
		Store("Buttonremoveads");
		Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
		Assert.Empty(Host.Active("ButtonRestore"));
		// A second delivery (a restore after the purchase) finds the buttons already hidden: the key is saved, the
		// hiding line's error is logged and play goes on.
		ZenvirixBinding.SetPaid("RemoveAds");
		ZenvirixBinding.sendInApp("Buy", "Restore");
		Assert.Contains("ZenvirixBinding: in-app Buy Restore: paid RemoveAds", Host.log);
		Host.Run(1);
		Assert.Equal(300, CoinManager.coins);
		Assert.All(Host.log.Where(l => l.Contains("Exception")), l => Assert.Matches("^NullReferenceException: .* at \\w+\\.AnimInApp", l));
	}

	[Theory]
	[InlineData("Intro")]
	[InlineData("MAPA scena")]
	[InlineData("GameScene")]
	public void FreeCoinsReachTheOfferWallsAndGrantNothing(string scene)
	{
		Open(scene);
		foreach (string wall in new[] { "tapJoyCoins", "SponsorPayCoins", "getJarCoins", "freeCoinsCms" })
		{
			Store(wall);
			Host.Run(1);
		}
		Assert.Contains("Tapjoy: ShowOffers (no offer wall)", Host.log);
		Assert.Contains("Android: SponsorPay()", Host.log);
		Assert.Contains("Android: GetJar()", Host.log);
		Assert.Contains("Android: GetZenvirixFreeCoins(70)", Host.log);
		Assert.Equal(300, CoinManager.coins);
		NoExceptions();
	}

	[Fact]
	public void RewardedVideoGrantsNoLife()
	{
		// With 0 lives, the video on level 1's panel is rewarded but no life is added.
		Open("MAPA scena", 0);
		Assert.True(Host.Tap("Mapa Svetovi_1"));
		Host.Run(2);
		Assert.True(Host.Tap("nivo1"));
		Host.Run(1);
		Assert.True(Host.Tap("WatchVideo"));
		Host.Run(1);
		Assert.Contains("ZenvirixCMS: Reward", Host.log);
		Assert.Equal(0, LifeManager.lifeLeft);

		Open("GameScene", 1);
		Assert.True(Host.Tap("ButtonPause"));
		Host.Run(1);
		// Restarting spends the only life, leaving 0 before the video is watched.
		Assert.True(Host.Tap("ButtonRestart"));
		Host.Run(1);
		Assert.Equal(0, LifeManager.lifeLeft);
		Assert.True(Host.Tap("WatchVideo"));
		Host.Run(1);
		Assert.Contains("ZenvirixCMS: Reward", Host.log);
		Assert.Equal(0, LifeManager.lifeLeft);
		Assert.Equal(300, CoinManager.coins);
	}

	[Fact]
	public void StoreStaysShutWithoutConnection()
	{
		Open("Intro");
		// Web requests now go to a local port with no server, so the connection check fails and
		// the store does not open.
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
		Assert.True(Host.Tap("AddCoins"));
		Assert.Contains("Message: No Connection", Host.log);
		Assert.DoesNotContain("Inapp izlazi", Host.Show("inAppScreen"));
	}
}
