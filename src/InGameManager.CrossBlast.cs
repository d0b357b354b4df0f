/*
 * Clears the full row and column through one board cell, and removes jelly overlays from cells.
 * DestroyHorizontalAndVertical scans outward from the origin in four directions over
 * glavnaMatrica. It adds destroyable tiles to the moving chain in brojLopticaKojeSeKrecu, cracks
 * stones and thaws frozen tiles. It then passes each line's extents to PlayRowOrColumnBlast and
 * that line's summed points to AddPoints. A SpecialSuper tile reached by a scan also pulls every
 * tile of the origin's colour, or of a fallback colour, into the chain. BreakJelly starts the
 * BreakStuff coroutine, which a frame later updates jellyMatrica, the jelly count, the progress
 * bar and the mission text.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public partial class InGameManager : MonoBehaviour{

	/// <summary>
	/// The row pass runs fully before the column pass, and both check the same vecProverena flags.
	/// So a tile claimed by the row pass, including one pulled in by a SpecialSuper colour sweep,
	/// is skipped by the column pass and scored only once. Neither pass adds the origin cell
	/// itself, and brojka is only forwarded to PlayRowOrColumnBlast.
	/// </summary>
	public void DestroyHorizontalAndVertical(Vector2 pozition, int brojka){
		// Stopping before playing restarts the camera's default clip from its beginning, even if
		// an earlier blast left it mid-play.
		Camera.main.GetComponent<Animation>().Stop();
		Camera.main.GetComponent<Animation>().Play();
		// Any SpecialSuper sweep in the row pass uses this colour, the origin's colour, not the
		// SpecialSuper tile's own colour.
		Gem gemKojaJePovucena=glavnaMatrica[(int)pozition.x, (int)pozition.y].tipLoptice;
		GemScript susedniGS;
		//horizontal
		int redBrojUlancuA=0;
		int poinVal=0;
		// desni and levi end at the last index each scan visited: the board edge, or the
		// MagicBreaker's index if one stopped the scan. Example: origin x=3 on 8 columns with no
		// MagicBreaker gives desni=7 and levi=0; a MagicBreaker at x=5 gives desni=5.
		int desni=0;
		int levi=0;
		// The scan passes over nulls, marked tiles, stones and undestroyable tiles without
		// stopping; only a MagicBreaker ends it early.
		for(int a=(int)pozition.x; a<this.brojKolona; a++){
			desni=a;
			// Skipping the origin index keeps the source tile out of the chain and out of poinVal.
			if(a!=(int)pozition.x &&
			   glavnaMatrica[a, (int)pozition.y]!=null && 
			   !glavnaMatrica[a, (int)pozition.y].markedForDestroy){
				susedniGS=glavnaMatrica[a, (int)pozition.y];
				// Tiles flagged dontDestroyThisTurn and dead tiles are passed over completely:
				// they are neither destroyed nor thawed.
				if(!susedniGS.vecProverena &&
				   !susedniGS.dontDestroyThisTurn &&
				   !susedniGS.tipLoptice.IsDead()){
					if(susedniGS.tipLoptice.Destroyable()){
						if(!susedniGS.vecProverena){

							// A stone is only cracked through BreakStone; it does not join the
							// chain and adds nothing to poinVal.
							if(susedniGS.tipLoptice.IsStone()){
								susedniGS.BreakStone();
							}else{
								if(!susedniGS.vecProverena){
									susedniGS.vecProverena=true;
									susedniGS.dontNotifyNeighbours=true;
									// Only tiles claimed directly by the scan add their
									// pointValue; tiles pulled in by a colour sweep add nothing
									// here.
									poinVal=poinVal+susedniGS.pointValue;
									susedniGS.krecemSe=true;
									// Chain positions count up from 0 moving away from the origin,
									// separately for each direction, because redBrojUlancuA is
									// reset before each scan.
									susedniGS.redniBrojUlancu=redBrojUlancuA++;
									susedniGS.lanacUspesan=true;
									susedniGS.vecProverena=true;
									brojLopticaKojeSeKrecu.Add(susedniGS);
									// The MagicBreaker is added and scored before the scan stops,
									// but the Contagious and SpecialSuper checks below never run
									// for it.
									if(susedniGS.tipLoptice.GemType==GemTypeEnum.MagicBreaker){
										break;
									}
									if(susedniGS.tipLoptice.GemType==GemTypeEnum.Contagious){
										destroyedContagious=true;
									}
								}
								// A SpecialSuper reached in the line becomes a board-wide sweep;
								// its own points count toward poinVal, while the swept tiles'
								// points do not.
								if(susedniGS.tipLoptice.GemType==GemTypeEnum.SpecialSuper){
									susedniGS.superRegularDestroy=true;
									//znaci mors da da sve te boje koje su istog tipa eksplodiraju
									int brojUlanca=0;
									// Every live tile on the board with the origin's colour joins
									// the chain, numbered with its own counter brojUlanca.
									for(int c=0; c<this.brojKolona; c++){
										for (int cc=0; cc<this.brojVrsta; cc++){
											if(glavnaMatrica[c,cc]!=null&&
											   !glavnaMatrica[c,cc].markedForDestroy){
												GemScript gemke=glavnaMatrica[c,cc];
												if(gemke.tipLoptice.GemColor==gemKojaJePovucena.GemColor){
													if(!gemke.vecProverena){
														gemke.vecProverena=true;
														gemke.krecemSe=true;
														// brojUlanca counts apart from redBrojUlancuA and
														// also starts at 0, so sweep tiles and line tiles
														// can receive the same chain number.
														gemke.redniBrojUlancu=brojUlanca++;
														gemke.lanacUspesan=true;
														if(gemke.tipLoptice.GemType==GemTypeEnum.Contagious){
															destroyedContagious=true;
														}
														brojLopticaKojeSeKrecu.Add(gemke);
													}
												}
											}
										}
									}
									// If the sweep found no unclaimed tile of the origin's colour,
									// fallback colours are tried in turn until one yields tiles.
									int brojac=0;
									GemColorEnum narednaBoja=gemKojaJePovucena.gemColor;
									// brojac++<12 caps this loop at 12 attempts; it ends sooner
									// once any attempt adds a tile and brojUlanca becomes nonzero.
									while(brojUlanca==0&&brojac++<12){
									// The colour steps to the next value and wraps to Red once the
									// value reaches brojRazlBoja. It keeps stepping while it lands
									// on the origin's colour, Black or White. Example: with
									// brojRazlBoja 5 and origin value 3, the candidates are 4,
									// then 5, which wraps to Red.
									do{
									narednaBoja=(GemColorEnum)((int)narednaBoja+1);
									if ((int)narednaBoja>=this.brojRazlBoja){
										narednaBoja=GemColorEnum.Red;
									}
									}while(narednaBoja==gemKojaJePovucena.gemColor||
									       narednaBoja==GemColorEnum.Black||
									       narednaBoja==GemColorEnum.White||
									       narednaBoja==GemColorEnum.Black||
									       narednaBoja==GemColorEnum.White);
										// Unlike the first sweep, this fallback sweep never sets
										// destroyedContagious.
										for(int c=0; c<this.brojKolona; c++){
											for (int cc=0; cc<this.brojVrsta; cc++){
												if(glavnaMatrica[c,cc]!=null&&
												   !glavnaMatrica[c,cc].markedForDestroy){
													GemScript gemke=glavnaMatrica[c,cc];
													if(gemke.tipLoptice.GemColor==narednaBoja){
														if(!gemke.vecProverena){
															gemke.vecProverena=true;
															gemke.krecemSe=true;
															gemke.redniBrojUlancu=brojUlanca++;
															gemke.lanacUspesan=true;
															brojLopticaKojeSeKrecu.Add(gemke);
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}else if(susedniGS.tipLoptice.GemType==GemTypeEnum.Frozen){
						// Frozen and FrozenKillerBomb tiles that are not destroyable are thawed
						// instead of destroyed, and the scan continues past them.
						susedniGS.UnFreeze();
					}else if(susedniGS.tipLoptice.GemType==GemTypeEnum.FrozenKillerBomb){
						susedniGS.UnFreezeBomb();
					}
				}
			}
		}
		// Reset so the left scan numbers its chain from 0 again.
		redBrojUlancuA=0;
		// The left scan mirrors the right scan; the final value of levi becomes the left extent
		// passed to PlayRowOrColumnBlast.
		for (int a=(int)pozition.x; a>=0; a--)
		{
			levi=a;
			if(a!=(int)pozition.x &&
			   glavnaMatrica[a, (int)pozition.y]!=null &&
			   !glavnaMatrica[a, (int)pozition.y].markedForDestroy){
				susedniGS=glavnaMatrica[a, (int)pozition.y];
				if(!susedniGS.vecProverena &&
				   !susedniGS.dontDestroyThisTurn &&
				   !susedniGS.tipLoptice.IsDead()){
					if(susedniGS.tipLoptice.Destroyable()){
						if(!susedniGS.vecProverena){
							if(susedniGS.tipLoptice.IsStone()){
								susedniGS.BreakStone();
							}else if(!susedniGS.vecProverena){
								susedniGS.vecProverena=true;
								susedniGS.dontNotifyNeighbours=true;
								poinVal=poinVal+susedniGS.pointValue;
								susedniGS.krecemSe=true;
								susedniGS.redniBrojUlancu=redBrojUlancuA++;
								susedniGS.lanacUspesan=true;
								brojLopticaKojeSeKrecu.Add(susedniGS);
								if(susedniGS.tipLoptice.GemType==GemTypeEnum.MagicBreaker){
									break;
								}
								if(susedniGS.tipLoptice.GemType==GemTypeEnum.Contagious){
									destroyedContagious=true;
								}
							}
							// As in the right scan, a SpecialSuper here starts the same board
							// sweep, keyed to the origin's colour.
							if(susedniGS.tipLoptice.GemType==GemTypeEnum.SpecialSuper){
								susedniGS.superRegularDestroy=true;
								//znaci mors da da sve te boje koje su istog tipa eksplodiraju
								int brojUlanca=0;
								for(int c=0; c<this.brojKolona; c++){
									for (int cc=0; cc<this.brojVrsta; cc++){
										if(glavnaMatrica[c,cc]!=null&&
										   !glavnaMatrica[c,cc].markedForDestroy){
											GemScript gemke=glavnaMatrica[c,cc];
											if(gemke.tipLoptice.GemColor==gemKojaJePovucena.GemColor){
												if(!gemke.vecProverena){
													gemke.vecProverena=true;
													gemke.krecemSe=true;
													gemke.redniBrojUlancu=brojUlanca++;
													gemke.lanacUspesan=true;
													brojLopticaKojeSeKrecu.Add(gemke);
													if(gemke.tipLoptice.GemType==GemTypeEnum.Contagious){
														destroyedContagious=true;
													}
												}
											}
										}
									}
								}
								int brojac=0;
								GemColorEnum narednaBoja=gemKojaJePovucena.gemColor;
								while(brojUlanca==0&&brojac++<12){
								do{
								narednaBoja=(GemColorEnum)((int)narednaBoja+1);
								if ((int)narednaBoja>=this.brojRazlBoja){
									narednaBoja=GemColorEnum.Red;
								}
								}while(narednaBoja==gemKojaJePovucena.gemColor||
								       narednaBoja==GemColorEnum.Black||
								       narednaBoja==GemColorEnum.White||
								       narednaBoja==GemColorEnum.Black||
								       narednaBoja==GemColorEnum.White);
									for(int c=0; c<this.brojKolona; c++){
										for (int cc=0; cc<this.brojVrsta; cc++){
											if(glavnaMatrica[c,cc]!=null&&
											   !glavnaMatrica[c,cc].markedForDestroy){
												GemScript gemke=glavnaMatrica[c,cc];
												if(gemke.tipLoptice.GemColor==narednaBoja){
													if(!gemke.vecProverena){
														gemke.vecProverena=true;
														gemke.krecemSe=true;
														gemke.redniBrojUlancu=brojUlanca++;
														gemke.lanacUspesan=true;
														brojLopticaKojeSeKrecu.Add(gemke);
													}
												}
											}
										}
									}
								}
							}
						}
					}else if(susedniGS.tipLoptice.GemType==GemTypeEnum.Frozen){
						susedniGS.UnFreeze();
					}else if(susedniGS.tipLoptice.GemType==GemTypeEnum.FrozenKillerBomb){
						susedniGS.UnFreezeBomb();
					}
				}
			}
		}
		// For the row, levi and desni are column indices, and true selects the horizontal blast.
		PlayRowOrColumnBlast(pozition, levi, desni,true,brojka);
		// For the row, the points are poinVal, the summed pointValue of the row tiles destroyed.
		// It is reset below for the column.
		AddPoints(pozition, poinVal,this.glavnaMatrica[(int)pozition.x, (int)pozition.y].tipLoptice.VratiBoju(), true,true);
		//vertical
		gemKojaJePovucena=glavnaMatrica[(int)pozition.x, (int)pozition.y].tipLoptice;
		// poinVal, the chain counter and the extents are cleared, so the column pass accumulates
		// and reports only its own tiles.
		poinVal=0;
		redBrojUlancuA=0;
		desni=0;
		levi=0;
		// The column pass follows the row-pass rules with x fixed: it scans toward higher y up to
		// brojVrsta-1, then toward lower y down to 0.
		for (int a=(int)pozition.y; a<this.brojVrsta; a++)
		{
			desni=a;
			if(a!=(int)pozition.y &&
			   glavnaMatrica[(int)pozition.x, a]!=null &&
			   !glavnaMatrica[(int)pozition.x, a].markedForDestroy){
				susedniGS=glavnaMatrica[(int)pozition.x, a];
				if(!susedniGS.vecProverena &&
				   !susedniGS.dontDestroyThisTurn &&
				   !susedniGS.tipLoptice.IsDead()){
					if(susedniGS.tipLoptice.Destroyable()){
						if(!susedniGS.vecProverena){
							if(susedniGS.tipLoptice.IsStone()){
								susedniGS.BreakStone();
							}else if(!susedniGS.vecProverena){
								susedniGS.vecProverena=true;
								susedniGS.dontNotifyNeighbours=true;
								poinVal=poinVal+susedniGS.pointValue;
								susedniGS.krecemSe=true;
								susedniGS.redniBrojUlancu=redBrojUlancuA++;
								susedniGS.lanacUspesan=true;
								brojLopticaKojeSeKrecu.Add(susedniGS);
								if(susedniGS.tipLoptice.GemType==GemTypeEnum.MagicBreaker){
									break;
								}
								if(susedniGS.tipLoptice.GemType==GemTypeEnum.Contagious){
									destroyedContagious=true;
								}
							}
							if(susedniGS.tipLoptice.GemType==GemTypeEnum.SpecialSuper){
								susedniGS.superRegularDestroy=true;
								//znaci mors da da sve te boje koje su istog tipa eksplodiraju
								int brojUlanca=0;
								for(int c=0; c<this.brojKolona; c++){
									for (int cc=0; cc<this.brojVrsta; cc++){
										if(glavnaMatrica[c,cc]!=null&&
										   !glavnaMatrica[c,cc].markedForDestroy){
											GemScript gemke=glavnaMatrica[c,cc];
											if(gemke.tipLoptice.GemColor==gemKojaJePovucena.GemColor){
												if(!gemke.vecProverena){
													gemke.vecProverena=true;
													susedniGS.dontNotifyNeighbours=true;
													gemke.krecemSe=true;
													gemke.redniBrojUlancu=brojUlanca++;
													gemke.lanacUspesan=true;
													brojLopticaKojeSeKrecu.Add(gemke);
													if(gemke.tipLoptice.GemType==GemTypeEnum.Contagious){
														destroyedContagious=true;
													}
												}
											}
										}
									}
								}
								int brojac=0;
								GemColorEnum narednaBoja=gemKojaJePovucena.gemColor;
								while(brojUlanca==0&&brojac++<12){
								do{
								narednaBoja=(GemColorEnum)((int)narednaBoja+1);
								if ((int)narednaBoja>=this.brojRazlBoja){
									narednaBoja=GemColorEnum.Red;
								}
								}while(narednaBoja==gemKojaJePovucena.gemColor||
								       narednaBoja==GemColorEnum.Black||
								       narednaBoja==GemColorEnum.White||
								       narednaBoja==GemColorEnum.Black||
								       narednaBoja==GemColorEnum.White);
									for(int c=0; c<this.brojKolona; c++){
										for (int cc=0; cc<this.brojVrsta; cc++){
											if(glavnaMatrica[c,cc]!=null&&
											   !glavnaMatrica[c,cc].markedForDestroy){
												GemScript gemke=glavnaMatrica[c,cc];
												if(gemke.tipLoptice.GemColor==narednaBoja){
													if(!gemke.vecProverena){
														gemke.vecProverena=true;
														gemke.krecemSe=true;
														gemke.redniBrojUlancu=brojUlanca++;
														gemke.lanacUspesan=true;
														brojLopticaKojeSeKrecu.Add(gemke);
													}
												}
											}
										}
									}
								}
							}
						}
					}else if(susedniGS.tipLoptice.GemType==GemTypeEnum.Frozen){
						susedniGS.UnFreeze();
					}else if(susedniGS.tipLoptice.GemType==GemTypeEnum.FrozenKillerBomb){
						susedniGS.UnFreezeBomb();
					}
				}
			}
		}
		// Reset so tiles below the origin are numbered from 0 again.
		redBrojUlancuA=0;
		for (int a=(int)pozition.y; a>=0; a--)
		{
			levi=a;
			if(a!=(int)pozition.y && 
			   glavnaMatrica[(int)pozition.x, a]!=null && 
			   !glavnaMatrica[(int)pozition.x, a].markedForDestroy){
				susedniGS=glavnaMatrica[(int)pozition.x, a];
				if(!susedniGS.vecProverena && 
				   !susedniGS.dontDestroyThisTurn && 
				   !susedniGS.tipLoptice.IsDead()){
					if(susedniGS.tipLoptice.Destroyable()){
						if(!susedniGS.vecProverena){
							if(susedniGS.tipLoptice.IsStone()){
								susedniGS.BreakStone();
							}else if(!susedniGS.vecProverena){
								susedniGS.vecProverena=true;
								susedniGS.dontNotifyNeighbours=true;
								susedniGS.vecProverena=true;
								poinVal=poinVal+susedniGS.pointValue;
								susedniGS.krecemSe=true;
								susedniGS.redniBrojUlancu=redBrojUlancuA++;
								susedniGS.lanacUspesan=true;
								brojLopticaKojeSeKrecu.Add(susedniGS);
								if(susedniGS.tipLoptice.GemType==GemTypeEnum.MagicBreaker){
									break;
								}
								if(susedniGS.tipLoptice.GemType==GemTypeEnum.Contagious){
									destroyedContagious=true;
								}
							}
							if(susedniGS.tipLoptice.GemType==GemTypeEnum.SpecialSuper){
								susedniGS.superRegularDestroy=true;
								//znaci mors da da sve te boje koje su istog tipa eksplodiraju
								int brojUlanca=0;
								for(int c=0; c<this.brojKolona; c++){
									for (int cc=0; cc<this.brojVrsta; cc++){
										if(glavnaMatrica[c,cc]!=null&&
										   !glavnaMatrica[c,cc].markedForDestroy){
											GemScript gemke=glavnaMatrica[c,cc];
											if(gemke.tipLoptice.GemColor==gemKojaJePovucena.GemColor){
												if(!gemke.vecProverena){
													gemke.vecProverena=true;
													susedniGS.dontNotifyNeighbours=true;
													gemke.krecemSe=true;
													gemke.redniBrojUlancu=brojUlanca++;
													gemke.lanacUspesan=true;
													if(gemke.tipLoptice.GemType==GemTypeEnum.Contagious){
														destroyedContagious=true;
													}
													brojLopticaKojeSeKrecu.Add(gemke);
												}
											}
										}
									}
								}
								int brojac=0;
								GemColorEnum narednaBoja=gemKojaJePovucena.gemColor;
								while(brojUlanca==0&&brojac++<12){
								do{
								narednaBoja=(GemColorEnum)((int)narednaBoja+1);
								if ((int)narednaBoja>=this.brojRazlBoja){
									narednaBoja=GemColorEnum.Red;
								}
								}while(narednaBoja==gemKojaJePovucena.gemColor||
								       narednaBoja==GemColorEnum.Black||
								       narednaBoja==GemColorEnum.White||
								       narednaBoja==GemColorEnum.Black||
								       narednaBoja==GemColorEnum.White);
									for(int c=0; c<this.brojKolona; c++){
										for (int cc=0; cc<this.brojVrsta; cc++){
											if(glavnaMatrica[c,cc]!=null&&
											   !glavnaMatrica[c,cc].markedForDestroy){
												GemScript gemke=glavnaMatrica[c,cc];
												if(gemke.tipLoptice.GemColor==narednaBoja){
													if(!gemke.vecProverena){
														gemke.vecProverena=true;
														gemke.krecemSe=true;
														gemke.redniBrojUlancu=brojUlanca++;
														gemke.lanacUspesan=true;
														brojLopticaKojeSeKrecu.Add(gemke);
													}
												}
											}
										}
									}
								}
							}
						}
					}else if(susedniGS.tipLoptice.GemType==GemTypeEnum.Frozen){
						susedniGS.UnFreeze();
					}else if(susedniGS.tipLoptice.GemType==GemTypeEnum.FrozenKillerBomb){
						susedniGS.UnFreezeBomb();
					}
				}
			}
		}
		// For the column, levi and desni hold row indices, and false selects the vertical blast.
		PlayRowOrColumnBlast(pozition, levi, desni,false,brojka);
		// A second AddPoints call reports the column score, so a cross blast scores its row and
		// its column separately.
		AddPoints(pozition, poinVal,this.glavnaMatrica[(int)pozition.x, (int)pozition.y].tipLoptice.VratiBoju(), true,true);
	}
	/// <summary>
	/// An overlay of type Jelly is removed. Any other overlay type is turned into Jelly with the
	/// jelly sprite, so that cell needs two calls to clear, and totalJelly drops on each call. A
	/// cell with no overlay is left unchanged.
	/// </summary>
	public IEnumerator BreakStuff(Vector2 pozition){
		// The coroutine waits one frame before touching the overlay.
		yield return null;
		if(jellyMatrica[(int)pozition.x, (int)pozition.y]!=null){
			if(jellyMatrica[(int)pozition.x, (int)pozition.y].tipLoptice.GemType==GemTypeEnum.Jelly){
				bljesakKamenPuca.transform.position=new Vector3(pozition.x, pozition.y,0f);
				bljesakKamenPuca.Play();
				totalJelly--;
				// The two mission checks are independent; each one refreshes the mission text when
				// it holds.
				if(IsTurnMission()){
					SetMissionText();
				}
				if(IsTimeMission()){
					SetMissionText();
				}
				// The progress bar's height grows from 0.4 toward 1.0 as jelly is cleared.
				// Example: startJelly 10 and totalJelly 4 give a=0.6*6/10=0.36, so the y-scale is
				// 0.76.
				float a=0.6f*((float)(this.startJelly-totalJelly)/this.startJelly);
				GameObject.Find("holder jelly").transform.localScale=new Vector2(1f,0.4f+a);
				GameObject.Find("JELLY").GetComponent<Animation>().Play();
				// Only this removal branch checks for victory; the downgrade branch below neither
				// calls ProveriPobedu nor updates the bar.
				if(totalJelly<=0){
					ProveriPobedu();
				}
				// The slot is set to null after Destroy, so later calls find no overlay and skip
				// the cell.
				Destroy(jellyMatrica[(int)pozition.x, (int)pozition.y].gameObject);
				jellyMatrica[(int)pozition.x, (int)pozition.y]=null;
			}else{
				bljesakKamenPuca.transform.position=new Vector3(pozition.x, pozition.y,0f);
				bljesakKamenPuca.Play();
				totalJelly--;
				if(IsTurnMission()){
					SetMissionText();
				}
				if(IsTimeMission()){
					SetMissionText();
				}

				// The type changes in place on the same object, so the next call for this cell
				// takes the removal branch.
				jellyMatrica[(int)pozition.x, (int)pozition.y].tipLoptice.GemType=GemTypeEnum.Jelly;
				jellyMatrica[(int)pozition.x, (int)pozition.y].sprtRenderer.sprite=jelly;
			}
		}
	}

	public void BreakJelly(Vector2 pozition){
		// Because the coroutine is started by its name string, renaming BreakStuff breaks this
		// call without a compile error.
		StartCoroutine("BreakStuff", pozition);
	}
}
