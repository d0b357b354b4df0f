/*
 * Rebuilds the current level in place over several frames: it clears play state, pulls the live
 * gems off the grids, waits, then reloads the level table from Resources and fills the grid again.
 * The level text is split into lines and consumed in order through one running index, lineIndex,
 * so each section must sit exactly where the previous one left that index. Each mission's goals,
 * limits and HUD label are read from offsets chosen by startStars. Optional trailing lines add
 * drop rates, bombs and rockets. Moves are allowed again only once loading finishes, or on one of
 * the early exits in the optional tail.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using System.IO;
using System.Globalization;
using UnityEngine;
using System.Text;

public partial class InGameManager : MonoBehaviour {
	/// <summary>
	/// Must be started with StartCoroutine. It yields once after destroying the previous shuffle
	/// gems and waits one second after clearing the grids, so the board is not ready when the
	/// caller gets control back. During that time restarting is true and potezDozvoljen is false.
	/// </summary>
	IEnumerator RestartBoard()
	{
		// These six fields are cleared before the restarting guard, so a call that arrives while a
		// restart is already running still resets them before it returns.
		jumping = 0;
		readyToFinish = false;
		vagicaFail = false;
		killedByLoop = false;
		popuniTabluBezPoteza = 0;
		animiranjeDoKraja = false;
		// Prevents overlapping restarts. restarting is cleared only near the end of this coroutine
		// or on one of the early exits in the optional tail.
		if (restarting)
		{
			yield break;
		}
		restarting = true;
		EnableMake();
		// The effect object counts as shown when its scale is non-zero. Setting normalizedTime to
		// 1 and speed to -1 plays its "Kaboom" clip backward from the last frame, so the effect
		// runs in reverse instead of being cut off.
		if (GameObject.Find("KaBOOM").transform.localScale != Vector3.zero)
		{
			GameObject.Find("KaBOOM").GetComponent<Animation>()["Kaboom"].normalizedTime = 1f;
			GameObject.Find("KaBOOM").GetComponent<Animation>()["Kaboom"].speed = -1f;
			GameObject.Find("KaBOOM").GetComponent<Animation>().Play("Kaboom");
		}
		// The second effect object gets the same reversal through a clip that is also named
		// "Kaboom" in its own Animation component.
		if (GameObject.Find("FijUUUU").transform.localScale != Vector3.zero)
		{
			GameObject.Find("FijUUUU").GetComponent<Animation>()["Kaboom"].normalizedTime = 1f;
			GameObject.Find("FijUUUU").GetComponent<Animation>()["Kaboom"].speed = -1f;
			GameObject.Find("FijUUUU").GetComponent<Animation>().Play("Kaboom");
		}
		// Counters and end-of-move references left by the previous board are cleared here.
		// potezDozvoljen stays false until loading completes.
		digRepetition = 0;
		potezDozvoljen = false;
		bombOnScreen = 0;
		if (SoundManager.soundOn)
		{
			// The shuffle sound plays only while SoundManager.soundOn is true.
			GameObject.Find("soundShuffle").GetComponent<AudioSource>().Play();
		}
		EndOfMove = null;
		EndOfMoveRocket = null;
		bringDownOnScreen = 0;
		bringDownNumber = 0;
		restarting = true;
		shuffling = false;
		// StopCoroutine with a string stops only coroutines that were started under that same
		// string name, so ShuffleBoard must be started by name for this call to halt it. shuffling
		// is cleared both before and after the stop.
		StopCoroutine("ShuffleBoard");
		shuffling = false;
		// Gems that an earlier restart or shuffle left in listaZaShuffle are destroyed here. The
		// null checks skip entries whose objects are already gone, because Unity objects that have
		// been destroyed compare equal to null.
		if (listaZaShuffle != null)
		{
			foreach (GemScript current in listaZaShuffle)
			{
				if (current != null && current.gameObject != null)
				{
					Destroy(current.gameObject);
				}
			}
		}
		// These fresh lists receive the gems pulled off the board below, and pozicijeZaShuffle
		// holds each gem's grid cell at the same index. Within this method, those gems are
		// destroyed only at the start of the next call.
		listaZaShuffle = new List<GemScript>();
		pozicijeZaShuffle = new List<Vector2>();
		// Destroy takes effect at the end of the frame, so after this one-frame wait the old
		// shuffle gems are gone before the shuffler and the grids are touched.
		yield return null;

		// Animator() is called on a GameObject, so it is an extension helper. Here it stops
		// playback on the shuffler and plays its "Shuffle izlazi" state directly.
		GameObject.Find("Shuffler_0").Animator().StopPlayback();
		GameObject.Find("Shuffler_0").Animator().Play("Shuffle izlazi");
		// Only the first mission's type resets its HUD widget here. Points and dig holders
		// collapse to zero height, maliFound gets _Cutoff 0.6, tegla gets _Cutoff 1 for collect,
		// rocket and balance types, jelly's holder returns to 0.4 height, and any other type
		// enables the generic level-type sprite.
		switch (tipNivoa[0])
		{
		case GameTypes.PointsTurns:
			// A y scale of 0 on the holder, together with a vertical texture scale of 0 on its
			// renderer, flattens both to zero height. The same pair is used for both points
			// variants.
			GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1f, 0f);
			break;
		case GameTypes.PointsTime:
			GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1f, 0f, 1f);
			GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1f, 0f);
			break;
		case GameTypes.BringDownTurns:
			GameObject.Find("maliFound").GetComponent<Renderer>().material.SetFloat("_Cutoff", 0.6f);
			break;
		case GameTypes.BringDownTime:
			GameObject.Find("maliFound").GetComponent<Renderer>().material.SetFloat("_Cutoff", 0.6f);
			break;
		case GameTypes.CollectTurns:
			GameObject.Find("tegla").GetComponent<Renderer>().material.SetFloat("_Cutoff", 1f);
			break;
		case GameTypes.CollectTime:
			GameObject.Find("tegla").GetComponent<Renderer>().material.SetFloat("_Cutoff", 1f);
			break;
		case GameTypes.RocketTurns:
			GameObject.Find("tegla").GetComponent<Renderer>().material.SetFloat("_Cutoff", 1f);
			break;
		case GameTypes.RocketTime:
			GameObject.Find("tegla").GetComponent<Renderer>().material.SetFloat("_Cutoff", 1f);
			break;
		case GameTypes.BalanceTurns:
			GameObject.Find("tegla").GetComponent<Renderer>().material.SetFloat("_Cutoff", 1f);
			break;
		case GameTypes.BalanceTime:
			GameObject.Find("tegla").GetComponent<Renderer>().material.SetFloat("_Cutoff", 1f);
			break;
		case GameTypes.DigTurns:
			GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1f, 0f, 1f);
			break;
		case GameTypes.DigTime:
			GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1f, 0f, 1f);
			break;
		case GameTypes.JellyTurns:
			GameObject.Find("holder jelly").transform.localScale = new Vector3(1f, 0.4f, 1f);
			break;
		case GameTypes.JellyTime:
			GameObject.Find("holder jelly").transform.localScale = new Vector3(1f, 0.4f, 1f);
			break;
		default:
			GameObject.Find("Razni tipovi nivoa_3").SpriteRenderer().enabled = true;
			break;
		}
		// Every live gem on the main board moves into the shuffle lists and its cell is emptied.
		// Gems marked for destroy are left where they are, and Dead and DeadMoveThrough gems stay
		// in glavnaMatrica unless the dig branch below removes them. This loop uses the previous
		// level's brojKolona and brojVrsta, because the new sizes are read only later.
		for (int x = 0; x < brojKolona; x++)
		{
			for (int y = 0; y < brojVrsta; y++)
			{
				if (glavnaMatrica[x, y] != null && !glavnaMatrica[x, y].markedForDestroy && glavnaMatrica[x, y].tipLoptice.GemType != GemTypeEnum.Dead && glavnaMatrica[x, y].tipLoptice.GemType != GemTypeEnum.DeadMoveThrough)
				{
					pozicijeZaShuffle.Add(new Vector2(x, y));
					listaZaShuffle.Add(glavnaMatrica[x, y]);
					// After MoveOutRestart is called and the cell is nulled, listaZaShuffle holds
					// this method's only remaining reference to the gem.
					glavnaMatrica[x, y].MoveOutRestart();
					glavnaMatrica[x, y] = null;
				}
			}
		}
		// Dig levels start ResetDrill by string name. With rotateDeadDig set, dead gems are also
		// destroyed, every DeadHolder sprite for the old board size is hidden, and all children
		// under iviceHolder are destroyed.
		if (LevelTypeContains(GameTypes.DigTurns) || LevelTypeContains(GameTypes.DigTime))
		{
			StartCoroutine("ResetDrill");
			if (rotateDeadDig)
			{
				for (int y = 0; y < brojVrsta; y++)
				{
					for (int x = 0; x < brojKolona; x++)
					{
						// IsDead() is used here, not the two explicit type checks above, so
						// whichever gems it reports as dead are removed and their cells nulled.
						if (glavnaMatrica[x, y] != null && glavnaMatrica[x, y].tipLoptice.IsDead())
						{
							Destroy(glavnaMatrica[x, y].gameObject);
							glavnaMatrica[x, y] = null;
						}
						// DeadHolder objects are named by the index x + y * brojVrsta. For
						// example, x 2 and y 1 with brojVrsta 9 give DeadHolder11. The sprite is
						// hidden for every cell, dead or not.
						GameObject.Find("DeadHolder" + (x + y * brojVrsta)).SpriteRenderer().enabled = false;
					}
				}
				int edgeCount = GameObject.Find("iviceHolder").transform.childCount;
				// Destroy is deferred to the end of the frame, so childCount and the child indices
				// don't shift during this loop. Counting down reaches each child exactly once.
				for (int i = edgeCount - 1; i >= 0; i--)
				{
					Destroy(GameObject.Find("iviceHolder").transform.GetChild(i).gameObject);
				}
			}
		}
		// Jelly cells live in their own grid, jellyMatrica, and are pulled off the same way as
		// normal gems. Their cells are appended to pozicijeZaShuffle after the main board's
		// entries.
		if (LevelTypeContains(GameTypes.JellyTime) || LevelTypeContains(GameTypes.JellyTurns))
		{
			for (int x = 0; x < brojKolona; x++)
			{
				for (int y = 0; y < brojVrsta; y++)
				{
					if (jellyMatrica[x, y] != null && jellyMatrica[x, y].tipLoptice.GemType != GemTypeEnum.Dead && jellyMatrica[x, y].tipLoptice.GemType != GemTypeEnum.DeadMoveThrough)
					{
						pozicijeZaShuffle.Add(new Vector2(x, y));
						listaZaShuffle.Add(jellyMatrica[x, y]);
						jellyMatrica[x, y].MoveOutRestart();
						jellyMatrica[x, y] = null;
					}
				}
			}
		}
		// The countdown is stopped by name and its display hidden. It is restarted by name near
		// the end only for time missions, so turn levels leave it stopped.
		StopCoroutine("gameCountDown");
		odbrojavanje.GetComponent<Renderer>().enabled = false;
		// Pauses one second between clearing the grids and loading the new board.
		yield return new WaitForSeconds(1f);

		score = 0;
		GameObject.Find("scoreText").GetComponent<TextMesh>().text = score.ToString();
		// The table is chosen by a flat index that allows 20 levels per world. For example, world
		// 2, level 3 loads Tables/TableLevel23. Resources.Load returns null for a missing asset,
		// so a missing table fails at levelTable.text below.
		TextAsset levelTable = Resources.Load("Tables/TableLevel" + ((LoadWorld - 1) * 20 + LoadLevel)) as TextAsset;
		int lineIndex = 0;
		// The text is split on '\n' only. With CRLF line endings each line keeps a trailing '\r';
		// int.Parse and float.TryParse accept that as trailing white space, and character-indexed
		// rows read only their leading characters.
		string[] lines = levelTable.text.Split('\n');
		// The header gives column count, row count and number of colours, one per line.
		// glavnaMatrica is not reallocated in this method, so it must already be at least
		// brojKolona by brojVrsta for the new values.
		brojKolona = int.Parse(lines[lineIndex++]);
		brojVrsta = int.Parse(lines[lineIndex++]);
		brojRazlBoja = int.Parse(lines[lineIndex++]);
		// An optional line containing '#' gives the mission count and sets toAdd to 7. Remove(0,
		// 1) drops only the first character, so the '#' must lead: "#2" gives 2 missions. Without
		// the line, numberOfMissions and toAdd keep their earlier values.
		if (lines[lineIndex].Contains("#"))
		{
			numberOfMissions = int.Parse(lines[lineIndex++].Remove(0, 1));
			toAdd = 7;
		}
		// row counts up from 0 while rowsLeft counts down, so exactly brojVrsta rows are read, and
		// row 0 is filled first.
		int row = 0;
		for (int rowsLeft = brojVrsta - 1; rowsLeft >= 0; rowsLeft--)
		{
			string rowText = lines[brojVrsta + toAdd - lineIndex];
			lineIndex++;
			for (int column = 0; column < brojKolona; column++)
			{
				// Any character other than 'M', 'D' or 'N' produces a normal gem, and that
				// character is passed on to OfarbajSe together with the chosen colour.
				if (rowText[column] != 'M' && rowText[column] != 'D' && rowText[column] != 'N')
				{
					// New gems start at pozitionOutside, at rest, with a downward movement
					// direction, no path and the fall speed brzinaPada. MoveBackRestart is then
					// called on each of them.
					GemScript gem = (Instantiate(lopticaObjekat, pozitionOutside, Quaternion.identity) as GameObject).GetComponent<GemScript>();
					gem.transform.parent = lopticeHolder;
					gem.polozajUmatrici = new Vector2(column, row);
					gem.targetPolozajUmatrici = new Vector2(column, row);
					gem.krecemSe = false;
					gem.brzinaKretanja = brzinaPada;
					gem.smerKretanja = new Vector2(0f, -1f);
					gem.Path = null;
					gem.MoveBackRestart();
					int color = UnityEngine.Random.Range(0, brojRazlBoja);
					int matches;
					// Colours are rolled until fewer than two of the four checked cells share the
					// colour: one and two to the left, one and two below. Those cells are filled
					// earlier in this pass. Two matches are rejected, which rules out a ready-made
					// line of three either way; one match left plus one below also forces a new
					// roll. Random.Range with ints excludes the upper bound, so colours run 0 to
					// brojRazlBoja - 1.
					do
					{
						matches = 0;
						color = UnityEngine.Random.Range(0, brojRazlBoja);
						if (column - 1 >= 0)
						{
							if (glavnaMatrica[column - 1, row] != null && (int)glavnaMatrica[column - 1, row].tipLoptice.GemColor == color)
							{
								matches++;
							}
							if (column - 2 >= 0 && glavnaMatrica[column - 2, row] != null && (int)glavnaMatrica[column - 2, row].tipLoptice.GemColor == color)
							{
								matches++;
							}
						}
						if (row - 1 >= 0)
						{
							if (glavnaMatrica[column, row - 1] != null && (int)glavnaMatrica[column, row - 1].tipLoptice.GemColor == color)
							{
								matches++;
							}
							if (row - 2 >= 0 && glavnaMatrica[column, row - 2] != null && (int)glavnaMatrica[column, row - 2].tipLoptice.GemColor == color)
							{
								matches++;
							}
						}
					}
					while (matches >= 2);
					// OfarbajSe sets the colour and, through the row character, the gem's kind.
					// tipLoptice is read right after this call, so it reflects that character.
					gem.OfarbajSe(color, rowText[column].ToString());
					glavnaMatrica[column, row] = gem;
					if (gem.tipLoptice.GemType == GemTypeEnum.Contagious)
					{
						// foundContagious is only ever set to true in this method, never cleared.
						foundContagious = true;
					}
				}
				else if (rotateDeadDig)
				{
					// With rotateDeadDig set, 'M', 'D' and 'N' cells also get a gem. It is placed
					// straight at world position (column, row, 0), with no MoveBackRestart and no
					// colour check. Without rotateDeadDig those cells are left untouched, so a
					// dead gem kept from the old board stays there.
					GemScript gem = (Instantiate(lopticaObjekat, new Vector3(column, row, 0f), Quaternion.identity) as GameObject).GetComponent<GemScript>();
					gem.transform.parent = lopticeHolder;
					gem.polozajUmatrici = new Vector2(column, row);
					gem.targetPolozajUmatrici = new Vector2(column, row);
					gem.krecemSe = false;
					gem.brzinaKretanja = brzinaPada;
					gem.smerKretanja = new Vector2(0f, -1f);
					gem.Path = null;
					int color = UnityEngine.Random.Range(0, brojRazlBoja);
					gem.OfarbajSe(color, rowText[column].ToString());
					glavnaMatrica[column, row] = gem;
				}
			}
			row++;
		}
		// DeadHolder sprites are shown exactly for cells that now hold a dead gem. The naming is
		// the same x + y * brojVrsta as in the clearing loop, but now with the new dimensions.
		if (rotateDeadDig)
		{
			for (int y = 0; y < brojVrsta; y++)
			{
				for (int x = 0; x < brojKolona; x++)
				{
					if (glavnaMatrica[x, y] != null)
					{
						if (glavnaMatrica[x, y].tipLoptice.IsDead())
						{
							GameObject.Find("DeadHolder" + (x + y * brojVrsta)).SpriteRenderer().enabled = true;
						}
						else
						{
							GameObject.Find("DeadHolder" + (x + y * brojVrsta)).SpriteRenderer().enabled = false;
						}
					}
					else
					{
						GameObject.Find("DeadHolder" + (x + y * brojVrsta)).SpriteRenderer().enabled = false;
					}
				}
			}
		}
		// Each mission block starts with one skipped line, then reads values at fixed offsets.
		// Most values come as three consecutive alternatives, one per star level: startStars 1
		// reads the first and skips two, 2 skips one, reads one and skips one, and 3 skips two and
		// reads the third. startStars must be 1, 2 or 3 for the later jelly, bring-down and tail
		// sections to line up.
		for (int mission = 0; mission < numberOfMissions; mission++)
		{
			lineIndex++;
			// tipNivoa must hold at least numberOfMissions entries.
			GameTypes type = tipNivoa[mission];
			if (startStars == 1)
			{
				// Dig, star 1: the dig level is the first of three alternatives and is copied to
				// currentDigLevel. After the two skipped lines come moves and the first row.
				if (type == GameTypes.DigTurns)
				{
					digLevel = int.Parse(lines[lineIndex++]);
					currentDigLevel = digLevel;
					lineIndex++;
					lineIndex++;
					movesSoFar = int.Parse(lines[lineIndex++]);
					firstRow = int.Parse(lines[lineIndex++]);
					startMoves = movesSoFar;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					// firstRow is stored one below the file value, so 5 becomes 4.
					firstRow--;
				}
				if (type == GameTypes.DigTime)
				{
					digLevel = int.Parse(lines[lineIndex++]);
					currentDigLevel = digLevel;
					lineIndex++;
					lineIndex++;
					secondsSoFar = int.Parse(lines[lineIndex++]);
					firstRow = int.Parse(lines[lineIndex++]);
					startSeconds = secondsSoFar;
					firstRow--;
				}
				// Points: three score caps, one per star level, are followed by a single move
				// limit. The move limit is copied to startMoves and shown on movesText.
				if (type == GameTypes.PointsTurns)
				{
					levelScoreCap = int.Parse(lines[lineIndex++]);
					lineIndex++;
					lineIndex++;
					movesSoFar = int.Parse(lines[lineIndex++]);
					startMoves = movesSoFar;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
				}
				if (type == GameTypes.PointsTime)
				{
					levelScoreCap = int.Parse(lines[lineIndex++]);
					lineIndex++;
					lineIndex++;
					secondsSoFar = int.Parse(lines[lineIndex++]);
					startSeconds = secondsSoFar;
				}
				// Bring-down uses a different layout. The bring-down count comes first and is
				// shared by all star levels, followed by three alternative limits.
				// bringDownNumberToSpawn is added to, not assigned, so it sums over bring-down
				// missions and is not reset in this method.
				if (type == GameTypes.BringDownTurns)
				{
					bringDownNumber = int.Parse(lines[lineIndex++]);
					bringDownNumberToSpawn += bringDownNumber;
					movesSoFar = int.Parse(lines[lineIndex++]);
					startMoves = movesSoFar;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					lineIndex++;
					lineIndex++;
					// The current timeSoFar is hidden before it is switched, so only the label for
					// this mission type stays visible. The quad tag is TextMesh rich text that
					// draws an image from the renderer's material at index 1 after the number.
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText3").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = bringDownNumber + "<quad material=1 size=60 x=0 y=0 width=1 height=1 />";
				}
				// Timed bring-down has the same layout with seconds instead of moves. Its label
				// shows the count, then mm:ss on a new line.
				if (type == GameTypes.BringDownTime)
				{
					bringDownNumber = int.Parse(lines[lineIndex++]);
					bringDownNumberToSpawn += bringDownNumber;
					secondsSoFar = int.Parse(lines[lineIndex++]);
					startSeconds = secondsSoFar;
					lineIndex++;
					lineIndex++;
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText3").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					string prefix = bringDownNumber + "<quad material=1 size=60 x=0 y=0 width=1 height=1 />";
					StringBuilder builder = new StringBuilder();
					// Minutes and seconds are padded to two digits. For example, 125 seconds gives
					// "02:05" and 600 gives "10:00"; 100 minutes or more print in full.
					int minutes = secondsSoFar / 60;
					int seconds = secondsSoFar % 60;
					if (minutes < 10)
					{
						builder.Append(prefix).Append("\n").Append("0").Append(minutes);
					}
					else
					{
						builder.Append(prefix).Append("\n").Append(minutes);
					}
					if (seconds < 10)
					{
						builder.Append(":").Append("0").Append(seconds);
					}
					else
					{
						builder.Append(":").Append(seconds);
					}
					timeSoFar.text = builder.ToString();
				}
				// The balance goal line holds two ';'-separated lists joined by '/'. For example,
				// "10;5/8;4" puts 10 and 5 into collectCandy and 8 and 4 into collectCandy2. The
				// '/' is required for parts[1] to exist, and both arrays must already have room
				// for their lists.
				if (type == GameTypes.BalanceTime)
				{
					string[] parts = lines[lineIndex++].Split('/');
					string[] first = parts[0].Split(';');
					string[] second = parts[1].Split(';');
					for (int i = 0; i < first.Length; i++)
					{
						collectCandy[i].tip = CollectTypeEnum.All;
						// An entry that isn't a plain integer loses its last character, and the
						// rest is parsed as the count; tip stays All either way. While PlayerPrefs
						// has no tutorijalSpecijalne key, such an entry also sets
						// tutorijalNededOverride and calls TutorialHandler2. The key is then
						// saved, so later entries and later runs skip the tutorial.
						if (!int.TryParse(first[i], out collectCandy[i].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							collectCandy[i].number = int.Parse(first[i].Remove(first[i].Length - 1));
						}
					}
					for (int i = 0; i < second.Length; i++)
					{
						collectCandy2[i].tip = CollectTypeEnum.All;
						if (!int.TryParse(second[i], out collectCandy2[i].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							collectCandy2[i].number = int.Parse(second[i].Remove(second[i].Length - 1));
						}
					}
					// After the goal line, the two remaining alternatives are skipped, then
					// seconds and maxBalanceGap are read in that order.
					lineIndex++;
					lineIndex++;
					secondsSoFar = int.Parse(lines[lineIndex++]);
					startSeconds = secondsSoFar;
					maxBalanceGap = int.Parse(lines[lineIndex++]);
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText2").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
					// Text size shrinks as the total goal count across both lists grows. Counts
					// outside 2 to 6 leave characterSize as it was.
					int goalCount = collectCandy.Length + collectCandy2.Length;
					if (goalCount == 2)
					{
						timeSoFar.characterSize = 0.101f;
					}
					if (goalCount == 3)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (goalCount == 4)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (goalCount == 5)
					{
						timeSoFar.characterSize = 0.063f;
					}
					if (goalCount == 6)
					{
						timeSoFar.characterSize = 0.06f;
					}
					// Each goal is its number followed by a quad image whose position and size
					// come from the ColorNumbers helpers for that goal's boja and tip. A list
					// longer than four breaks after its third entry, and a list of three or four
					// breaks after its second. For example, five entries show as three then two.
					for (int i = 0; i < collectCandy.Length; i++)
					{
						timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";
						if (collectCandy.Length > 4)
						{
							if (i == 2)
							{
								timeSoFar.text += "\n";
							}
						}
						else if (collectCandy.Length >= 3 && i == 1)
						{
							timeSoFar.text += "\n";
						}
					}
					// A newline always separates the first goal list from the second.
					timeSoFar.text += "\n";
					for (int i = 0; i < collectCandy2.Length; i++)
					{
						timeSoFar.text += collectCandy2[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy2[i].boja, collectCandy2[i].tip) + " y=" + ColorNumbersY(collectCandy2[i].boja, collectCandy2[i].tip) + " width=" + ColorNumbersWidth(collectCandy2[i].boja, collectCandy2[i].tip) + " height=" + ColorNumbersHeight(collectCandy2[i].boja, collectCandy2[i].tip) + " /> ";
						if (collectCandy2.Length > 4)
						{
							if (i == 2)
							{
								timeSoFar.text += "\n";
							}
						}
						else if (collectCandy2.Length >= 3 && i == 1)
						{
							timeSoFar.text += "\n";
						}
					}
				}
				// Balance with moves parses goals exactly as the timed branch does, then skips two
				// alternatives and reads moves and maxBalanceGap. With fewer than two missions the
				// raw goal line is logged, and the finished label text is logged at the end.
				if (type == GameTypes.BalanceTurns)
				{
					string[] parts = lines[lineIndex++].Split('/');
					if (numberOfMissions < 2)
					{
						Debug.Log(lines[lineIndex - 1]);
					}
					string[] first = parts[0].Split(';');
					string[] second = parts[1].Split(';');
					for (int i = 0; i < first.Length; i++)
					{
						collectCandy[i].tip = CollectTypeEnum.All;
						if (!int.TryParse(first[i], out collectCandy[i].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							collectCandy[i].number = int.Parse(first[i].Remove(first[i].Length - 1));
						}
					}
					for (int i = 0; i < second.Length; i++)
					{
						collectCandy2[i].tip = CollectTypeEnum.All;
						if (!int.TryParse(second[i], out collectCandy2[i].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							collectCandy2[i].number = int.Parse(second[i].Remove(second[i].Length - 1));
						}
					}
					lineIndex++;
					lineIndex++;
					movesSoFar = int.Parse(lines[lineIndex++]);
					maxBalanceGap = int.Parse(lines[lineIndex++]);
					startMoves = movesSoFar;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText2").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
					int goalCount = collectCandy.Length + collectCandy2.Length;
					if (goalCount == 2)
					{
						timeSoFar.characterSize = 0.101f;
					}
					if (goalCount == 3)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (goalCount == 4)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (goalCount == 5)
					{
						timeSoFar.characterSize = 0.063f;
					}
					if (goalCount == 6)
					{
						timeSoFar.characterSize = 0.06f;
					}
					for (int i = 0; i < collectCandy.Length; i++)
					{
						timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";
						if (collectCandy.Length > 4)
						{
							if (i == 2)
							{
								timeSoFar.text += "\n";
							}
						}
						else if (collectCandy.Length >= 3 && i == 1)
						{
							timeSoFar.text += "\n";
						}
					}
					timeSoFar.text += "\n";
					for (int i = 0; i < collectCandy2.Length; i++)
					{
						timeSoFar.text += collectCandy2[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy2[i].boja, collectCandy2[i].tip) + " y=" + ColorNumbersY(collectCandy2[i].boja, collectCandy2[i].tip) + " width=" + ColorNumbersWidth(collectCandy2[i].boja, collectCandy2[i].tip) + " height=" + ColorNumbersHeight(collectCandy2[i].boja, collectCandy2[i].tip) + " /> ";
						if (collectCandy2.Length > 4)
						{
							if (i == 2)
							{
								timeSoFar.text += "\n";
							}
						}
						else if (collectCandy2.Length >= 3 && i == 1)
						{
							timeSoFar.text += "\n";
						}
					}
					Debug.Log(timeSoFar.text);
				}
				// Collect goals form one ';'-separated list. A plain number means
				// CollectTypeEnum.All. Otherwise the last character is turned into a collect type
				// by Gem.ReverseTypeFromToChar and the rest is parsed as the count. collectCandy
				// must already have a slot for each entry.
				if (type == GameTypes.CollectTurns)
				{
					string[] items = lines[lineIndex++].Split(';');
					for (int i = 0; i < items.Length; i++)
					{
						collectCandy[i].tip = CollectTypeEnum.All;
						if (!int.TryParse(items[i], out collectCandy[i].number))
						{
							char tip = items[i][items[i].Length - 1];
							collectCandy[i].tip = Gem.ReverseTypeFromToChar(tip.ToString());
							collectCandy[i].number = int.Parse(items[i].Remove(items[i].Length - 1));
						}
					}
					lineIndex++;
					lineIndex++;
					movesSoFar = int.Parse(lines[lineIndex++]);
					startMoves = movesSoFar;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText2").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
					// Text size follows collectCandy.Length, not the number of parsed entries.
					// Lengths outside 1 to 4 keep the previous size.
					if (collectCandy.Length == 1)
					{
						timeSoFar.characterSize = 0.119f;
					}
					if (collectCandy.Length == 2)
					{
						timeSoFar.characterSize = 0.101f;
					}
					if (collectCandy.Length == 3)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (collectCandy.Length == 4)
					{
						timeSoFar.characterSize = 0.08f;
					}
					// A newline follows the second goal only when more goals follow. Four goals
					// therefore show as two rows of two, and three goals as two then one.
					for (int i = 0; i < collectCandy.Length; i++)
					{
						timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";
						if (i == 1 && i + 1 < collectCandy.Length)
						{
							timeSoFar.text += "\n";
						}
					}
				}
				// In timed collect, the seconds line comes after the two skipped alternatives and
				// the label is built first. characterSize isn't set in this branch, so the label
				// keeps its current size.
				if (type == GameTypes.CollectTime)
				{
					string[] items = lines[lineIndex++].Split(';');
					for (int i = 0; i < items.Length; i++)
					{
						collectCandy[i].tip = CollectTypeEnum.All;
						if (!int.TryParse(items[i], out collectCandy[i].number))
						{
							char tip = items[i][items[i].Length - 1];
							collectCandy[i].tip = Gem.ReverseTypeFromToChar(tip.ToString());
							collectCandy[i].number = int.Parse(items[i].Remove(items[i].Length - 1));
						}
					}
					lineIndex++;
					lineIndex++;
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText2").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
					for (int i = 0; i < collectCandy.Length; i++)
					{
						timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";
						if (i == 1 && i + 1 < collectCandy.Length)
						{
							timeSoFar.text += "\n";
						}
					}
					secondsSoFar = int.Parse(lines[lineIndex++]);
					startSeconds = secondsSoFar;
				}
				// Rocket goals must be plain integers, and tip is fixed to Rocket. A non-numeric
				// entry makes int.Parse throw instead of taking the suffix path that the collect
				// branches use.
				if (type == GameTypes.RocketTurns)
				{
					string[] items = lines[lineIndex++].Split(';');
					for (int i = 0; i < items.Length; i++)
					{
						collectCandy[i].tip = CollectTypeEnum.Rocket;
						collectCandy[i].number = int.Parse(items[i]);
					}
					lineIndex++;
					lineIndex++;
					movesSoFar = int.Parse(lines[lineIndex++]);
					startMoves = movesSoFar;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText2").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
					if (collectCandy.Length == 1)
					{
						timeSoFar.characterSize = 0.119f;
					}
					if (collectCandy.Length == 2)
					{
						timeSoFar.characterSize = 0.101f;
					}
					if (collectCandy.Length == 3)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (collectCandy.Length == 4)
					{
						timeSoFar.characterSize = 0.08f;
					}
					for (int i = 0; i < collectCandy.Length; i++)
					{
						timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";
						if (i == 1 && i + 1 < collectCandy.Length)
						{
							timeSoFar.text += "\n";
						}
					}
				}
				// Timed rocket goals are read like the turn variant. The seconds line follows the
				// two skipped alternatives and is read after the label is built.
				if (type == GameTypes.RocketTime)
				{
					string[] items = lines[lineIndex++].Split(';');
					for (int i = 0; i < items.Length; i++)
					{
						collectCandy[i].tip = CollectTypeEnum.Rocket;
						collectCandy[i].number = int.Parse(items[i]);
					}
					lineIndex++;
					lineIndex++;
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText2").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
					for (int i = 0; i < collectCandy.Length; i++)
					{
						timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";
						if (i == 1 && i + 1 < collectCandy.Length)
						{
							timeSoFar.text += "\n";
						}
					}
					secondsSoFar = int.Parse(lines[lineIndex++]);
					startSeconds = secondsSoFar;
				}
				// Jelly, star 1: the first of three move limits is taken and two lines are
				// skipped. The label moves to timeText4 and is cleared; it is filled once the
				// jelly grid below is read.
				if (type == GameTypes.JellyTurns)
				{
					movesSoFar = int.Parse(lines[lineIndex++]);
					startMoves = movesSoFar;
					lineIndex++;
					lineIndex++;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText4").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
				}
				// Timed jelly, star 1: takes the first of three second counts. Its label is
				// switched and cleared but never filled with the jelly total below, because that
				// text is written only for turn missions.
				if (type == GameTypes.JellyTime)
				{
					secondsSoFar = int.Parse(lines[lineIndex++]);
					startSeconds = secondsSoFar;
					lineIndex++;
					lineIndex++;
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText4").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
				}
			}
			else if (startStars == 2)
			{
				// Star level 2 blocks read the middle alternative, with one skipped line before it
				// and one after it, placed where each block's layout needs them.
				if (type == GameTypes.DigTurns)
				{
					lineIndex++;
					digLevel = int.Parse(lines[lineIndex++]);
					currentDigLevel = digLevel;
					lineIndex++;
					movesSoFar = int.Parse(lines[lineIndex++]);
					firstRow = int.Parse(lines[lineIndex++]);
					startMoves = movesSoFar;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					firstRow--;
				}
				if (type == GameTypes.DigTime)
				{
					lineIndex++;
					digLevel = int.Parse(lines[lineIndex++]);
					currentDigLevel = digLevel;
					lineIndex++;
					secondsSoFar = int.Parse(lines[lineIndex++]);
					firstRow = int.Parse(lines[lineIndex++]);
					startSeconds = secondsSoFar;
					firstRow--;
				}
				// Points, star 2: skips the first score cap, reads the middle one, skips the
				// third, then reads the shared move limit.
				if (type == GameTypes.PointsTurns)
				{
					lineIndex++;
					levelScoreCap = int.Parse(lines[lineIndex++]);
					lineIndex++;
					movesSoFar = int.Parse(lines[lineIndex++]);
					startMoves = movesSoFar;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
				}
				if (type == GameTypes.PointsTime)
				{
					lineIndex++;
					levelScoreCap = int.Parse(lines[lineIndex++]);
					lineIndex++;
					secondsSoFar = int.Parse(lines[lineIndex++]);
					startSeconds = secondsSoFar;
				}
				// Bring-down, star 2: the shared count comes first, then the middle move limit.
				// The trailing increment further down skips the third alternative.
				if (type == GameTypes.BringDownTurns)
				{
					bringDownNumber = int.Parse(lines[lineIndex++]);
					bringDownNumberToSpawn += bringDownNumber;
					lineIndex++;
					movesSoFar = int.Parse(lines[lineIndex++]);
					startMoves = movesSoFar;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText3").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = bringDownNumber + "<quad material=1 size=60 x=0 y=0 width=1 height=1 />";
					lineIndex++;
				}
				// Timed balance, star 2: skips the first goal line, reads the middle one, skips
				// one line, then reads seconds and maxBalanceGap.
				if (type == GameTypes.BalanceTime)
				{
					lineIndex++;
					string[] parts = lines[lineIndex++].Split('/');
					string[] first = parts[0].Split(';');
					string[] second = parts[1].Split(';');
					for (int i = 0; i < first.Length; i++)
					{
						collectCandy[i].tip = CollectTypeEnum.All;
						if (!int.TryParse(first[i], out collectCandy[i].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							collectCandy[i].number = int.Parse(first[i].Remove(first[i].Length - 1));
						}
					}
					for (int i = 0; i < second.Length; i++)
					{
						collectCandy2[i].tip = CollectTypeEnum.All;
						if (!int.TryParse(second[i], out collectCandy2[i].number))
						{
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							collectCandy2[i].number = int.Parse(second[i].Remove(second[i].Length - 1));
						}
					}
					lineIndex++;
					secondsSoFar = int.Parse(lines[lineIndex++]);
					startSeconds = secondsSoFar;
					maxBalanceGap = int.Parse(lines[lineIndex++]);
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText2").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
					int goalCount = collectCandy.Length + collectCandy2.Length;
					if (goalCount == 2)
					{
						timeSoFar.characterSize = 0.101f;
					}
					if (goalCount == 3)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (goalCount == 4)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (goalCount == 5)
					{
						timeSoFar.characterSize = 0.063f;
					}
					if (goalCount == 6)
					{
						timeSoFar.characterSize = 0.06f;
					}
					for (int i = 0; i < collectCandy.Length; i++)
					{
						timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";
						if (collectCandy.Length > 4)
						{
							if (i == 2)
							{
								timeSoFar.text += "\n";
							}
						}
						else if (collectCandy.Length >= 3 && i == 1)
						{
							timeSoFar.text += "\n";
						}
					}
					timeSoFar.text += "\n";
					for (int i = 0; i < collectCandy2.Length; i++)
					{
						timeSoFar.text += collectCandy2[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy2[i].boja, collectCandy2[i].tip) + " y=" + ColorNumbersY(collectCandy2[i].boja, collectCandy2[i].tip) + " width=" + ColorNumbersWidth(collectCandy2[i].boja, collectCandy2[i].tip) + " height=" + ColorNumbersHeight(collectCandy2[i].boja, collectCandy2[i].tip) + " /> ";
						if (collectCandy2.Length > 4)
						{
							if (i == 2)
							{
								timeSoFar.text += "\n";
							}
						}
						else if (collectCandy2.Length >= 3 && i == 1)
						{
							timeSoFar.text += "\n";
						}
					}
				}
				// Balance with moves, star 2: same offsets as the timed branch above, with moves
				// read where that branch reads seconds.
				if (type == GameTypes.BalanceTurns)
				{
					lineIndex++;
					string[] parts = lines[lineIndex++].Split('/');
					if (numberOfMissions < 2)
					{
						Debug.Log(lines[lineIndex - 1]);
					}
					string[] first = parts[0].Split(';');
					string[] second = parts[1].Split(';');
					for (int i = 0; i < first.Length; i++)
					{
						collectCandy[i].tip = CollectTypeEnum.All;
						if (!int.TryParse(first[i], out collectCandy[i].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							collectCandy[i].number = int.Parse(first[i].Remove(first[i].Length - 1));
						}
					}
					for (int i = 0; i < second.Length; i++)
					{
						collectCandy2[i].tip = CollectTypeEnum.All;
						if (!int.TryParse(second[i], out collectCandy2[i].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							collectCandy2[i].number = int.Parse(second[i].Remove(second[i].Length - 1));
						}
					}
					lineIndex++;
					movesSoFar = int.Parse(lines[lineIndex++]);
					maxBalanceGap = int.Parse(lines[lineIndex++]);
					startMoves = movesSoFar;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText2").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
					int goalCount = collectCandy.Length + collectCandy2.Length;
					if (goalCount == 2)
					{
						timeSoFar.characterSize = 0.101f;
					}
					if (goalCount == 3)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (goalCount == 4)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (goalCount == 5)
					{
						timeSoFar.characterSize = 0.063f;
					}
					if (goalCount == 6)
					{
						timeSoFar.characterSize = 0.06f;
					}
					for (int i = 0; i < collectCandy.Length; i++)
					{
						timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";
						if (collectCandy.Length > 4)
						{
							if (i == 2)
							{
								timeSoFar.text += "\n";
							}
						}
						else if (collectCandy.Length >= 3 && i == 1)
						{
							timeSoFar.text += "\n";
						}
					}
					timeSoFar.text += "\n";
					for (int i = 0; i < collectCandy2.Length; i++)
					{
						timeSoFar.text += collectCandy2[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy2[i].boja, collectCandy2[i].tip) + " y=" + ColorNumbersY(collectCandy2[i].boja, collectCandy2[i].tip) + " width=" + ColorNumbersWidth(collectCandy2[i].boja, collectCandy2[i].tip) + " height=" + ColorNumbersHeight(collectCandy2[i].boja, collectCandy2[i].tip) + " /> ";
						if (collectCandy2.Length > 4)
						{
							if (i == 2)
							{
								timeSoFar.text += "\n";
							}
						}
						else if (collectCandy2.Length >= 3 && i == 1)
						{
							timeSoFar.text += "\n";
						}
					}
					Debug.Log(timeSoFar.text);
				}
				// Timed bring-down, star 2: count, one skip, the middle seconds value, and then
				// the final skip after the label is built.
				if (type == GameTypes.BringDownTime)
				{
					bringDownNumber = int.Parse(lines[lineIndex++]);
					bringDownNumberToSpawn += bringDownNumber;
					lineIndex++;
					secondsSoFar = int.Parse(lines[lineIndex++]);
					startSeconds = secondsSoFar;
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText3").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					string prefix = bringDownNumber + "<quad material=1 size=60 x=0 y=0 width=1 height=1 />";
					StringBuilder builder = new StringBuilder();
					int minutes = secondsSoFar / 60;
					int seconds = secondsSoFar % 60;
					if (minutes < 10)
					{
						builder.Append(prefix).Append("\n").Append("0").Append(minutes);
					}
					else
					{
						builder.Append(prefix).Append("\n").Append(minutes);
					}
					if (seconds < 10)
					{
						builder.Append(":").Append("0").Append(seconds);
					}
					else
					{
						builder.Append(":").Append(seconds);
					}
					timeSoFar.text = builder.ToString();
					lineIndex++;
				}
				// Collect, star 2: one skip, the middle goal line, one skip, then the move limit.
				if (type == GameTypes.CollectTurns)
				{
					lineIndex++;
					string[] items = lines[lineIndex++].Split(';');
					for (int i = 0; i < items.Length; i++)
					{
						collectCandy[i].tip = CollectTypeEnum.All;
						if (!int.TryParse(items[i], out collectCandy[i].number))
						{
							char tip = items[i][items[i].Length - 1];
							collectCandy[i].tip = Gem.ReverseTypeFromToChar(tip.ToString());
							collectCandy[i].number = int.Parse(items[i].Remove(items[i].Length - 1));
						}
					}
					lineIndex++;
					movesSoFar = int.Parse(lines[lineIndex++]);
					startMoves = movesSoFar;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText2").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
					if (collectCandy.Length == 1)
					{
						timeSoFar.characterSize = 0.119f;
					}
					if (collectCandy.Length == 2)
					{
						timeSoFar.characterSize = 0.101f;
					}
					if (collectCandy.Length == 3)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (collectCandy.Length == 4)
					{
						timeSoFar.characterSize = 0.08f;
					}
					for (int i = 0; i < collectCandy.Length; i++)
					{
						timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";
						if (i == 1 && i + 1 < collectCandy.Length)
						{
							timeSoFar.text += "\n";
						}
					}
				}
				// Timed collect, star 2: the middle goal line is surrounded by single skips.
				// Unlike star 1, this branch sizes the label by collectCandy.Length.
				if (type == GameTypes.CollectTime)
				{
					lineIndex++;
					string[] items = lines[lineIndex++].Split(';');
					for (int i = 0; i < items.Length; i++)
					{
						collectCandy[i].tip = CollectTypeEnum.All;
						if (!int.TryParse(items[i], out collectCandy[i].number))
						{
							char tip = items[i][items[i].Length - 1];
							collectCandy[i].tip = Gem.ReverseTypeFromToChar(tip.ToString());
							collectCandy[i].number = int.Parse(items[i].Remove(items[i].Length - 1));
						}
					}
					lineIndex++;
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText2").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
					if (collectCandy.Length == 1)
					{
						timeSoFar.characterSize = 0.119f;
					}
					if (collectCandy.Length == 2)
					{
						timeSoFar.characterSize = 0.101f;
					}
					if (collectCandy.Length == 3)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (collectCandy.Length == 4)
					{
						timeSoFar.characterSize = 0.08f;
					}
					for (int i = 0; i < collectCandy.Length; i++)
					{
						timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";
						if (i == 1 && i + 1 < collectCandy.Length)
						{
							timeSoFar.text += "\n";
						}
					}
					secondsSoFar = int.Parse(lines[lineIndex++]);
					startSeconds = secondsSoFar;
				}
				// Rocket, star 2: the middle rocket goal line, one skip, then the move limit.
				if (type == GameTypes.RocketTurns)
				{
					lineIndex++;
					string[] items = lines[lineIndex++].Split(';');
					for (int i = 0; i < items.Length; i++)
					{
						collectCandy[i].tip = CollectTypeEnum.Rocket;
						collectCandy[i].number = int.Parse(items[i]);
					}
					lineIndex++;
					movesSoFar = int.Parse(lines[lineIndex++]);
					startMoves = movesSoFar;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText2").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
					if (collectCandy.Length == 1)
					{
						timeSoFar.characterSize = 0.119f;
					}
					if (collectCandy.Length == 2)
					{
						timeSoFar.characterSize = 0.101f;
					}
					if (collectCandy.Length == 3)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (collectCandy.Length == 4)
					{
						timeSoFar.characterSize = 0.08f;
					}
					for (int i = 0; i < collectCandy.Length; i++)
					{
						timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";
						if (i == 1 && i + 1 < collectCandy.Length)
						{
							timeSoFar.text += "\n";
						}
					}
				}
				if (type == GameTypes.RocketTime)
				{
					lineIndex++;
					string[] items = lines[lineIndex++].Split(';');
					for (int i = 0; i < items.Length; i++)
					{
						collectCandy[i].tip = CollectTypeEnum.Rocket;
						collectCandy[i].number = int.Parse(items[i]);
					}
					lineIndex++;
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText2").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
					if (collectCandy.Length == 1)
					{
						timeSoFar.characterSize = 0.119f;
					}
					if (collectCandy.Length == 2)
					{
						timeSoFar.characterSize = 0.101f;
					}
					if (collectCandy.Length == 3)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (collectCandy.Length == 4)
					{
						timeSoFar.characterSize = 0.08f;
					}
					for (int i = 0; i < collectCandy.Length; i++)
					{
						timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";
						if (i == 1 && i + 1 < collectCandy.Length)
						{
							timeSoFar.text += "\n";
						}
					}
					secondsSoFar = int.Parse(lines[lineIndex++]);
					startSeconds = secondsSoFar;
				}
				// Jelly, star 2: reads the middle move limit. The second skip comes after the
				// label switch, which changes nothing about which lines are read.
				if (type == GameTypes.JellyTurns)
				{
					lineIndex++;
					movesSoFar = int.Parse(lines[lineIndex++]);
					startMoves = movesSoFar;
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText4").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
					lineIndex++;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
				}
				if (type == GameTypes.JellyTime)
				{
					lineIndex++;
					secondsSoFar = int.Parse(lines[lineIndex++]);
					startSeconds = secondsSoFar;
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText4").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
					lineIndex++;
				}
			}
			else if (startStars == 3)
			{
				// Star level 3 blocks skip two alternatives and then read the third, with no skip
				// after it.
				if (type == GameTypes.DigTurns)
				{
					lineIndex++;
					lineIndex++;
					digLevel = int.Parse(lines[lineIndex++]);
					currentDigLevel = digLevel;
					movesSoFar = int.Parse(lines[lineIndex++]);
					firstRow = int.Parse(lines[lineIndex++]);
					startMoves = movesSoFar;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					firstRow--;
				}
				if (type == GameTypes.DigTime)
				{
					lineIndex++;
					lineIndex++;
					digLevel = int.Parse(lines[lineIndex++]);
					currentDigLevel = digLevel;
					secondsSoFar = int.Parse(lines[lineIndex++]);
					firstRow = int.Parse(lines[lineIndex++]);
					startSeconds = secondsSoFar;
					firstRow--;
				}
				// Timed balance, star 3: skips two goal lines, parses the third, and reads seconds
				// and maxBalanceGap straight after it.
				if (type == GameTypes.BalanceTime)
				{
					lineIndex++;
					lineIndex++;
					string[] parts = lines[lineIndex++].Split('/');
					string[] first = parts[0].Split(';');
					string[] second = parts[1].Split(';');
					for (int i = 0; i < first.Length; i++)
					{
						collectCandy[i].tip = CollectTypeEnum.All;
						if (!int.TryParse(first[i], out collectCandy[i].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							collectCandy[i].number = int.Parse(first[i].Remove(first[i].Length - 1));
						}
					}
					for (int i = 0; i < second.Length; i++)
					{
						collectCandy2[i].tip = CollectTypeEnum.All;
						if (!int.TryParse(second[i], out collectCandy2[i].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							collectCandy2[i].number = int.Parse(second[i].Remove(second[i].Length - 1));
						}
					}
					secondsSoFar = int.Parse(lines[lineIndex++]);
					startSeconds = secondsSoFar;
					maxBalanceGap = int.Parse(lines[lineIndex++]);
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText2").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
					int goalCount = collectCandy.Length + collectCandy2.Length;
					if (goalCount == 2)
					{
						timeSoFar.characterSize = 0.101f;
					}
					if (goalCount == 3)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (goalCount == 4)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (goalCount == 5)
					{
						timeSoFar.characterSize = 0.063f;
					}
					if (goalCount == 6)
					{
						timeSoFar.characterSize = 0.06f;
					}
					for (int i = 0; i < collectCandy.Length; i++)
					{
						timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";
						if (collectCandy.Length > 4)
						{
							if (i == 2)
							{
								timeSoFar.text += "\n";
							}
						}
						else if (collectCandy.Length >= 3 && i == 1)
						{
							timeSoFar.text += "\n";
						}
					}
					timeSoFar.text += "\n";
					for (int i = 0; i < collectCandy2.Length; i++)
					{
						timeSoFar.text += collectCandy2[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy2[i].boja, collectCandy2[i].tip) + " y=" + ColorNumbersY(collectCandy2[i].boja, collectCandy2[i].tip) + " width=" + ColorNumbersWidth(collectCandy2[i].boja, collectCandy2[i].tip) + " height=" + ColorNumbersHeight(collectCandy2[i].boja, collectCandy2[i].tip) + " /> ";
						if (collectCandy2.Length > 4)
						{
							if (i == 2)
							{
								timeSoFar.text += "\n";
							}
						}
						else if (collectCandy2.Length >= 3 && i == 1)
						{
							timeSoFar.text += "\n";
						}
					}
				}
				// Balance with moves, star 3: skips two goal lines, parses the third, then reads
				// moves and maxBalanceGap.
				if (type == GameTypes.BalanceTurns)
				{
					lineIndex++;
					lineIndex++;
					string[] parts = lines[lineIndex++].Split('/');
					if (numberOfMissions < 2)
					{
						Debug.Log(lines[lineIndex - 1]);
					}
					string[] first = parts[0].Split(';');
					string[] second = parts[1].Split(';');
					for (int i = 0; i < first.Length; i++)
					{
						collectCandy[i].tip = CollectTypeEnum.All;
						if (!int.TryParse(first[i], out collectCandy[i].number))
						{
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							collectCandy[i].number = int.Parse(first[i].Remove(first[i].Length - 1));
						}
					}
					for (int i = 0; i < second.Length; i++)
					{
						collectCandy2[i].tip = CollectTypeEnum.All;
						if (!int.TryParse(second[i], out collectCandy2[i].number))
						{
							Debug.Log(333333333);
							if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
							{
								Debug.Log(333333333);
								tutorijalNededOverride = 1;
								PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
								TutorialHandler2();
							}
							collectCandy2[i].number = int.Parse(second[i].Remove(second[i].Length - 1));
						}
					}
					movesSoFar = int.Parse(lines[lineIndex++]);
					maxBalanceGap = int.Parse(lines[lineIndex++]);
					startMoves = movesSoFar;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText2").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
					int goalCount = collectCandy.Length + collectCandy2.Length;
					if (goalCount == 2)
					{
						timeSoFar.characterSize = 0.101f;
					}
					if (goalCount == 3)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (goalCount == 4)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (goalCount == 5)
					{
						timeSoFar.characterSize = 0.063f;
					}
					if (goalCount == 6)
					{
						timeSoFar.characterSize = 0.06f;
					}
					for (int i = 0; i < collectCandy.Length; i++)
					{
						timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";
						if (collectCandy.Length > 4)
						{
							if (i == 2)
							{
								timeSoFar.text += "\n";
							}
						}
						else if (collectCandy.Length >= 3 && i == 1)
						{
							timeSoFar.text += "\n";
						}
					}
					timeSoFar.text += "\n";
					for (int i = 0; i < collectCandy2.Length; i++)
					{
						timeSoFar.text += collectCandy2[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy2[i].boja, collectCandy2[i].tip) + " y=" + ColorNumbersY(collectCandy2[i].boja, collectCandy2[i].tip) + " width=" + ColorNumbersWidth(collectCandy2[i].boja, collectCandy2[i].tip) + " height=" + ColorNumbersHeight(collectCandy2[i].boja, collectCandy2[i].tip) + " /> ";
						if (collectCandy2.Length > 4)
						{
							if (i == 2)
							{
								timeSoFar.text += "\n";
							}
						}
						else if (collectCandy2.Length >= 3 && i == 1)
						{
							timeSoFar.text += "\n";
						}
					}
					Debug.Log(timeSoFar.text);
				}
				// Points, star 3: skips two score caps, reads the third, then the shared move
				// limit.
				if (type == GameTypes.PointsTurns)
				{
					lineIndex++;
					lineIndex++;
					levelScoreCap = int.Parse(lines[lineIndex++]);
					movesSoFar = int.Parse(lines[lineIndex++]);
					startMoves = movesSoFar;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
				}
				if (type == GameTypes.PointsTime)
				{
					lineIndex++;
					lineIndex++;
					levelScoreCap = int.Parse(lines[lineIndex++]);
					secondsSoFar = int.Parse(lines[lineIndex++]);
					startSeconds = secondsSoFar;
				}
				// Bring-down, star 3: the shared count, two skips, then the third move limit.
				if (type == GameTypes.BringDownTurns)
				{
					bringDownNumber = int.Parse(lines[lineIndex++]);
					bringDownNumberToSpawn += bringDownNumber;
					lineIndex++;
					lineIndex++;
					movesSoFar = int.Parse(lines[lineIndex++]);
					startMoves = movesSoFar;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText3").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = bringDownNumber + "<quad material=1 size=60 x=0 y=0 width=1 height=1 />";
				}
				if (type == GameTypes.BringDownTime)
				{
					bringDownNumber = int.Parse(lines[lineIndex++]);
					bringDownNumberToSpawn += bringDownNumber;
					lineIndex++;
					lineIndex++;
					secondsSoFar = int.Parse(lines[lineIndex++]);
					startSeconds = secondsSoFar;
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText3").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					string prefix = bringDownNumber + "<quad material=1 size=60 x=0 y=0 width=1 height=1 />";
					StringBuilder builder = new StringBuilder();
					int minutes = secondsSoFar / 60;
					int seconds = secondsSoFar % 60;
					if (minutes < 10)
					{
						builder.Append(prefix).Append("\n").Append("0").Append(minutes);
					}
					else
					{
						builder.Append(prefix).Append("\n").Append(minutes);
					}
					if (seconds < 10)
					{
						builder.Append(":").Append("0").Append(seconds);
					}
					else
					{
						builder.Append(":").Append(seconds);
					}
					timeSoFar.text = builder.ToString();
				}
				// Collect, star 3: skips two goal lines, parses the third, then reads the move
				// limit.
				if (type == GameTypes.CollectTurns)
				{
					lineIndex++;
					lineIndex++;
					string[] items = lines[lineIndex++].Split(';');
					for (int i = 0; i < items.Length; i++)
					{
						collectCandy[i].tip = CollectTypeEnum.All;
						if (!int.TryParse(items[i], out collectCandy[i].number))
						{
							char tip = items[i][items[i].Length - 1];
							collectCandy[i].tip = Gem.ReverseTypeFromToChar(tip.ToString());
							collectCandy[i].number = int.Parse(items[i].Remove(items[i].Length - 1));
						}
					}
					movesSoFar = int.Parse(lines[lineIndex++]);
					startMoves = movesSoFar;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText2").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
					if (collectCandy.Length == 1)
					{
						timeSoFar.characterSize = 0.119f;
					}
					if (collectCandy.Length == 2)
					{
						timeSoFar.characterSize = 0.101f;
					}
					if (collectCandy.Length == 3)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (collectCandy.Length == 4)
					{
						timeSoFar.characterSize = 0.08f;
					}
					for (int i = 0; i < collectCandy.Length; i++)
					{
						timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";
						if (i == 1 && i + 1 < collectCandy.Length)
						{
							timeSoFar.text += "\n";
						}
					}
				}
				// Timed collect, star 3: skips two goal lines, parses the third, builds the label,
				// then reads seconds.
				if (type == GameTypes.CollectTime)
				{
					lineIndex++;
					lineIndex++;
					string[] items = lines[lineIndex++].Split(';');
					for (int i = 0; i < items.Length; i++)
					{
						collectCandy[i].tip = CollectTypeEnum.All;
						if (!int.TryParse(items[i], out collectCandy[i].number))
						{
							char tip = items[i][items[i].Length - 1];
							collectCandy[i].tip = Gem.ReverseTypeFromToChar(tip.ToString());
							collectCandy[i].number = int.Parse(items[i].Remove(items[i].Length - 1));
						}
					}
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText2").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
					if (collectCandy.Length == 1)
					{
						timeSoFar.characterSize = 0.119f;
					}
					if (collectCandy.Length == 2)
					{
						timeSoFar.characterSize = 0.101f;
					}
					if (collectCandy.Length == 3)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (collectCandy.Length == 4)
					{
						timeSoFar.characterSize = 0.08f;
					}
					for (int i = 0; i < collectCandy.Length; i++)
					{
						timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";
						if (i == 1 && i + 1 < collectCandy.Length)
						{
							timeSoFar.text += "\n";
						}
					}
					secondsSoFar = int.Parse(lines[lineIndex++]);
					startSeconds = secondsSoFar;
				}
				// Rocket, star 3: skips two goal lines, parses the third, then reads the move
				// limit.
				if (type == GameTypes.RocketTurns)
				{
					lineIndex++;
					lineIndex++;
					string[] items = lines[lineIndex++].Split(';');
					for (int i = 0; i < items.Length; i++)
					{
						collectCandy[i].tip = CollectTypeEnum.Rocket;
						collectCandy[i].number = int.Parse(items[i]);
					}
					movesSoFar = int.Parse(lines[lineIndex++]);
					startMoves = movesSoFar;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText2").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
					if (collectCandy.Length == 1)
					{
						timeSoFar.characterSize = 0.119f;
					}
					if (collectCandy.Length == 2)
					{
						timeSoFar.characterSize = 0.101f;
					}
					if (collectCandy.Length == 3)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (collectCandy.Length == 4)
					{
						timeSoFar.characterSize = 0.08f;
					}
					for (int i = 0; i < collectCandy.Length; i++)
					{
						timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";
						if (i == 1 && i + 1 < collectCandy.Length)
						{
							timeSoFar.text += "\n";
						}
					}
				}
				if (type == GameTypes.RocketTime)
				{
					lineIndex++;
					lineIndex++;
					string[] items = lines[lineIndex++].Split(';');
					for (int i = 0; i < items.Length; i++)
					{
						collectCandy[i].tip = CollectTypeEnum.Rocket;
						collectCandy[i].number = int.Parse(items[i]);
					}
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText2").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
					if (collectCandy.Length == 1)
					{
						timeSoFar.characterSize = 0.119f;
					}
					if (collectCandy.Length == 2)
					{
						timeSoFar.characterSize = 0.101f;
					}
					if (collectCandy.Length == 3)
					{
						timeSoFar.characterSize = 0.08f;
					}
					if (collectCandy.Length == 4)
					{
						timeSoFar.characterSize = 0.08f;
					}
					for (int i = 0; i < collectCandy.Length; i++)
					{
						timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";
						if (i == 1 && i + 1 < collectCandy.Length)
						{
							timeSoFar.text += "\n";
						}
					}
					secondsSoFar = int.Parse(lines[lineIndex++]);
					startSeconds = secondsSoFar;
				}
				// Jelly, star 3: skips two alternatives and reads the third move limit.
				if (type == GameTypes.JellyTurns)
				{
					lineIndex++;
					lineIndex++;
					movesSoFar = int.Parse(lines[lineIndex++]);
					startMoves = movesSoFar;
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText4").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
					GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar.ToString();
				}
				if (type == GameTypes.JellyTime)
				{
					lineIndex++;
					lineIndex++;
					secondsSoFar = int.Parse(lines[lineIndex++]);
					startSeconds = secondsSoFar;
					timeSoFar.GetComponent<Renderer>().enabled = false;
					timeSoFar = GameObject.Find("timeText4").TextMesh();
					timeSoFar.GetComponent<Renderer>().enabled = true;
					timeSoFar.text = string.Empty;
				}
			}
			totalSoFar = totalCollect;
			// Jelly missions follow their values with brojVrsta digit lines, top row first. '0'
			// means no jelly. Any other digit d creates a jelly gem drawn with OfarbajSe(7, 12 +
			// d) and adds d to totalJelly; for example, "0120" creates two gems and adds 3.
			// jellyMatrica is reallocated to the new dimensions before this.
			if (type == GameTypes.JellyTime || type == GameTypes.JellyTurns)
			{
				totalJelly = 0;
				jellyMatrica = new GemScript[brojKolona, brojVrsta];
				for (int jellyRow = brojVrsta - 1; jellyRow >= 0; jellyRow--)
				{
					string rowText = lines[lineIndex++];
					for (int column = 0; column < brojKolona; column++)
					{
						if (rowText[column].ToString() != "0")
						{
							GemScript gem = (Instantiate(lopticaObjekat, pozitionOutside, Quaternion.identity) as GameObject).GetComponent<GemScript>();
							gem.transform.parent = lopticeHolder;
							gem.polozajUmatrici = new Vector2(column, jellyRow);
							gem.targetPolozajUmatrici = new Vector2(column, jellyRow);
							gem.cuSeKrecem = gem.krecemSe = false;
							gem.brzinaKretanja = brzinaPada;
							gem.smerKretanja = new Vector2(0f, -1f);
							gem.Path = null;
							gem.OfarbajSe(7, 12 + int.Parse(rowText[column].ToString()));
							gem.name = "Jelly";
							// Layer 2 is Unity's built-in Ignore Raycast layer, so default
							// raycasts pass through the jelly gems.
							gem.gameObject.layer = 2;
							jellyMatrica[column, jellyRow] = gem;
							totalJelly += int.Parse(rowText[column].ToString());
							gem.MoveBackRestart();
						}
					}
					// These lines sit inside the row loop and run once per row. After the last
					// row, startJelly equals the full total. Only turn missions write that count
					// into the label.
					startJelly = totalJelly;
					if (IsTurnMission())
					{
						timeSoFar.text = totalJelly.ToString() + "<quad material=1 size=60 x=0.7 y=0.7 width=0.33 height=0.33 />";
					}
					GameObject.Find("holder jelly").transform.localScale = new Vector2(1f, 0.4f);
					GameObject.Find("JELLY").GetComponent<Animation>().Play();
				}
			}
			// Bring-down missions follow with brojVrsta marker lines, top row first. 'S' records
			// that row as the column's start and 'E' as its end. Rows are visited top to bottom,
			// so with several 'S' marks in one column the lowest wins. Unmarked columns keep their
			// earlier entries in bringDownStartPos and bringDownEndPos.
			if (type == GameTypes.BringDownTurns || type == GameTypes.BringDownTime)
			{
				for (int bringDownRow = brojVrsta - 1; bringDownRow >= 0; bringDownRow--)
				{
					string rowText = lines[lineIndex++];
					for (int column = 0; column < brojKolona; column++)
					{
						if (rowText[column] == 'S')
						{
							bringDownStartPos[column] = bringDownRow;
						}
						else if (rowText[column] == 'E')
						{
							bringDownEndPos[column] = bringDownRow;
						}
					}
				}
			}
		}
		// Each line in the optional tail is read only if present, in this order: drop probability,
		// bombDropRate, bombDefault, bomb grid, rocket line, rocketRate, chameleonRate. Rates are
		// parsed with the invariant culture, so "0.25" reads the same under any device locale. An
		// unparsable drop probability becomes 0.
		if (lines.Length > lineIndex)
		{
			if (!float.TryParse(lines[lineIndex++], NumberStyles.Number, CultureInfo.InvariantCulture, out verovatnocaPadanja))
			{
				verovatnocaPadanja = 0f;
			}
			if (lines.Length > lineIndex)
			{
				// An unparsable bombDropRate or bombDefault ends the coroutine here, after moves
				// are allowed again. On that path DodajUTeglu, the countdown, SetMissionText,
				// checkForAvaiableMoves and the other final resets below do not run.
				if (!float.TryParse(lines[lineIndex++], NumberStyles.Number, CultureInfo.InvariantCulture, out bombDropRate))
				{
					bombDropRate = 0f;
					restarting = false;
					potezDozvoljen = true;
					endOfGame = false;
					Debug.Log(1111112222);
					yield break;
				}
				if (lines.Length > lineIndex)
				{
					if (!int.TryParse(lines[lineIndex++], out bombDefault))
					{
						bombDefault = 0;
						restarting = false;
						potezDozvoljen = true;
						endOfGame = false;
						Debug.Log(1111112222);
						yield break;
					}
					if (lines.Length > lineIndex)
					{
						// The bomb grid is brojVrsta lines, top row first, with two characters per
						// column. "00" leaves the cell alone; any other pair is parsed as a number
						// for ActivateBombNov. For example, "0014" with two columns bombs only
						// column 1, with 14. A cell with a non-"00" code must hold a gem, since
						// the call has no null check.
						for (int bombRow = brojVrsta - 1; bombRow >= 0; bombRow--)
						{
							string rowText = lines[lineIndex++];
							for (int column = 0; column < brojKolona; column++)
							{
								string bombCode = rowText[2 * column].ToString() + string.Empty + rowText[2 * column + 1];
								if (bombCode != "00")
								{
									glavnaMatrica[column, bombRow].ActivateBombNov(int.Parse(bombCode));
								}
							}
						}
					}
					// The rocket line is read without a length check, so once bombDefault parses,
					// both the bomb grid and this line must exist. Entries are "x:y" pairs, each
					// ending in '$'. The split leaves a last piece that the loop skips, so
					// "2:5$4:-1$" gives (2,5) and (4,-1). rocketPositions has brojKolona slots,
					// which caps the number of entries.
					string[] rockets = lines[lineIndex++].Split('$');
					rocketPositions = new Vector2[brojKolona];
					for (int i = 0; i < rockets.Length - 1; i++)
					{
						string[] coordinates = rockets[i].Split(':');
						// A y of exactly "-1" is taken as -1 without parsing. All other values go
						// through the invariant-culture float parse.
						rocketPositions[i] = new Vector2(float.Parse(coordinates[0], CultureInfo.InvariantCulture), (coordinates[1] == "-1") ? -1f : float.Parse(coordinates[1], CultureInfo.InvariantCulture));
					}
					if (lines.Length > lineIndex)
					{
						if (!float.TryParse(lines[lineIndex++], NumberStyles.Number, CultureInfo.InvariantCulture, out rocketRate))
						{
							rocketRate = 0f;
						}
						// The rocket helper state is reset only when a rocketRate line exists.
						// Otherwise setRocket, speedUpRocket and rocketTurnHelper keep their
						// previous values.
						setRocket = false;
						speedUpRocket = 0f;
						rocketTurnHelper = false;
						if (lines.Length > lineIndex)
						{
							// A missing chameleonRate line leaves the previous value, while a
							// present but unparsable one becomes 0.
							if (!float.TryParse(lines[lineIndex++], NumberStyles.Number, CultureInfo.InvariantCulture, out chameleonRate))
							{
								chameleonRate = 0f;
							}
						}
					}
				}
			}
		}
		// Balance levels call DodajUTeglu once the new board and goal counts are in place.
		if (LevelTypeContains(GameTypes.BalanceTime) || LevelTypeContains(GameTypes.BalanceTurns))
		{
			DodajUTeglu();
		}
		// Time missions restart the countdown by string name, matching the earlier by-name
		// StopCoroutine so that the next restart can stop it.
		if (IsTimeMission())
		{
			StartCoroutine("gameCountDown");
		}
		// The mission text is set only after every mission block and the tail have been read, so
		// it sees the final goal, limit and jelly values.
		SetMissionText();
		numberOfSpecial = 0;
		EnableMake();
		// restarting is cleared and moves are allowed before checkForAvaiableMoves runs, so that
		// check sees the board as open for play.
		restarting = false;
		potezDozvoljen = true;
		endOfGame = false;
		proveriLance = true;
		win = false;
		onlyOnce = false;
		checkForAvaiableMoves();
	}
}
