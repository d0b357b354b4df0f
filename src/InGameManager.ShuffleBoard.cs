/*
 * Shuffles the board: the coroutine lifts every eligible gem out of glavnaMatrica and puts the
 * same gems back in random order. It then waits until no gems are moving before moves are allowed
 * again. ShuffleBoard returns a hand-written iterator whose MoveNext switches on stanje, yielding
 * WaitForSeconds or null between steps. The iterator shares the manager's shuffling flag, the two
 * shuffle lists, and the static potezDozvoljen and endOfGame flags. If endOfGame is seen after the
 * first wait, the shuffle stops early and potezDozvoljen is restored to true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

public partial class InGameManager : MonoBehaviour
{
	/// <summary>
	/// Serializable so Unity can store it; it pairs a count with a gem color and a collect type.
	/// </summary>
	[Serializable]
	public struct CandyForCollecting
	{
		public int number;

		public GemColorEnum boja;

		public CollectTypeEnum tip;
	}

	/// <summary>
	/// A new iterator starts with stanje at 0, so its first MoveNext runs the setup step.
	/// </summary>
	IEnumerator ShuffleBoard()
	{
		return new ShuffleBoardIterator { menadzer = this };
	}

	/// <summary>
	/// Shuffle coroutine as a state machine; stanje holds the next state and -1 means finished.
	/// </summary>
	private sealed class ShuffleBoardIterator : IEnumerator, IEnumerator<object>, IDisposable
	{
		internal int kolona;

		internal int vrsta;

		internal List<Vector2>.Enumerator pozicije;

		internal Vector2 pozicija;

		internal int indeks;

		/// <summary>
		/// 0 is setup, 1 removes gems, 2 places them back, 3 and 4 poll for moving gems, and -1
		/// means finished.
		/// </summary>
		internal int stanje;

		internal object trenutni;

		internal InGameManager menadzer;

		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return this.trenutni;
			}
		}

		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return this.trenutni;
			}
		}

		public bool MoveNext()
		{
			int tekuceStanje = this.stanje;
			// Set to -1 first so that any path that returns without assigning a new state ends the
			// coroutine.
			this.stanje = -1;
			switch (tekuceStanje)
			{
			case 0:
				// A call made while a shuffle or restart is running ends at once and changes
				// nothing.
				if (this.menadzer.restarting || this.menadzer.shuffling)
				{
					return false;
				}
				if (InGameManager.endOfGame)
				{
					return false;
				}
				this.menadzer.shuffling = true;
				if (SoundManager.soundOn)
				{
					GameObject.Find("soundShuffle").GetComponent<AudioSource>().Play();
				}
				InGameManager.potezDozvoljen = false;
				this.menadzer.comboSpriteRenderer.sprite = this.menadzer.comboSprites[4];
				this.menadzer.comboSpriteRenderer.GetComponent<Animator>().Play("Winner tekst");
				GameObject.Find("Shuffler_0").Animator().StopPlayback();
				GameObject.Find("Shuffler_0").Animator().Play("Shuffle izlazi");
				// (-1,-1) marks that no gem is playing its hint animation; a running hint is
				// stopped and cleared before gems move.
				if (this.menadzer._animirana1 != Vector2.one * -1f)
				{
					this.menadzer.glavnaMatrica[(int)this.menadzer._animirana1.x, (int)this.menadzer._animirana1.y].StopAnimTip();
					this.menadzer._animirana1 = Vector2.one * -1f;
				}
				if (this.menadzer.animirana2 != Vector2.one * -1f)
				{
					this.menadzer.glavnaMatrica[(int)this.menadzer.animirana2.x, (int)this.menadzer.animirana2.y].StopAnimTip();
					this.menadzer.animirana2 = Vector2.one * -1f;
				}
				InGameManager.potezDozvoljen = false;
				this.trenutni = new WaitForSeconds(0.3f);
				this.stanje = 1;
				return true;
			case 1:
				if (InGameManager.endOfGame)
				{
					InGameManager.potezDozvoljen = true;
					return false;
				}
				this.menadzer.listaZaShuffle = new List<GemScript>();
				this.menadzer.pozicijeZaShuffle = new List<Vector2>();
				this.kolona = 0;
				while (this.kolona < this.menadzer.brojKolona)
				{
					this.vrsta = 0;
					while (this.vrsta < this.menadzer.brojVrsta)
					{
						// Only these six gem types, and only if not marked for destroy or flagged
						// dontShuffle, are taken; all other gems keep their cells.
						if (this.menadzer.glavnaMatrica[this.kolona, this.vrsta] != null && !this.menadzer.glavnaMatrica[this.kolona, this.vrsta].markedForDestroy && (this.menadzer.glavnaMatrica[this.kolona, this.vrsta].tipLoptice.GemType == GemTypeEnum.NormalGem || this.menadzer.glavnaMatrica[this.kolona, this.vrsta].tipLoptice.GemType == GemTypeEnum.SpecialSuper || this.menadzer.glavnaMatrica[this.kolona, this.vrsta].tipLoptice.GemType == GemTypeEnum.Bomb || this.menadzer.glavnaMatrica[this.kolona, this.vrsta].tipLoptice.GemType == GemTypeEnum.SpecialHorizontal || this.menadzer.glavnaMatrica[this.kolona, this.vrsta].tipLoptice.GemType == GemTypeEnum.SpecialVertical || this.menadzer.glavnaMatrica[this.kolona, this.vrsta].tipLoptice.GemType == GemTypeEnum.Chameleon) && !this.menadzer.glavnaMatrica[this.kolona, this.vrsta].dontShuffle)
						{
							this.menadzer.pozicijeZaShuffle.Add(new Vector2(this.kolona, this.vrsta));
							this.menadzer.listaZaShuffle.Add(this.menadzer.glavnaMatrica[this.kolona, this.vrsta]);
							this.menadzer.glavnaMatrica[this.kolona, this.vrsta].MoveOut();
							// The cell stays empty until step 2 refills it from the same position
							// list.
							this.menadzer.glavnaMatrica[this.kolona, this.vrsta] = null;
						}
						this.vrsta++;
					}
					this.kolona++;
				}
				this.trenutni = new WaitForSeconds(1.1f);
				this.stanje = 2;
				return true;
			case 2:
				if (InGameManager.endOfGame)
				{
					InGameManager.potezDozvoljen = true;
					return false;
				}
				this.pozicije = this.menadzer.pozicijeZaShuffle.GetEnumerator();
				try
				{
					while (this.pozicije.MoveNext())
					{
						this.pozicija = this.pozicije.Current;
						// The integer Random.Range excludes its upper bound, so with 3 gems the
						// picks come from 0..2, then 0..1, then 0; removal keeps any gem from
						// being placed twice.
						this.indeks = UnityEngine.Random.Range(0, this.menadzer.listaZaShuffle.Count);
						this.menadzer.glavnaMatrica[(int)this.pozicija.x, (int)this.pozicija.y] = this.menadzer.listaZaShuffle[this.indeks];
						this.menadzer.glavnaMatrica[(int)this.pozicija.x, (int)this.pozicija.y].polozajUmatrici = this.pozicija;
						this.menadzer.glavnaMatrica[(int)this.pozicija.x, (int)this.pozicija.y].targetPolozajUmatrici = this.pozicija;
						this.menadzer.listaZaShuffle.RemoveAt(this.indeks);
						if (this.menadzer.glavnaMatrica[(int)this.pozicija.x, (int)this.pozicija.y] != null && !this.menadzer.glavnaMatrica[(int)this.pozicija.x, (int)this.pozicija.y].markedForDestroy)
						{
							this.menadzer.glavnaMatrica[(int)this.pozicija.x, (int)this.pozicija.y].MoveBack();
						}
					}
				}
				finally
				{
					this.pozicije.Dispose();
				}
				// The first check for moving gems runs in the same frame as the placement.
				return this.WaitForMovingGems();
			// Each poll yields null twice, once here and once before case 4 rechecks, so the count
			// is checked every second step.
			case 3:
				this.trenutni = null;
				this.stanje = 4;
				return true;
			case 4:
				return this.WaitForMovingGems();
			}
			return false;
		}

		/// <summary>
		/// Once no gems are moving, the shuffle ends; proveriLance is set and _idle reset only when
		/// checkForAvaiableMoves reports a move.
		/// </summary>
		private bool WaitForMovingGems()
		{
			if (InGameManager.brojLopticaKojeSeKrecu.Count != 0)
			{
				this.trenutni = null;
				this.stanje = 3;
				return true;
			}
			this.menadzer.shuffling = false;
			if (this.menadzer.checkForAvaiableMoves())
			{
				this.menadzer.proveriLance = true;
				this.menadzer._idle = 0f;
			}
			InGameManager.potezDozvoljen = true;
			this.stanje = -1;
			return false;
		}

		[DebuggerHidden]
		public void Dispose()
		{
			// After Dispose, MoveNext hits no case and returns false.
			this.stanje = -1;
		}

		[DebuggerHidden]
		public void Reset()
		{
			// Call ShuffleBoard again to get a fresh iterator.
			throw new NotSupportedException();
		}
	}
}
