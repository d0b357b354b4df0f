/*
 * Finds matches and queues the gems they clear. PronadjiLanceSmall resolves one swap of two
 * neighbouring cells: pairs of IsSpecial pieces, stripes or bombs get a combined effect. Any other
 * swap is resolved by collecting the row and column runs through both cells, joining crossing runs
 * with CheckLOrT and creating new pieces. PronadjiLance scans the whole board the same way. Both
 * mark gems in glavnaMatrica: vecProverena means handled this pass, while krecemSe, lanacUspesan
 * and redniBrojUlancu mark a gem for clearing and brojLopticaKojeSeKrecu collects it; both then
 * raise proveriRupe, PronadjiLance only when it queued something.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class InGameManager : MonoBehaviour {

	/// <summary>
	/// Acts only when the cells are exactly 1 apart, that is, orthogonal neighbours; a diagonal
	/// pair is about 1.41 apart. Otherwise only the two flags change. The branches are tried in
	/// order and the first match wins: both special, first special, second special, two stripes,
	/// stripe with bomb either way round, two bombs, then ordinary runs.
	/// </summary>
	private void PronadjiLanceSmall(Vector2 selekcija, Vector2 selekcija2) {
		// Cleared first, so that one request runs this resolution once.
		proveriLanceSmall = false;
		if(Vector2.Distance(selekcija, selekcija2) == 1) {
			// An empty cell is read as a Black DeadMoveThrough gem so that the type tests below
			// can still run on it.
			Gem typeSelekcija; 
			if(glavnaMatrica[(int)selekcija.x, (int)selekcija.y] != null)
				typeSelekcija = glavnaMatrica[(int)selekcija.x, (int)selekcija.y].tipLoptice;
			else
				typeSelekcija = new Gem(GemColorEnum.Black, GemTypeEnum.DeadMoveThrough);
			Gem typeSelekcija2; 
			if(glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y] != null)
				typeSelekcija2 = glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].tipLoptice;
			else
				typeSelekcija2 = new Gem(GemColorEnum.Black, GemTypeEnum.DeadMoveThrough);
			// Two special pieces. The camera clip is stopped and played, so it restarts even in
			// mid-shake. Every cell that is non-empty, unmarked, not DropDown, not dead, not a
			// Jumper and not already handled is hit once. Stones, Frozen gems and frozen bombs
			// only take the hit and stay; every other gem is scored alone and queued.
			if(typeSelekcija.IsSpecial() && typeSelekcija2.IsSpecial()) {
				Camera.main.GetComponent<Animation>().Stop();
				Camera.main.GetComponent<Animation>().Play();
				if(SoundManager.soundOn) soundSuperAndSuper.PlayOneShot(soundSuperAndSuper.clip);
				glavnaMatrica[(int)selekcija.x, (int)selekcija.y].superRegularDestroy = true;
				glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].superRegularDestroy = true;
				GemScript currentGem;
				int numberInChain = 0;
				for(int i=0; i<brojKolona;i++)
				{
					for(int j=0; j<brojVrsta;j++)
					{
						if(glavnaMatrica[i,j] != null && !glavnaMatrica[i,j].markedForDestroy && glavnaMatrica[i,j].tipLoptice.GemType != GemTypeEnum.DropDown  && !glavnaMatrica[i,j].tipLoptice.IsDead())
						{
							currentGem = glavnaMatrica[i,j];
							if(currentGem.tipLoptice.GemType == GemTypeEnum.Jumper)
								continue;
							if(currentGem.vecProverena)
								continue;
							if(currentGem.tipLoptice.IsStone()) {
								currentGem.BreakStone();
							} else if(currentGem.tipLoptice.GemType == GemTypeEnum.Frozen) {
								currentGem.UnFreeze();
							} else if(currentGem.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb) {
								currentGem.UnFreezeBomb();
							} else {
								currentGem.vecProverena = true;
								AddPoints(currentGem.polozajUmatrici, currentGem.pointValue,currentGem.tipLoptice.VratiBoju(), false, false);
								currentGem.ubijaCrna = true;
								currentGem.krecemSe = true;
								// Numbers follow the loops column by column, from row 0 upward. On
								// a 9-row board where every cell qualifies, (0,0) gets 0, (0,8)
								// gets 8 and (1,0) gets 9.
								currentGem.redniBrojUlancu = numberInChain++;
								currentGem.lanacUspesan = true;
								brojLopticaKojeSeKrecu.Add(currentGem);
							}
						}
					}
				}
			}
			else if(typeSelekcija.IsSpecial()) {
				Camera.main.GetComponent<Animation>().Stop();
				Camera.main.GetComponent<Animation>().Play();
				glavnaMatrica[(int)selekcija.x, (int)selekcija.y].superRegularDestroy = true;
				// With a stripe, soundPusten is set on both swapped gems, and each gem of that
				// colour is turned into a stripe in the sweep below.
				if(typeSelekcija2.gemType == GemTypeEnum.SpecialHorizontal || typeSelekcija2.gemType == GemTypeEnum.SpecialVertical) {
					if(SoundManager.soundOn) soundStripedAndSuper.PlayOneShot(soundStripedAndSuper.clip);
					glavnaMatrica[(int)selekcija.x, (int)selekcija.y].soundPusten = true;
					glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].soundPusten = true;
				}
				// With a bomb, destroyAgain is set and destroyedBoja keeps its colour, and the
				// bomb object is destroyed at once. Unity's Destroy takes effect at the end of the
				// frame, so markedForDestroy can still be set on it right after; that keeps the
				// bomb out of the colour sweep.
				if(typeSelekcija2.gemType == GemTypeEnum.Bomb) {
					if(SoundManager.soundOn) soundBombAndSuper.PlayOneShot(soundBombAndSuper.clip);
					glavnaMatrica[(int)selekcija.x, (int)selekcija.y].soundPusten = true;
					glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].soundPusten = true;
					destroyAgain = true;
					destroyedBoja = typeSelekcija2.GemColor;
					Destroy(glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].gameObject);
					glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].markedForDestroy = true;
				}
				else if(SoundManager.soundOn) soundDestroySuper.PlayOneShot(soundDestroySuper.clip);
				GemScript currentGem;
				int numberInChain = 0;
				brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)selekcija.x, (int)selekcija.y]);
				glavnaMatrica[(int)selekcija.x, (int)selekcija.y].krecemSe = true;
				glavnaMatrica[(int)selekcija.x, (int)selekcija.y].redniBrojUlancu = numberInChain++;
				glavnaMatrica[(int)selekcija.x, (int)selekcija.y].lanacUspesan = true;
				glavnaMatrica[(int)selekcija.x, (int)selekcija.y].vecProverena = true;
				for(int i=0; i<brojKolona;i++)
				{
					for(int j=0; j<brojVrsta;j++)
					{
						if(glavnaMatrica[i,j] != null && !glavnaMatrica[i,j].markedForDestroy)
						{
							currentGem = glavnaMatrica[i,j].GetComponent<GemScript>();
							if(currentGem.tipLoptice.GemColor == typeSelekcija2.GemColor)
							{
								if(currentGem.vecProverena)
									continue;
								currentGem.vecProverena = true;
								if(typeSelekcija2.gemType == GemTypeEnum.SpecialHorizontal || typeSelekcija2.gemType == GemTypeEnum.SpecialVertical) {
									// Random.Range(0,100) yields 0 to 99. Values 51 to 99 (49 in
									// 100) give a vertical stripe; 0 to 50 (51 in 100) give a
									// horizontal one.
									if(Random.Range(0, 100) > 50) {
										currentGem.switchToSpecialVertical(1);
									}
									else {
										currentGem.switchToSpecialHorizontal(1);
									}
								}
								AddPoints(currentGem.polozajUmatrici, currentGem.pointValue,currentGem.tipLoptice.VratiBoju(), false, false);
								currentGem.krecemSe = true;
								currentGem.ubijaCrna = true;
								currentGem.redniBrojUlancu = numberInChain++;
								currentGem.lanacUspesan = true;
								brojLopticaKojeSeKrecu.Add(currentGem);
							}
						}
					}
				}
				
			}
			else if(typeSelekcija2.IsSpecial()) {
				Camera.main.GetComponent<Animation>().Stop();
				Camera.main.GetComponent<Animation>().Play();
				glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].superRegularDestroy = true;
				if(typeSelekcija.gemType == GemTypeEnum.SpecialHorizontal || typeSelekcija.gemType == GemTypeEnum.SpecialVertical) {
					if(SoundManager.soundOn) soundStripedAndSuper.PlayOneShot(soundStripedAndSuper.clip);
					glavnaMatrica[(int)selekcija.x, (int)selekcija.y].soundPusten = true;
					glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].soundPusten = true;
				}
				if(typeSelekcija.gemType == GemTypeEnum.Bomb) {
					if(SoundManager.soundOn) soundBombAndSuper.PlayOneShot(soundBombAndSuper.clip);
					glavnaMatrica[(int)selekcija.x, (int)selekcija.y].soundPusten = true;
					glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].soundPusten = true;
					destroyAgain = true;
					destroyedBoja = typeSelekcija.GemColor;
					Destroy(glavnaMatrica[(int)selekcija.x, (int)selekcija.y].gameObject);
					glavnaMatrica[(int)selekcija.x, (int)selekcija.y].markedForDestroy = true;
				}
				else if(SoundManager.soundOn) soundDestroySuper.PlayOneShot(soundDestroySuper.clip);
				brojLopticaKojeSeKrecu.Add(glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y]);
				GemScript currentGem;
				int numberInChain = 0;
				glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].krecemSe = true;
				glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].redniBrojUlancu = numberInChain++;
				glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].lanacUspesan = true;
				glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].vecProverena = true;
				for(int i=0; i<brojKolona;i++)
				{
					for(int j=0; j<brojVrsta;j++)
					{
						if(glavnaMatrica[i,j] != null && !glavnaMatrica[i,j].markedForDestroy)
						{
							currentGem = glavnaMatrica[i,j];
							// Unlike the branch above, this colour sweep leaves Jumpers out.
							if(currentGem.tipLoptice.GemType == GemTypeEnum.Jumper)
								continue;
							// The vecProverena test is part of the colour condition here, so a gem
							// handled earlier in the pass is neither converted nor scored again.
							if(currentGem.tipLoptice.GemColor == typeSelekcija.GemColor && !currentGem.vecProverena)
							{
								if(typeSelekcija.gemType == GemTypeEnum.SpecialHorizontal || typeSelekcija.gemType == GemTypeEnum.SpecialVertical) {
									if(Random.Range(0, 100) > 50) {
										currentGem.switchToSpecialVertical(1);
									}
									else {
										currentGem.switchToSpecialHorizontal(1);
									}
								}
								AddPoints(currentGem.polozajUmatrici, currentGem.pointValue,currentGem.tipLoptice.VratiBoju(), false, false);
								currentGem.krecemSe = true;
								currentGem.ubijaCrna = true;
								currentGem.redniBrojUlancu = numberInChain++;
								currentGem.lanacUspesan = true;
								currentGem.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(currentGem);
							}
						}
					}
				}
			}
			else if((typeSelekcija.GemType == GemTypeEnum.SpecialHorizontal || typeSelekcija.GemType == GemTypeEnum.SpecialVertical) && (typeSelekcija2.GemType == GemTypeEnum.SpecialHorizontal || typeSelekcija2.GemType == GemTypeEnum.SpecialVertical)) {
				if(SoundManager.soundOn) soundStripedAndStriped.PlayOneShot(soundStripedAndStriped.clip);
				glavnaMatrica[(int)selekcija.x, (int)selekcija.y].soundPusten = true;
				glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].soundPusten = true;

				// In collect levels both stripes are credited through CollectStuff2 before Destroy
				// is called and they are marked.
				if(LevelTypeContains(GameTypes.CollectTurns) || LevelTypeContains(GameTypes.CollectTime)) {
					GemScript gem1 = glavnaMatrica[(int)selekcija.x, (int)selekcija.y];
					GemScript gem2 = glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y];
					CollectStuff2(gem1);
					CollectStuff2(gem2);
				}

				Destroy(glavnaMatrica[(int)selekcija.x, (int)selekcija.y].gameObject);
				Destroy(glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].gameObject);
				glavnaMatrica[(int)selekcija.x, (int)selekcija.y].markedForDestroy = true;
				glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].markedForDestroy = true;
				DestroyHorizontalAndVertical(selekcija2, 1);
				Debug.Log(brojLopticaKojeSeKrecu+"###");
			}
			else if((typeSelekcija.GemType == GemTypeEnum.SpecialHorizontal || typeSelekcija.GemType == GemTypeEnum.SpecialVertical) && typeSelekcija2.GemType == GemTypeEnum.Bomb) {
				Camera.main.GetComponent<Animation>().Stop();
				Camera.main.GetComponent<Animation>().Play();
				if(SoundManager.soundOn) soundStripedAndBomb.PlayOneShot(soundStripedAndBomb.clip);
				glavnaMatrica[(int)selekcija.x, (int)selekcija.y].soundPusten = true;
				glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].soundPusten = true;

				Destroy(glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].gameObject);
				glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].markedForDestroy = true;
				DestroyVertical(selekcija2, 1, true);
				if(selekcija2.x-1>= 0)
					DestroyVertical(new Vector2(selekcija2.x-1, selekcija2.y), 2, true);
				if(selekcija2.x+1< brojKolona)
					DestroyVertical(new Vector2(selekcija2.x+1, selekcija2.y), 3, true);
				DestroyHorizontal(selekcija2, 1, true);
				if(selekcija2.y-1>= 0)
					DestroyHorizontal(new Vector2(selekcija2.x, selekcija2.y-1), 2, true);
				if(selekcija2.y+1< brojVrsta)
					DestroyHorizontal(new Vector2(selekcija2.x, selekcija2.y+1), 3, true);
			}
			else if((typeSelekcija2.GemType == GemTypeEnum.SpecialHorizontal || typeSelekcija2.GemType == GemTypeEnum.SpecialVertical) && typeSelekcija.GemType == GemTypeEnum.Bomb) {
				Camera.main.GetComponent<Animation>().Stop();
				Camera.main.GetComponent<Animation>().Play();
				if(SoundManager.soundOn) soundStripedAndBomb.PlayOneShot(soundStripedAndBomb.clip);
				glavnaMatrica[(int)selekcija.x, (int)selekcija.y].soundPusten = true;
				glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].soundPusten = true;
				Destroy(glavnaMatrica[(int)selekcija.x, (int)selekcija.y].gameObject);
				glavnaMatrica[(int)selekcija.x, (int)selekcija.y].markedForDestroy = true;
				DestroyVertical(selekcija, 1, true);
				if(selekcija.x-1>= 0)
					DestroyVertical(new Vector2(selekcija.x-1, selekcija.y), 2, true);
				if(selekcija.x+1< brojKolona)
					DestroyVertical(new Vector2(selekcija.x+1, selekcija.y), 3, true);
				DestroyHorizontal(selekcija, 1, true);
				if(selekcija.y-1>= 0)
					DestroyHorizontal(new Vector2(selekcija.x, selekcija.y-1), 2, true);
				if(selekcija.y+1< brojVrsta)
					DestroyHorizontal(new Vector2(selekcija.x, selekcija.y+1), 3, true);
			}
			else if(typeSelekcija2.GemType == GemTypeEnum.Bomb && typeSelekcija.GemType == GemTypeEnum.Bomb) {
				int sumPoints = 0;
				Camera.main.GetComponent<Animation>().Stop();
				Camera.main.GetComponent<Animation>().Play();
				if(SoundManager.soundOn) soundBombAndBomb.PlayOneShot(soundBombAndBomb.clip);
				glavnaMatrica[(int)selekcija.x, (int)selekcija.y].soundPusten = true;
				glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].soundPusten = true;
				for(int i=(int)selekcija.x-2; i<(int)selekcija.x+3; i++)
				{
					for(int j=(int)selekcija.y-2; j<(int)selekcija.y+3; j++)
					{
						if(i >= 0 && i < brojKolona && j >= 0 && j < brojVrsta)
						{
							if(glavnaMatrica[i,j] != null && !glavnaMatrica[i,j].markedForDestroy && glavnaMatrica[i,j].tipLoptice.GemType != GemTypeEnum.DropDown && !glavnaMatrica[i,j].tipLoptice.IsDead())
							{
								if(!glavnaMatrica[i,j].vecProverena )
								{
									GemScript currentGem = glavnaMatrica[i,j];
									if(currentGem.tipLoptice.IsStone()) {
										currentGem.BreakStone();
									} else if(currentGem.tipLoptice.GemType == GemTypeEnum.Frozen) {
										currentGem.UnFreeze();
									} else if(currentGem.tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb) {
										currentGem.UnFreezeBomb();
									} else {
										// The two swapped bombs are queued like the rest but also
										// get dontDestroyThisTurn.
										if(i == (int) selekcija.x && j == (int)selekcija.y  || i == (int) selekcija2.x && j == (int)selekcija2.y) {
											Debug.Log(1111);
											currentGem.dontDestroyThisTurn = true;
										}
										sumPoints += currentGem.pointValue;
										currentGem.ubijaCrna = true;
										currentGem.krecemSe = true;
										currentGem.lanacUspesan = true;
										// Every gem in the blast shares chain number 1 instead of
										// counting up.
										currentGem.redniBrojUlancu = 1;
										currentGem.vecProverena = true;
										brojLopticaKojeSeKrecu.Add(currentGem);
									}
								}
							}
						}
					}
				}
				// One AddPoints covers the whole blast: the queued gems' values plus both bombs'
				// values, shown at selekcija in the first bomb's colour.
				sumPoints += glavnaMatrica[(int)selekcija.x, (int)selekcija.y].pointValue + glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y].pointValue;
				AddPoints(selekcija, sumPoints, glavnaMatrica[(int)selekcija.x, (int)selekcija.y].tipLoptice.VratiBoju(), true, true);
			}
			else
			{
				// speciall and bombaa carry a pending conversion. When the cell picked to become a
				// new piece is already IsSpecial or IsSpecialMinor, that cell is queued and the
				// flag passes the conversion to the next cell visited. Neither flag is reset
				// between lists, so a carry left at the end of one run lands on the first cell of
				// the next run handled.
				bool speciall = false;
				bool bombaa = false;
				int numberInChain = 0;

				// Four runs are collected: the row and the column through each swapped cell. Each
				// list starts with that cell and is filled by walks in the + and - directions.
				List<Vector2> lisHorizontal1 = new List<Vector2>();
				lisHorizontal1.Add(new Vector2(selekcija.x, selekcija.y));
				PronadjiLanacRecursive((int)selekcija.x+1, (int)selekcija.y, 0, 1, true, typeSelekcija, 0, lisHorizontal1);
				PronadjiLanacRecursive((int)selekcija.x-1, (int)selekcija.y, 0, -1, true, typeSelekcija, 0, lisHorizontal1);
				List<Vector2> lisVertical1 = new List<Vector2>();
				lisVertical1.Add(new Vector2(selekcija.x, selekcija.y));
				PronadjiLanacRecursive((int)selekcija.x, (int)selekcija.y+1, 0, 1, false, typeSelekcija, 0, lisVertical1);
				PronadjiLanacRecursive((int)selekcija.x, (int)selekcija.y-1, 0, -1, false, typeSelekcija, 0, lisVertical1);				
				
				
				List<Vector2> lisHorizontal2 = new List<Vector2>();
				lisHorizontal2.Add(new Vector2(selekcija2.x, selekcija2.y));
				PronadjiLanacRecursive((int)selekcija2.x+1, (int)selekcija2.y, 0, 1, true, typeSelekcija2, 0, lisHorizontal2);
				PronadjiLanacRecursive((int)selekcija2.x-1, (int)selekcija2.y, 0, -1, true, typeSelekcija2, 0, lisHorizontal2);
				List<Vector2> lisVertical2 = new List<Vector2>();
				lisVertical2.Add(new Vector2(selekcija2.x, selekcija2.y));
				PronadjiLanacRecursive((int)selekcija2.x, (int)selekcija2.y+1, 0, 1, false, typeSelekcija2, 0, lisVertical2);
				PronadjiLanacRecursive((int)selekcija2.x, (int)selekcija2.y-1, 0, -1, false, typeSelekcija2, 0, lisVertical2);

				// Selection sort into board order. A smaller x picks a candidate and a smaller y
				// then overrides, which sorts a row by x (all y equal) and a column by y (all x
				// equal). Example: [(3,2),(4,2),(5,2),(2,2)] becomes [(2,2),(3,2),(4,2),(5,2)].
				// Lists under three are left alone, as they never count as runs.
				if(lisHorizontal1.Count >= 3)
				{
					int min = 0;
					for(int i=0; i<lisHorizontal1.Count-1;i++)
					{
						min = i;
						for(int j=i+1; j<lisHorizontal1.Count;j++)
						{
							if(lisHorizontal1[j].x < lisHorizontal1[min].x)
								min = j;
							if(lisHorizontal1[j].y < lisHorizontal1[min].y)
								min = j;
						}
						Vector2 temp = lisHorizontal1[i];
						lisHorizontal1[i] = lisHorizontal1[min];
						lisHorizontal1[min] = temp;
					}
				}
				// The same sort is applied to the other three lists, so the indexes CheckLOrT
				// returns follow board order.
				if(lisHorizontal2.Count >= 3)
				{
					int min = 0;
					for(int i=0; i<lisHorizontal2.Count-1;i++)
					{
						min = i;
						for(int j=i+1; j<lisHorizontal2.Count;j++)
						{
							if(lisHorizontal2[j].x < lisHorizontal2[min].x)
								min = j;
							if(lisHorizontal2[j].y < lisHorizontal2[min].y)
								min = j;
						}
						Vector2 temp = lisHorizontal2[i];
						lisHorizontal2[i] = lisHorizontal2[min];
						lisHorizontal2[min] = temp;
					}
				}
				if(lisVertical1.Count >= 3)
				{
					int min = 0;
					for(int i=0; i<lisVertical1.Count-1;i++)
					{
						min = i;
						for(int j=i+1; j<lisVertical1.Count;j++)
						{
							if(lisVertical1[j].x < lisVertical1[min].x)
								min = j;
							if(lisVertical1[j].y < lisVertical1[min].y)
								min = j;
						}
						Vector2 temp = lisVertical1[i];
						lisVertical1[i] = lisVertical1[min];
						lisVertical1[min] = temp;
					}
				}
				if(lisVertical2.Count >= 3)
				{
					int min = 0;
					for(int i=0; i<lisVertical2.Count-1;i++)
					{
						min = i;
						for(int j=i+1; j<lisVertical2.Count;j++)
						{
							if(lisVertical2[j].x < lisVertical2[min].x)
								min = j;
							if(lisVertical2[j].y < lisVertical2[min].y)
								min = j;
						}
						Vector2 temp = lisVertical2[i];
						lisVertical2[i] = lisVertical2[min];
						lisVertical2[min] = temp;
					}
				}
				
				// The first cell's row and column both start with that cell, so when both hold
				// three or more they cross there, and the result indexes selekcija in the sorted
				// row. Example: swapped cell (4,4), row [(2,4),(3,4),(4,4)] and column
				// [(4,4),(4,5),(4,6)] give 2, a bomb at (4,4).
				int recursionResult = CheckLOrT(lisHorizontal1, lisVertical1);
				GemScript currentGem;
				// Special shape, with an arm of five or more: the row is walked first and its
				// other cells are queued.
				if(recursionResult != -42 && recursionResult >= 1000 ) {
					for(int j=0; j<lisHorizontal1.Count; j++)
					{
						if(glavnaMatrica[(int)lisHorizontal1[j].x, (int)lisHorizontal1[j].y] != null && !glavnaMatrica[(int)lisHorizontal1[j].x, (int)lisHorizontal1[j].y].markedForDestroy)
						{
							currentGem = glavnaMatrica[(int)lisHorizontal1[j].x, (int)lisHorizontal1[j].y];
							// At the shared cell, or while a carry is pending, a plain gem becomes
							// the special. A gem that is already special is queued and the carry
							// moves on. The shape's points are added once, at that cell.
							if(j == recursionResult - 1000 || speciall) {
								if(!currentGem.tipLoptice.IsSpecial() && !currentGem.tipLoptice.IsSpecialMinor()) {
									currentGem.switchToSpecial();
									speciall = false;
								} else {
									speciall = true;
									currentGem.krecemSe = true;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = true;
									currentGem.vecProverena = true;
									brojLopticaKojeSeKrecu.Add(currentGem);
								}
								int sumPoints = 0;

								// Sums pointValue over every unmarked cell listed in either arm.
								foreach(Vector2 v in lisHorizontal1) {
									if(glavnaMatrica[(int)v.x, (int)v.y] != null && !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy) {
										sumPoints += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
									}
								}
								foreach(Vector2 v in lisVertical1) {
									if(glavnaMatrica[(int)v.x, (int)v.y] != null && !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy) {
										sumPoints += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
									}
								}
								AddPoints(currentGem.polozajUmatrici, sumPoints, currentGem.tipLoptice.VratiBoju(), true, true);
							} else {
								if(!currentGem.vecProverena) {
									currentGem.krecemSe = true;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = true;
									currentGem.vecProverena = true;
									brojLopticaKojeSeKrecu.Add(currentGem);
								}
							}
						}
					}
					// Column cells are queued except the shared one, p, which the row loop already
					// converted or queued.
					for(int j=0; j<lisVertical1.Count; j++)
					{
						if(glavnaMatrica[(int)lisVertical1[j].x, (int)lisVertical1[j].y] != null && !glavnaMatrica[(int)lisVertical1[j].x, (int)lisVertical1[j].y].markedForDestroy)
						{
							Vector2 p = lisHorizontal1[recursionResult-1000];
							currentGem = glavnaMatrica[(int)lisVertical1[j].x, (int)lisVertical1[j].y];
							if(!currentGem.vecProverena && lisVertical1[j] !=p)
							{
								currentGem.krecemSe = true;
								currentGem.redniBrojUlancu = numberInChain++;
								currentGem.lanacUspesan = true;
								currentGem.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(currentGem);
							}
						}
					}
					// Emptying both lists makes every later CheckLOrT with them return -42 and
					// skips them in the lone-run passes, so a shape is handled once.
					lisHorizontal1 = new List<Vector2>();
					lisVertical1 = new List<Vector2>();
				} else if(recursionResult != -42) {
					Debug.Log(5555);
					for(int j=0; j<lisHorizontal1.Count; j++)
					{
						if(glavnaMatrica[(int)lisHorizontal1[j].x, (int)lisHorizontal1[j].y] != null)
						{
							currentGem = glavnaMatrica[(int)lisHorizontal1[j].x, (int)lisHorizontal1[j].y];
							// A new bomb is taken off brojLopticaKojeSeKrecu in case an earlier
							// step queued it. If the shared cell is already special and is the
							// last in the row, no cell follows to take the carry. The previous
							// cell, already passed in this loop, then has its flags undone and
							// becomes the bomb instead.
							if(j == recursionResult || bombaa) {
								if(!currentGem.tipLoptice.IsSpecial() && !currentGem.tipLoptice.IsSpecialMinor()) {
									currentGem.switchToBomb();
									bombaa = false;
									brojLopticaKojeSeKrecu.Remove(currentGem);
								} else if(lisHorizontal1.Count - 1 == j) {
									currentGem.krecemSe = true;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = true;
									currentGem.vecProverena = true;

									currentGem = glavnaMatrica[(int)lisHorizontal1[j - 1].x, (int)lisHorizontal1[j - 1].y];
									currentGem.cuSeKrecem = currentGem.krecemSe = false;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = false;
									currentGem.vecProverena = false;
									currentGem.switchToBomb();
								} else {
									bombaa = true;
									currentGem.krecemSe = true;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = true;
									currentGem.vecProverena = true;
									brojLopticaKojeSeKrecu.Add(currentGem);
								}
								int sumPoints = 0;
								foreach(Vector2 v in lisHorizontal1) {
									if(glavnaMatrica[(int)v.x, (int)v.y] != null && !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy) {
										sumPoints += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
									}
								}
								foreach(Vector2 v in lisVertical1) {
									if(glavnaMatrica[(int)v.x, (int)v.y] != null && !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy) {
										sumPoints += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
									}
								}
								AddPoints(currentGem.polozajUmatrici, sumPoints, currentGem.tipLoptice.VratiBoju(), true, true);
							} else {
								if(!currentGem.vecProverena) {
									currentGem.krecemSe = true;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = true;
									currentGem.vecProverena = true;
									brojLopticaKojeSeKrecu.Add(currentGem);
								}
							}
						}
					}
					// Same column pass as the special shape, except that the shared cell is
					// lisHorizontal1[recursionResult] directly, with no 1000 offset.
					for(int j=0; j<lisVertical1.Count; j++)
					{
						if(glavnaMatrica[(int)lisVertical1[j].x, (int)lisVertical1[j].y] != null)
						{
							if(glavnaMatrica[(int)lisVertical1[j].x, (int)lisVertical1[j].y].markedForDestroy) 
							{
								continue;
							}
							currentGem = glavnaMatrica[(int)lisVertical1[j].x, (int)lisVertical1[j].y];
							if(!currentGem.vecProverena && lisVertical1[j] != lisHorizontal1[recursionResult])
							{
								currentGem.krecemSe = true;
								currentGem.redniBrojUlancu = numberInChain++;
								currentGem.lanacUspesan = true;
								currentGem.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(currentGem);
							}

						}
					}
					lisHorizontal1 = new List<Vector2>();
					lisVertical1 = new List<Vector2>();
				}
				// The remaining pairings of a row with a column follow, with the same two
				// outcomes. A list emptied by an earlier match gives -42, so each row joins at
				// most one column and each column at most one row.
				recursionResult = CheckLOrT(lisHorizontal1, lisVertical2);
				if(recursionResult != -42 && recursionResult >= 1000 ) {
					for(int j=0; j<lisHorizontal1.Count; j++)
					{
						if(glavnaMatrica[(int)lisHorizontal1[j].x, (int)lisHorizontal1[j].y] != null)
						{
							if(glavnaMatrica[(int)lisHorizontal1[j].x, (int)lisHorizontal1[j].y].markedForDestroy) 
							{
								continue;
							}
							currentGem = glavnaMatrica[(int)lisHorizontal1[j].x, (int)lisHorizontal1[j].y];
							if(j == recursionResult - 1000 || speciall) {
								if(!currentGem.tipLoptice.IsSpecial() && !currentGem.tipLoptice.IsSpecialMinor()) {
									currentGem.switchToSpecial();
									speciall = false;
								} else {
									speciall = true;
									currentGem.krecemSe = true;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = true;
									currentGem.vecProverena = true;
									brojLopticaKojeSeKrecu.Add(currentGem);
								}
								int sumPoints = 0;
								foreach(Vector2 v in lisHorizontal1) {
									if(glavnaMatrica[(int)v.x, (int)v.y] != null && !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy) {
										sumPoints += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
									}
								}
								foreach(Vector2 v in lisVertical2) {
									if(glavnaMatrica[(int)v.x, (int)v.y] != null && !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy) {
										sumPoints += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
									}
								}
								AddPoints(currentGem.polozajUmatrici, sumPoints, currentGem.tipLoptice.VratiBoju(), true, true);
							} else {
								if(!currentGem.vecProverena) {
									currentGem.krecemSe = true;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = true;
									currentGem.vecProverena = true;
									brojLopticaKojeSeKrecu.Add(currentGem);
								}
							}
						}
					}
					for(int j=0; j<lisVertical2.Count; j++)
					{
						if(glavnaMatrica[(int)lisVertical2[j].x, (int)lisVertical2[j].y] != null)
						{
							if(glavnaMatrica[(int)lisVertical2[j].x, (int)lisVertical2[j].y].markedForDestroy) 
							{
								continue;
							}
							// m is the shared cell in lisHorizontal1; it is kept out of this
							// column pass because the row loop already dealt with it.
							Vector2 m = lisHorizontal1[recursionResult-1000];
							currentGem = glavnaMatrica[(int)lisVertical2[j].x, (int)lisVertical2[j].y];
							if(!currentGem.vecProverena && lisVertical2[j] != m)
							{
								currentGem.krecemSe = true;
								currentGem.redniBrojUlancu = numberInChain++;
								currentGem.lanacUspesan = true;
								currentGem.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(currentGem);
							}
						}
					}
					lisHorizontal1 = new List<Vector2>();
					lisVertical2 = new List<Vector2>();
				} else if(recursionResult != -42) {
					Debug.Log(5555);
					for(int j=0; j<lisHorizontal1.Count; j++)
					{
						if(glavnaMatrica[(int)lisHorizontal1[j].x, (int)lisHorizontal1[j].y] != null)
						{
							currentGem = glavnaMatrica[(int)lisHorizontal1[j].x, (int)lisHorizontal1[j].y];
							if(j == recursionResult || bombaa) {
								if(!currentGem.tipLoptice.IsSpecial() && !currentGem.tipLoptice.IsSpecialMinor()) {
									currentGem.switchToBomb();
									bombaa = false;
									brojLopticaKojeSeKrecu.Remove(currentGem);
								} else if(lisHorizontal1.Count - 1 == j) {
									currentGem.krecemSe = true;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = true;
									currentGem.vecProverena = true;

									currentGem = glavnaMatrica[(int)lisHorizontal1[j - 1].x, (int)lisHorizontal1[j - 1].y];
									currentGem.cuSeKrecem = currentGem.krecemSe = false;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = false;
									currentGem.vecProverena = false;
									currentGem.switchToBomb();
								} else {
									bombaa = true;
									currentGem.krecemSe = true;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = true;
									currentGem.vecProverena = true;
									brojLopticaKojeSeKrecu.Add(currentGem);
								}
								int sumPoints = 0;
								foreach(Vector2 v in lisHorizontal1) {
									if(glavnaMatrica[(int)v.x, (int)v.y] != null && !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy) {
										sumPoints += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
									}
								}
								foreach(Vector2 v in lisVertical2) {
									if(glavnaMatrica[(int)v.x, (int)v.y] != null && !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy) {
										sumPoints += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
									}
								}
								AddPoints(currentGem.polozajUmatrici, sumPoints, currentGem.tipLoptice.VratiBoju(), true, true);
							} else {
								if(!currentGem.vecProverena) {
									currentGem.krecemSe = true;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = true;
									currentGem.vecProverena = true;
									brojLopticaKojeSeKrecu.Add(currentGem);
								}
							}
						}
					}
					for(int j=0; j<lisVertical2.Count; j++)
					{
						if(glavnaMatrica[(int)lisVertical2[j].x, (int)lisVertical2[j].y] != null)
						{
							if(glavnaMatrica[(int)lisVertical2[j].x, (int)lisVertical2[j].y].markedForDestroy) 
							{
								continue;
							}
							currentGem = glavnaMatrica[(int)lisVertical2[j].x, (int)lisVertical2[j].y];
							if(!currentGem.vecProverena && lisVertical2[j] != lisHorizontal1[recursionResult])
							{
								currentGem.krecemSe = true;
								currentGem.redniBrojUlancu = numberInChain++;
								currentGem.lanacUspesan = true;
								currentGem.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(currentGem);
							}
						}
					}
					lisHorizontal1 = new List<Vector2>();
					lisVertical2 = new List<Vector2>();
				}
				// The second cell's row against the first cell's column; only lists not used by a
				// shape above can still match here.
				recursionResult = CheckLOrT(lisHorizontal2, lisVertical1);
				if(recursionResult != -42 && recursionResult >= 1000 ) {
					for(int j=0; j<lisHorizontal2.Count; j++)
					{
						if(glavnaMatrica[(int)lisHorizontal2[j].x, (int)lisHorizontal2[j].y] != null)
						{
							if(glavnaMatrica[(int)lisHorizontal2[j].x, (int)lisHorizontal2[j].y].markedForDestroy) {
								continue;
							}
							currentGem = glavnaMatrica[(int)lisHorizontal2[j].x, (int)lisHorizontal2[j].y];
							if(j == recursionResult - 1000 || speciall) {
								if(!currentGem.tipLoptice.IsSpecial() && !currentGem.tipLoptice.IsSpecialMinor()) {
									currentGem.switchToSpecial();
									speciall = false;
								} else {
									speciall = true;
									currentGem.krecemSe = true;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = true;
									currentGem.vecProverena = true;
									brojLopticaKojeSeKrecu.Add(currentGem);
								}
								int sumPoints = 0;
								foreach(Vector2 v in lisHorizontal2) {
									if(glavnaMatrica[(int)v.x, (int)v.y] != null && !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy) {
										sumPoints += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
									}
								}
								foreach(Vector2 v in lisVertical1) {
									if(glavnaMatrica[(int)v.x, (int)v.y] != null && !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy) {
										sumPoints += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
									}
								}
								AddPoints(currentGem.polozajUmatrici, sumPoints, currentGem.tipLoptice.VratiBoju(), true, true);
							} else {
								if(!currentGem.vecProverena) {
									currentGem.krecemSe = true;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = true;
									currentGem.vecProverena = true;
									brojLopticaKojeSeKrecu.Add(currentGem);
								}
							}
						}
					}
					for(int j=0; j<lisVertical1.Count; j++)
					{
						if(glavnaMatrica[(int)lisVertical1[j].x, (int)lisVertical1[j].y] != null)
						{
							if(glavnaMatrica[(int)lisVertical1[j].x, (int)lisVertical1[j].y].markedForDestroy) 
							{
								continue;
							}
							Vector2 n = lisHorizontal2[recursionResult-1000];
							currentGem = glavnaMatrica[(int)lisVertical1[j].x, (int)lisVertical1[j].y];
							if(!currentGem.vecProverena && lisVertical1[j] != n)
							{
								currentGem.krecemSe = true;
								currentGem.redniBrojUlancu = numberInChain++;
								currentGem.lanacUspesan = true;
								currentGem.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(currentGem);
							}
						}
					}
					lisHorizontal2 = new List<Vector2>();
					lisVertical1 = new List<Vector2>();
				} else if(recursionResult != -42) {
					Debug.Log(5555);
					for(int j=0; j<lisHorizontal2.Count; j++)
					{
						if(glavnaMatrica[(int)lisHorizontal2[j].x, (int)lisHorizontal2[j].y] != null)
						{
							currentGem = glavnaMatrica[(int)lisHorizontal2[j].x, (int)lisHorizontal2[j].y];
							if(j == recursionResult || bombaa) {
								Debug.Log("NapravioBombu222");
								if(!currentGem.tipLoptice.IsSpecial() && !currentGem.tipLoptice.IsSpecialMinor()) {
									Debug.Log("NapravioBombu");
									currentGem.switchToBomb();
									bombaa = false;
									brojLopticaKojeSeKrecu.Remove(currentGem);
								} else if(lisHorizontal2.Count - 1 == j) {
									currentGem.krecemSe = true;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = true;
									currentGem.vecProverena = true;

									currentGem = glavnaMatrica[(int)lisHorizontal2[j - 1].x, (int)lisHorizontal2[j - 1].y];
									currentGem.cuSeKrecem = currentGem.krecemSe = false;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = false;
									currentGem.vecProverena = false;
									currentGem.switchToBomb();
								} else {
									bombaa = true;
									currentGem.krecemSe = true;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = true;
									currentGem.vecProverena = true;
									brojLopticaKojeSeKrecu.Add(currentGem);
								}
								int sumPoints = 0;
								foreach(Vector2 v in lisHorizontal2) {
									if(glavnaMatrica[(int)v.x, (int)v.y] != null && !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy) {
										sumPoints += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
									}
								}
								foreach(Vector2 v in lisVertical1) {
									if(glavnaMatrica[(int)v.x, (int)v.y] != null && !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy) {
										sumPoints += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
									}
								}
								AddPoints(currentGem.polozajUmatrici, sumPoints, currentGem.tipLoptice.VratiBoju(), true, true);
							} else {
								if(!currentGem.vecProverena) {
									currentGem.krecemSe = true;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = true;
									currentGem.vecProverena = true;
									brojLopticaKojeSeKrecu.Add(currentGem);
								}
							}
						}
					}
					for(int j=0; j<lisVertical1.Count; j++)
					{
						if(glavnaMatrica[(int)lisVertical1[j].x, (int)lisVertical1[j].y] != null)
						{
							if(glavnaMatrica[(int)lisVertical1[j].x, (int)lisVertical1[j].y].markedForDestroy)
							{
								continue;
							}
							currentGem = glavnaMatrica[(int)lisVertical1[j].x, (int)lisVertical1[j].y];
							if(!currentGem.vecProverena && lisVertical1[j] != lisHorizontal2[recursionResult])
							{
								currentGem.krecemSe = true;
								currentGem.redniBrojUlancu = numberInChain++;
								currentGem.lanacUspesan = true;
								currentGem.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(currentGem);
							}
						}
					}
					lisHorizontal2 = new List<Vector2>();
					lisVertical1 = new List<Vector2>();
				}
				// The second cell's own row and column both contain selekcija2, so if both hold
				// three or more they always form a shape.
				recursionResult = CheckLOrT(lisHorizontal2, lisVertical2);
				if(recursionResult != -42 && recursionResult >= 1000 ) {
					for(int j=0; j<lisHorizontal2.Count; j++)
					{
						if(glavnaMatrica[(int)lisHorizontal2[j].x, (int)lisHorizontal2[j].y] != null)
						{
							if(glavnaMatrica[(int)lisHorizontal2[j].x, (int)lisHorizontal2[j].y].markedForDestroy) 
							{
								continue;
							}
							currentGem = glavnaMatrica[(int)lisHorizontal2[j].x, (int)lisHorizontal2[j].y];
							if(j == recursionResult - 1000 || speciall) {
								if(!currentGem.tipLoptice.IsSpecial() && !currentGem.tipLoptice.IsSpecialMinor()) {
									currentGem.switchToSpecial();
									speciall = false;
								} else {
									speciall = true;
									currentGem.krecemSe = true;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = true;
									currentGem.vecProverena = true;
									brojLopticaKojeSeKrecu.Add(currentGem);
								}
								int sumPoints = 0;
								foreach(Vector2 v in lisHorizontal2) {
									if(glavnaMatrica[(int)v.x, (int)v.y] != null && !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy) {
										sumPoints += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
									}
								}
								foreach(Vector2 v in lisVertical2) {
									if(glavnaMatrica[(int)v.x, (int)v.y] != null && !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy) {
										sumPoints += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
									}
								}
								AddPoints(currentGem.polozajUmatrici, sumPoints, currentGem.tipLoptice.VratiBoju(), true, true);
							} else {
								if(!currentGem.vecProverena) {
									currentGem.krecemSe = true;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = true;
									currentGem.vecProverena = true;
									brojLopticaKojeSeKrecu.Add(currentGem);
								}
							}
						}
					}
					for(int j=0; j<lisVertical2.Count; j++)
					{
						if(glavnaMatrica[(int)lisVertical2[j].x, (int)lisVertical2[j].y] != null)
						{
							if(glavnaMatrica[(int)lisVertical2[j].x, (int)lisVertical2[j].y].markedForDestroy) 
							{
								continue;
							}
							Vector2 p = lisHorizontal2[recursionResult-1000];
							currentGem = glavnaMatrica[(int)lisVertical2[j].x, (int)lisVertical2[j].y];
							if(!currentGem.vecProverena && lisVertical2[j] != p)
							{
								currentGem.krecemSe = true;
								currentGem.redniBrojUlancu = numberInChain++;
								currentGem.lanacUspesan = true;
								currentGem.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(currentGem);
							}
						}
					}
					lisHorizontal2 = new List<Vector2>();
					lisVertical2 = new List<Vector2>();
				} else if(recursionResult != -42) {
					Debug.Log(5555);
					for(int j=0; j<lisHorizontal2.Count; j++)
					{
						if(glavnaMatrica[(int)lisHorizontal2[j].x, (int)lisHorizontal2[j].y] != null)
						{
							currentGem = glavnaMatrica[(int)lisHorizontal2[j].x, (int)lisHorizontal2[j].y];
							if(j == recursionResult || bombaa) {
								Debug.Log("NapravioBombu222");
								if(!currentGem.tipLoptice.IsSpecial() && !currentGem.tipLoptice.IsSpecialMinor()) {
									Debug.Log("NapravioBombu");
									currentGem.switchToBomb();
									bombaa = false;
									brojLopticaKojeSeKrecu.Remove(currentGem);
								} else if(lisHorizontal2.Count - 1 == j) {
									currentGem.krecemSe = true;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = true;
									currentGem.vecProverena = true;

									currentGem = glavnaMatrica[(int)lisHorizontal2[j -1].x, (int)lisHorizontal2[j - 1].y];
									currentGem.cuSeKrecem = currentGem.krecemSe = false;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = false;
									currentGem.vecProverena = false;
									currentGem.switchToBomb();
									// Here the retargeted bomb is also taken off
									// brojLopticaKojeSeKrecu.
									brojLopticaKojeSeKrecu.Remove(currentGem);
								} else {
									bombaa = true;
									currentGem.krecemSe = true;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = true;
									currentGem.vecProverena = true;
									brojLopticaKojeSeKrecu.Add(currentGem);
								}
								int sumPoints = 0;
								foreach(Vector2 v in lisHorizontal2) {
									if(glavnaMatrica[(int)v.x, (int)v.y] != null && !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy) {
										sumPoints += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
									}
								}
								foreach(Vector2 v in lisVertical2) {
									if(glavnaMatrica[(int)v.x, (int)v.y] != null && !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy) {
										sumPoints += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
									}
								}
								AddPoints(currentGem.polozajUmatrici, sumPoints, currentGem.tipLoptice.VratiBoju(), true, true);
							} else {
								if(!currentGem.vecProverena) {
									currentGem.krecemSe = true;
									currentGem.redniBrojUlancu = numberInChain++;
									currentGem.lanacUspesan = true;
									currentGem.vecProverena = true;
									brojLopticaKojeSeKrecu.Add(currentGem);
								}
							}
						}
					}
					for(int j=0; j<lisVertical2.Count; j++)
					{
						if(glavnaMatrica[(int)lisVertical2[j].x, (int)lisVertical2[j].y] != null)
						{
							if(glavnaMatrica[(int)lisVertical2[j].x, (int)lisVertical2[j].y].markedForDestroy)
							{
								continue;
							}
							currentGem = glavnaMatrica[(int)lisVertical2[j].x, (int)lisVertical2[j].y];
							if(!currentGem.vecProverena && lisVertical2[j] != lisHorizontal2[recursionResult])
							{
								currentGem.krecemSe = true;
								currentGem.redniBrojUlancu = numberInChain++;
								currentGem.lanacUspesan = true;
								currentGem.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(currentGem);
							}
						}
					}
					lisHorizontal2 = new List<Vector2>();
					lisVertical2 = new List<Vector2>();
				}
				// Lone runs follow, in this order: second row, second column, first column, first
				// row. Lists used in a shape were emptied and skip this. The score sums the
				// unmarked cells and is shown at entry Count/2 (index 1 for three cells, 2 for
				// four or five) in the colour of the last unmarked cell read.
				if(lisHorizontal2.Count >= 3)
				{
					int itemsScore = 0;
					Color colorrr = Color.white;
					foreach(Vector2 v in lisHorizontal2) {
						if(glavnaMatrica[(int)v.x, (int)v.y] != null && !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy) {
							colorrr = glavnaMatrica[(int)v.x, (int)v.y].tipLoptice.VratiBoju();
							itemsScore += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
						}
					}
					AddPoints(lisHorizontal2[lisHorizontal2.Count / 2], itemsScore, colorrr, true, true);

					int min = 0;
					for(int i=0; i<lisHorizontal2.Count-1;i++)
					{
						min = i;
						for(int j=i+1; j<lisHorizontal2.Count;j++)
						{
							if(lisHorizontal2[j].x < lisHorizontal2[min].x)
								min = j;
							if(lisHorizontal2[j].y < lisHorizontal2[min].y)
								min = j;
						}
						Vector2 temp = lisHorizontal2[i];
						lisHorizontal2[i] = lisHorizontal2[min];
						lisHorizontal2[min] = temp;
					}
					// In a run of five or more the third cell (index 2) becomes special. In a run
					// of exactly four, the swapped cell in it becomes a stripe that follows the
					// swap: vertical when both cells share an x, horizontal otherwise. Example:
					// swap (3,5) with (4,5) and column [(4,3),(4,4),(4,5),(4,6)] makes (4,5), at
					// index 2, a horizontal stripe.
					for(int j=0; j<lisHorizontal2.Count; j++)
					{
						GemScript nekiGem = glavnaMatrica[(int)lisHorizontal2[j].x, (int)lisHorizontal2[j].y].GetComponent<GemScript>();
						if((lisHorizontal2.Count >= 5 && j == 2 || speciall)) {
							if(!nekiGem.tipLoptice.IsSpecial() && !nekiGem.tipLoptice.IsSpecialMinor())
							{
								nekiGem.switchToSpecial();
								speciall = false;
							}
							else
							{
								nekiGem.krecemSe = true;
								nekiGem.redniBrojUlancu = numberInChain++;
								nekiGem.lanacUspesan = true;
								nekiGem.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(nekiGem);
								speciall = true;
							}
						} else if(lisHorizontal2.Count == 4 && (lisHorizontal2[j] == selekcija || lisHorizontal2[j] == selekcija2) || bombaa) {
							if(!nekiGem.tipLoptice.IsSpecial() && !nekiGem.tipLoptice.IsSpecialMinor()) {
								bombaa = false;
								if(selekcija.x == selekcija2.x) {
									nekiGem.switchToSpecialVertical();
								} else {
									nekiGem.switchToSpecialHorizontal();
								}
							} else {
								bombaa = true;
								nekiGem.krecemSe = true;
								nekiGem.redniBrojUlancu = numberInChain++;
								nekiGem.lanacUspesan = true;
								nekiGem.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(nekiGem);
							}
						}
						else 
						{
							// All other cells are queued unless a shape or an earlier run already
							// handled them.
							if(!nekiGem.vecProverena)
							{
								nekiGem.krecemSe = true;
								nekiGem.redniBrojUlancu = numberInChain++;
								nekiGem.lanacUspesan = true;
								nekiGem.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(nekiGem);
							}
						}
					}
				}
				// The second cell's column as a lone run, with the same special and stripe rules.
				if(lisVertical2.Count >= 3)
				{
					int itemsScore = 0;
					Color colorrr = Color.white;
					foreach(Vector2 v in lisVertical2) {
						if(glavnaMatrica[(int)v.x, (int)v.y] != null && !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy) {
							colorrr = glavnaMatrica[(int)v.x, (int)v.y].tipLoptice.VratiBoju();
							itemsScore += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
						}
					}
					AddPoints(lisVertical2[lisVertical2.Count / 2], itemsScore, colorrr, true, true);

					int min = 0;
					for(int i=0; i<lisVertical2.Count-1;i++)
					{
						min = i;
						for(int j=i+1; j<lisVertical2.Count;j++)
						{
							if(lisVertical2[j].x < lisVertical2[min].x)
								min = j;
							if(lisVertical2[j].y < lisVertical2[min].y)
								min = j;
						}
						Vector2 temp = lisVertical2[i];
						lisVertical2[i] = lisVertical2[min];
						lisVertical2[min] = temp;
					}
					for(int j=0; j<lisVertical2.Count; j++)
					{
						GemScript nekiGem = glavnaMatrica[(int)lisVertical2[j].x, (int)lisVertical2[j].y].GetComponent<GemScript>();
						if((lisVertical2.Count >= 5 && j == 2 || speciall)) {
							if(!nekiGem.tipLoptice.IsSpecial() && !nekiGem.tipLoptice.IsSpecialMinor())
							{
								nekiGem.switchToSpecial();
								speciall = false;
							}
							else
							{
								nekiGem.krecemSe = true;
								nekiGem.redniBrojUlancu = numberInChain++;
								nekiGem.lanacUspesan = true;
								nekiGem.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(nekiGem);
								speciall = true;
							}
						} else if(lisVertical2.Count == 4 && (lisVertical2[j] == selekcija || lisVertical2[j] == selekcija2) || bombaa) {
							if(!nekiGem.tipLoptice.IsSpecial() && !nekiGem.tipLoptice.IsSpecialMinor()) {
								bombaa = false;
								if(selekcija.x == selekcija2.x) {
									nekiGem.switchToSpecialVertical();
								} else {
									nekiGem.switchToSpecialHorizontal();
								}
							} else {
								bombaa = true;
								nekiGem.krecemSe = true;
								nekiGem.redniBrojUlancu = numberInChain++;
								nekiGem.lanacUspesan = true;
								nekiGem.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(nekiGem);
							}
						} else 
						{
							if(!nekiGem.vecProverena)
							{
								nekiGem.krecemSe = true;
								nekiGem.redniBrojUlancu = numberInChain++;
								nekiGem.lanacUspesan = true;
								nekiGem.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(nekiGem);
							}
						}
					}
				}
				// The first cell's column as a lone run; a carry left by the lists above still
				// applies to its first cell.
				if(lisVertical1.Count >= 3)
				{
					int itemsScore = 0;
					Color colorrr = Color.white;
					foreach(Vector2 v in lisVertical1) {
						if(glavnaMatrica[(int)v.x, (int)v.y] != null && !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy) {
							colorrr = glavnaMatrica[(int)v.x, (int)v.y].tipLoptice.VratiBoju();
							itemsScore += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
						}
					}
					AddPoints(lisVertical1[lisVertical1.Count / 2], itemsScore, colorrr, true, true);

					int min = 0;
					for(int i=0; i<lisVertical1.Count-1;i++)
					{
						min = i;
						for(int j=i+1; j<lisVertical1.Count;j++)
						{
							if(lisVertical1[j].x < lisVertical1[min].x)
								min = j;
							if(lisVertical1[j].y < lisVertical1[min].y)
								min = j;
						}
						Vector2 temp = lisVertical1[i];
						lisVertical1[i] = lisVertical1[min];
						lisVertical1[min] = temp;
					}
					for(int j=0; j<lisVertical1.Count; j++)
					{
						GemScript nekiGem = glavnaMatrica[(int)lisVertical1[j].x, (int)lisVertical1[j].y].GetComponent<GemScript>();
						if((lisVertical1.Count >= 5 && j == 2 || speciall) ) {
							if(!nekiGem.tipLoptice.IsSpecial() && !nekiGem.tipLoptice.IsSpecialMinor())
							{
								nekiGem.switchToSpecial();
								speciall = false;
							}
							else
							{
								nekiGem.krecemSe = true;
								nekiGem.redniBrojUlancu = numberInChain++;
								nekiGem.lanacUspesan = true;
								nekiGem.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(nekiGem);
								speciall = true;
							}
						}
						else if(lisVertical1.Count == 4 && (lisVertical1[j] == selekcija || lisVertical1[j] == selekcija2) || bombaa) {
							if(!nekiGem.tipLoptice.IsSpecial() && !nekiGem.tipLoptice.IsSpecialMinor()) {
								bombaa = false;
								if(selekcija.x == selekcija2.x) {
									nekiGem.switchToSpecialVertical();
								} else {
									nekiGem.switchToSpecialHorizontal();
								}
							} else {
								bombaa = true;
								nekiGem.krecemSe = true;
								nekiGem.redniBrojUlancu = numberInChain++;
								nekiGem.lanacUspesan = true;
								nekiGem.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(nekiGem);
							}
						} else 
						{
							if(!nekiGem.vecProverena)
							{
								nekiGem.krecemSe = true;
								nekiGem.redniBrojUlancu = numberInChain++;
								nekiGem.lanacUspesan = true;
								nekiGem.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(nekiGem);
							}
						}
					}
				}
				// The first row is not sorted again here. It was ordered before CheckLOrT, so
				// index 2 and the middle entry already follow board order.
				if(lisHorizontal1.Count >= 3)
				{
					int itemsScore = 0;
					Color colorrr = Color.white;
					foreach(Vector2 v in lisHorizontal1) {
						if(glavnaMatrica[(int)v.x, (int)v.y] != null && !glavnaMatrica[(int)v.x, (int)v.y].markedForDestroy) {
							colorrr = glavnaMatrica[(int)v.x, (int)v.y].tipLoptice.VratiBoju();
							itemsScore += glavnaMatrica[(int)v.x, (int)v.y].pointValue;
						}
					}
					AddPoints(lisHorizontal1[lisHorizontal1.Count / 2], itemsScore, colorrr, true, true);

					for(int j=0; j<lisHorizontal1.Count; j++)
					{
						GemScript nekiGem = glavnaMatrica[(int)lisHorizontal1[j].x, (int)lisHorizontal1[j].y].GetComponent<GemScript>();
						if((lisHorizontal1.Count >= 5 && j == 2 || speciall)) {
							if(!nekiGem.tipLoptice.IsSpecial() && !nekiGem.tipLoptice.IsSpecialMinor())
							{
								nekiGem.switchToSpecial();
								speciall = false;
							}
							else
							{
								nekiGem.krecemSe = true;
								nekiGem.redniBrojUlancu = numberInChain++;
								nekiGem.lanacUspesan = true;
								nekiGem.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(nekiGem);
								speciall = true;
							}
						}
						else if(lisHorizontal1.Count == 4 && (lisHorizontal1[j] == selekcija || lisHorizontal1[j] == selekcija2) || bombaa) {
							if(!nekiGem.tipLoptice.IsSpecial() && !nekiGem.tipLoptice.IsSpecialMinor()) {
								bombaa = false;
								if(selekcija.x == selekcija2.x) {
									nekiGem.switchToSpecialVertical();
								} else {
									nekiGem.switchToSpecialHorizontal();
								}
							} else {
								bombaa = true;
								nekiGem.krecemSe = true;
								nekiGem.redniBrojUlancu = numberInChain++;
								nekiGem.lanacUspesan = true;
								nekiGem.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(nekiGem);
							}
						}
						else 
						{
							if(!nekiGem.vecProverena)
							{
								nekiGem.krecemSe = true;
								nekiGem.redniBrojUlancu = numberInChain++;
								nekiGem.lanacUspesan = true;
								nekiGem.vecProverena = true;
								brojLopticaKojeSeKrecu.Add(nekiGem);
							}
						}
					}
				}

			}
			
		}
		// Raised on every exit, including the non-neighbour case, so the following stage runs even
		// when nothing matched.
		proveriRupe = true;
	}

	/// <summary>
	/// The whole-board counterpart of PronadjiLanceSmall, run once the board is still. Every row
	/// and column run of potrebanBrZaLanac or more is queued. A row that shares a cell with a
	/// column goes through CheckLOrT; a lone run of five or more makes a special at index 2 and a
	/// run of four a striped piece at index 1. A cell already special goes off and passes the new
	/// piece to the next cell, as in PronadjiLanceSmall.
	/// </summary>
	private void PronadjiLance() {
		// Cleared first, so that one request runs one scan.
		proveriLance = false;
		// Marks left by the last pass (broken stones, converted pieces) are cleared first.
		for(int i=0; i<brojKolona;i++)
			for(int j=0; j<brojVrsta;j++)
				if(glavnaMatrica[i,j] != null && !glavnaMatrica[i,j].markedForDestroy)
					glavnaMatrica[i,j].vecProverena = false;
		// Rows first (smer 0), then columns. Each run is collected once, from its first cell.
		List<List<Vector2>> lanci = new List<List<Vector2>>();
		// brojRedova splits lanci: indexes below it are row runs and the rest are column runs. It
		// decides which runs look for a partner and which way a four's stripe points.
		int brojRedova = 0;
		for(int smer=0; smer<2; smer++) {
			// For rows (smer 0), a is y and b is x; for columns they swap, so one loop body serves
			// both directions.
			for(int a=0; a<(smer == 0 ? brojVrsta : brojKolona); a++) {
				for(int b=0; b<(smer == 0 ? brojKolona : brojVrsta); b++) {
					int x = smer == 0 ? b : a;
					int y = smer == 0 ? a : b;
					if(glavnaMatrica[x,y] == null || glavnaMatrica[x,y].markedForDestroy)
						continue;
					List<Vector2> lanac = new List<Vector2>();
					lanac.Add(new Vector2(x, y));
					// The walk goes only in the +1 direction, because this cell starts its run.
					PronadjiLanacRecursive(smer == 0 ? x+1 : x, smer == 0 ? y : y+1, 0, 1, smer == 0, glavnaMatrica[x,y].tipLoptice, 0, lanac);
					if(lanac.Count >= potrebanBrZaLanac)
						lanci.Add(lanac);
					// Jumps past the run. A run of three found at b = 2 covers b = 2 to 4, so b
					// becomes 4 and the loop's b++ resumes at 5. A single cell adds 0.
					b += lanac.Count - 1;
				}
			}
			if(smer == 0)
				brojRedova = lanci.Count;
		}
		// iskoriscen marks column runs already merged into a shape, so they are not handled again
		// as lone runs.
		bool[] iskoriscen = new bool[lanci.Count];
		int numberInChain = 0;
		for(int l=0; l<lanci.Count; l++) {
			if(iskoriscen[l])
				continue;
			List<Vector2> celije = lanci[l];
			// vrsta: 0 nothing, 1 special, 2 bomb, 3 horizontal stripe, 4 vertical stripe.
			int mesto = -1, vrsta = 0, mestoPoena = celije.Count / 2;
			// Only row runs look for a partner among the column runs. The search stops at the
			// first shape, because vrsta becomes nonzero.
			for(int v=brojRedova; v<lanci.Count && l<brojRedova && vrsta == 0; v++) {
				int recursionResult = iskoriscen[v] ? -42 : CheckLOrT(lanci[l], lanci[v]);
				if(recursionResult != -42) {
					iskoriscen[v] = true;
					// A shape's cells are the row followed by the column's other cells. Example:
					// row x 2 to 4 at y 4 with column x 4, y 4 to 6 gives five cells, with the
					// shared (4,4) at index 2.
					celije = new List<Vector2>(lanci[l]);
					foreach(Vector2 p in lanci[v])
						if(!celije.Contains(p))
							celije.Add(p);
					// recursionResult % 1000 is the shared cell's index in the row, and also in
					// celije, since the row comes first; 1002 and 2 both give 2. The score is
					// shown at that cell too.
					mestoPoena = mesto = recursionResult % 1000;
					vrsta = recursionResult >= 1000 ? 1 : 2;
				}
			}
			// Only runs without a shape reach these tests, because a shape has already set vrsta.
			if(vrsta == 0 && celije.Count >= 5) {
				mesto = 2;
				vrsta = 1;
			} else if(vrsta == 0 && celije.Count == 4) {
				mesto = 1;
				vrsta = l < brojRedova ? 3 : 4;
			}
			int itemsScore = 0;
			Color colorrr = Color.white;
			bool pretvori = false;
			for(int k=0; k<celije.Count; k++) {
				GemScript nekiGem = glavnaMatrica[(int)celije[k].x, (int)celije[k].y];
				// pretvori latches once k reaches mesto and is set before the skip test. A null,
				// marked or already handled cell at mesto therefore also passes the conversion to
				// the next eligible cell.
				pretvori = pretvori || k == mesto;
				// Skipping vecProverena cells stops a cell from being scored or queued twice.
				// Example: a row crossing two columns merges with the first, and the second
				// column, handled alone, finds the shared cell already marked.
				if(nekiGem == null || nekiGem.markedForDestroy || nekiGem.vecProverena)
					continue;
				// A converted gem's value still counts toward itemsScore, because it is added
				// before the conversion test.
				itemsScore += nekiGem.pointValue;
				colorrr = nekiGem.tipLoptice.VratiBoju();
				// A run converts once: vrsta returns to 0 after the switch, so later cells are
				// queued even though pretvori stays true.
				if(pretvori && vrsta != 0 && !nekiGem.tipLoptice.IsSpecial() && !nekiGem.tipLoptice.IsSpecialMinor()) {
					if(vrsta == 1)
						nekiGem.switchToSpecial();
					else if(vrsta == 2)
						nekiGem.switchToBomb();
					else if(vrsta == 3)
						nekiGem.switchToSpecialHorizontal();
					else
						nekiGem.switchToSpecialVertical();
					// The new piece stays out of the rest of this pass, as the switch itself marks it.
					vrsta = 0;
					nekiGem.vecProverena = true;
					continue;
				}
				// numberInChain runs across every run of the pass, so the clearing order follows
				// the order runs were found, rows before columns.
				nekiGem.krecemSe = true;
				nekiGem.redniBrojUlancu = numberInChain++;
				nekiGem.lanacUspesan = true;
				nekiGem.vecProverena = true;
				brojLopticaKojeSeKrecu.Add(nekiGem);
			}
			// A run whose cells were all handled earlier adds no points.
			if(itemsScore > 0)
				AddPoints(celije[mestoPoena], itemsScore, colorrr, true, true);
		}
		// numberInChain counts queued gems, so proveriRupe is raised only when something will
		// clear.
		if(numberInChain > 0)
			proveriRupe = true;
	}

	/// <summary>
	/// L and T shapes: a row and a column of three or more that share a cell. Returns -42 when
	/// they do not, 1000 plus the shared cell's index in horizontal when an arm has five or more
	/// (a special), otherwise that index (a bomb, whose cell is kept in wherebomb).
	/// </summary>
	private int CheckLOrT(List<Vector2> horizontal, List<Vector2> vertical) {
		// Short lists, including those emptied in PronadjiLanceSmall, never form a shape.
		if(horizontal.Count < 3 || vertical.Count < 3)
			return -42;
		// Scans horizontal in its own order and stops at the first shared cell, so the index
		// depends on that order: sorted in PronadjiLanceSmall, left to right in PronadjiLance.
		for(int i=0; i<horizontal.Count; i++) {
			if(vertical.Contains(horizontal[i])) {
				// Example: a row of 3 and a column of 5 that share the row's index 1 return 1001;
				// two arms of 3 or 4 sharing that cell return 1.
				if(horizontal.Count >= 5 || vertical.Count >= 5)
					return 1000 + i;
				// wherebomb is written only on this path; a special shape leaves its old value.
				wherebomb = horizontal[i];
				return i;
			}
		}
		return -42;
	}

}
