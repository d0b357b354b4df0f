/*
 * Prepares a level's start screen and runs the timed-mission and contagion logic. SetInfo loads
 * the level's table text and works out which star target the player aims for. It then writes the
 * goal text for each game type in the table and copies each label into its "2" twin. gameCountDown
 * is a coroutine that ticks secondsSoFar once per unpaused second after the first tap, and at zero
 * waits for the board to settle before deciding win or fail. CheckLopticeKojeSeKrecu rebuilds the
 * moving-gem list and arms ready bombs when nothing moves. InicirajNovu spreads contagion to one
 * neighbour per call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public partial class InGameManager : MonoBehaviour {

	/// <summary>
	/// Plays "izlazi win" forward from its first frame; resetting normalizedTime and speed undoes
	/// any earlier reversed or finished run of the clip.
	/// </summary>
	private void DelayInfo () {
		GameObject.Find ("Interfejs Mapa_0").GetComponent<Animation> () ["izlazi win"].normalizedTime = 0;
		GameObject.Find ("Interfejs Mapa_0").GetComponent<Animation> () ["izlazi win"].speed = 1;
		GameObject.Find ("Interfejs Mapa_0").GetComponent<Animation> ().Play ("izlazi win");
	}
	/// <summary>
	/// The panel animation waits 0.6 s via Invoke, while the labels below are filled at once.
	/// </summary>
	void SetInfo(){
		Invoke ("DelayInfo", 0.6f);

		// Each world has 20 levels in the table numbering: world 2 level 5 loads
		// "Tables/TableLevel25". The "Level" label is written after any fallback, so it matches
		// the table actually loaded.
		TextAsset levelTable = (Resources.Load ("Tables/TableLevel"+( (LoadWorld-1)*20 + LoadLevel)) as TextAsset);
		// A missing table falls back to level 1 of the same world, then to world 1 level 1; if
		// that is also missing, levelTable stays null and the Split below throws.
		if (levelTable == null) {
			LoadLevel = 1;
			levelTable = (Resources.Load ("Tables/TableLevel" + ((LoadWorld - 1) * 20 + LoadLevel)) as TextAsset);
			if (levelTable == null) {
				LoadWorld = 1;
				levelTable = (Resources.Load ("Tables/TableLevel" + ((LoadWorld - 1) * 20 + LoadLevel)) as TextAsset);
			}
		}

		GameObject.Find("Level").TextMesh().text = ((LoadWorld-1)*20 + LoadLevel).ToString();
		int counter=0;
		string[] data = levelTable.text.Split('\n');
		int rowCount = int.Parse(data[counter++]);
		rowCount = int.Parse(data[counter++]);
		counter++;
		int numberGameTypes=1;
		if(data[counter].Contains("#")){
			numberGameTypes = int.Parse(data[counter++].Remove(0,1));
		}
		counter+=rowCount;
		string typeText="";
		// startStars -1 means no target has been chosen yet, and the next target is the saved star
		// count for this level plus one. It falls back to 1 when that gives 0 or less, when the
		// world has no "UnlockedMoreStars" key, or when it would pass 3. The >=1 test always holds
		// at that point, so only the key decides. Example: saved 2 with the key gives 3; saved 3
		// gives 4, then 1.
		if (startStars == -1) {
			startStars = PlayerPrefs.GetInt ("world"+LoadWorld+"star"+LoadLevel)+1;
			if (startStars <= 0)
				startStars = 1;
			if (startStars>=1 && !PlayerPrefs.HasKey ("world" + LoadWorld + "UnlockedMoreStars"))
				startStars = 1;
			if (startStars > 3)
				startStars = 1;
		}
		// Star sprites above the target are hidden: target 1 hides the second and third, and
		// target 2 hides the third.
		if (startStars == 1) {
			GameObject.Find ("forStarstar3").SpriteRenderer().enabled=false;
			GameObject.Find ("forStarstar2").SpriteRenderer().enabled=false;
		}
		if (startStars == 2) {
			GameObject.Find ("forStarstar3").SpriteRenderer().enabled=false;
		}

		GameObject.Find ("HighScoreST").TextMesh ().text = PlayerPrefs.GetInt("HighScoreW" + LoadWorld+"L"+LoadLevel).ToString();

		string joinedTypesText = string.Empty;
		// Each pass reads a type-name line; blockStart is the first line of that type's data
		// block. The labels are overwritten on every pass, so with several types the last one's
		// goal remains unless the joined text below replaces it.
		for (int j = 0; j < numberGameTypes; j++) {
			string gameType = data [counter++];
			int blockStart = counter;
			switch (gameType) {
			case "ScoreInTurns":
				typeText = LanguageManager.scoreText;
				break;
			case "ScoreInTime":
				typeText = LanguageManager.scoreText;
				break;
			case "BringDownInTurns":
				typeText = LanguageManager.saveText;
				break;
			case "BringDownInTime":
				typeText = LanguageManager.saveText;
				break;
			case "CollectInTurns":
				typeText = LanguageManager.collectText;
				break;
			case "CollectInTime":
				typeText = LanguageManager.collectText;
				break;
			case "JellyInTurns":
				typeText = LanguageManager.clearText;
				break;
			case "JellyInTime":
				typeText = LanguageManager.clearText;
				break;
			case "RocketInTurns":
				typeText = string.Empty;
				break;
			case "RocketInTime":
				typeText = string.Empty;
				break;
			case "BalanceInTurns":
				typeText = LanguageManager.balanceText;
				break;
			case "BalanceInTime":
				typeText = LanguageManager.balanceText;
				break;
			case "DigInTurns":
				typeText = LanguageManager.digText;
				break;
			case "DigInTime":
				typeText = LanguageManager.digText;
				break;
			default:
				typeText = "Score ";
				break;
			}
			joinedTypesText += typeText;
			if (j < numberGameTypes - 1)
				joinedTypesText += " "+LanguageManager.andText+" ";
			// Each "2" label copies the text and characterSize of its main label after
			// AdjustFontSize has sized it. The last argument is false only for the "_jp" language.
			GameObject.Find ("TypeOfGame").TextMesh ().text = typeText.ToString();
			GameObject.Find ("TypeOfGame2").TextMesh ().text = GameObject.Find ("TypeOfGame").TextMesh().text;
			TextMeshExtensions.AdjustFontSize(GameObject.Find ("TypeOfGame").TextMesh (),false, LanguageManager.chosenLanguage=="_jp" ? false : true);
			GameObject.Find ("TypeOfGame2").TextMesh ().characterSize = GameObject.Find("TypeOfGame").TextMesh().characterSize;
			// These tests match by substring ("Scor", "Colle"). Jelly, Collect and Balance keep
			// the type label visible and place the goal lower. Score, Dig, Rocket and Bring hide
			// the type label and put typeText in front of a goal placed higher.
			if (gameType.Contains ("Jelly")) {

				if (gameType.Contains ("Time")) {
					GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = true;
					GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = true;

					GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f,  +0.2255f, -0.2552f);
					// data[counter - 1 + startStars] picks one of the block's first three lines by
					// star target: with blockStart 10 and startStars 2, it reads data[11].
					GameObject.Find ("Goal").TextMesh ().text = LanguageManager.inSecondsText.Replace ("#", data [counter - 1 + startStars]);

					TextMeshExtensions.AdjustFontSize(GameObject.Find ("Goal").TextMesh (),true,LanguageManager.chosenLanguage=="_jp" ? false : true);
					GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
					GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
				}
				if (gameType.Contains ("Turns")) {
					GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = true;
					GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = true;
					GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f,  +0.2255f, -0.2552f);
					GameObject.Find ("Goal").TextMesh ().text =LanguageManager.inMovesText.Replace ("#", data [counter - 1 + startStars]);

					TextMeshExtensions.AdjustFontSize(GameObject.Find ("Goal").TextMesh (),true, LanguageManager.chosenLanguage=="_jp" ? false : true);
					GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
					GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
				}
			}
			if (gameType.Contains ("Scor")) {
				if (gameType.Contains ("Time")) {
					GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = false;
					GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = false;
					GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, +0.680f, -0.2552f);

					// "#" takes the star-target line and "$" takes the fourth block line,
					// data[counter+3], which is data[13] when blockStart is 10.
					GameObject.Find ("Goal").TextMesh ().text = typeText+" " +LanguageManager.pointsInSecondsText.Replace("#",data [counter - 1 + startStars]).Replace("$",data[counter+3]);
					TextMeshExtensions.AdjustFontSize(GameObject.Find ("Goal").TextMesh (),true, LanguageManager.chosenLanguage=="_jp" ? false : true);
					GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
					GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
				}
				if (gameType.Contains ("Turns")) {
					GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = false;
					GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = false;
					GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f,  +0.680f, -0.2552f);
					GameObject.Find ("Goal").TextMesh ().text = typeText+" " +LanguageManager.pointsInMovesText.Replace("#",data [counter - 1 + startStars]).Replace("$",data[counter+3]);

					TextMeshExtensions.AdjustFontSize(GameObject.Find ("Goal").TextMesh (),true, LanguageManager.chosenLanguage=="_jp" ? false : true);
					GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
					GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
				}
			}
			if (gameType.Contains ("Dig")) {
				if (gameType.Contains ("Time")) {
					GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = false;
					GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = false;
					GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, +0.680f, -0.2552f);
					GameObject.Find ("Goal").TextMesh ().text = typeText+" " + LanguageManager.digTimeText.Replace("#",data [counter - 1 + startStars]).Replace("$",data[counter+3]);
					TextMeshExtensions.AdjustFontSize(GameObject.Find ("Goal").TextMesh (),true, LanguageManager.chosenLanguage=="_jp" ? false : true);
					GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
					GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
				}
				if (gameType.Contains ("Turns")) {
					GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = false;
					GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = false;
					GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, +0.680f, -0.2552f);
					GameObject.Find ("Goal").TextMesh ().text = typeText+" " + LanguageManager.digTurnsText.Replace("#", data [counter - 1 + startStars]).Replace("$",data[counter+3]);
					TextMeshExtensions.AdjustFontSize(GameObject.Find ("Goal").TextMesh (),true, LanguageManager.chosenLanguage=="_jp" ? false : true);
					GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
					GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
				}
			}
			if (gameType.Contains ("Rocket")) {
				if (gameType.Contains ("Time")) {
					GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = false;
					GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = false;
					GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, +0.680f, -0.2552f);
					GameObject.Find ("Goal").TextMesh ().text = typeText+" " +LanguageManager.rocketTimeText.Replace("#",data [counter - 1 + startStars]).Replace("$",data[counter+3]);
					TextMeshExtensions.AdjustFontSize(GameObject.Find ("Goal").TextMesh (),true, LanguageManager.chosenLanguage=="_jp" ? false : true);
					GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
					GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
				}
				if (gameType.Contains ("Turns")) {
					GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = false;
					GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = false;
					GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, +0.680f, -0.2552f);
					GameObject.Find ("Goal").TextMesh ().text = typeText+" " +LanguageManager.rocketTurnsText.Replace("#",data [counter - 1 + startStars]).Replace("$",data[counter+3]);
					TextMeshExtensions.AdjustFontSize(GameObject.Find ("Goal").TextMesh (),true, LanguageManager.chosenLanguage=="_jp" ? false : true);
					GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
					GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
				}
			}
			if (gameType.Contains ("Bring")) {
				if (gameType.Contains ("Time")) {
					GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = false;
					GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = false;
					GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, +0.680f, -0.2552f);
					// data[counter++] reads the first block line for "#" and advances counter
					// before the "$" argument is evaluated, because C# evaluates left to right. So
					// "$" reads data[blockStart + startStars]. Example: blockStart 10 and
					// startStars 1 give "#" from data[10] and "$" from data[11]. The switch below
					// undoes the extra advance.
					GameObject.Find ("Goal").TextMesh ().text = typeText+" " +LanguageManager.aliensSecondsText.Replace("#",data[counter++]).Replace("$",	data [counter - 1 + startStars]);
					TextMeshExtensions.AdjustFontSize(GameObject.Find ("Goal").TextMesh (),true, LanguageManager.chosenLanguage=="_jp" ? false : true);
					GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
					GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
				}
				if (gameType.Contains ("Turns")) {
					GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = false;
					GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = false;
					GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, +0.680f, -0.2552f);
					GameObject.Find ("Goal").TextMesh ().text = typeText+" " + LanguageManager.aliensMovesText.Replace("#",data[counter++]).Replace("$",	data [counter - 1 + startStars]);
					TextMeshExtensions.AdjustFontSize(GameObject.Find ("Goal").TextMesh (),true, LanguageManager.chosenLanguage=="_jp" ? false : true);
					GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
					GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
				}
			}
			if (gameType.Contains ("Colle")) {
				if (gameType.Contains ("Time")) {
					GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = true;
					GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = true;
					GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f,  +0.2255f, -0.2552f);
					// Collect and Balance only show the fourth block line; the star-target lines
					// are not read for them.
					GameObject.Find ("Goal").TextMesh ().text = LanguageManager.inSecondsText.Replace("#",data [counter + 3]);
					TextMeshExtensions.AdjustFontSize(GameObject.Find ("Goal").TextMesh (),true, LanguageManager.chosenLanguage=="_jp" ? false : true);
					GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
					GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
				}
				if (gameType.Contains ("Turns")) {
					GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = true;
					GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = true;
					GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f,  +0.2255f, -0.2552f);
					GameObject.Find ("Goal").TextMesh ().text = LanguageManager.inMovesText.Replace("#",data [counter + 3]);
					TextMeshExtensions.AdjustFontSize(GameObject.Find ("Goal").TextMesh (),true, LanguageManager.chosenLanguage=="_jp" ? false : true);
					GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
					GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
				}
			}
			if (gameType.Contains ("Balance")) {
				if (gameType.Contains ("Time")) {
					GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = true;
					GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = true;
					GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f,  +0.2255f, -0.2552f);
					GameObject.Find ("Goal").TextMesh ().text = LanguageManager.inSecondsText.Replace("#",data [counter + 3]);
					TextMeshExtensions.AdjustFontSize(GameObject.Find ("Goal").TextMesh (),true, LanguageManager.chosenLanguage=="_jp" ? false : true);
					GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
					GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
				}
				if (gameType.Contains ("Turns")) {
					GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = true;
					GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = true;
					GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f,  +0.2255f, -0.2552f);
					GameObject.Find ("Goal").TextMesh ().text = LanguageManager.inMovesText.Replace("#",data [counter + 3]);
					TextMeshExtensions.AdjustFontSize(GameObject.Find ("Goal").TextMesh (),true, LanguageManager.chosenLanguage=="_jp" ? false : true);
					GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
					GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
				}
			}
			// Moves counter to the next type-name line: Jelly blocks are 12 lines long and all
			// others 4. An unknown type leaves counter one past its name, so the next pass reads
			// the following line as a type.
			switch (gameType) {
			case "ScoreInTurns":
				counter = blockStart + 4;
				break;
			case "ScoreInTime":
				counter = blockStart + 4;
				break;
			case "BringDownInTurns":
				counter = blockStart + 4;
				break;
			case "BringDownInTime":
				counter = blockStart + 4;
				break;
			case "CollectInTurns":
				counter = blockStart + 4;
				break;
			case "CollectInTime":
				counter = blockStart + 4;
				break;
			case "JellyInTurns":
				counter = blockStart + 12;
				break;
			case "JellyInTime":
				counter = blockStart + 12;
				break;
			case "RocketInTurns":
				counter = blockStart + 4;
				break;
			case "RocketInTime":
				counter = blockStart + 4;
				break;
			case "BalanceInTurns":
				counter = blockStart + 4;
				break;
			case "BalanceInTime":
				counter = blockStart + 4;
				break;
			case "DigInTurns":
				counter = blockStart + 4;
				break;
			case "DigInTime":
				counter = blockStart + 4;
				break;
			default:
				typeText = "Score ";
				break;
			}
		}


		// With two or more types, the goal label shows the type names joined with andText instead
		// of a per-type goal, and the font fit ignores the language here.
		if (numberGameTypes >= 2) {
			GameObject.Find ("Goal").transform.localPosition = new Vector3 (0.00154f, +0.680f, -0.2552f);
			GameObject.Find ("TypeOfGame").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("TypeOfGame2").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("Goal").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("Goal2").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("Goal").TextMesh ().text = joinedTypesText;
			TextMeshExtensions.AdjustFontSize(GameObject.Find ("Goal").TextMesh (), true, true);
			GameObject.Find ("Goal2").TextMesh ().text = GameObject.Find ("Goal").TextMesh ().text;
			GameObject.Find ("Goal2").TextMesh ().characterSize = GameObject.Find ("Goal").TextMesh ().characterSize;
		}


	}
	/// <summary>
	/// Plays the AudioSource on "musicGame" plus whatMusic, only while music is on.
	/// </summary>
	void MusicLooper(){
		if (SoundManager.musicOn) {
			GameObject.Find ("musicGame"+whatMusic).GetComponent<AudioSource>().Play();
		}
	}
	/// <summary>
	/// Adds each unmarked gem with krecemSe to brojLopticaKojeSeKrecu without clearing the list
	/// first, so a gem can be listed twice; brojac counts only this scan's additions. Bombs with
	/// bombCounter 0 that are not moving are collected along the way. When nothing moved, the list
	/// is replaced by an empty one, aktivneBombe and killBomb are reset, and each collected bomb is
	/// re-checked and given krecemSe. The next scan then finds it moving.
	/// </summary>
	void CheckLopticeKojeSeKrecu(){
		Debug.Log ("AAAAAAAAAAAAAAAAAAAAAA"+brojLopticaKojeSeKrecu);
		List<Vector2> aktivneBombeRadimo=null;
		int brojac=0;
		for (int i=0;i<brojKolona;i++) {
			for (int j = 0; j < brojVrsta; j++) {
				if (glavnaMatrica [i, j] != null) {
					if (!glavnaMatrica [i, j].markedForDestroy && glavnaMatrica [i, j].krecemSe) {
						brojLopticaKojeSeKrecu.Add (glavnaMatrica [i, j]);
						brojac++;
					}



					// Unlike the test above, this one does not look at markedForDestroy.
					if (glavnaMatrica [i, j].tipLoptice.gemType==GemTypeEnum.Bomb && glavnaMatrica [i, j].bombCounter == 0&&!glavnaMatrica[i,j].krecemSe) {
						if (aktivneBombeRadimo == null) {
							aktivneBombeRadimo = new List<Vector2> ();
						}
						aktivneBombeRadimo.Add (new Vector2 (i,j));
					}
				}
			}
		}
			Debug.Log (brojac+"AAAAAAAAAAAAAAAAAAAAAA"+brojLopticaKojeSeKrecu);
		if (brojac == 0) {
			aktivneBombe = 0;
			killBomb = false;
			brojLopticaKojeSeKrecu=new List<GemScript>();
			if (aktivneBombeRadimo != null) {
				foreach (Vector2 v in aktivneBombeRadimo) {
					int x = (int)v.x;
					int y = (int)v.y;
					if(glavnaMatrica [x, y].tipLoptice.gemType==GemTypeEnum.Bomb && glavnaMatrica[x,y].bombCounter==0 &&!glavnaMatrica[x,y].krecemSe){
						glavnaMatrica [x, y].krecemSe = true;
					}
				}

			}
		}
	}
	/// <summary>
	/// Only clears killBomb.
	/// </summary>
	void NadjiBombe(){

		killBomb = false;


	}
	/// <summary>
	/// SetMissionText runs once up front; nothing counts until firsClick is set, which is polled
	/// every two frames.
	/// </summary>
	IEnumerator gameCountDown(){

		SetMissionText ();
		while (!firsClick) {
			yield return null;
			yield return null;
		}
		while (true) {
			yield return null;

			// paused is checked before the one-second wait, so a pause that starts during the wait
			// still lets that second count.
			if (!paused) {
				yield return new WaitForSeconds (1);

				secondsSoFar--;

				SetMissionText ();
				// From 10 down, the remaining seconds are shown and animated each tick, and above
				// 10 the countdown is hidden. The sound starts at exactly 10.
				if (secondsSoFar <= 10) {
					odbrojavanje.TextMesh ().text = secondsSoFar.ToString ();
					odbrojavanje.GetComponent<Animation> ().Play ();
				} else {
					if (odbrojavanje.GetComponent<Renderer> ().enabled)
						odbrojavanje.GetComponent<Renderer> ().enabled = false;
				}
				if (secondsSoFar == 10&&SoundManager.soundOn) {
					GameObject.Find ("soundCountDown").GetComponent<AudioSource>().Play ();
				}
				// The loop ends only when secondsSoFar lands exactly on 0.
				if (secondsSoFar == 0) {
					GameObject.Find ("soundCountDown").GetComponent<AudioSource>().Stop ();
					break;
				}
			}
		}
		yield return new WaitForSeconds (1.5f);
		odbrojavanje.GetComponent<Renderer>().enabled = false;
		// potezDozvoljen is forced false. The loop then waits until no gem is queued as moving and
		// other code sets potezDozvoljen true again, so the result is judged on a settled board.
		potezDozvoljen = false;
		while (brojLopticaKojeSeKrecu.Count != 0 || !potezDozvoljen) {
			
			yield return null;
			yield return null;
		}
		// Only points-in-time levels can be won when time runs out, and only with score above
		// levelScoreCap; every other timed level fails.
		if (LevelTypeContains (GameTypes.PointsTime)) {
			if (score > levelScoreCap) {
				
				ProveriPobedu ();
			} else {
				AnimiranjeKrajaFail ();
			}

		}else{
			AnimiranjeKrajaFail ();
		}
	}
	/// <summary>
	/// Spreads contagion to at most one gem per call. Nothing happens before the first move or
	/// second is used up, while movesSoFar or secondsSoFar still equals its start value.
	/// </summary>
	void InicirajNovu(){
		if (IsTurnMission()) {
			if (movesSoFar == startMoves) {
				return;
			}

		} else {
			if(	secondsSoFar==startSeconds){
				
				return;
			}
		}
		// The scan starts at a random cell and wraps. y advances brojVrsta times per column and so
		// returns to its start, then x advances, so every cell is visited once. Example: with 3
		// columns and a start at x 2, columns are visited in the order 2, 0, 1.
		int x = UnityEngine.Random.Range (0, brojKolona);
		int y = UnityEngine.Random.Range (0, brojVrsta);

		for (int i = 0; i < brojKolona; i++) {
			for (int j = 0; j < brojVrsta; j++) {
				if (glavnaMatrica [x, y] != null && !glavnaMatrica [x, y].markedForDestroy &&glavnaMatrica[x,y].tipLoptice.GemType==GemTypeEnum.Contagious) {

					bool moze=true;
					// Direction 0 does nothing, so five tries cover the four directions from any
					// start.
					int where = UnityEngine.Random.Range (0, 5);
					int brojPokusaja = 0;
					do {
						brojPokusaja++;
						switch (where) {
						case 1:
							// The first valid neighbour is converted and the method returns at
							// once, which skips checkForAvaiableMoves.
							if (x + 1 < brojKolona && glavnaMatrica [x + 1, y] != null && !glavnaMatrica [x + 1, y].markedForDestroy && glavnaMatrica [x + 1, y].tipLoptice.CanBeContagious ()) {
								glavnaMatrica [x + 1, y].switchToContagiuos ();
								moze = false;
								return;
							}
							break;
						case 2:
							if (x - 1 >= 0 && glavnaMatrica [x - 1, y] != null && !glavnaMatrica [x - 1, y].markedForDestroy && glavnaMatrica [x - 1, y].tipLoptice.CanBeContagious ()) {
								glavnaMatrica [x - 1, y].switchToContagiuos ();
								moze = false;
								return;
							}
							break;
						case 3:
							if (y + 1 < brojVrsta && glavnaMatrica [x, y + 1] != null && !glavnaMatrica [x, y + 1].markedForDestroy && glavnaMatrica [x, y + 1].tipLoptice.CanBeContagious ()) {
								glavnaMatrica [x, y + 1].switchToContagiuos ();
								moze = false;
								return;
							}
							break;
						case 4:
							if (y - 1 >= 0 && glavnaMatrica [x, y - 1] != null && !glavnaMatrica [x, y - 1].markedForDestroy&&glavnaMatrica[x,y-1].tipLoptice.CanBeContagious()) {
								glavnaMatrica [x, y - 1].switchToContagiuos ();
								moze = false;
								return;
							}
							break;
						default:
							break;
						}
						where = (where + 1) % 5;
					} while (moze && brojPokusaja < 5); 


				}
				y = (y + 1) % brojVrsta;
			}
			x = (x + 1) % brojKolona;
		}
		// Reached only when no contagious gem could spread.
		checkForAvaiableMoves();
	}
}
