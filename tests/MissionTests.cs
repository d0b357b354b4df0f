using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Missions and obstacles (jobs G4-G10): each level is opened as the map opens it and played by swipes; a swipe is
// chosen from what the board shows, by the game's own rule of which gems line up.
public class MissionTests
{
	static InGameManager Game;

	// What the map does before it loads the board: the earlier levels won, this one open, world and level handed over.
	static void Open(int level, int seed = 7, int world = 1)
	{
		Play.Fresh(null);
		UnityEngine.Random.InitState(seed);
		for (int w = 1; w <= world; w++)
			for (int l = 1; l < (w < world ? 21 : level); l++) PlayerPrefs.SetInt("world" + w + "star" + l, 3);
		PlayerPrefs.SetInt("world" + world + "star" + level, 0);
		InGameManager.LoadWorld = world;
		InGameManager.LoadLevel = level;
		Host.Start("GameScene");
		Game = GameObject.Find("Main Camera").GetComponent<InGameManager>();
		Host.Run(3);
	}

	static bool Won(int level, int world = 1) { return PlayerPrefs.GetInt("world" + world + "star" + level) == 1 && PlayerPrefs.HasKey("world" + world + "star" + (level + 1)); }
	static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }
	static Gem Tip(int x, int y)
	{
		GemScript g = x < 0 || y < 0 || x >= Game.brojKolona || y >= Game.brojVrsta ? null : Game.glavnaMatrica[x, y];
		return g == null ? null : g.tipLoptice;
	}
	static bool Is(int x, int y, GemTypeEnum t) { return Tip(x, y) != null && Tip(x, y).GemType == t; }
	static List<(int x, int y)> All(GemTypeEnum t)
	{
		var r = new List<(int, int)>();
		for (int x = 0; x < Game.brojKolona; x++) for (int y = 0; y < Game.brojVrsta; y++) if (Is(x, y, t)) r.Add((x, y));
		return r;
	}
	static bool Near((int x, int y) c, GemTypeEnum t) { return Is(c.x + 1, c.y, t) || Is(c.x - 1, c.y, t) || Is(c.x, c.y + 1, t) || Is(c.x, c.y - 1, t); }

	// The cells a swap of a and b lines up: runs of three or more through either cell.
	static List<(int x, int y)> Lines((int x, int y) a, (int x, int y) b)
	{
		var r = new List<(int, int)>();
		Gem ga = Tip(a.x, a.y), gb = Tip(b.x, b.y);
		if (ga == null || gb == null || !ga.Movable() || !gb.Movable()) return r;
		Func<int, int, Gem> at = (x, y) => (x, y) == a ? gb : (x, y) == b ? ga : Tip(x, y);
		foreach (var c in new[] { a, b })
			foreach (var d in new[] { (1, 0), (0, 1) })
			{
				var run = new List<(int, int)> { c };
				for (int s = -1; s <= 1; s += 2)
					for (int k = 1; at(c.x + s * k * d.Item1, c.y + s * k * d.Item2) == at(c.x, c.y); k++) run.Add((c.x + s * k * d.Item1, c.y + s * k * d.Item2));
				if (run.Count >= 3) r.AddRange(run.Except(r));
			}
		return r;
	}

	// Swipes the swap that the score likes best (ties broken by the seeded random) until moves are spent or the level ends.
	static void Swipe(int moves, Func<List<(int x, int y)>, int> score)
	{
		for (int i = 0; i < moves && !InGameManager.endOfGame; i++)
		{
			var best = ((0, 0), (0, 0), int.MinValue);
			for (int x = 0; x < Game.brojKolona; x++)
				for (int y = 0; y < Game.brojVrsta; y++)
					foreach (var b in new[] { (x + 1, y), (x, y + 1) })
					{
						var cells = Lines((x, y), b);
						int s = cells.Count == 0 ? int.MinValue : score(cells) * 10 + UnityEngine.Random.Range(0, 10);
						if (s > best.Item3) best = ((x, y), b, s);
					}
			Host.Drag(best.Item1.Item1, best.Item1.Item2, best.Item2.Item1, best.Item2.Item2);
			Host.Run(3);
		}
	}
	static int Colour(List<(int x, int y)> cells, GemColorEnum c) { return cells.Count(p => Tip(p.x, p.y).GemColor == c); }
	static int Below(List<(int x, int y)> cells, GemTypeEnum t) { return cells.Count(p => Enumerable.Range(p.y + 1, 9).Any(y => Is(p.x, y, t))); }
	// A frozen game never comes back from a frame, so the frames run aside and get a minute.
	static void Settles(Action play) { Assert.True(System.Threading.Tasks.Task.Run(play).Wait(60000), "the game froze"); }
	static InGameManager.CandyForCollecting Goal(CollectTypeEnum tip, int number) { return new InGameManager.CandyForCollecting { tip = tip, number = number }; }

	[Fact]
	public void JellyIsWonWhenEveryJellyIsCleared()
	{
		Open(6); // the jelly tutorial: its two guided swaps clear column 2 and row 4
		Host.Drag(1, 4, 2, 4);
		Host.Run(3);
		Assert.Equal(3, Game.jellyMatrica.Cast<GemScript>().Count(j => j != null));
		Assert.False(InGameManager.endOfGame);
		Host.Drag(6, 5, 6, 4);
		Host.Run(5);
		Assert.DoesNotContain(Game.jellyMatrica.Cast<GemScript>(), j => j != null);
		Assert.True(Won(6));
	}

	[Fact]
	public void TimedMissionsStartTheClockAtTheFirstTouchAndFailWhenItRunsOut()
	{
		Open(9);
		Host.Run(5);
		Assert.Equal(60, InGameManager.secondsSoFar);
		Swipe(1, c => -c.Count(p => Game.jellyMatrica[p.x, p.y] != null));
		Host.Run(63);
		Assert.Equal(LanguageManager.outOfTimeText, Text("outOfMovesText"));
		Assert.False(Won(9));
	}

	[Fact]
	public void DigRaisesTheBoardWhenTheFirstRowHasNoStoneAndIsWonAtTheLastLevel()
	{
		Open(10); // stones at (1,2),(5,2) in the first row, (3,1),(5,0) below; the templates hold one stone a row
		while (Text("timeText") == "0/2" && !InGameManager.endOfGame)
			Swipe(1, c => c.Count(p => Near(p, GemTypeEnum.Stone) && p.y >= 2) - c.Count(p => Near(p, GemTypeEnum.Stone) && p.y < 2));
		Assert.Equal("1/2", Text("timeText"));
		Host.Run(2);
		Assert.True(Is(3, 2, GemTypeEnum.Stone) && Is(5, 1, GemTypeEnum.Stone) && Is(2, 0, GemTypeEnum.Stone));
		Swipe(12, c => c.Count(p => Near(p, GemTypeEnum.Stone)));
		Assert.True(Won(10));
	}

	// With turning dead cells, a restart takes away every edge sprite that the old layout put under the holder.
	[Fact]
	public void RestartingADigLevelTakesAwayEveryEdge()
	{
		Open(10);
		Host.Set(Game, "rotateDeadDig", true);
		GameObject holder = GameObject.Find("iviceHolder");
		for (int x = 0; x < 3; x++) Host.Child(holder, "ivica" + x + "0");
		Host.Tap("ButtonPause");
		Host.Tap("Interfejs Gameplay_pauza/ButtonRestart");
		Host.Run(4);
		Assert.Equal(0, holder.transform.childCount);
	}

	[Fact]
	public void CollectIsWonWhenTheAskedPiecesAreCollected()
	{
		Open(12); // 10 and 10 of two colours
		var goal = Game.collectCandy.Select(k => k.boja).ToArray();
		Assert.Equal(2, goal.Distinct().Count());
		Swipe(15, c => Colour(c, goal[0]) + Colour(c, goal[1]));
		Assert.True(Won(12));
		Assert.Equal(0, Game.collectCandy.Sum(k => k.number));
	}

	[Fact]
	public void BalanceIsWonWhenBothListsAreCollectedAndLostWhenTheGapReachesTheLimit()
	{
		Open(14); // 6 and 6, a gap of 5 fails
		GemColorEnum a = Game.collectCandy[0].boja, b = Game.collectCandy2[0].boja;
		Swipe(15, c =>
		{
			int left = Game.collectCandy[0].number - Colour(c, a), right = Game.collectCandy2[0].number - Colour(c, b);
			return Math.Abs(left - right) >= 3 ? -100 : Colour(c, a) + Colour(c, b);
		});
		Assert.True(Won(14));

		Open(14);
		GemColorEnum first = Game.collectCandy[0].boja, second = Game.collectCandy2[0].boja;
		Swipe(15, c => Colour(c, first) - 10 * Colour(c, second));
		Assert.Equal(LanguageManager.balanceDieText, Text("outOfMovesText"));
		Assert.True(Math.Abs(Game.collectCandy[0].number - Game.collectCandy2[0].number) >= 5);
		Assert.False(Won(14));
	}

	// Continue after the scale tips takes about half the gap from the heavier side and adds the rest, by weight, to
	// the lighter one (a stone or a rocket weighs 2); the level deals neither, so only Continue moves the counts.
	[Fact]
	public void ContinueAfterTheScaleTipsLevelsItByWeight()
	{
		Open(14);
		Game.collectCandy = new[] { Goal(CollectTypeEnum.Stone, 1) };
		Game.collectCandy2 = new[] { Goal(CollectTypeEnum.Rocket, 1), Goal(CollectTypeEnum.Stone, 6) };
		Swipe(1, c => 0);
		Host.Run(4);
		Assert.Equal(LanguageManager.balanceDieText, Text("outOfMovesText"));
		Settles(() => Host.Tap("ContinueButton"));
		Assert.Equal(new[] { 4, 0, 4 }, Game.collectCandy.Concat(Game.collectCandy2).Select(k => k.number));

		Game.collectCandy = new[] { Goal(CollectTypeEnum.Stone, 6) };
		Game.collectCandy2 = new[] { Goal(CollectTypeEnum.Stone, 1) };
		Swipe(1, c => 0);
		Host.Run(4);
		Settles(() => Host.Tap("ContinueButton"));
		Assert.Equal(new[] { 4, 4 }, Game.collectCandy.Concat(Game.collectCandy2).Select(k => k.number));
	}

	// A striped piece that the first list asks for and whose colour the second list asks for counts on both.
	[Fact]
	public void APieceThatBothBalanceListsAskForCountsOnBoth()
	{
		Open(14);
		Game.collectCandy = new[] { Goal(CollectTypeEnum.SpecialHorizontal, 6) };
		Game.collectCandy2[0].boja = GemColorEnum.Pink; // a colour the level never deals
		Game.glavnaMatrica[3, 2].OfarbajSe((int)GemColorEnum.Pink, "H");
		Game.glavnaMatrica[3, 3].OfarbajSe((int)GemColorEnum.Pink, "0");
		Game.glavnaMatrica[3, 4].OfarbajSe((int)GemColorEnum.Pink, "0");
		Game.proveriLance = true;
		Host.Run(3);
		Assert.Equal(5, Game.collectCandy[0].number);
		Assert.Equal(3, Game.collectCandy2[0].number);
	}

	[Fact]
	public void RocketsAreWonWhenStoppedAndFailWhenOneGetsAway()
	{
		Open(16); // rockets start on the bottom row every other turn and rise a row a turn
		Swipe(15, c => c.Count(p => Is(p.x, p.y, GemTypeEnum.Rocket)));
		Assert.True(Won(16));

		Open(16);
		int highest = 0;
		for (int i = 0; i < 15 && !InGameManager.endOfGame; i++)
		{
			Swipe(1, c => -c.Count(p => Is(p.x, p.y, GemTypeEnum.Rocket) || Near(p, GemTypeEnum.Rocket)));
			highest = Math.Max(highest, All(GemTypeEnum.Rocket).Select(r => r.y).DefaultIfEmpty(0).Max());
		}
		Assert.Equal(Game.brojVrsta - 1, highest);
		Assert.Equal("Boom", Text("outOfMovesText"));
		Assert.False(Won(16));
	}

	[Fact]
	public void BringDownIsWonWhenEveryAlienReachesTheExit()
	{
		Open(18, 1); // aliens come in at the top of columns 1, 3, 5 and leave at the bottom row
		Swipe(20, c => Below(c, GemTypeEnum.DropDown));
		Assert.True(Won(18));
		Assert.Equal(0, Game.bringDownNumber);
	}

	[Fact]
	public void PieceObstaclesActAtTheEndOfEachMove()
	{
		Open(20);
		var quiet = new[] { GemTypeEnum.Stone, GemTypeEnum.Frozen, GemTypeEnum.Contagious, GemTypeEnum.KillerBomb, GemTypeEnum.Jumper, GemTypeEnum.Chameleon };
		GemScript chameleon = Game.glavnaMatrica[6, 5], jumper = Game.glavnaMatrica[1, 5], bomb = Game.glavnaMatrica[3, 4];
		GemColorEnum colour = chameleon.tipLoptice.GemColor;
		Assert.Equal(5, bomb.bombCounter);

		Swipe(1, c => -c.Count(p => quiet.Any(t => Is(p.x, p.y, t) || Near(p, t))));
		Assert.NotEqual(colour, chameleon.tipLoptice.GemColor);
		Assert.Equal(1, Vector2.Distance(new Vector2(1, 5), jumper.polozajUmatrici));
		Assert.Equal(2, All(GemTypeEnum.Contagious).Count);
		Assert.Equal(2, Host.Show("Sprite").Split('\n').Count(l => l.Contains("sprite=contagiousSprite"))); // the one turned too
		Assert.Equal(4, bomb.bombCounter);
		Assert.Contains("killerBomb(Clone) at (3, 4, 0) text=\"4\"", Host.Show("killerBomb(Clone)")); // the counter the player sees

		Swipe(4, c => -c.Count(p => quiet.Any(t => Is(p.x, p.y, t) || Near(p, t))));
		Host.Run(2);
		Assert.Equal(20, InGameManager.movesSoFar); // the countdown bomb went off at its fifth move
		Assert.Equal("Booom!", Text("outOfMovesText"));
	}

	[Fact]
	public void LinesThawFrozenPiecesAndBreakStones()
	{
		Open(20);
		GemScript frozen = Game.glavnaMatrica[1, 3];
		Assert.Contains("Sprite at (1, 3, 0) sprite=frozenSprites", Host.Show("Sprite"));
		Assert.Contains("Sprite at (0, 0, 0) sprite=stoneSprites0", Host.Show("Sprite"));
		for (int i = 0; i < 4 && frozen.tipLoptice.GemType == GemTypeEnum.Frozen; i++)
			Swipe(1, c => c.Contains((1, 3)) ? 1 : 0);
		Assert.True(frozen != null && frozen.tipLoptice.GemType == GemTypeEnum.Normal);
		for (int i = 0; i < 4 && All(GemTypeEnum.Stone).Count == 2; i++)
			Swipe(1, c => c.Count(p => Near(p, GemTypeEnum.Stone)));
		Assert.Single(All(GemTypeEnum.Stone));
	}

	[Fact]
	public void DeadCellsStayAndTeleportersCarryPiecesOn()
	{
		Open(1, 7, 2); // dead (4,4),(2,0),(6,0); the bottom of column 8 feeds the top of column 0, (4,5) feeds (4,3)
		GemScript fromColumn8 = Game.glavnaMatrica[8, 0], aboveDead = Game.glavnaMatrica[4, 5];
		Swipe(1, c => c.Count(p => p.x == 0));
		Assert.Equal(0, (int)fromColumn8.polozajUmatrici.x);
		Assert.Same(fromColumn8, Game.glavnaMatrica[0, (int)fromColumn8.polozajUmatrici.y]);
		Swipe(1, c => c.Count(p => p.x == 4 && p.y < 4));
		Assert.True(aboveDead.polozajUmatrici.y < 4);
		Assert.True(Is(4, 4, GemTypeEnum.Dead) && Is(2, 0, GemTypeEnum.Dead) && Is(6, 0, GemTypeEnum.Dead));
		Assert.Equal(3, Host.Show("Sprite").Split('\n').Count(l => l.Contains("sprite=deadSprite")));
	}

	// Level 20 is won on points, and its first win opens the world's extra stars. Moves left beyond the pieces that
	// can be marked stay unspent; a replay at one star, from the win's restart, keeps the one star.
	[Fact]
	public void ATurnWinSpendsTheMovesLeftItCanAndAOneStarReplayKeepsOneStar()
	{
		Open(20);
		InGameManager.movesSoFar = 200;
		InGameManager.score = 2501;
		Settles(() => Host.Run(40));
		Assert.True(PlayerPrefs.GetInt("HighScoreW1L20") > 2500);
		Host.Tap("Interfejs Gameplay_Kraj win/ButtonRestart");
		Host.Run(4);
		Assert.Equal(1, InGameManager.startStars);
		InGameManager.score = 2501;
		Host.Run(40);
		Assert.Equal(1, PlayerPrefs.GetInt("world1star20"));
	}
}
