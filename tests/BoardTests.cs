using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The board ("GameScene"): starting a level from the map, moves, special pieces, the points mission and the win.
// Positions are set up by recolouring gems through the game's own OfarbajSe, in colour 5 (Pink), which the
// levels' five colours (0-4) never give, so such a gem lines up only with the ones a test paints.
public class BoardTests
{
	// A level of world 1; with out of reach, a target score that nothing in the test passes.
	static InGameManager Level(int level, int stored = 0, bool moreStars = false, bool outOfReach = false)
	{
		Play.Fresh(null);
		PlayerPrefs.SetInt("world1star" + level, stored);
		if (moreStars) PlayerPrefs.SetInt("world1UnlockedMoreStars", 1);
		InGameManager.LoadWorld = 1;
		InGameManager.LoadLevel = level;
		Host.Start("GameScene");
		Host.Run(1);
		if (outOfReach) Host.Set(Game(), "levelScoreCap", 1e6f);
		return Game();
	}
	static InGameManager Game() { return GameObject.Find("Main Camera").GetComponent<InGameManager>(); }

	static void Paint(InGameManager m, string type, params int[] xy)
	{
		for (int i = 0; i < xy.Length; i += 2) m.glavnaMatrica[xy[i], xy[i + 1]].OfarbajSe((int)GemColorEnum.Pink, type);
	}
	static void Swap(int x1, int y1, int x2, int y2) { Host.Tap(x1, y1); Host.Tap(x2, y2); }
	static void Settle(InGameManager m)
	{
		for (int i = 0; i < 600 && !InGameManager.endOfGame && !(InGameManager.potezDozvoljen && InGameManager.brojLopticaKojeSeKrecu.Count == 0 && !m.proveriRupe && !m.proveriLance); i++)
			Host.Run(0.05f);
		Host.Run(0.1f);
	}
	// A line of three of the painted colour, made by a vertical swap into the bottom row.
	static void PlayALine(InGameManager m)
	{
		Paint(m, "0", 0, 0, 1, 0, 2, 1);
		Swap(2, 1, 2, 0);
		Settle(m);
	}
	// Two colour bombs swapped together clear the board; the moves left at the win are returned, and then the
	// win screen plays.
	static int Win(InGameManager m)
	{
		for (int i = 0; i < 15 && !InGameManager.endOfGame; i++)
		{
			Paint(m, "S", 0, 0, 1, 0);
			Swap(0, 0, 1, 0);
			Settle(m);
		}
		Assert.True(m.win);
		int left = InGameManager.movesSoFar;
		Host.Run(40);
		return left;
	}
	static List<GemScript> Gems(InGameManager m) { return m.glavnaMatrica.Cast<GemScript>().Where(g => g != null).ToList(); }
	static string Pink(InGameManager m)
	{
		return string.Join(",", Gems(m).Where(g => g.tipLoptice.GemColor == GemColorEnum.Pink).Select(g => g.tipLoptice.GemType).OrderBy(t => t));
	}

	// Every cell holds a still gem standing where the board says, and no line of three is left.
	static void AssertSettledBoard(InGameManager m)
	{
		for (int x = 0; x < m.brojKolona; x++)
			for (int y = 0; y < m.brojVrsta; y++)
			{
				GemScript g = m.glavnaMatrica[x, y];
				Assert.True(g != null, "empty cell " + x + "," + y);
				Assert.Equal(new Vector2(x, y), g.polozajUmatrici);
				Assert.Equal(new Vector3(x, y, 0), g.transform.position);
				Assert.False(g.markedForDestroy || g.krecemSe);
				if (x + 2 < m.brojKolona) Assert.False(g.tipLoptice == m.glavnaMatrica[x + 1, y].tipLoptice && g.tipLoptice == m.glavnaMatrica[x + 2, y].tipLoptice, "row line at " + x + "," + y);
				if (y + 2 < m.brojVrsta) Assert.False(g.tipLoptice == m.glavnaMatrica[x, y + 1].tipLoptice && g.tipLoptice == m.glavnaMatrica[x, y + 2].tipLoptice, "column line at " + x + "," + y);
			}
		Assert.Equal(m.brojKolona * m.brojVrsta, Host.Active("Loptica(Clone)").Count);
	}

	[Fact]
	public void TheMapsLevelOneLoadsTheBoardOnThatLevel()
	{
		Play.Fresh();
		Host.Run(2);
		Host.Key("Escape");
		Host.Tap("ButtonPlay");
		Host.Run(14);
		Host.Tap("Mapa Svetovi_1");
		Host.Run(3);
		Host.Tap("nivo1");
		Host.Run(2);
		Host.Tap("ButtonPlay");
		Host.Run(4);
		Assert.Equal("GameScene", Application.loadedLevelName);
		Assert.Equal(1, InGameManager.LoadWorld);
		Assert.Equal(1, InGameManager.LoadLevel);
		Assert.Equal(81, Host.Active("Loptica(Clone)").Count);
		Assert.Contains("sprite=Sprites", Host.Show("Sprite"));
	}

	[Fact]
	public void ASwapThatMakesALineScoresRefillsAndSpendsAMoveAndOneThatMakesNoneGoesBack()
	{
		InGameManager m = Level(7, outOfReach: true);
		Paint(m, "0", 0, 0, 1, 0, 2, 1);
		MethodInfo checkLanac = typeof(InGameManager).GetMethod("checkLanac", BindingFlags.Instance | BindingFlags.NonPublic);
		int x = 3;
		while ((bool)checkLanac.Invoke(m, new object[] { new Vector2(x, 5), new Vector2(x + 1, 5) }) || m.glavnaMatrica[x, 5].tipLoptice == m.glavnaMatrica[x + 1, 5].tipLoptice) x++;
		GemScript a = m.glavnaMatrica[x, 5], b = m.glavnaMatrica[x + 1, 5];
		Swap(x, 5, x + 1, 5);
		Host.Run(0.1f);
		Assert.NotEqual(new Vector3(x, 5, 0), a.transform.position);
		Settle(m);
		Assert.Same(a, m.glavnaMatrica[x, 5]);
		Assert.Same(b, m.glavnaMatrica[x + 1, 5]);
		Assert.Equal(new Vector3(x, 5, 0), a.transform.position);
		Assert.Equal(15, InGameManager.movesSoFar);
		Assert.Equal(0, InGameManager.score);

		Host.Drag(2, 1, 2, 0);
		Settle(m);
		Assert.Equal("14", GameObject.Find("movesText").GetComponent<TextMesh>().text);
		Assert.True(InGameManager.score >= 60);
		Assert.Equal("score=" + InGameManager.score, "score=" + GameObject.Find("scoreText").GetComponent<TextMesh>().text);
		Assert.Equal("", Pink(m));
		AssertSettledBoard(m);
	}

	[Fact]
	public void FourInALineMakeAStripedPieceAnLOrATABombAndFiveAColourBomb()
	{
		foreach (Tuple<int[], int[], GemTypeEnum> shape in new[] {
			Tuple.Create(new[] { 0, 0, 1, 0, 3, 0, 2, 1 }, new[] { 2, 1, 2, 0 }, GemTypeEnum.SpecialVertical),
			Tuple.Create(new[] { 0, 0, 1, 0, 2, 1, 2, 2, 3, 0 }, new[] { 3, 0, 2, 0 }, GemTypeEnum.Bomb),
			Tuple.Create(new[] { 1, 1, 3, 1, 2, 2, 2, 3, 2, 0 }, new[] { 2, 0, 2, 1 }, GemTypeEnum.Bomb),
			Tuple.Create(new[] { 0, 0, 1, 0, 3, 0, 4, 0, 2, 1 }, new[] { 2, 1, 2, 0 }, GemTypeEnum.SpecialSuper) })
		{
			InGameManager m = Level(7, outOfReach: true);
			Paint(m, "0", shape.Item1);
			Swap(shape.Item2[0], shape.Item2[1], shape.Item2[2], shape.Item2[3]);
			Settle(m);
			Assert.Equal(shape.Item3.ToString(), Pink(m));
			AssertSettledBoard(m);
		}
	}

	// Each case: the cells painted plain, the special painted, the swap, and the cells whose gems (taken after
	// the swap) the blast must clear.
	[Fact]
	public void EachSpecialPieceBlastsAsItsKindDoesAloneAndCombined()
	{
		int[] row0 = Enumerable.Range(0, 8).SelectMany(x => new[] { x, 0 }).ToArray();
		int[] cross = Enumerable.Range(0, 8).SelectMany(i => new[] { i, 2, i, 3, i, 4, 3, i, 4, i }).ToArray();
		int[] all = Enumerable.Range(0, 64).SelectMany(i => new[] { i % 8, i / 8 }).ToArray();
		foreach (Tuple<string, int[], int[], int[]> blast in new[] {
			Tuple.Create("H", new[] { 3, 0 }, new[] { 3, 0, 2, 0 }, row0),
			Tuple.Create("B", new[] { 3, 0 }, new[] { 3, 0, 2, 0 }, new[] { 0, 0, 1, 0, 2, 0, 3, 0, 1, 1, 2, 1, 3, 1 }),
			Tuple.Create("S", new[] { 0, 0 }, new[] { 0, 0, 1, 0 }, (int[])null),
			Tuple.Create("HB", new[] { 3, 3, 4, 3 }, new[] { 3, 3, 4, 3 }, cross),
			Tuple.Create("SS", new[] { 0, 0, 1, 0 }, new[] { 0, 0, 1, 0 }, all) })
		{
			InGameManager m = Level(7, outOfReach: true);
			if (blast.Item1.Length == 1 && blast.Item1 != "S") Paint(m, "0", 0, 0, 1, 0);
			for (int i = 0; i < blast.Item2.Length; i += 2) Paint(m, blast.Item1.Substring(Math.Min(i / 2, blast.Item1.Length - 1), 1), blast.Item2[i], blast.Item2[i + 1]);
			int[] s = blast.Item3;
			GemColorEnum partner = m.glavnaMatrica[s[2], s[3]].tipLoptice.GemColor;
			Swap(s[0], s[1], s[2], s[3]);
			List<GemScript> hit = blast.Item4 == null ? Gems(m).Where(g => g.tipLoptice.GemColor == partner).ToList()
				: Enumerable.Range(0, blast.Item4.Length / 2).Select(i => m.glavnaMatrica[blast.Item4[2 * i], blast.Item4[2 * i + 1]]).ToList();
			Settle(m);
			Assert.All(hit, g => Assert.True(g == null, blast.Item1 + " left a gem"));
			AssertSettledBoard(m);
		}
	}

	// A striped piece scores the pieces its blast clears, in a row as in a column: the same line of three setting
	// off a vertical one in the first column and a horizontal one in the bottom row scores alike.
	[Fact]
	public void AStripedPieceScoresItsRowAsItsColumn()
	{
		InGameManager m = Level(7, outOfReach: true);
		Paint(m, "0", 0, 0, 0, 1);
		Paint(m, "V", 0, 3);
		Swap(0, 3, 0, 2);
		Settle(m);
		int column = InGameManager.score;
		m = Level(7, outOfReach: true);
		Paint(m, "0", 0, 0, 1, 0);
		Paint(m, "H", 3, 0);
		Swap(3, 0, 2, 0);
		Settle(m);
		Assert.Equal(column, InGameManager.score);
	}

	// Level 8's target is 200 in 60 seconds: reaching it without passing it is not a win.
	[Fact]
	public void APointsLevelIsWonByScoreAndLostByMovesAndByTime()
	{
		InGameManager m = Level(7);
		PlayALine(m);
		Assert.False(InGameManager.endOfGame);
		Assert.True(Win(m) > 0);
		Assert.True(InGameManager.score > 1000);
		Assert.Equal(1, PlayerPrefs.GetInt("world1star7"));

		m = Level(7, outOfReach: true);
		for (int i = 0; i < 15; i++) PlayALine(m);
		Assert.True(InGameManager.endOfGame && !m.win);
		Assert.Equal(0, InGameManager.movesSoFar);
		Assert.Contains("text=\"Out of moves!\"", Host.Show("outOfMovesText"));

		m = Level(8);
		InGameManager.score = 200;
		Host.Tap(0, 0);
		Host.Run(59);
		Assert.False(InGameManager.endOfGame);
		Host.Run(4);
		Assert.True(InGameManager.endOfGame && !m.win);
		Assert.Contains("text=\"Out of time!\"", Host.Show("outOfMovesText"));
		Assert.Equal(0, PlayerPrefs.GetInt("world1star8"));
	}

	[Fact]
	public void AWinSavesStarsAndHighScoreOpensTheNextLevelAndTheWinButtonsLeadOn()
	{
		Win(Level(7));
		Assert.Equal(1, PlayerPrefs.GetInt("world1star7"));
		Assert.True(PlayerPrefs.HasKey("world1star8") && PlayerPrefs.GetInt("world1star8") == 0);
		Assert.Equal(InGameManager.score, PlayerPrefs.GetInt("HighScoreW1L7"));
		Host.Tap("ButtonNext");
		Host.Run(3);
		Assert.Equal(8, InGameManager.LoadLevel);
		Assert.Equal(GameTypes.PointsTime, Game().tipNivoa[0]);

		Win(Level(7, 1, true));
		Assert.Equal(2, PlayerPrefs.GetInt("world1star7"));
		Host.Tap("ButtonNextStar");
		Host.Run(3);
		Assert.Equal(7, InGameManager.LoadLevel);
		Assert.Equal(3, InGameManager.startStars);
		Assert.Equal(0, InGameManager.score);
		Win(Game());
		Assert.Equal(3, PlayerPrefs.GetInt("world1star7"));
		Host.Tap("ButtonMenu");
		Host.Run(5);
		Assert.Equal("MAPA scena", Application.loadedLevelName);
	}

	// A world beyond the first plays its own levels: world 2's level 2, won, opens its level 3, which ButtonNext loads.
	[Fact]
	public void ALevelOfWorldTwoWonOpensItsNextLevel()
	{
		Play.Fresh(null);
		PlayerPrefs.SetInt("world2star2", 0);
		InGameManager.LoadWorld = 2;
		InGameManager.LoadLevel = 2;
		Host.Start("GameScene");
		Host.Run(1);
		Win(Game());
		Assert.Equal(1, PlayerPrefs.GetInt("world2star2"));
		Assert.True(PlayerPrefs.HasKey("world2star3"));
		Assert.Equal("22", GameObject.Find("LEVELPass").TextMesh().text);
		Host.Tap("ButtonNext");
		Host.Run(3);
		Assert.Equal(3, InGameManager.LoadLevel);
		Assert.Equal(81, Host.Active("Loptica(Clone)").Count);
	}

	// Lines left on a still board: a row of three pops, a lone column of four leaves a striped piece, a row of
	// five a colour bomb and a row meeting a column a bomb.
	[Fact]
	public void TheBoardSearchPopsEveryLineLeftAndMakesItsSpecials()
	{
		InGameManager m = Level(7, outOfReach: true);
		Paint(m, "0", 0, 7, 1, 7, 2, 7, 7, 0, 7, 1, 7, 2, 7, 3, 0, 0, 1, 0, 2, 0, 3, 0, 4, 0, 0, 4, 1, 4, 2, 4, 2, 3, 2, 5);
		m.proveriLance = true;
		Settle(m);
		Assert.Equal("SpecialVertical,Bomb,SpecialSuper", Pink(m));
		Assert.True(InGameManager.score > 0);
		AssertSettledBoard(m);
	}

	// A column of three pops in the middle of the board: the gems above fall three rows, the ones below stay
	// and new gems fill the top of that column.
	[Fact]
	public void GemsAboveAPoppedLineFallAndTheColumnIsRefilledFromTheTop()
	{
		InGameManager m = Level(7, outOfReach: true);
		Paint(m, "0", 3, 2, 3, 3, 3, 4);
		GemScript[] column = Enumerable.Range(0, 8).Select(y => m.glavnaMatrica[3, y]).ToArray();
		m.proveriLance = true;
		Settle(m);
		Assert.Same(column[0], m.glavnaMatrica[3, 0]);
		Assert.Same(column[1], m.glavnaMatrica[3, 1]);
		for (int y = 2; y < 5; y++) Assert.Same(column[y + 3], m.glavnaMatrica[3, y]);
		for (int y = 5; y < 8; y++) Assert.DoesNotContain(m.glavnaMatrica[3, y], column);
		AssertSettledBoard(m);
	}

	// A world's extra stars open after its level 20; until then the target stays one star, and after three it
	// wraps to one.
	[Fact]
	public void TheNextStarIsTheTargetOnlyOnceTheWorldsExtraStarsAreOpen()
	{
		Level(20);
		InGameManager.score = 2501;
		Host.Run(1);
		Assert.Equal(1, PlayerPrefs.GetInt("world1star20"));
		Assert.Equal(1, PlayerPrefs.GetInt("world1UnlockedMoreStars"));
		Assert.False(PlayerPrefs.HasKey("world1star21"));
		Level(7, 1);
		Assert.Equal(1, InGameManager.startStars);
		InGameManager.score = 3001;
		Host.Run(1);
		Assert.True(Game().win);
		Assert.Equal(1, PlayerPrefs.GetInt("world1star7"));
		Level(7, 3, true);
		Assert.Equal(1, InGameManager.startStars);
	}
}
