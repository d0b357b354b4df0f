/*
 * Handles the player's two-tap gem swap on the board grid glavnaMatrica, and what happens around a
 * cleared cell. selektujemLopticu is called with isStart true to pick a gem, then with isStart
 * false for the target. An adjacent, accepted pair is swapped in the grid at once, and both gems
 * are queued in brojLopticaKojeSeKrecu with motion data. A rejected pair is animated out and back,
 * and DozvoliPotez re-enables input later through Invoke. NotifyNeighbours reacts to a cleared
 * cell by breaking stones next to it, queuing special gems or stunning jumpers. RaycastFunct and
 * AnimateButton serve touch input by picking the object under a screen point and scaling a pressed
 * button.
 */
using UnityEngine;
using System.IO;
using System;
using System.Linq;


public partial class InGameManager : MonoBehaviour {
	
	/// <summary>
	/// Wraps one GemScript array in a serializable class so it can be one element of an outer
	/// serialized array, since Unity's serializer does not handle jagged or multidimensional arrays
	/// directly.
	/// </summary>
	[System.Serializable]
	public class MyArray
	{
		[SerializeField]
		public GemScript[] myArray;
		
		public MyArray(int brojKolona)
		{
			myArray = new GemScript[brojKolona];
		}
	}
		
	/// <summary>
	/// Notify the neighbours.
	/// </summary>
	/// <param name="pozition">Pozition.</param>
	public void NotifyNeighbours(Vector2 pozition){
		//gore
		if (pozition.y + 1 < brojVrsta) {
						// Reacts to the cell at pozition being cleared by visiting its four
						// orthogonal neighbours: up (y+1), down (y-1), right (x+1), then left
						// (x-1). A neighbour is skipped when it is off the grid, empty or already
						// marked for destruction. The int casts truncate the float coordinates, so
						// callers pass whole-number grid positions. All four direction blocks
						// repeat the same rules, so a change to one has to be made in all four.
						if (glavnaMatrica [(int)pozition.x, (int)pozition.y + 1] != null)
								if (glavnaMatrica [(int)pozition.x, (int)pozition.y + 1].markedForDestroy != true) {
										// The stone test comes first in the else-if chain, so an
										// unchecked stone only gets BreakStone. A stone already
										// flagged vecProverena falls through to the type checks
										// below.
										if (glavnaMatrica [(int)pozition.x, (int)pozition.y + 1].tipLoptice.IsStone() && glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].vecProverena == false )
											glavnaMatrica [(int)pozition.x, (int)pozition.y + 1].BreakStone ();
										else if (glavnaMatrica [(int)pozition.x, (int)pozition.y + 1].tipLoptice.GemType == GemTypeEnum.Contagious) {
												// vecProverena stops the same gem from being queued
												// twice when two cleared cells share it as a
												// neighbour. Once set here, it stays set until code
												// elsewhere clears it.
												if (glavnaMatrica [(int)pozition.x, (int)pozition.y + 1].vecProverena == false)
												{
														// Queuing the gem and setting krecemSe, lanacUspesan
														// and redniBrojUlancu 1 makes it act like the first
														// link of a successful chain. destroyedContagious
														// records that a contagious gem was hit, and
														// selektujemLopticu resets it on each accepted swap.
														brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x, (int)pozition.y + 1]);
														glavnaMatrica [(int)pozition.x, (int)pozition.y + 1].krecemSe = true;
														glavnaMatrica [(int)pozition.x, (int)pozition.y + 1].lanacUspesan = true;
														glavnaMatrica [(int)pozition.x, (int)pozition.y + 1].vecProverena = true;
														glavnaMatrica [(int)pozition.x, (int)pozition.y + 1].redniBrojUlancu = 1;
														destroyedContagious = true;
												}
										} else if (glavnaMatrica [(int)pozition.x, (int)pozition.y + 1].tipLoptice.GemType == GemTypeEnum.MagicBreaker) {
												// A MagicBreaker is queued exactly like a contagious
												// gem, but destroyedContagious is left untouched.
												if (glavnaMatrica [(int)pozition.x, (int)pozition.y + 1].vecProverena == false)
												{
														brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x, (int)pozition.y + 1]);
														glavnaMatrica [(int)pozition.x, (int)pozition.y + 1].krecemSe = true;
														glavnaMatrica [(int)pozition.x, (int)pozition.y + 1].lanacUspesan = true;
														glavnaMatrica [(int)pozition.x, (int)pozition.y + 1].vecProverena = true;
														glavnaMatrica [(int)pozition.x, (int)pozition.y + 1].redniBrojUlancu = 1;

												}
										} else if (glavnaMatrica [(int)pozition.x, (int)pozition.y + 1].tipLoptice.GemType == GemTypeEnum.Jumper && glavnaMatrica[(int)pozition.x, (int)pozition.y + 1].vecProverena == false) {
												// A jumper takes two hits. While jumperStun is
												// false, it is only stunned (imobializeStune plus
												// the "Stunned" bool on its third-level child's
												// animator) and stays unchecked, so a later hit can
												// still reach it. Once jumperStun is true, it is
												// queued like the other special gems. This method
												// never sets jumperStun itself.
												if (glavnaMatrica [(int)pozition.x, (int)pozition.y + 1].jumperStun == false){
														glavnaMatrica [(int)pozition.x, (int)pozition.y+1].imobializeStune = true;
														glavnaMatrica [(int)pozition.x, (int)pozition.y+1].transform.GetChild(0).GetChild(0).GetChild(0).Animator().SetBool ("Stunned", true);
												}
												else {
														brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x, (int)pozition.y + 1]);
														glavnaMatrica [(int)pozition.x, (int)pozition.y + 1].krecemSe = true;
														glavnaMatrica [(int)pozition.x, (int)pozition.y + 1].lanacUspesan = true;
														glavnaMatrica [(int)pozition.x, (int)pozition.y + 1].vecProverena = true;
														glavnaMatrica [(int)pozition.x, (int)pozition.y + 1].redniBrojUlancu = 1;
												}
										}
								}

				}
		// dole
		if (pozition.y -1 >= 0) {
						// Downward neighbour, same rules as above; the y-1 >= 0 test keeps row 0
						// from indexing -1.
						if (glavnaMatrica [(int)pozition.x, (int)pozition.y - 1] != null)
								if (glavnaMatrica [(int)pozition.x, (int)pozition.y - 1].markedForDestroy != true) {
										if (glavnaMatrica [(int)pozition.x, (int)pozition.y - 1].tipLoptice.IsStone() && glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].vecProverena == false)
											glavnaMatrica [(int)pozition.x, (int)pozition.y - 1].BreakStone ();
										else if (glavnaMatrica [(int)pozition.x, (int)pozition.y - 1].tipLoptice.GemType == GemTypeEnum.Contagious) {
												if (glavnaMatrica [(int)pozition.x, (int)pozition.y - 1].vecProverena == false)
												{
														brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x, (int)pozition.y - 1]);
														glavnaMatrica [(int)pozition.x, (int)pozition.y - 1].krecemSe = true;
														glavnaMatrica [(int)pozition.x, (int)pozition.y - 1].lanacUspesan = true;
														glavnaMatrica [(int)pozition.x, (int)pozition.y - 1].vecProverena = true;
														glavnaMatrica [(int)pozition.x, (int)pozition.y - 1].redniBrojUlancu = 1;
														destroyedContagious = true;


												}
										} else if (glavnaMatrica [(int)pozition.x, (int)pozition.y - 1].tipLoptice.GemType == GemTypeEnum.MagicBreaker) {
												if (glavnaMatrica [(int)pozition.x, (int)pozition.y - 1].vecProverena == false)
												{
														brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x, (int)pozition.y - 1]);
														glavnaMatrica [(int)pozition.x, (int)pozition.y - 1].krecemSe = true;
														glavnaMatrica [(int)pozition.x, (int)pozition.y - 1].lanacUspesan = true;
														glavnaMatrica [(int)pozition.x, (int)pozition.y - 1].vecProverena = true;
														glavnaMatrica [(int)pozition.x, (int)pozition.y - 1].redniBrojUlancu = 1;
												}
										} else if (glavnaMatrica [(int)pozition.x, (int)pozition.y - 1].tipLoptice.GemType == GemTypeEnum.Jumper && glavnaMatrica[(int)pozition.x, (int)pozition.y - 1].vecProverena == false) {
												if (glavnaMatrica [(int)pozition.x, (int)pozition.y - 1].jumperStun == false){
														glavnaMatrica [(int)pozition.x, (int)pozition.y-1].imobializeStune = true;
														glavnaMatrica [(int)pozition.x, (int)pozition.y-1].transform.GetChild(0).GetChild(0).GetChild(0).Animator().SetBool ("Stunned", true);
												}
												else{
														brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x, (int)pozition.y - 1]);
														glavnaMatrica [(int)pozition.x, (int)pozition.y - 1].krecemSe = true;
														glavnaMatrica [(int)pozition.x, (int)pozition.y - 1].lanacUspesan = true;
														glavnaMatrica [(int)pozition.x, (int)pozition.y - 1].vecProverena = true;
														glavnaMatrica [(int)pozition.x, (int)pozition.y - 1].redniBrojUlancu = 1;
												}
										}
								}
				}
		// desno
		if (pozition.x + 1 < brojKolona) {
						// Right neighbour, bounded by brojKolona; same rules as above.
						if (glavnaMatrica [(int)pozition.x + 1, (int)pozition.y] != null)
								if (glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].markedForDestroy != true) {

										if (glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].tipLoptice.IsStone() && glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].vecProverena==false)
											glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].BreakStone ();
										else if (glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].tipLoptice.GemType == GemTypeEnum.Contagious) {
												if (glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].vecProverena == false)
												{
														brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x + 1, (int)pozition.y]);
														glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].krecemSe = true;
														glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].lanacUspesan = true;
														glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].vecProverena = true;
														glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].redniBrojUlancu = 1;
														destroyedContagious = true;
												}
										} 
										else if (glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].tipLoptice.GemType == GemTypeEnum.MagicBreaker) {
												if (glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].vecProverena == false)
												{
														brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x + 1, (int)pozition.y]);
														glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].krecemSe = true;
														glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].lanacUspesan = true;
														glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].vecProverena = true;
														glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].redniBrojUlancu = 1;
												}
										} else if (glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].tipLoptice.GemType == GemTypeEnum.Jumper && glavnaMatrica[(int)pozition.x + 1, (int)pozition.y].vecProverena == false) {
												if (glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].jumperStun == false){
														glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].imobializeStune = true;
														glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].transform.GetChild(0).GetChild(0).GetChild(0).Animator().SetBool ("Stunned", true);
												}
												else{
														brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x + 1, (int)pozition.y]);
														glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].krecemSe = true;
														glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].lanacUspesan = true;
														glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].vecProverena = true;
														glavnaMatrica [(int)pozition.x + 1, (int)pozition.y].redniBrojUlancu = 1;
												}
										}
								}
				}
		// levo
		if (pozition.x -1 >= 0  ) {
						// Left neighbour, bounded by column 0; same rules as above.
						if (glavnaMatrica [(int)pozition.x - 1, (int)pozition.y] != null)
								if (glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].markedForDestroy != true) {
										if (glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].tipLoptice.IsStone () && glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].vecProverena == false)
											glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].BreakStone ();
										else if (glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].tipLoptice.GemType == GemTypeEnum.Contagious) {
												if (glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].vecProverena == false)
												{
														brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x - 1, (int)pozition.y]);
														glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].krecemSe = true;
														glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].lanacUspesan = true;
														glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].vecProverena = true;
														glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].redniBrojUlancu = 1;
														destroyedContagious = true;
												}
										} else if (glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].tipLoptice.GemType == GemTypeEnum.MagicBreaker) {
												if (glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].vecProverena == false)
												{
														brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x - 1, (int)pozition.y]);
														glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].krecemSe = true;
														glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].lanacUspesan = true;
														glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].vecProverena = true;
														glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].redniBrojUlancu = 1;
												}
										} else if (glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].tipLoptice.GemType == GemTypeEnum.Jumper && glavnaMatrica[(int)pozition.x - 1, (int)pozition.y].vecProverena == false) {
												if (glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].jumperStun == false){
														glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].imobializeStune = true;
														glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].transform.GetChild(0).GetChild(0).GetChild(0).Animator().SetBool ("Stunned", true);
												}
												else{
														brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)pozition.x - 1, (int)pozition.y]);
														glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].krecemSe = true;
														glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].lanacUspesan = true;
														glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].vecProverena = true;
														glavnaMatrica [(int)pozition.x - 1, (int)pozition.y].redniBrojUlancu = 1;
												}
										}
								}
				}
	}

	/// <summary>
	/// Selektujems the lopticu.
	/// </summary>
	/// <param name="selekcija">Selekcija.</param>
	public bool selektujemLopticu(Vector2 selekcija, bool isStart) {

		// Works in two phases. With isStart true, it validates the first gem, stores it in
		// selektovanaLoptica and returns true only when one is stored. With isStart false,
		// selekcija is the target, and true is returned only when the selection moves to a
		// non-adjacent gem. Both the accepted and the rejected swap fall through to the final
		// return false, so false does not mean nothing happened. popuniTabluBezPoteza is reset on
		// every call.
		if (!onece) {
			onece = true;
		}
		popuniTabluBezPoteza = 0;
		if (isStart) {
			// (-1,-1) is the "no selection" value used throughout this method; passing it clears
			// the selection.
			if (selekcija == Vector2.one*-1)
			{
				selektovanaLoptica = new Vector2(-1,-1);
				return false;
			}

			// A rejected start leaves selektovanaLoptica as it was. Frozen gems, frozen killer
			// bombs, stone-like gems and contagious gems cannot be picked.
			if (glavnaMatrica [(int)selekcija.x, (int)selekcija.y] == null)
								return false;
			if (glavnaMatrica [(int)selekcija.x, (int)selekcija.y].markedForDestroy == true)
								return false;
			if (glavnaMatrica [(int)selekcija.x, (int)selekcija.y].tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb ||
				glavnaMatrica [(int)selekcija.x, (int)selekcija.y].tipLoptice.GemType == GemTypeEnum.Frozen ||
								glavnaMatrica [(int)selekcija.x, (int)selekcija.y].tipLoptice.IsLikeStone () || glavnaMatrica [(int)selekcija.x, (int)selekcija.y].tipLoptice.GemType == GemTypeEnum.Contagious)
								return false;
				else {
					selektovanaLoptica = selekcija;
					return true;
				}

		} else {
				    // There is no null or bounds check here, so this phase needs an occupied
				    // target cell and a real selection, since both are used as grid indices below.
				    GemScript drugaLoptica = glavnaMatrica[(int)selekcija.x, (int)selekcija.y];
					if (drugaLoptica.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb ||
						drugaLoptica.tipLoptice.GemType == GemTypeEnum.Frozen ||
						drugaLoptica.tipLoptice.IsLikeStone () || 
						drugaLoptica.tipLoptice.GemType == GemTypeEnum.Contagious) {
									selektovanaLoptica = new Vector2(-1,-1);
								return false;
							}

					// Distance in grid units decides adjacency. An orthogonal neighbour is at 1
					// and a diagonal at about 1.41, so diagonal and far cells become the new
					// selection instead of a swap. Distance 0 (the same gem tapped again) also
					// goes on to the swap test. Example: from (2,3) to (3,4) the distance is 1.41
					// > 1, so (3,4) is selected and true is returned.
					if (Vector2.Distance (selektovanaLoptica, selekcija) > 1) {
							glavnaMatrica[(int)selektovanaLoptica.x, (int)selektovanaLoptica.y].SelektujSe (false);
							selektovanaLoptica = selekcija;
							return true;
					} else {

					// checkLanac's result chooses between the accepted swap here and the
					// bounce-back branch below.
					if (checkLanac (selekcija, selektovanaLoptica)) {
					if (oneMove == true) {
						oneMove = false;
                        skipOnce = true;
					}
					if (EndOfMove != null)
						EndOfMove.Invoke (null, null);
								CheckMake ();

								rocketEndMove = false;
							setRocket = true;
							// A new move re-arms the shuffle button if its holder is showing, by
							// restoring its active sprite and enabling its collider.
							if (HolderShuffle.activeSelf == true) {
								HolderShuffle.transform.GetChild(0).SpriteRenderer().sprite = shuffleActiveSprite;
								HolderShuffle.transform.GetChild(0).GetComponent<Collider>().enabled = true;
							}
							shuffleInThisMove = false;
							destroyedContagious = false;
							onlyOnce = false;
							// Only turn-limited missions spend a move here; timed missions are
							// counted down in gameCountDown.
							if (IsTurnMission()) {
								movesSoFar--;
								listicZaPoteze.Play("Obrce se list");
								GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";
								}

							maleckiAlien.Play("Malecki klikce");
							brojPomerenihLoptica = 0;
							objectToCheck1 = new Vector2(selektovanaLoptica.x, selektovanaLoptica.y);
							objectToCheck2 = new Vector2(selekcija.x, selekcija.y);
							GemScript prvaLoptica;
							Vector2 smer = new Vector2(0,0);
						
							prvaLoptica = glavnaMatrica[(int)selektovanaLoptica.x, (int)selektovanaLoptica.y];
							// A null Path separates this real swap from the bounce in the rejected
							// branch, which fills Path with two points.
							prvaLoptica.Path = null;
							drugaLoptica.Path = null;	

							

							prvaLoptica.targetPolozajUmatrici = selekcija;
							prvaLoptica.krecemSe = true;
							prvaLoptica.brzinaKretanja = brzinaRokade;

							drugaLoptica.targetPolozajUmatrici = selektovanaLoptica;
							drugaLoptica.krecemSe = true;
							drugaLoptica.brzinaKretanja = brzinaRokade;
						
							// smer holds the per-axis sign from the first gem toward the target.
							// Example: selected (2,3) and target (2,4) give smer (0,1), so the
							// first gem gets (0,1) and the other gets (0,-1).
							if (selekcija.x > selektovanaLoptica.x) 
								smer.x = 1;
							else if (selekcija.x < selektovanaLoptica.x)
								smer.x=-1;
							if (selekcija.y > selektovanaLoptica.y) 
								smer.y = 1;
							else if (selekcija.y < selektovanaLoptica.y)
								smer.y=-1;
						
							drugaLoptica.smerKretanja = -smer;
							prvaLoptica.smerKretanja = smer;

							// The grid is swapped immediately, before either gem moves on screen,
							// so from here on each cell already holds the gem travelling into it.
							glavnaMatrica[(int)selektovanaLoptica.x, (int)selektovanaLoptica.y] = drugaLoptica;
							glavnaMatrica [(int)selekcija.x, (int)selekcija.y] = prvaLoptica;

							// pomereneLoptice is filled from index 0 because brojPomerenihLoptica
							// was reset above. The moving list gets the gems now sitting at those
							// two cells.
							pomereneLoptice[brojPomerenihLoptica] = selektovanaLoptica;
							brojPomerenihLoptica++;
							brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)selektovanaLoptica.x, (int)selektovanaLoptica.y]);
							
							pomereneLoptice[brojPomerenihLoptica] = selekcija;
							brojPomerenihLoptica++;
							brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)selekcija.x, (int)selekcija.y]);
							prvaLoptica.SelektujSe (false);
							// Clearing the selection, blocking input with potezDozvoljen and
							// raising proveriLanceSmall hand control to code outside this method
							// until the board settles.
							selektovanaLoptica = new Vector2 (-1, -1);
							potezDozvoljen = false;
							proveriLanceSmall = true;
				} else {
							//Napravi neki zvuk
							if (SoundManager.soundOn)
								soundReplaceWrong.PlayOneShot(soundReplaceWrong.clip);

							// When oneMove is set, input is not blocked during the bounce.
							if (oneMove == false) 
									potezDozvoljen = false;
							
					Vector2 smer = new Vector2(0,0);
					GemScript prvaLoptica = glavnaMatrica[(int)selektovanaLoptica.x, (int)selektovanaLoptica.y];
					drugaLoptica = glavnaMatrica[(int)selekcija.x, (int)selekcija.y];
					
					prvaLoptica.SelektujSe(false);
					drugaLoptica.SelektujSe(false);
					prvaLoptica.brzinaKretanja = brzinaRokade;
					drugaLoptica.brzinaKretanja = brzinaRokade;
						
						drugaLoptica.krecemSe = true;
						drugaLoptica.lanacUspesan = false;
						// Each gem gets a two-point Path: first the other gem's cell, then its
						// own, so it goes out to the neighbour and back. The grid itself is not
						// changed on this branch.
						drugaLoptica.Path = new Vector2[2];
						drugaLoptica.Path[0] = new Vector2(prvaLoptica.polozajUmatrici.x, prvaLoptica.polozajUmatrici.y);
						drugaLoptica.Path[1] = new Vector2(drugaLoptica.polozajUmatrici.x, drugaLoptica.polozajUmatrici.y);
						
						prvaLoptica.krecemSe = true;
						prvaLoptica.lanacUspesan = false;
						prvaLoptica.Path = new Vector2[2];
						prvaLoptica.Path[0] = new Vector2(drugaLoptica.polozajUmatrici.x, drugaLoptica.polozajUmatrici.y);
						prvaLoptica.Path[1] = new Vector2(prvaLoptica.polozajUmatrici.x, prvaLoptica.polozajUmatrici.y);
						


						if (selekcija.x > selektovanaLoptica.x) 
							smer.x = 1;
						else if (selekcija.x < selektovanaLoptica.x)
							smer.x=-1;
						if (selekcija.y > selektovanaLoptica.y) 
							smer.y = 1;
						else if (selekcija.y < selektovanaLoptica.y)
							smer.y=-1;
						
						drugaLoptica.smerKretanja = -smer;
						prvaLoptica.smerKretanja = smer;
						
						brojLopticaKojeSeKrecu.Add(drugaLoptica);
						brojLopticaKojeSeKrecu.Add(prvaLoptica);
							
						selektovanaLoptica = new Vector2(-1,-1);

						// The delay is (brzinaPada*4)*60 seconds. For example, brzinaPada 0.005
						// gives 0.005*4*60 = 1.2 seconds before moves are allowed again.
						Invoke("DozvoliPotez",(brzinaPada*4)*60);
					

		}
		}
		}
			return false;
	}






	/// <summary>
	/// Re-opens input, resets comboMultiplier to 1 and turns pointsInTurn into at most one praise
	/// tier. The tests are strict: 201–450 shows comboSprites[0], 451–1000 shows [1], 1001–2000
	/// shows [2], and above 2000 shows [3] with the top banner. Example: exactly 1000 gives [1],
	/// and 200 or less shows nothing.
	/// </summary>
	void DozvoliPotez()
			{
			potezDozvoljen = true;
			comboMultiplier = 1;

			if (pointsInTurn > 2000)
				{
                if (SoundManager.soundOn)
					soundMarvellous.PlayOneShot(soundMarvellous.clip);
				comboSpriteRenderer.sprite = comboSprites[3];
                comboSpriteRenderer.GetComponent<Animator>().Play("Game tekst iskace");
                // Only the top tier moves the banner holder into place and plays its animation.
                GameObject.Find("TOP pamfleti holder").transform.position = new Vector3(-11.30231f, 21.22584f, 4f);
                GameObject.Find("Top pamfleti").GetComponent<Animation>().Play();

                maleckiAlien.Play("Malecki se smeje");
			    }
					else 
					if (pointsInTurn > 1000)
						{
                       if (SoundManager.soundOn)
							soundTerrific.PlayOneShot(soundTerrific.clip);
						comboSpriteRenderer.sprite = comboSprites[2];
                        comboSpriteRenderer.GetComponent<Animator>().Play("Game tekst iskace");

                        maleckiAlien.Play("Malecki se smeje");
						}
					else 
						if (pointsInTurn > 450)
							{
                            if (SoundManager.soundOn)
								soundExcellent.PlayOneShot(soundExcellent.clip);
							comboSpriteRenderer.sprite = comboSprites[1];
                            comboSpriteRenderer.GetComponent<Animator>().Play("Game tekst iskace");

                            maleckiAlien.Play("Malecki se smeje");
						}
						else 
							if (pointsInTurn > 200)
								{
                                if (SoundManager.soundOn)
									soundSweet.PlayOneShot(soundSweet.clip);
								comboSpriteRenderer.sprite = comboSprites[0];
                                comboSpriteRenderer.GetComponent<Animator>().Play("Game tekst iskace");

                                maleckiAlien.Play("Malecki se smeje");
							}
			// Reset whether or not a tier was shown, so points never carry into the next move's
			// tier.
			pointsInTurn = 0;


			}

	/// <summary>
	/// Animates the button.
	/// </summary>
	/// <param name="btn">Button.</param>
	/// <param name="Onoff">Onoff.</param>


	private void AnimateButton(GameObject btn,int Onoff)
	{
		// Objects with these names get no press feedback.
		if (btn.name == "inAppScreen")
						return;
				if (btn.name == "Loptica(Clone)")
						return;
				if (btn.name.Contains ("Tamni lejer"))
						return;
				if (btn.name == "Ivice za Windows")
						return;
		// Onoff 1 means press: the current scale is saved into the single field scaleSave, then
		// shrunk. Any other value restores it. With only one saved scale, press and release must
		// alternate on the same object. Two presses in a row save the already shrunk scale, so the
		// object stays small after release. Example: scale 1 pressed becomes 0.8 (0.95 for the
		// three named buttons) and returns to 1 on release.
		if (Onoff==1)
		{
			scaleSave = btn.transform.localScale;
			if (btn.name == "MakeButton" || btn.name == "KillOneButton" || btn.name == "ShuffleButton")
            {
                btn.transform.localScale = scaleSave*0.95f;
            }
            else btn.transform.localScale = scaleSave * 0.8f;
		}
		else
		{
			btn.transform.localScale = scaleSave;
		}
	}


	/// <summary>
	/// Returns the object under screen point v, or null. The "Camera" object is tried first,
	/// against layers 0 and 12 only and within 500 units, and a hit on layer 12 yields null. With
	/// no hit there, "Main Camera" is tried against all layers. Any tap that misses "buyLife" while
	/// kupovinaSrca is set closes the heart shop, and the hit object is still returned.
	/// </summary>
	private GameObject RaycastFunct(Vector3 v)
	{
		if (NewPlayAdsAds.activeObject.animOut)
			return null;
		Ray ray = GameObject.Find("Camera").GetComponent<Camera>().ScreenPointToRay (v+(Vector3.forward*10));
		RaycastHit hit;
		// Mask of layer 0 and layer 12: 1 | 4096 = 4097.
		int leyer = (1 << 12) | (1 << 0);
		if (Physics.Raycast(ray,out hit,500,leyer)) {
			if(hit.transform.gameObject.layer == 12)
				return null;
			if (kupovinaSrca == true && hit.transform.name != "buyLife") {
							// Speed -1 with normalizedTime 1 plays the clip backwards from its
							// last frame.
							GameObject.Find ("zivot kupovina").GetComponent<Animation>() ["Srce shop izlazi"].speed = -1;
				GameObject.Find ("zivot kupovina").GetComponent<Animation>() ["Srce shop izlazi"].normalizedTime = 1;
							GameObject.Find ("zivot kupovina").GetComponent<Animation>().Play ("Srce shop izlazi");
							kupovinaSrca = false;
						}
						return hit.transform.gameObject;	
				} else {
						ray = GameObject.Find ("Main Camera").GetComponent<Camera> ().ScreenPointToRay (v + (Vector3.forward * 10));
						ray = GameObject.Find ("Main Camera").GetComponent<Camera> ().ScreenPointToRay (v + (Vector3.forward * 10));
						if (Physics.Raycast (ray, out hit, 500)) {
						if(hit.transform.gameObject.layer == 12)
							return null;
								if (kupovinaSrca == true && hit.transform.name != "buyLife") {
										GameObject.Find ("zivot kupovina").GetComponent<Animation>() ["Srce shop izlazi"].speed = -1;
					GameObject.Find ("zivot kupovina").GetComponent<Animation>() ["Srce shop izlazi"].normalizedTime = 1;
										GameObject.Find ("zivot kupovina").GetComponent<Animation>().Play ("Srce shop izlazi");
										kupovinaSrca = false;
								}
								return hit.transform.gameObject;	
						} else {
								// A tap that hits nothing also closes the heart shop.
								if (kupovinaSrca == true) {
										GameObject.Find ("zivot kupovina").GetComponent<Animation>() ["Srce shop izlazi"].speed = -1;
					GameObject.Find ("zivot kupovina").GetComponent<Animation>() ["Srce shop izlazi"].normalizedTime = 1;
										GameObject.Find ("zivot kupovina").GetComponent<Animation>().Play ("Srce shop izlazi");
										kupovinaSrca = false;
								}
								return null; 
						}
		}
	}
}
