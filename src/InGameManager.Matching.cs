/*
 * Refills the grid after gems are cleared and decides whether any move is left. PopuniRupe drops
 * the nearest live gem above each empty cell, or spawns new random gems above a column when
 * nothing can drop, and queues every moved gem in brojLopticaKojeSeKrecu. It then either starts
 * UnistiPonovo, which waits for that queue to empty and marks every gem of a new random color, or
 * calls checkForAvaiableMoves. That check tries each adjacent pair with checkLanac, which counts
 * neighbours via checkLanacRecursive as if the pair were swapped, and it shuffles or ends the
 * level when no pair works. The AddPoints overloads scale points by comboMultiplier and update the
 * score displays.
 */
using System;
using System.Collections;
using System.Runtime;
using System.Collections.Generic;
using UnityEngine;

public partial class InGameManager : MonoBehaviour
{
	/// <summary>
	/// Scans rows from the bottom (y = 0) up, and every column in each row. A gem pulled down
	/// leaves a null at its old cell, and that cell is met later in the same pass and filled in
	/// turn. So one call settles every column except holes whose nearest live gem above is
	/// stone-like. brojPomerenihLoptica restarts at zero, so pomereneLoptice lists only this pass's
	/// moves.
	/// </summary>
	private void	PopuniRupe()
	{
		GemScript.moveEnd = true;
		GemScript      loptica;
		Quaternion                     rotacija = Quaternion.identity;
		this.proveriRupe = false;
		this.brojPomerenihLoptica = 0;
		int y = 0;
		int x = 0;
		int nadjenaLoptica = 0;
		bool isStone;
		y = 0;
		while (y < brojVrsta)
		{
			x = 0;
			while (x < brojKolona)
			{
				if (this.glavnaMatrica[x, y] == null)
				{
					isStone = false;
					bool itsTurnForNewGem = true;
					nadjenaLoptica = y;
					// The search starts at y, which is null, so in effect it scans the cells
					// above; gems already markedForDestroy are stepped over as if empty.
					for (; nadjenaLoptica < brojVrsta; nadjenaLoptica++)
					{
						if (this.glavnaMatrica[x, nadjenaLoptica] != null && this.glavnaMatrica[x, nadjenaLoptica].markedForDestroy == false)
						{
							// A stone-like gem is the nearest live gem above, so nothing drops
							// through it and nothing is spawned; this hole stays empty.
							if (this.glavnaMatrica[x, nadjenaLoptica].tipLoptice.IsLikeStone())
							{
								isStone = true;
								break;
							}
							itsTurnForNewGem = false;
							loptica = this.glavnaMatrica[x, nadjenaLoptica];
							// The grid is updated at once, so later searches see this gem at (x,
							// y) and a hole at its old row; unlike spawned gems, its
							// polozajUmatrici is not set here.
							loptica.targetPolozajUmatrici = new Vector2(x, y);
							loptica.krecemSe = true;
							loptica.brzinaKretanja = brzinaPada;
							loptica.smerKretanja = new Vector2(0, -1);
							this.glavnaMatrica[x, y] = loptica;
							this.glavnaMatrica[x, nadjenaLoptica] = null;
							this.pomereneLoptice[brojPomerenihLoptica++] = new Vector2(x, y);
							brojLopticaKojeSeKrecu.Add(loptica);
							break;
						}
					}
					// Spawning happens only when the search found no live gem at all above the
					// hole.
					if (isStone == false && itsTurnForNewGem == true)
					{
						// Spawns brojVrsta - y gems stacked above the grid and sends them to rows
						// y up to the top. Example: brojVrsta = 9 and y = 6 give three gems
						// starting at y = 9, 10 and 11 and targeting rows 6, 7 and 8. Every cell
						// from y upward in this column is assigned, so later rows of this pass
						// find them filled.
						int i = 0;
						for (i = 0; i < brojVrsta - y; i++)
						{
							loptica = (Instantiate(lopticaObjekat, new Vector3(x, brojVrsta + i, 0), rotacija) as GameObject).GetComponent<GemScript>();
							loptica.transform.parent = lopticeHolder;
							loptica.polozajUmatrici = new Vector2(x, brojVrsta + i);
							loptica.targetPolozajUmatrici = new Vector2(x, y + i);
							loptica.krecemSe = true;
							loptica.brzinaKretanja = brzinaPada;
							loptica.smerKretanja = new Vector2(0, -1);
							loptica.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
							this.glavnaMatrica[x, y + i] = loptica;
							this.pomereneLoptice[brojPomerenihLoptica++] = new Vector2(x, y + i);
							brojLopticaKojeSeKrecu.Add(loptica);
						}
					}
				}
				x++;
			}
			y++;
		}

		// If a bomb is due to go off again and a Bomb still sits at wherebomb after refilling, it
		// is set moving and queued again; destroyBombAgain is cleared, so this happens once per
		// request.
		if (destroyBombAgain == true && this.glavnaMatrica[(int)wherebomb.x, (int)wherebomb.y].tipLoptice.GemType == GemTypeEnum.Bomb)
		{
			Debug.Log("Revert!!!");
			destroyBombAgain = false;
			this.glavnaMatrica[(int)wherebomb.x, (int)wherebomb.y].krecemSe = true;
			brojLopticaKojeSeKrecu.Add(this.glavnaMatrica[(int)wherebomb.x, (int)wherebomb.y]);
		}

		// Moves are checked and proveriLance and readyToFall are raised only when no repeat
		// clearing is pending.
		if (destroyAgain == true)
			StartCoroutine("UnistiPonovo");
		else
		{
			checkForAvaiableMoves();
			this.proveriLance = true;
			readyToFall = true;
		}
	}

	/// <summary>
	/// Waits frame by frame until brojLopticaKojeSeKrecu is empty, then draws colors until one
	/// differs from destroyedBoja. This relies on RandomEnum being able to return another color;
	/// otherwise the draw never ends.
	/// </summary>
	IEnumerator	UnistiPonovo()
	{
		int         i;
		int         j;
		int         counter = 0;
		GemColorEnum	novaBoja;
		
		while (brojLopticaKojeSeKrecu.Count != 0)
			yield return null;
		
		do
			novaBoja = Gem.RandomEnum<GemColorEnum>(0, brojRazlBoja);
		while (novaBoja == destroyedBoja);
		
		
		if (SoundManager.soundOn == true)
		{
			// Pozovi zvuk za bombu i superloptice.
			this.soundBombAndSuper.PlayOneShot(this.soundBombAndSuper.clip);
		}
		
		i = 0;
		while (i < this.brojKolona)
		{
			j = 0;
			while (j < this.brojVrsta)
			{
				// Gems that are already vecProverena or markedForDestroy are skipped. The chosen
				// gems get redniBrojUlancu in column-major order: column 0 is read from bottom to
				// top first, so the first gem found gets 0.
				if (this.glavnaMatrica[i, j] != null && this.glavnaMatrica[i, j].markedForDestroy == false && glavnaMatrica[i, j].tipLoptice.GemColor == novaBoja && this.glavnaMatrica[i, j].vecProverena == false)
				{
					GemScript temp = this.glavnaMatrica[i, j];
					temp.krecemSe = true;
					temp.lanacUspesan = true;
					temp.vecProverena = true;
					temp.redniBrojUlancu = counter++;
					brojLopticaKojeSeKrecu.Add(temp);
				}
				j++;
			}
			i++;
		}
		
		destroyAgain = false;
		proveriRupe = true;
	}

	/// <summary>
	/// Counts matching gems from the start cell, stepping by pravac along x when poXOsi is true and
	/// along y otherwise. A cell counts when it is in range and non-null, is not markedForDestroy,
	/// is not a Jumper, and shares bojaZaProveru's gemColor. Black and White never count, and
	/// nothing counts when bojaZaProveru is a Jumper. Counting stops at 2, so callers starting from
	/// zero get 0, 1 or 2. Example: red, red, red to the right returns 2; red then blue returns 1.
	/// </summary>
	private int	checkLanacRecursive(int selekcijaX, int selekcijaY, int dubina, int pravac, bool poXOsi, Gem bojaZaProveru, int skupljeniBroj)
	{
		if (bojaZaProveru.gemType == GemTypeEnum.Jumper)
			return (skupljeniBroj);
		if (selekcijaX >= 0 && selekcijaX < brojKolona && selekcijaY >= 0 && selekcijaY < brojVrsta)
		{
			if (glavnaMatrica[selekcijaX, selekcijaY] != null)
			{
				if (glavnaMatrica[selekcijaX, selekcijaY].markedForDestroy == false)
				{
					if (glavnaMatrica[selekcijaX, selekcijaY].tipLoptice.gemColor == bojaZaProveru.gemColor && bojaZaProveru.gemColor != GemColorEnum.Black && bojaZaProveru.gemColor != GemColorEnum.White && glavnaMatrica[selekcijaX, selekcijaY].tipLoptice.GemType != GemTypeEnum.Jumper)
					{
						skupljeniBroj++;
						if (skupljeniBroj == 2)
							return (skupljeniBroj);
						dubina++;
						if (dubina > 2)
							return skupljeniBroj;
						return (checkLanacRecursive(poXOsi == true ? selekcijaX + (pravac) : selekcijaX, poXOsi == false ? selekcijaY + (pravac) : selekcijaY, dubina, pravac, poXOsi, bojaZaProveru, skupljeniBroj));
					}
					else
						return (skupljeniBroj);
				}
				else
					return (skupljeniBroj);
			}
			else
				return (skupljeniBroj);			
		}
		return (skupljeniBroj);
	}

	/// <summary>
	/// Tries each vertical pair, then each horizontal pair, and returns true at the first one that
	/// would match, resetting toRememberShuffle. When no pair matches, the counter tracks
	/// consecutive failed calls. Starting from zero, calls one to nine start ShuffleBoard unless a
	/// shuffle, restart or jump is under way. The tenth call shows the out-of-moves text, runs
	/// AnimiranjeKrajaFail and stops ShuffleBoard. The increment also runs after that reset,
	/// leaving the counter at 1.
	/// </summary>
	private bool	checkForAvaiableMoves()
	{
		checkForMoves = false;

		// In both loops kolona is the column and vrsta the row. Each vertical pair is tried; the
		// next loop tries horizontal pairs.
		for (int kolona = 0; kolona < brojKolona; kolona++)
		{
			for (int vrsta = 0; vrsta < brojVrsta - 1; vrsta++)
			{
				if (this.checkLanac(new Vector2(kolona, vrsta), new Vector2(kolona, vrsta + 1)) == true)
				{
					toRememberShuffle = 0;
					return (true);
				}
			}
		}
		
		for (int kolona = 0; kolona < brojKolona - 1; kolona++)
		{
			for (int vrsta = 0; vrsta < brojVrsta; vrsta++)
			{
				if (this.checkLanac(new Vector2(kolona, vrsta), new Vector2(kolona + 1, vrsta)) == true)
				{
					toRememberShuffle = 0;
					return (true);
				}
			}
		}
		
		if (toRememberShuffle > 8)
		{
			GameObject.Find("outOfMovesText").TextMesh().text = LanguageManager.outOfMovesText;
			GameObject.Find("outOfMovesText").SendMessage("funk");
			toRememberShuffle = 0;
			AnimiranjeKrajaFail();
			shuffling = false;
			StopCoroutine("ShuffleBoard");
			shuffling = false;
		}
		else if (shuffling == false && restarting == false && jumping == 0)
			StartCoroutine("ShuffleBoard");
		toRememberShuffle++;
		return (false);
	}

	/// <summary>
	/// (-1, -1) in _animirana1 or animirana2 means no hint is shown there. For each set position,
	/// any gem still in that cell has its tip animation stopped, and the position is reset, so a
	/// second call does nothing.
	/// </summary>
	private void StopAnimiranjeHinta()
	{
		if (_animirana1 != Vector2.one * -1)
		{
			if (this.glavnaMatrica[(int)_animirana1.x, (int)_animirana1.y] != null)
				this.glavnaMatrica[(int)_animirana1.x, (int)_animirana1.y].StopAnimTip();
			_animirana1 = Vector2.one * -1;
		}
		if (animirana2 != Vector2.one * -1)
		{
			if (this.glavnaMatrica[(int)animirana2.x, (int)animirana2.y] != null)
				this.glavnaMatrica[(int)animirana2.x, (int)animirana2.y].StopAnimTip();
			animirana2 = Vector2.one * -1;
		}
	}

	/// <summary>
	/// Tells whether swapping the two cells would make a match, without changing the grid. Both
	/// cells must hold gems that are neither markedForDestroy nor stone-like. They must also be
	/// orthogonal neighbours: Vector2.Distance is exactly 1 for those and about 1.41 for diagonal
	/// cells.
	/// </summary>
	private	bool checkLanac(Vector2 selekcija, Vector2 selekcija2)
	{
		if (glavnaMatrica[(int)selekcija.x, (int)selekcija.y] == null)
			return (false);
		if (glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y] == null)
			return (false);
		if (Vector2.Distance(selekcija, selekcija2) == 1)
		{
			if (glavnaMatrica[(int)selekcija.x, (int)selekcija.y] == null)
				return (false);
			if (glavnaMatrica[(int)selekcija2.x, (int)selekcija2.y] == null)
				return (false);
			if (glavnaMatrica[(int)(selekcija.x), (int)(selekcija.y)].markedForDestroy == true)
				return (false);
			if (glavnaMatrica[(int)(selekcija2.x), (int)(selekcija2.y)].markedForDestroy == true)
				return (false);
			if (glavnaMatrica[(int)(selekcija.x), (int)(selekcija.y)].tipLoptice.IsLikeStone() == true)
				return (false);
			if (glavnaMatrica[(int)(selekcija2.x), (int)(selekcija2.y)].tipLoptice.IsLikeStone() == true)
				return (false);
			// Vertical pair: after the swap, selekcija is the upper cell (higher y), so
			// dodirnutaLoptica is the upper gem and slepiPosaliceLoptica the lower one.
			if ((int)(selekcija2.x) == (int)(selekcija.x))
			{
				if (selekcija2.y > selekcija.y)
				{
					Vector2 swap = selekcija2;
					selekcija2 = selekcija;
					selekcija = swap;
				}
				Gem dodirnutaLoptica = glavnaMatrica[(int)(selekcija.x), (int)(selekcija.y)].tipLoptice;
				Gem slepiPosaliceLoptica = glavnaMatrica[(int)(selekcija2.x), (int)(selekcija2.y)].tipLoptice;
				if (dodirnutaLoptica.Movable() == false)
					return (false);
				if (slepiPosaliceLoptica.Movable() == false)
					return (false);
				if (dodirnutaLoptica.GemType == GemTypeEnum.MagicBreaker && slepiPosaliceLoptica.IsSpecial() == true)
					return (false);
				if (slepiPosaliceLoptica.GemType == GemTypeEnum.MagicBreaker && dodirnutaLoptica.IsSpecial() == true)
					return (false);
				if (dodirnutaLoptica.GemType == GemTypeEnum.Jumper && slepiPosaliceLoptica.IsSpecial() == true)
					return (false);
				if (slepiPosaliceLoptica.GemType == GemTypeEnum.Jumper && dodirnutaLoptica.IsSpecial() == true)
					return (false);
				// Ukoliko je pomerena super loptica a druga je obicna
				//	- ili obicna i super
				if (dodirnutaLoptica.IsSpecial() == true && slepiPosaliceLoptica.GemType != GemTypeEnum.MagicBreaker && slepiPosaliceLoptica.GemType != GemTypeEnum.DropDown && slepiPosaliceLoptica.GemType != GemTypeEnum.Jumper)
					return (true);
				if (slepiPosaliceLoptica.IsSpecial() == true && dodirnutaLoptica.GemType != GemTypeEnum.MagicBreaker && dodirnutaLoptica.GemType != GemTypeEnum.DropDown && dodirnutaLoptica.GemType != GemTypeEnum.Jumper)
					return (true);
					
				
				// Ukoliko su obe supper loptice pomerene, definitivno je ispunjen uslov
				if (dodirnutaLoptica.IsSpecialMinor() == true && slepiPosaliceLoptica.IsSpecialMinor() == true)
					return (true);
				
				//Horizontalno
				int brojac = checkLanacRecursive((int)(selekcija.x) + 1, (int)(selekcija.y), 0, 1, true, slepiPosaliceLoptica, 0);
				int brojac2 = checkLanacRecursive((int)(selekcija.x) - 1, (int)(selekcija.y), 0, -1, true, slepiPosaliceLoptica, 0);
				// The lower gem is tested at the upper cell. Matching gems to its left and right
				// are summed, so two on one side or one on each side make a line of three.
				// Example: red gems at (2,5) and (4,5) around an upper cell at (3,5).
				if (brojac + brojac2 >= 2)
					return (true);


				//Vertikalno naviv
				int brojac3 = checkLanacRecursive((int)(selekcija.x), (int)selekcija.y + 1, 0, +1, false, slepiPosaliceLoptica, 0);
				int brojac33 = 0;
				// The lower gem is scanned only upward from the upper cell, because the cell below
				// is the swap partner.
				if (brojac3 + brojac33 >= 2)
					return (true);

				// The mirror test places the upper gem at the lower cell: left and right, then
				// downward only.
				int brojac4 = checkLanacRecursive((int)(selekcija2.x) + 1, (int)(selekcija2.y), 0, 1, true, dodirnutaLoptica, 0);
				int brojac5 = checkLanacRecursive((int)(selekcija2.x) - 1, (int)(selekcija2.y), 0, -1, true, dodirnutaLoptica, 0);
				if (brojac4 + brojac5 >= 2)
					return (true);

				//Vertikalno 2
				int brojac6 = checkLanacRecursive((int)(selekcija2.x), (int)(selekcija2.y) - 1, 0, -1, false, dodirnutaLoptica, 0);
				int brojac66 = 0;
				if (brojac6 + brojac66 >= 2)
					return (true);
			}
			else
			{
				// Horizontal pair: selekcija becomes the right cell (higher x), so
				// dodirnutaLoptica is the right gem. In this branch the special-gem shortcuts run
				// before the Movable and MagicBreaker/Jumper checks, the opposite order to the
				// vertical branch.
				if (selekcija2.x > selekcija.x)
				{
					Vector2 swap = selekcija2;
					selekcija2 = selekcija;
					selekcija = swap;
				}
				Gem dodirnutaLoptica = glavnaMatrica[(int)(selekcija.x), (int)(selekcija.y)].tipLoptice;
				Gem slepiPosaliceLoptica = glavnaMatrica[(int)(selekcija2.x), (int)(selekcija2.y)].tipLoptice;
				if ((dodirnutaLoptica.IsSpecial() == true && slepiPosaliceLoptica.GemType != GemTypeEnum.Jumper && slepiPosaliceLoptica.GemType != GemTypeEnum.MagicBreaker && slepiPosaliceLoptica.GemType != GemTypeEnum.DropDown) || (slepiPosaliceLoptica.IsSpecial() == true && dodirnutaLoptica.GemType != GemTypeEnum.Jumper && dodirnutaLoptica.GemType != GemTypeEnum.MagicBreaker && dodirnutaLoptica.GemType != GemTypeEnum.DropDown))
					return (true);
				if (dodirnutaLoptica.IsSpecialMinor() == true && slepiPosaliceLoptica.IsSpecialMinor() == true)
					return (true);
				if (dodirnutaLoptica.Movable() == false)
					return (false);
				if (slepiPosaliceLoptica.Movable() == false)
					return (false);
				if (dodirnutaLoptica.GemType == GemTypeEnum.MagicBreaker && slepiPosaliceLoptica.IsSpecial() == true)
					return (false);
				if (slepiPosaliceLoptica.GemType == GemTypeEnum.MagicBreaker && dodirnutaLoptica.IsSpecial() == true)
					return (false);
				if (dodirnutaLoptica.GemType == GemTypeEnum.Jumper && slepiPosaliceLoptica.IsSpecial() == true)
					return (false);
				if (slepiPosaliceLoptica.GemType == GemTypeEnum.Jumper && dodirnutaLoptica.IsSpecial() == true)
					return (false);
				//Horizontalno
				int brojac2 = checkLanacRecursive((int)(selekcija.x) + 1, (int)(selekcija.y), 0, 1, true, slepiPosaliceLoptica, 0);
				int brojac22 = 0;
				// The left gem, placed at the right cell, is scanned only to the right and then up
				// and down. The right gem, placed at the left cell, is scanned only to the left
				// and then up and down.
				if (brojac2 + brojac22 >= 2)
					return (true);
				
				//Vertikalno naviv
				int brojac3 = checkLanacRecursive((int)(selekcija.x), (int)selekcija.y + 1, 0, +1, false, slepiPosaliceLoptica, 0);
				int brojac33 = checkLanacRecursive((int)(selekcija.x), (int)selekcija.y - 1, 0, -1, false, slepiPosaliceLoptica, 0);
				if (brojac3 + brojac33 >= 2)
					return (true);

				int brojac4 = 0;
				int brojac5 = checkLanacRecursive((int)(selekcija2.x) - 1, (int)(selekcija2.y), 0, -1, true, dodirnutaLoptica, 0);
				if (brojac4 + brojac5 >= 2)
					return (true);
				int brojac6 = checkLanacRecursive((int)(selekcija2.x), (int)(selekcija2.y) + 1, 0, 1, false, dodirnutaLoptica, 0);
				int brojac7 = checkLanacRecursive((int)(selekcija2.x), (int)(selekcija2.y) - 1, 0, -1, false, dodirnutaLoptica, 0);
				if (brojac6 + brojac7 >= 2)
					return (true);
			}
		}
		return (false);
	}
	
	/// <summary>
	/// Appends to lista the positions of consecutive gems along one axis whose tipLoptice equals
	/// tipLopticeZaProveru under ==. It stops at the edge, at an empty or markedForDestroy cell, at
	/// a vecProverena gem, or at the first mismatch, and has no length limit. Example: from (4,2)
	/// with pravac -1 on x, equal gems at (4,2) and (3,2) followed by an empty (2,2) add two
	/// positions.
	/// </summary>
	private void	PronadjiLanacRecursive(int selekcijaX, int selekcijaY, int dubina, int pravac, bool poXOsi, Gem tipLopticeZaProveru, int skupljeniBroj, List<Vector2> lista)
	{
		if (selekcijaX >= 0 && selekcijaX < brojKolona && selekcijaY >= 0 && selekcijaY < brojVrsta)
		{
			if (this.glavnaMatrica[selekcijaX, selekcijaY] != null)
			{
				if (this.glavnaMatrica[selekcijaX, selekcijaY].markedForDestroy == false)
				{
					if (this.glavnaMatrica[selekcijaX, selekcijaY].vecProverena == true)
						return;
					if (this.glavnaMatrica[selekcijaX, selekcijaY].tipLoptice == tipLopticeZaProveru)
					{
						lista.Add(new Vector2(selekcijaX, selekcijaY));
						skupljeniBroj++;
						dubina++;
						PronadjiLanacRecursive(poXOsi == true ? selekcijaX + (pravac) : selekcijaX, poXOsi == false ? selekcijaY + (pravac) : selekcijaY, dubina, pravac, poXOsi, tipLopticeZaProveru, skupljeniBroj, lista);
					}
					else
						return;
				}
				else
					return;
			}
			else
				return;			
		}
		return;
	}

	/// <summary>
	/// Combo 1 alternates between two clips through switchV. Combos 2 to 4 each have their own
	/// clip. Any other value, including 0 and anything above 4, plays soundConnect3Combo5.
	/// </summary>
	private	void	PlayRightAudioConnect(int numb, int combo)
	{		
		switch (combo)
		{
			case 1:
				if (switchV == true)
				{
					switchV = !switchV;
					this.soundConnect3Combo1.PlayOneShot(this.soundConnect3Combo1.clip);
				}
				else
				{
					switchV = !switchV;
					this.soundConnect3Combo1v2.PlayOneShot(this.soundConnect3Combo1v2.clip);
				}
				break;
			case 2:
				this.soundConnect3Combo2.PlayOneShot(this.soundConnect3Combo2.clip);
				break;
			case 3:
				this.soundConnect3Combo3.PlayOneShot(this.soundConnect3Combo3.clip);
				break;
			case 4:
				this.soundConnect3Combo4.PlayOneShot(this.soundConnect3Combo4.clip);
				break;
			default:
				this.soundConnect3Combo5.PlayOneShot(this.soundConnect3Combo5.clip);
				break;
		}
	}

	private void	ContinueLoading()
	{
		NextLevel = true;
		Application.LoadLevel("GameScene");
	}

	/// <summary>
	/// The sound is chosen from comboMultiplier before it changes. Then points are scaled by it: 60
	/// points at multiplier 3 give 180, and the multiplier rises to 4 only when addToMultiple is
	/// true. The result is added to both pointsInTurn and score and shown by a ScoreText instance
	/// at z = 10 in color c.
	/// </summary>
	private void	AddPoints(Vector2 pozition, int points, Color c, bool playAudio, bool addToMultiple)
	{
		if (SoundManager.soundOn == true && playAudio == true)
		{
			PlayRightAudioConnect(3, comboMultiplier);
		}
		int finalPoints = points * comboMultiplier;
		if (addToMultiple == true)
			comboMultiplier++;
		pointsInTurn += finalPoints;
		GameObject poeni = (GameObject)Instantiate(ScoreText);
		poeni.GetComponentInChildren<TextMesh>().text = finalPoints.ToString();
		poeni.transform.position = new Vector3(pozition.x, pozition.y, 10);
		poeni.GetComponentInChildren<ScoreTextScript>().enabled = true;
		poeni.GetComponentInChildren<TextMesh>().color = c;
		score += finalPoints;
		if (this.LevelTypeContains(GameTypes.PointsTurns) == true || this.LevelTypeContains(GameTypes.PointsTime) == true)
		{
			// On points levels the bar height is score / levelScoreCap, capped at 1. Example: 1500
			// against a cap of 3000 gives 0.5, and any score past the cap keeps the bar full.
			float newHeight = score * 1f / this.levelScoreCap;
			float newHeight2 = score * 1f / this.levelScoreCap;
			if (newHeight > 1)
				newHeight = 1;
			if (newHeight2 > 1)
				newHeight2 = 1;
			// The bar and score objects are looked up by name on every call, so objects with these
			// names must exist in the scene.
			GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1, newHeight, 1);
			GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, newHeight);
		}
		this.bljesakPoeni.Play();
		GameObject.Find("scoreText").GetComponent<TextMesh>().text = score.ToString();
	}

	/// <summary>
	/// Works like the Vector2 overload, except that comboMultiplier always rises after use: 50
	/// points at multiplier 2 give 100 and leave the multiplier at 3.
	/// </summary>
	private void	AddPoints(float x, float y, int points, Color c, bool playAudio)
	{
		if (SoundManager.soundOn == true && playAudio == true)
		{
			PlayRightAudioConnect(3, comboMultiplier);
		}
		int finalPoints = points * comboMultiplier++;
		pointsInTurn += finalPoints;
		GameObject poeni = (GameObject)Instantiate(ScoreText);
		poeni.GetComponentInChildren<TextMesh>().text = finalPoints.ToString();
		poeni.transform.position = new Vector3(x, y, 10);
		poeni.GetComponentInChildren<ScoreTextScript>().enabled = true;
		poeni.GetComponentInChildren<TextMesh>().color = c;
		score += finalPoints;
		if (this.LevelTypeContains(GameTypes.PointsTurns) == true || this.LevelTypeContains(GameTypes.PointsTime) == true)
		{
			float newHeight = score * 1f / this.levelScoreCap;
			float newHeight2 = score * 1f / this.levelScoreCap;
			if (newHeight > 1)
				newHeight = 1;
			if (newHeight2 > 1)
				newHeight2 = 1;
			GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1, newHeight, 1);
			GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, newHeight);
		}
		this.bljesakPoeni.Play();
		GameObject.Find("scoreText").GetComponent<TextMesh>().text = score.ToString();
	}
	
	/// <summary>
	/// Integer-coordinate version of the float overload, with the same always-rising multiplier.
	/// </summary>
	private void	AddPoints(int x, int y, int points, Color c, bool playAudio)
	{
		if (SoundManager.soundOn == true && playAudio == true)
		{
			PlayRightAudioConnect(3, comboMultiplier);
		}
		int finalPoints = points * comboMultiplier++;
		pointsInTurn += finalPoints;
		GameObject poeni = (GameObject)Instantiate(ScoreText);
		poeni.GetComponentInChildren<TextMesh>().text = finalPoints.ToString();
		poeni.transform.position = new Vector3(x, y, 10);
		poeni.GetComponentInChildren<ScoreTextScript>().enabled = true;
		poeni.GetComponentInChildren<TextMesh>().color = c;
		score += finalPoints;
		if (this.LevelTypeContains(GameTypes.PointsTurns) == true || this.LevelTypeContains(GameTypes.PointsTime) == true)
		{
			float newHeight = score * 1f / this.levelScoreCap;
			float newHeight2 = score * 1f / this.levelScoreCap;
			if (newHeight > 1)
				newHeight = 1;
			if (newHeight2 > 1)
				newHeight2 = 1;
			GameObject.Find("Energija poeniholder").transform.localScale = new Vector3(1, newHeight, 1);
			GameObject.Find("Energija poeni").transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(1, newHeight);
		}
		this.bljesakPoeni.Play();
		GameObject.Find("scoreText").GetComponent<TextMesh>().text = score.ToString();
	}
}
