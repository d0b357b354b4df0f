/*
 * Runs the line blast of a striped piece on the grid glavnaMatrica, indexed [column, row] over
 * brojKolona columns and brojVrsta rows. DestroyHorizontal sweeps the piece's row and
 * DestroyVertical sweeps its column, each going one way from the piece and then the other. Along
 * the way each sweep breaks stones, thaws frozen pieces and claims other pieces into the shared
 * brojLopticaKojeSeKrecu list. A claimed piece gets vecProverena set, so later sweeps and super
 * clears in the same blast skip it. Each method then passes the two sweep ends to
 * PlayRowOrColumnBlast and awards the summed points through AddPoints.
 */
using UnityEngine;

public partial class InGameManager : MonoBehaviour {

	/// <summary>
	/// Sweeps the row at pozition.y. pozition is cast to int for indexing, so it must name a cell
	/// inside the grid. brojka is only passed on to PlayRowOrColumnBlast, and noSound true silences
	/// the striped sound whatever the other checks say.
	/// </summary>
	public void DestroyHorizontal(Vector2 pozition, int brojka, bool noSound){
		bool pustiZvuk = true;
		// The sound is held back only when the cell holds an unmarked piece that already has
		// soundPusten set. An empty cell or a piece marked for destruction leaves pustiZvuk true.
		if (glavnaMatrica[(int)pozition.x, (int)pozition.y] != null && !glavnaMatrica[(int)pozition.x, (int)pozition.y].markedForDestroy
				&& glavnaMatrica[(int)pozition.x, (int)pozition.y].soundPusten) {
						pustiZvuk = false;
		}

		if (!noSound && SoundManager.soundOn && pustiZvuk) {
			soundDestroyStriped.PlayOneShot(soundDestroyStriped.clip);
		}

		// The shake starts only when no camera animation is running, so a second blast during the
		// shake does not restart it. Camera.main must exist and carry an Animation component.
		if (!Camera.main.GetComponent<Animation>().isPlaying) {
			Camera.main.GetComponent<Animation>().Play("Kamera Bomba");
		}
		// The cell at pozition must hold a piece, because its tipLoptice is read here with no null
		// check. Its colour drives any super clear below.
		Gem tipPrugaste = glavnaMatrica[(int)pozition.x, (int)pozition.y].tipLoptice;
		GemScript susedniGS;
		int redBrojUlancuA = 0;
		int zbirPoena = 0;
		int levi = 0;
		int desni = 0;
		for (int i = (int)pozition.x; i < brojKolona; ++i) {
			// After the loop, desni holds the far end of the blast. That is either the last column
			// or the column of a breaker that stopped the sweep.
			desni = i;
			// The loop skips the striped piece's own cell, empty cells and pieces already marked
			// for destruction, then moves on past them, so gaps do not end the blast.
			if ((i != (int)pozition.x) && glavnaMatrica [i, (int)pozition.y] != null &&
			    !glavnaMatrica [i, (int)pozition.y].markedForDestroy) {
				susedniGS = glavnaMatrica [i, (int)pozition.y];
				// Pieces already claimed in this blast, shielded by dontDestroyThisTurn, or dead
				// are left alone, and the sweep carries on past them.
				if (!susedniGS.vecProverena && !susedniGS.dontDestroyThisTurn && !susedniGS.tipLoptice.IsDead ()) {
						
					// A destroyable piece takes one of two paths: a stone is broken in place and
					// not claimed, and any other piece is claimed. Non-destroyable frozen kinds go
					// to the else branches below.
					if (susedniGS.tipLoptice.Destroyable ()) { //Ako je razbijiva.
						if (!susedniGS.vecProverena) {
							if (susedniGS.tipLoptice.IsStone ()) { //Ako je kamen.
								susedniGS.BreakStone (); //Razbij kamen.
							} else if (!susedniGS.vecProverena) {
									// Claiming marks the piece as checked so no later pass takes
									// it, stops it from notifying neighbours, and flags it as
									// moving and as part of a successful chain.
									susedniGS.vecProverena = true;
									susedniGS.dontNotifyNeighbours = true;
									susedniGS.vecProverena = true;
									// Only pieces claimed here add to zbirPoena. A stone broken
									// above adds nothing.
									zbirPoena += susedniGS.pointValue;
									susedniGS.krecemSe = true;
									// Chain order counts up from 0 going away from the striped
									// piece. With the striped piece in column 3, claimed pieces in
									// columns 4, 5 and 6 get 0, 1 and 2.
									susedniGS.redniBrojUlancu = redBrojUlancuA++;
									susedniGS.lanacUspesan = true;
									susedniGS.vecProverena = true;
									// Every pass of the blast appends to this shared list: both
									// sweeps and any super clear.
									brojLopticaKojeSeKrecu.Add (susedniGS);
	
	
									// A magic breaker is claimed first and then ends this side of
									// the sweep. On an 8-column board, with the striped piece in
									// column 3 and a breaker in column 5, desni ends as 5 and
									// columns 6 and 7 are not reached.
									if (susedniGS.tipLoptice.GemType == GemTypeEnum.MagicBreaker) {
										break;
									}
	
									// This file only ever sets destroyedContagious to true.
									if (susedniGS.tipLoptice.GemType == GemTypeEnum.Contagious) {
										destroyedContagious = true;
									}
								
									// A super piece reached by the sweep claims every unclaimed,
									// unmarked piece on the board that has the striped piece's
									// colour. These pieces are numbered with a chain counter of
									// their own that starts at 0.
									if (susedniGS.tipLoptice.GemType == GemTypeEnum.SpecialSuper) {
										Debug.Log("aaaaaaaaaa");
										susedniGS.superRegularDestroy = true;
										GemScript gs;
										int brojUlanca = 0;
										// The scan goes column by column, and row by row within
										// each column, which fixes the chain order of the super
										// clear.
										for(int r = 0; r < brojKolona; ++r){
											for(int ii = 0; ii < brojVrsta; ++ii){
												if (glavnaMatrica[r, ii] != null && !glavnaMatrica[r, ii].markedForDestroy) {
													gs = glavnaMatrica[r, ii];
													if (gs.tipLoptice.GemColor == tipPrugaste.GemColor && !gs.vecProverena) {
														gs.vecProverena = true;
														gs.krecemSe = true;
														gs.redniBrojUlancu = brojUlanca;
														brojUlanca++;
														gs.lanacUspesan = true;
														
														brojLopticaKojeSeKrecu.Add (gs);
													}
												}
											}
										}

										// If that colour had no pieces, brojac allows at most 12
										// more colour tries. The loop ends early at the first
										// colour that yields a piece.
										int brojac = 0;
										GemColorEnum narednaBoja = tipPrugaste.gemColor;
										while (brojUlanca == 0 && brojac++ < 12) { // Pretraga za novom bojom ako nema nijedna.
											// The do-while always advances at least once. It wraps
											// to Red when the value reaches brojRazlBoja cast to a
											// colour, and it skips the striped colour, Black and
											// White. For example, a step from the colour just
											// below that limit lands on the limit and wraps to
											// Red.
											do {
												narednaBoja += 1;
												if (narednaBoja >= (GemColorEnum) brojRazlBoja) {
													narednaBoja = GemColorEnum.Red;
												}
											} while (narednaBoja == tipPrugaste.gemColor || narednaBoja == GemColorEnum.Black || narednaBoja == GemColorEnum.White || narednaBoja == GemColorEnum.Black || narednaBoja == GemColorEnum.White);

											// Each colour tried gets a full board scan like the
											// first. brojUlanca keeps counting, so the first piece
											// found leaves it at 1 and ends the while loop.
											for (int r = 0; r < brojKolona; ++r) {
												for (int ii = 0; ii < brojVrsta; ++ii) {
													if (glavnaMatrica [r, ii] != null && !glavnaMatrica [r, ii].markedForDestroy) {
														gs = glavnaMatrica [r, ii];
														if (gs.tipLoptice.GemColor == narednaBoja && !gs.vecProverena) {
															gs.vecProverena = true;
															gs.krecemSe = true;
															gs.redniBrojUlancu = brojUlanca;
															brojUlanca++;
															gs.lanacUspesan = true;
															brojLopticaKojeSeKrecu.Add (gs);
														}
													}
												}
											}
										}

									}



								}
							}
						} else if (susedniGS.tipLoptice.GemType == GemTypeEnum.Frozen) {
							// A frozen piece is thawed but not claimed, so it adds no points and
							// does not stop the sweep.
							susedniGS.UnFreeze ();
						} else if (susedniGS.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb) {
							susedniGS.UnFreezeBomb ();
						}
					}
				}
		} //desno

		// The left sweep restarts chain order at 0, so both sides number their pieces outward from
		// the striped piece.
		redBrojUlancuA = 0;
		// Left-hand sweep, from the striped piece down to column 0. Its end, levi, and desni bound
		// the row form (true) of PlayRowOrColumnBlast.
		for (int i = (int)pozition.x; i >= 0; --i) {
			levi = i;
			if ((i != (int)pozition.x) && glavnaMatrica [i, (int)pozition.y] != null &&
			    !glavnaMatrica [i, (int)pozition.y].markedForDestroy) {
				susedniGS = glavnaMatrica [i, (int)pozition.y];	
				if (!susedniGS.vecProverena && !susedniGS.dontDestroyThisTurn && !susedniGS.tipLoptice.IsDead()) {
						
					if (susedniGS.tipLoptice.Destroyable ()) { //Ako je razbijiva.
						if(!susedniGS.vecProverena) {
							if (susedniGS.tipLoptice.IsStone ()) { //Ako je kamen.
								susedniGS.BreakStone (); //Razbij kamen.
							} else if (!susedniGS.vecProverena) {
									susedniGS.vecProverena = true;
									susedniGS.dontNotifyNeighbours = true;
									zbirPoena += susedniGS.pointValue;
									susedniGS.krecemSe = true;
									susedniGS.redniBrojUlancu = redBrojUlancuA++;
									susedniGS.lanacUspesan = true;
									brojLopticaKojeSeKrecu.Add (susedniGS);
	
									// As on the right, the breaker is claimed before the sweep
									// stops, and levi keeps its column.
									if (susedniGS.tipLoptice.GemType == GemTypeEnum.MagicBreaker) {
										break;
									}
	
									if (susedniGS.tipLoptice.GemType == GemTypeEnum.Contagious) {
										destroyedContagious = true;
									}
	
								}
						
							// The super check here comes after the stone-or-claim branch and tests
							// the piece's type directly. A contagious piece taken by this clear
							// also sets destroyedContagious.
							if (susedniGS.tipLoptice.GemType == GemTypeEnum.SpecialSuper) {
								susedniGS.superRegularDestroy = true;
								GemScript gs;
								int brojUlanca = 0;
								for(int r = 0; r < brojKolona; ++r){
									for(int ii = 0; ii < brojVrsta; ++ii){
										if (glavnaMatrica[r, ii] != null && !glavnaMatrica[r, ii].markedForDestroy) {
											gs = glavnaMatrica[r, ii];
											if (gs.tipLoptice.GemColor == tipPrugaste.GemColor && !gs.vecProverena) {
												gs.vecProverena = true;
												gs.krecemSe = true;
												gs.redniBrojUlancu = brojUlanca;
												brojUlanca++;
												gs.lanacUspesan = true;

												brojLopticaKojeSeKrecu.Add (gs);
												if (gs.tipLoptice.GemType == GemTypeEnum.Contagious) {
													destroyedContagious = true;
												}
											}
										}
									}
								}

								int brojac = 0;
								GemColorEnum narednaBoja = tipPrugaste.gemColor;
								// The fallback colour search works as in the right sweep: up to 12
								// further colours, stopping at the first that has pieces.
								while (brojUlanca == 0 && brojac++ < 12) { // Pretraga za novom bojom ako nema nijedna.
									do {
										narednaBoja += 1;
										if (narednaBoja >= (GemColorEnum) brojRazlBoja) {
											narednaBoja = GemColorEnum.Red;
										}
									} while (narednaBoja == tipPrugaste.gemColor || narednaBoja == GemColorEnum.Black || narednaBoja == GemColorEnum.White || narednaBoja == GemColorEnum.Black || narednaBoja == GemColorEnum.White);

									for (int r = 0; r < brojKolona; ++r) {
										for (int ii = 0; ii < brojVrsta; ++ii) {
											if (glavnaMatrica [r, ii] != null && !glavnaMatrica [r, ii].markedForDestroy) {
												gs = glavnaMatrica [r, ii];
												if (gs.tipLoptice.GemColor == narednaBoja && !gs.vecProverena) {
													gs.vecProverena = true;
													gs.krecemSe = true;
													gs.redniBrojUlancu = brojUlanca;
													brojUlanca++;
													gs.lanacUspesan = true;
													brojLopticaKojeSeKrecu.Add (gs);
												}
											}
										}
									}
								}

							}

						}
					} else if (susedniGS.tipLoptice.GemType == GemTypeEnum.Frozen) {
						susedniGS.UnFreeze ();
					} else if (susedniGS.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb) {
						susedniGS.UnFreezeBomb ();
					}
				}
			}
		}
		 //levo


		 PlayRowOrColumnBlast (pozition, levi, desni, true, brojka);
		// The row blast awards zbirPoena, the summed pointValue of pieces claimed by the two sweeps,
		// in the colour VratiBoju returns.
		AddPoints (pozition, zbirPoena,
			glavnaMatrica[(int)pozition.x, (int)pozition.y].tipLoptice.VratiBoju(), true, true);
	}

	/// <summary>
	/// Column version of DestroyHorizontal, with the same sound and camera rules. Its sweeps move
	/// over rows at pozition.x.
	/// </summary>
	public void DestroyVertical(Vector2 pozition, int brojka, bool noSound){
		bool pustiZvuk = true;
		if (glavnaMatrica[(int)pozition.x, (int)pozition.y] != null && !glavnaMatrica[(int)pozition.x, (int)pozition.y].markedForDestroy
				&& glavnaMatrica[(int)pozition.x, (int)pozition.y].soundPusten) {
						pustiZvuk = false;
		}

		if (!noSound && SoundManager.soundOn && pustiZvuk) {
			soundDestroyStriped.PlayOneShot(soundDestroyStriped.clip);
		}

		if (!Camera.main.GetComponent<Animation>().isPlaying) {
			Camera.main.GetComponent<Animation>().Play("Kamera Bomba");
		}
		// The cell at pozition must hold a piece, because it is read here with no null check. Its
		// colour seeds any super clear below.
		Gem tipPrugaste = glavnaMatrica[(int)pozition.x, (int)pozition.y].tipLoptice;
		GemScript susedniGS;
		int redBrojUlancuA = 0;
		int zbirPoena = 0;
		int donji = 0;
		int gornji = 0;
		// The first sweep runs from the striped piece's row toward higher row indices, up to
		// brojVrsta - 1.
		for (int i = (int)pozition.y; i < brojVrsta; ++i) {
			// gornji ends as the far row of the blast: the last row, or the row of a breaker that
			// stopped the sweep.
			gornji = i;
			// The skips match the row sweeps: the start cell, empty cells and marked pieces, with
			// the loop moving on past each.
			if ((i != (int)pozition.y) && glavnaMatrica [(int)pozition.x, i] != null &&
			    !glavnaMatrica [(int)pozition.x, i].markedForDestroy) {
				susedniGS = glavnaMatrica [(int)pozition.x, i];
				if (!susedniGS.vecProverena && !susedniGS.dontDestroyThisTurn && !susedniGS.tipLoptice.IsDead()) {
						
					if (susedniGS.tipLoptice.Destroyable ()) { //Ako je razbijiva.
						if(!susedniGS.vecProverena) {

							if (susedniGS.tipLoptice.IsStone ()) { //Ako je kamen.
								susedniGS.BreakStone (); //Razbij kamen.
							} else if (!susedniGS.vecProverena) {
								susedniGS.vecProverena = true;
								susedniGS.dontNotifyNeighbours = true;
								zbirPoena += susedniGS.pointValue;
								susedniGS.krecemSe = true;
								susedniGS.redniBrojUlancu = redBrojUlancuA++;
								susedniGS.lanacUspesan = true;
								brojLopticaKojeSeKrecu.Add (susedniGS);
								if (susedniGS.tipLoptice.GemType == GemTypeEnum.Contagious) {
									destroyedContagious = true;
								}

								// A magic breaker is claimed and then ends this sweep, leaving
								// gornji at its row. With the striped piece in row 2 and a breaker
								// in row 4, rows above 4 are not reached.
								if (susedniGS.tipLoptice.GemType == GemTypeEnum.MagicBreaker) {
									break;
								}

							}

							// A super piece in this column clears every unclaimed, unmarked piece
							// of the striped colour across the board, in column-then-row order.
							// Contagious pieces among them set destroyedContagious.
							if (susedniGS.tipLoptice.GemType == GemTypeEnum.SpecialSuper) {
								susedniGS.superRegularDestroy = true;
								GemScript gs;
								int brojUlanca = 0;
								for (int r = 0; r < brojKolona; ++r) {
									for (int ii = 0; ii < brojVrsta; ++ii) {
										if (glavnaMatrica [r, ii] != null && !glavnaMatrica [r, ii].markedForDestroy) {
											gs = glavnaMatrica [r, ii];
											if (gs.tipLoptice.GemColor == tipPrugaste.GemColor && !gs.vecProverena) {
												gs.vecProverena = true;
												susedniGS.dontNotifyNeighbours = true;
												gs.krecemSe = true;
												gs.redniBrojUlancu = brojUlanca;
												brojUlanca++;
												gs.lanacUspesan = true;
												brojLopticaKojeSeKrecu.Add (gs);
												if (gs.tipLoptice.GemType == GemTypeEnum.Contagious) {
													destroyedContagious = true;
												}
											}
										}
									}
								}

								int brojac = 0;
								GemColorEnum narednaBoja = tipPrugaste.gemColor;
								// If the striped colour has no pieces left, up to 12 other colours
								// are tried in turn, skipping the striped colour, Black and White
								// and wrapping to Red at brojRazlBoja.
								while (brojUlanca == 0 && brojac++ < 12) { // Pretraga za novom bojom ako nema nijedna.
									do {
										narednaBoja += 1;
										if (narednaBoja >= (GemColorEnum) brojRazlBoja) {
											narednaBoja = GemColorEnum.Red;
										}
									} while (narednaBoja == tipPrugaste.gemColor || narednaBoja == GemColorEnum.Black || narednaBoja == GemColorEnum.White || narednaBoja == GemColorEnum.Black || narednaBoja == GemColorEnum.White);

									for (int r = 0; r < brojKolona; ++r) {
										for (int ii = 0; ii < brojVrsta; ++ii) {
											if (glavnaMatrica [r, ii] != null && !glavnaMatrica [r, ii].markedForDestroy) {
												gs = glavnaMatrica [r, ii];
												if (gs.tipLoptice.GemColor == narednaBoja && !gs.vecProverena) {
													gs.vecProverena = true;
													gs.krecemSe = true;
													gs.redniBrojUlancu = brojUlanca;
													brojUlanca++;
													gs.lanacUspesan = true;
													brojLopticaKojeSeKrecu.Add (gs);
												}
											}
										}
									}
								}
							}
						}
					} else if (susedniGS.tipLoptice.GemType == GemTypeEnum.Frozen) {
						susedniGS.UnFreeze ();
					} else if (susedniGS.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb) {
						susedniGS.UnFreezeBomb ();
					}
				}
			}
		} //dole


		// The second side restarts chain order at 0. donji ends as 0 or as the row of the breaker
		// that stopped the sweep.
		redBrojUlancuA = 0;
		// The second sweep walks from the striped piece's row down to row 0.
		for (int i = (int)pozition.y; i >= 0; --i) {
			donji = i;
			if ((i != (int)pozition.y) && glavnaMatrica [(int)pozition.x, i] != null &&
			    !glavnaMatrica [(int)pozition.x, i].markedForDestroy) {
				susedniGS = glavnaMatrica [(int)pozition.x, i];
				if (!susedniGS.vecProverena && !susedniGS.dontDestroyThisTurn && !susedniGS.tipLoptice.IsDead()) {
						
					if (susedniGS.tipLoptice.Destroyable ()) { //Ako je razbijiva.
						if(!susedniGS.vecProverena) {
							if (susedniGS.tipLoptice.IsStone ()) { //Ako je kamen.
								susedniGS.BreakStone (); //Razbij kamen.
							} else if (!susedniGS.vecProverena) {
								susedniGS.vecProverena = true;
								susedniGS.dontNotifyNeighbours = true;
								susedniGS.vecProverena = true;
								zbirPoena += susedniGS.pointValue;
								susedniGS.krecemSe = true;
								susedniGS.redniBrojUlancu = redBrojUlancuA++;
								susedniGS.lanacUspesan = true;
								brojLopticaKojeSeKrecu.Add (susedniGS);

								// The breaker is added before the sweep stops, so donji holds its
								// row and lower rows are not touched.
								if (susedniGS.tipLoptice.GemType == GemTypeEnum.MagicBreaker) {
									break;
								}

								if (susedniGS.tipLoptice.GemType == GemTypeEnum.Contagious) {
									destroyedContagious = true;
								}
							}

							// This super clear matches the first column sweep. Its chain counter
							// starts again at 0 and does not continue from redBrojUlancuA.
							if (susedniGS.tipLoptice.GemType == GemTypeEnum.SpecialSuper) {
								susedniGS.superRegularDestroy = true;
								GemScript gs;
								int brojUlanca = 0;
								for (int r = 0; r < brojKolona; ++r) {
									for (int ii = 0; ii < brojVrsta; ++ii) {
										if (glavnaMatrica [r, ii] != null && !glavnaMatrica [r, ii].markedForDestroy) {
											gs = glavnaMatrica [r, ii];
											if (gs.tipLoptice.GemColor == tipPrugaste.GemColor && !gs.vecProverena) {
												gs.vecProverena = true;
												susedniGS.dontNotifyNeighbours = true;
												gs.krecemSe = true;
												gs.redniBrojUlancu = brojUlanca;
												brojUlanca++;
												gs.lanacUspesan = true;

												brojLopticaKojeSeKrecu.Add (gs);
												if (gs.tipLoptice.GemType == GemTypeEnum.Contagious) {
													destroyedContagious = true;
												}
											}
										}
									}
								}

								int brojac = 0;
								GemColorEnum narednaBoja = tipPrugaste.gemColor;
								// The fallback colour search is bounded by brojac to 12 tries.
								while (brojUlanca == 0 && brojac++ < 12) { // Pretraga za novom bojom ako nema nijedna.
									do {
										narednaBoja += 1;
										if (narednaBoja >= (GemColorEnum) brojRazlBoja) {
											narednaBoja = GemColorEnum.Red;
										}
									} while (narednaBoja == tipPrugaste.gemColor || narednaBoja == GemColorEnum.Black || narednaBoja == GemColorEnum.White || narednaBoja == GemColorEnum.Black || narednaBoja == GemColorEnum.White);

									for (int r = 0; r < brojKolona; ++r) {
										for (int ii = 0; ii < brojVrsta; ++ii) {
											if (glavnaMatrica [r, ii] != null && !glavnaMatrica [r, ii].markedForDestroy) {
												gs = glavnaMatrica [r, ii];
												if (gs.tipLoptice.GemColor == narednaBoja && !gs.vecProverena) {
													gs.vecProverena = true;
													gs.krecemSe = true;
													gs.redniBrojUlancu = brojUlanca;
													brojUlanca++;
													gs.lanacUspesan = true;
													brojLopticaKojeSeKrecu.Add (gs);
												}
											}
										}
									}
								}

							}


						}
					} else if (susedniGS.tipLoptice.GemType == GemTypeEnum.Frozen) {
						// Non-destroyable frozen pieces are thawed, not claimed, and the sweep
						// goes on past them.
						susedniGS.UnFreeze ();
					} else if (susedniGS.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb) {
						susedniGS.UnFreezeBomb ();
					}
				}
			}
		}//gore
		// false selects the column form of the blast, spanning rows donji to gornji.
		PlayRowOrColumnBlast (pozition, donji, gornji, false, brojka);
		// The points here are zbirPoena, the summed pointValue of pieces claimed by the two sweeps.
		// Broken stones and pieces taken by a super clear add nothing.
		AddPoints (pozition, zbirPoena,
			glavnaMatrica [(int)pozition.x, (int)pozition.y].tipLoptice.VratiBoju (), true, true);
	}

}
