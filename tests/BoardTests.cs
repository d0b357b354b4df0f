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
	const int P = (int)GemColorEnum.Pink;

	static InGameManager Level(int level, int stored = 0, bool moreStars = false)
	{
		Play.Fresh(null);
		PlayerPrefs.SetInt("world1star" + level, stored);
		if (moreStars) PlayerPrefs.SetInt("world1UnlockedMoreStars", 1);
		InGameManager.LoadWorld = 1;
		InGameManager.LoadLevel = level;
		Host.Start("GameScene");
		Host.Run(1);
		return Game();
	}
	static InGameManager Game() { return GameObject.Find("Main Camera").GetComponent<InGameManager>(); }

	static void Paint(InGameManager m, string type, params int[] xy)
	{
		for (int i = 0; i < xy.Length; i += 2) m.glavnaMatrica[xy[i], xy[i + 1]].OfarbajSe(P, type);
	}
	static void Swap(int x1, int y1, int x2, int y2) { Host.Tap(x1, y1); Host.Tap(x2, y2); }
	static void Settle(InGameManager m)
	{
		for (int i = 0; i < 600 && !(InGameManager.potezDozvoljen && InGameManager.brojLopticaKojeSeKrecu.Count == 0 && !m.proveriRupe && !m.proveriLance); i++) Host.Run(0.05f);
		Host.Run(0.1f);
	}
	static List<GemScript> Gems(InGameManager m) { return m.glavnaMatrica.Cast<GemScript>().Where(g => g != null).ToList(); }
	static List<GemScript> Pink(InGameManager m, GemTypeEnum type) { return Gems(m).Where(g => g.tipLoptice.GemColor == GemColorEnum.Pink && g.tipLoptice.GemType == type).ToList(); }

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
		InGameManager m = Level(7, 2, true);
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
		Assert.Equal(14, InGameManager.movesSoFar);
		Assert.True(InGameManager.score >= 60);
		Assert.Equal("score=" + InGameManager.score, "score=" + GameObject.Find("scoreText").GetComponent<TextMesh>().text);
		Assert.DoesNotContain(Gems(m), g => g.tipLoptice.GemColor == GemColorEnum.Pink);
		AssertSettledBoard(m);
	}
}
