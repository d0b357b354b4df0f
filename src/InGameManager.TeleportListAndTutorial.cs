/*
 * Teleport path bookkeeping, a stone check on one board row, and the scripted tutorials, all
 * working on InGameManager's shared state. NastaviListu follows a gem path through teleporters,
 * marking cells in glavnaMatrica. SortTpList reorders the resulting _teleportList, and
 * CheckDirection reads a teleport path string. TutorialHandler and TutorialHandler2 set up the
 * tutorial overlay, zero the overlay material's alpha and start the matching coroutine by name.
 * The coroutines then fade that alpha, open and close the move gate potezDozvoljen, and poll
 * brojLopticaKojeSeKrecu to learn when the player's move has begun and when the board has settled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class InGameManager : MonoBehaviour {

	/// <summary>
	/// Sort key used by SortTpList: the column (x) of the path's first point; an empty list throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	int PathColumn(List<Vector2> vec){
		return (int)vec[0].x;
	}

	/// <summary>
	/// True only for a path that runs straight through one column, with points in order from row 0.
	/// For example, with brojKolona = 3, [(2,0),(2,1),(2,2)] passes, while [(2,1),(2,2),(2,3)] or
	/// any list with a different x fails.
	/// </summary>
	bool IsInColumn(List<Vector2> vec){
		// The length is compared with brojKolona even though the points walk down rows.
		if(vec.Count != brojKolona)
			return false;
		// consCol holds the x of the first point and -1 means not yet set; counter is the last row
		// accepted, so the first point must be row 0.
		int consCol=-1;
		int counter=-1;
		foreach(Vector2 v in vec){
			if(consCol != -1){
				if((int)v.x == consCol){
				}else{
					return false;
				}
			}else{
				consCol = (int)v.x;
			}
			// Each y must be exactly one more than the previous: 0,1,2,... Any gap, repeat or
			// reversal returns false at once.
			if(counter+1 == (int)v.y)
				counter++;
			else
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Puts every full-column path first, ordered by ascending column, followed by the remaining
	/// paths ordered by descending length. _teleportList ends up as the sameCol list object itself.
	/// </summary>
	void SortTpList(){
		List<int> indexToRemove = new List<int>();
		List<List<Vector2>> sameCol = new List<List<Vector2>>();
		for(int i=0;i<_teleportList.Count;i++){
			if(IsInColumn(_teleportList[i])){
				sameCol.Add(_teleportList[i]);
				indexToRemove.Add(i);
			}
		}
		
		// Removes from the highest index down so that each removal does not shift the indices
		// still waiting to be removed.
		for(int i=indexToRemove.Count-1;i>=0;i--)
			_teleportList.RemoveAt(indexToRemove[i]);
		
		// Exchange sort by PathColumn, ascending; it swaps whole lists and does not keep the
		// original order of equal columns.
		for(int i=0;i<sameCol.Count-1;i++){
			for(int j=1+i;j<sameCol.Count;j++){
				if(PathColumn(sameCol[i]) > PathColumn(sameCol[j])){
					List<Vector2> corSame = sameCol[i];
					sameCol[i] = sameCol[j];
					sameCol[j] = corSame;
				}
			}
		}
		
		// Same exchange pattern, but longest path first: a 5-point path ends up ahead of a 3-point
		// one.
		for(int i=0;i<_teleportList.Count-1;i++){
			for(int j=1+i;j<_teleportList.Count;j++){
				if(_teleportList[i].Count < _teleportList[j].Count){
					List<Vector2> corSame = _teleportList[i];
					_teleportList[i] = _teleportList[j];
					_teleportList[j] = corSame;
				}
					
			}
		}
		
		// Non-column paths go after the column paths, so column paths always come first.
		for(int i =0;i<_teleportList.Count;i++)
			sameCol.Add(_teleportList[i]);
		
		_teleportList = new List<List<Vector2>>();
		
		_teleportList = sameCol;
	}

	/// <summary>
	/// Extends nastavak from the exit of the teleporter at (i,j), then walks to higher rows in that
	/// column. A cell already marked cuSeKrecem ends the walk. A cell that only holds another
	/// teleporter's exit is not added and ends the walk. A cell holding a teleporter entrance is
	/// added and followed recursively. Every added cell is marked cuSeKrecem, and the same list
	/// instance is mutated and returned.
	/// </summary>
	List<Vector2> NastaviListu(int i,int j, List<Vector2> nastavak){
		int par1i = teleporteri[i+""+j].x1;//Gde god se loptica zavrsi ognadja ce se zavrsiti.
		// Keys are the two coordinates concatenated as text, so (1,2) looks up "12"; a missing key
		// throws KeyNotFoundException.
		int par1j = teleporteri[i+""+j].y1;
		bool nemaVise = false;
		bool nemaVise2 = false;
		int counter = 0;
		
		// The exit cell is marked before the walk, so later walks that reach it stop there.
		glavnaMatrica[par1i,par1j].cuSeKrecem = true;
		nastavak.Add(new Vector2(par1i,par1j));
		for(int a=par1j+1;a<brojVrsta;a++){
			// An already marked cell ends the path without being added.
			if(!glavnaMatrica[par1i,a].cuSeKrecem){
				// Every teleporter is scanned for each cell. nemaVise2 means some teleporter exits
				// here; nemaVise means a teleporter entrance sits here.
				foreach(KeyValuePair<string,TeleporterClass> entry in teleporteri){
					if(entry.Value.x1 == par1i && entry.Value.y1 == a){
						nemaVise2 = true;
					}
					if(entry.Key == par1i+""+a)
						nemaVise = true;//Nema vise teleporta.
				}
				// Neither flag set: an ordinary cell, so it is marked, added and the walk
				// continues.
				if(!nemaVise && !nemaVise2){
					glavnaMatrica[par1i,a].cuSeKrecem = true;
					nastavak.Add(new Vector2(par1i,a));
					counter++;
				}else{
					
					if(nemaVise){//Nasao teleport.
						glavnaMatrica[par1i,a].cuSeKrecem = true;
						nastavak.Add(new Vector2(par1i,a));
						counter++;
						// The recursive call continues from this entrance's exit, and its result
						// becomes the result of this call.
						return NastaviListu(par1i,a,nastavak);
					}else{//Ako je drugi teleporter stavljaj u listu i pri tome false.
						// Only another exit is here: it is neither added nor marked.
						return nastavak;
					}
				}
				}else{
					return nastavak;
				}
		}
		// Reached when the walk passes the last row (brojVrsta - 1), or at once when the exit is
		// already on the last row.
		return nastavak;
	}
	
	/// <summary>
	/// Returns false as soon as a live gem (non-null, not markedForDestroy) in row firstRow is a
	/// stone; an empty or stone-free row returns true. Update uses this before counting a dig level
	/// as cleared.
	/// </summary>
	bool CheckFirstRow(){
		bool stonic = true;
		for(int j=0;j<brojKolona;j++){
			if(glavnaMatrica[j,firstRow] != null && !glavnaMatrica[j,firstRow].markedForDestroy){
				if(glavnaMatrica[j,firstRow].tipLoptice.IsStone()){
					stonic = false;
					break;
				}
			}
		}
		return stonic;
	}

	/// <summary>
	/// Sets up the step-by-step tutorial. For world 1 it chooses the text, the small hint position
	/// and the darkened layers by level, blocks moves, and hands off to TutorijalMethod.
	/// </summary>
	void TutorialHandler(){
		// World 1 levels other than 6 mark the tutorial active. With override 0 the move budget is
		// also forced to 10 moves.
		if(LoadLevel != 6 && LoadWorld == 1){
			tutorijalActive = true;
			tutorijalOnThisLevel = true;
			if(tutorijalNededOverride == 0){
				movesSoFar = startMoves = 10;
			}
		}
		// Override 1 keeps the holder hidden and also skips the small hint animations later in
		// TutorijalMethod.
		if (tutorijalNededOverride != 1)
			tutorijalHolder.SetActive (true);
		// Moves stay blocked until TutorijalMethod sets potezDozvoljen after the 1.3 s delay.
		potezDozvoljen = false;
		if(LoadLevel == 1 && LoadWorld == 1){
			GameObject.Find("tutText").TextMesh().text = LanguageManager.swipeLRText;
		}else if(LoadLevel == 2 && LoadWorld == 1){
			GameObject.Find("tutText").TextMesh().text = LanguageManager.swipe4Text;
		}else if(LoadLevel == 3 && LoadWorld == 1){
			GameObject.Find("tutText").TextMesh().text = LanguageManager.swipeLText;
		}else if(LoadLevel == 4 && LoadWorld == 1){
			GameObject.Find("tutText").TextMesh().text = LanguageManager.swipe5Text;
		}else if(LoadLevel == 5 && LoadWorld == 1){
			GameObject.Find("tutText").TextMesh().text = LanguageManager.combine2Text;
		}else if(LoadLevel == 6 && LoadWorld == 1){
			GameObject.Find("tutText").TextMesh().text = LanguageManager.destroyJText;
		}else if(tutorijalNededOverride == 1){
			GameObject.Find("tutText").TextMesh().text = LanguageManager.collectStuffText;
		}
		// The second argument is false only when the chosen language is "_jp"; every other
		// language passes true.
		GameObject.Find("tutText").TextMesh().AdjustFontSize(true,LanguageManager.chosenLanguage == "_jp" ? false : true);
		if(LoadLevel == 1 && LoadWorld == 1){
			GameObject.Find("Tutorial mali holder").transform.localPosition = new Vector3(-20.34677f, -7.328f,-21.98979f);
		}else if(LoadLevel == 2 && LoadWorld == 1){
			GameObject.Find("Tutorial mali holder").transform.localPosition = new Vector3(-18.4677f, -7.15f,-21.98979f);
		}else if(LoadLevel == 3 && LoadWorld == 1){
			GameObject.Find("Tutorial mali holder").transform.localPosition = new Vector3(-18.4677f, -7.15f,-21.98979f);
		}else if(LoadLevel == 4 && LoadWorld == 1){
			GameObject.Find("Tutorial mali holder").transform.localPosition = new Vector3(-17.4677f, -4.15f,-21.98979f);
		}else if(LoadLevel == 5 && LoadWorld == 1){
			GameObject.Find("Tutorial mali holder").transform.localPosition = new Vector3(-18.36949f, -7.36726f,-21.98979f);
		}
		// For levels 2 to 5, moves the darkening holder and toggles renderers and colliders on the
		// numbered "Tamni lejer" objects; level 3 also rotates the holder by 180 degrees.
		if(LoadLevel == 2 && LoadWorld == 1){
			GameObject.Find("Tutorial zatamljenje holder").transform.localPosition = new Vector3(-5.074f, -6.382f , -22.01f);
			GameObject.Find("Tamni lejer1").GetComponent<Renderer>().enabled = false;
			GameObject.Find("Tamni lejer4").GetComponent<Collider>().enabled = true;
		}
		if(LoadLevel == 3 && LoadWorld == 1){
			GameObject.Find("Tutorial zatamljenje holder").transform.localPosition = new Vector3(-3.043f, -4.419f , -22.01f);
			GameObject.Find("Tutorial zatamljenje holder").transform.rotation = Quaternion.Euler(0,0,180);
			GameObject.Find("Tamni lejer1").GetComponent<Renderer>().enabled = false;
			GameObject.Find("Tamni lejer7").GetComponent<Renderer>().enabled = false;
			GameObject.Find("Tamni lejer4").GetComponent<Collider>().enabled = false;
			GameObject.Find("Tamni lejer2").GetComponent<Collider>().enabled = true;
			GameObject.Find("Tamni lejer6").GetComponent<Collider>().enabled = true;
		}
		if(LoadLevel == 4 && LoadWorld == 1){
			GameObject.Find("Tutorial zatamljenje holder").transform.localPosition = new Vector3(-7.119398f, -1.319f , -22.01f);
			GameObject.Find("Tutorial zatamljenje holder").transform.rotation = Quaternion.identity;
			GameObject.Find("Tamni lejer1").GetComponent<Renderer>().enabled = false;
			GameObject.Find("Tamni lejer5").GetComponent<Renderer>().enabled = false;
		}
		if(LoadLevel == 5 && LoadWorld == 1){
			GameObject.Find("Tutorial zatamljenje holder").transform.localPosition = new Vector3(-5.119398f, -6.389f , -22.01f);
			GameObject.Find("Tamni lejer2").GetComponent<Renderer>().enabled = true;
			GameObject.Find("Tamni lejer4").GetComponent<Renderer>().enabled = true;
		}
		// Alpha starts at 0 so the coroutine's fade-in begins from fully transparent.
		tutorialMaterijal.color = new Color(0,0,0,0);
		// Started by name, so it can also be stopped by name.
		StartCoroutine("TutorijalMethod");
	}

	/// <summary>
	/// Simpler tutorial chosen only by tutorijalNededOverride (1 to 4). Other values leave whatever
	/// text tutText already had.
	/// </summary>
	void TutorialHandler2(){
		tutorijalActive = true;
		tutorijalHolder.SetActive(true);
		if(tutorijalNededOverride == 1){
			GameObject.Find("tutText").TextMesh().text = LanguageManager.collectStuffText;
		}
		if(tutorijalNededOverride == 2){
			GameObject.Find("tutText").TextMesh().text = LanguageManager.stopRocketText;
		}
		if(tutorijalNededOverride == 3){
			GameObject.Find("tutText").TextMesh().text = LanguageManager.balanceTutorialText;
		}
		if(tutorijalNededOverride == 4){
			GameObject.Find("tutText").TextMesh().text = LanguageManager.digTutText;
		}
		GameObject.Find("tutText").TextMesh().AdjustFontSize(true,LanguageManager.chosenLanguage == "_jp" ? false : true);
		// Layers 2, 3, 4 and 6 are both shown and given colliders.
		GameObject.Find("Tamni lejer2").GetComponent<Renderer>().enabled = true;
		GameObject.Find("Tamni lejer3").GetComponent<Renderer>().enabled = true;
		GameObject.Find("Tamni lejer4").GetComponent<Renderer>().enabled = true;
		GameObject.Find("Tamni lejer6").GetComponent<Renderer>().enabled = true;
		GameObject.Find("Tamni lejer2").GetComponent<Collider>().enabled = true;
		GameObject.Find("Tamni lejer3").GetComponent<Collider>().enabled = true;
		GameObject.Find("Tamni lejer4").GetComponent<Collider>().enabled = true;
		GameObject.Find("Tamni lejer6").GetComponent<Collider>().enabled = true;
		tutorialMaterijal.color = new Color(0,0,0,0);
		StartCoroutine("TutorijalMethod2");
	}

	/// <summary>
	/// Waits 1.3 s, fades the overlay in, waits for one mouse release, fades it out, then hides the
	/// holder and clears tutorijalActive.
	/// </summary>
	IEnumerator TutorijalMethod2(){
		yield return new WaitForSeconds(1.3f);
		GameObject.Find("Tutorial tekst").GetComponent<Animation>().Play("Tutorijal2");
		// Adds 0.01 per frame, so the fade-in from 0 takes about 70 frames.
		while (tutorialMaterijal.color.a < 0.7f){
			tutorialMaterijal.color = new Color(0,0,0,tutorialMaterijal.color.a + 0.01f);
			yield return new WaitForEndOfFrame();
		}
		
		// Any release anywhere counts; GetMouseButtonUp is true only in the frame of release, so
		// the condition is checked every frame.
		while(!Input.GetMouseButtonUp(0))
			yield return null;
		
		GameObject.Find("Tutorial tekst").GetComponent<Animation>().Play("Tutorijal odlazi 2");
		// Removes 0.02 per frame: about 35 frames from 0.7 down to 0 or just below.
		while (tutorialMaterijal.color.a > 0f){
			tutorialMaterijal.color = new Color(0,0,0,tutorialMaterijal.color.a - 0.02f);
			yield return new WaitForEndOfFrame();
		}
		// Once inactive, GameObject.Find no longer returns this holder, so any later lookup of it
		// by name gets null.
		GameObject.Find("Tutorial zatamljenje holder").SetActive(false);
		tutorijalActive = false;
	}

	IEnumerator TutorijalMethod(){
		yield return new WaitForSeconds(1.3f);//Waiting for first gems fall.
		GameObject.Find("Tutorial tekst").GetComponent<Animation>().Play("Tutorijal");
		if (tutorijalNededOverride != 1)
			GameObject.Find("Interfejs dodaci_1").GetComponent<Animation>().Play("Tutorial mali dolazi");
		// Checks LoadLevel 4 alone, not the world; otherwise the horizontal hint is queued unless
		// the override is 1.
		if(LoadLevel == 4){
			GameObject.Find("Interfejs dodaci_1").GetComponent<Animation>().PlayQueued("Tutorial mali vertikala");
		}else if (tutorijalNededOverride != 1)
			GameObject.Find("Interfejs dodaci_1").GetComponent<Animation>().PlayQueued("Tutorial mali horizontala");
		potezDozvoljen = true;//Da bi se mogla izvrsiti rotacija.
		// Same fade-in as TutorijalMethod2; moves are already allowed during it.
		while (tutorialMaterijal.color.a < 0.7f){
			tutorialMaterijal.color = new Color(0,0,0,tutorialMaterijal.color.a + 0.01f);
			yield return new WaitForEndOfFrame();
		}
		
		// The first move is taken as started once at least 3 gems are moving; the count is polled
		// every second frame.
		while(brojLopticaKojeSeKrecu.Count<3){
			yield return null;
			yield return null;
		}
		//Waiting for first rotation to begin, should be set accordingly to rotation timers in GemScript.
		potezDozvoljen = false;
		
		// Override 1 stops the sequence here, before the fade-out and the second step.
		if(tutorijalNededOverride == 1){
			GameObject.Find("Tutorial tekst").GetComponent<Animation>().Play("Tutorijal odlazi");
			yield break;
		}else{
			if (tutorijalNededOverride != 1){
				// Colliders on all seven layers go on while the first move resolves.
				GameObject.Find("Tamni lejer1").GetComponent<Collider>().enabled = true;
				GameObject.Find("Tamni lejer2").GetComponent<Collider>().enabled = true;
				GameObject.Find("Tamni lejer3").GetComponent<Collider>().enabled = true;
				GameObject.Find("Tamni lejer4").GetComponent<Collider>().enabled = true;
				GameObject.Find("Tamni lejer5").GetComponent<Collider>().enabled = true;
				GameObject.Find("Tamni lejer6").GetComponent<Collider>().enabled = true;
				GameObject.Find("Tamni lejer7").GetComponent<Collider>().enabled = true;
			}
		}
		potezDozvoljen = false;
		while (tutorialMaterijal.color.a > 0f){
			tutorialMaterijal.color = new Color(0,0,0,tutorialMaterijal.color.a - 0.02f);
			yield return new WaitForEndOfFrame();
		}
		potezDozvoljen = false;
		if (tutorijalNededOverride != 1)
			GameObject.Find("Interfejs dodaci_1").GetComponent<Animation>().Play("Tutorial mali odlazi");
		// Waits until no gem is moving, then 0.5 s more, before the second step is shown.
		while(brojLopticaKojeSeKrecu.Count != 0){
			yield return null;
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);//Wait for reaction of the gems.
		//Start second tutorial :D.
		if(LoadLevel == 1 && LoadWorld == 1){
			// For world 1 levels 1 to 4, the second step first removes colliders 6 and 3, then
			// sets new text and positions.
			GameObject.Find("Tamni lejer6").GetComponent<Collider>().enabled = false;
			GameObject.Find("Tamni lejer3").GetComponent<Collider>().enabled = false;
			GameObject.Find("tutText").TextMesh().text = LanguageManager.swipeUDText;
			GameObject.Find("tutText").TextMesh().AdjustFontSize(true,LanguageManager.chosenLanguage == "_jp" ? false : true);
			GameObject.Find("Tutorial zatamljenje holder").transform.localPosition = new Vector3(-5.107f, -4.432f , -22.01f);//Set on Orientation change
			GameObject.Find("Tutorial zatamljenje holder").transform.rotation = Quaternion.identity;
			GameObject.Find("Tutorial mali holder").transform.localPosition = new Vector3(-16.24966f, -6.664328f,-21.98979f);
			GameObject.Find("Interfejs dodaci_1").GetComponent<Animation>().Play("Tutorial mali dolazi");
			GameObject.Find("Interfejs dodaci_1").GetComponent<Animation>().PlayQueued("Tutorial mali vertikala");
		}else if(LoadLevel == 2 && LoadWorld == 1){
			GameObject.Find("Tamni lejer6").GetComponent<Collider>().enabled = false;
			GameObject.Find("Tamni lejer3").GetComponent<Collider>().enabled = false;
			GameObject.Find("Tamni lejer1").GetComponent<Renderer>().enabled = true;
			GameObject.Find("tutText").TextMesh().text = LanguageManager.matchSameCText;
			GameObject.Find("tutText").TextMesh().AdjustFontSize(true,LanguageManager.chosenLanguage == "_jp" ? false : true);
			GameObject.Find("Tutorial zatamljenje holder").transform.localPosition = new Vector3(-7.1045f, -7.447134f , -22.01f);//Set on Orientation change
			GameObject.Find("Tutorial zatamljenje holder").transform.rotation = Quaternion.identity;
			GameObject.Find("Tutorial mali holder").transform.localPosition = new Vector3(-17.714966f, -10.19328f,-21.98979f);
			GameObject.Find("Interfejs dodaci_1").GetComponent<Animation>().Play("Tutorial mali dolazi");
			GameObject.Find("Interfejs dodaci_1").GetComponent<Animation>().PlayQueued("Tutorial mali vertikala");
		}else if(LoadLevel == 3 && LoadWorld == 1){
			GameObject.Find("Tamni lejer6").GetComponent<Collider>().enabled = false;
			GameObject.Find("Tamni lejer3").GetComponent<Collider>().enabled = false;
			GameObject.Find("Tamni lejer7").GetComponent<Renderer>().enabled = true;
			GameObject.Find("Tamni lejer1").GetComponent<Renderer>().enabled = true;
			GameObject.Find("tutText").TextMesh().text = LanguageManager.matchSameCText;
			GameObject.Find("tutText").TextMesh().AdjustFontSize(true,LanguageManager.chosenLanguage == "_jp" ? false : true);
			GameObject.Find("Tutorial zatamljenje holder").transform.localPosition = new Vector3(-7.1045f, -7.447134f , -22.01f);//Set on Orientation change
			GameObject.Find("Tutorial zatamljenje holder").transform.rotation = Quaternion.identity;
			GameObject.Find("Tutorial mali holder").transform.localPosition = new Vector3(-17.714966f, -10.19328f,-21.98979f);
			GameObject.Find("Interfejs dodaci_1").GetComponent<Animation>().Play("Tutorial mali dolazi");
			GameObject.Find("Interfejs dodaci_1").GetComponent<Animation>().PlayQueued("Tutorial mali vertikala");
		}else if(LoadLevel == 4 && LoadWorld == 1){
			GameObject.Find("Tamni lejer6").GetComponent<Collider>().enabled = false;
			GameObject.Find("Tamni lejer3").GetComponent<Collider>().enabled = false;
			GameObject.Find("Tamni lejer5").GetComponent<Renderer>().enabled = true;
			GameObject.Find("Tamni lejer1").GetComponent<Renderer>().enabled = true;
			GameObject.Find("Tamni lejer2").GetComponent<Renderer>().enabled = true;
			GameObject.Find("Tamni lejer4").GetComponent<Renderer>().enabled = true;
			GameObject.Find("tutText").TextMesh().text = LanguageManager.matchSpecialText;
			GameObject.Find("tutText").TextMesh().AdjustFontSize(true,LanguageManager.chosenLanguage == "_jp" ? false : true);
			GameObject.Find("Tutorial zatamljenje holder").transform.localPosition = new Vector3(-7.1045f, -1.447134f , -22.01f);//Set on Orientation change
			GameObject.Find("Tutorial zatamljenje holder").transform.rotation = Quaternion.identity;
			GameObject.Find("Tutorial mali holder").transform.localPosition = new Vector3(-17.14966f, -4.19328f,-21.98979f);
			GameObject.Find("Interfejs dodaci_1").GetComponent<Animation>().Play("Tutorial mali dolazi");
			GameObject.Find("Interfejs dodaci_1").GetComponent<Animation>().PlayQueued("Tutorial mali vertikala");
		}
		//Osvetli tablu.
		if(LoadLevel != 5 && LoadLevel != 6 && tutorijalNededOverride != 1){
			while (tutorialMaterijal.color.a < 0.7f){
				tutorialMaterijal.color = new Color(0,0,0,tutorialMaterijal.color.a + 0.01f);
				yield return new WaitForEndOfFrame();
				// Forces the gate shut on every fade frame, so no move can start before the
				// fade-in ends.
				potezDozvoljen = false;
			}
			//Waiting for second rotation to begin, should be set accordingly to rotation timers in GemScript.
			potezDozvoljen = true;
			// The second move is again detected by at least 3 moving gems.
			while(brojLopticaKojeSeKrecu.Count<3){
				yield return null;
				yield return null;
			}
			
			while (tutorialMaterijal.color.a > 0f){
				tutorialMaterijal.color = new Color(0,0,0,tutorialMaterijal.color.a - 0.02f);
				yield return new WaitForEndOfFrame();
			}
			GameObject.Find("Interfejs dodaci_1").GetComponent<Animation>().Play("Tutorial mali odlazi");
		}
		// Moves are allowed again and the overlay holder is hidden unless the override is 1.
		potezDozvoljen = true;//Resetuj da se moze svuda.
		//Zatamni table.
		if (tutorijalNededOverride != 1)
			GameObject.Find("Tutorial zatamljenje holder").SetActive(false);
		// Default completion text; world 1 levels 5 and 6 replace it.
		GameObject.Find("tutText").TextMesh().text = LanguageManager.GJKeepText;
		if(LoadLevel == 5 && LoadWorld == 1){
			GameObject.Find("tutText").TextMesh().text = LanguageManager.GJComText;
		}
		if(LoadLevel == 6 && LoadWorld == 1){
			GameObject.Find("tutText").TextMesh().text = LanguageManager.GJJellyText;
		}
		GameObject.Find("tutText").TextMesh().AdjustFontSize(true,LanguageManager.chosenLanguage == "_jp" ? false : true);
		//Tutorijal odlazi.. Set with a reaction (GJ text).
		while(!Input.GetMouseButtonDown(0)){
			yield return null;
			if(Input.GetMouseButtonDown(0))
				break;
			yield return null;
		}
		yield return new WaitForSeconds(1.5f);
		GameObject.Find("Tutorial tekst").GetComponent<Animation>().Play("Tutorijal odlazi");
		// tutorijalActive is cleared only here, at the end of the full sequence.
		tutorijalActive = false;
	}

	/// <summary>
	/// Splits a path on "|teleport|" and compares the first number of the last entry before the
	/// chosen marker with that of the first entry after it. For "3:1|3:2|teleport|5:0|5:1", 3 &lt;
	/// 5 gives true; equal or larger gives false. int.Parse throws on any non-numeric field.
	/// </summary>
	bool CheckDirection(string str){
		string[] tpDelim = str.Split(new string[]{"|teleport|"},StringSplitOptions.None);
		// Exactly one marker: the parts before and after it are compared.
		if(tpDelim.Length == 2){//Moze se naci samo 1 ili 2 teleporta!!!
			string[] executedLoc = tpDelim[0].Split('|');
			string[] exitLoc = tpDelim[1].Split('|');
			if(int.Parse(executedLoc[executedLoc.Length-1].Split(':')[0]) < int.Parse(exitLoc[0].Split(':')[0])){
				return true;
			}else{
				return false;
			}
		}else{
			// Several markers: only the last teleport is compared. The string must contain at
			// least one marker; with none, Length - 2 is -1 and the index throws.
			string[] executedLoc = tpDelim[tpDelim.Length-2].Split('|');
			string[] exitLoc = tpDelim[tpDelim.Length-1].Split('|');
			if(int.Parse(executedLoc[executedLoc.Length-1].Split(':')[0]) < int.Parse(exitLoc[0].Split(':')[0])){
				return true;
			}else{
				return false;
			}
		}
	}

}
