using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

public partial class InGameManager : MonoBehaviour
{
	[Serializable]
	public struct CandyForCollecting
	{
		public int number;

		public GemColorEnum boja;

		public CollectTypeEnum tip;
	}

	IEnumerator ShuffleBoard()
	{
		return new bh { ug = this };
	}

	/// <summary>
	/// Shuffle coroutine as a state machine; ue holds the next state and -1 means finished.
	/// </summary>
	private sealed class bh : IEnumerator, IEnumerator<object>, IDisposable
	{
		internal int tz;

		internal int ua;

		internal List<Vector2>.Enumerator ub;

		internal Vector2 uc;

		internal int ud;

		internal int ue;

		internal object uf;

		internal InGameManager ug;

		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return this.uf;
			}
		}

		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return this.uf;
			}
		}

		public bool MoveNext()
		{
			int num = this.ue;
			this.ue = -1;
			switch (num)
			{
			case 0:
				// A second shuffle, or one during a restart, exits at once, so only one run moves
				// gems at a time.
				if (this.ug.restarting || this.ug.shuffling)
				{
					return false;
				}
				if (InGameManager.endOfGame)
				{
					return false;
				}
				this.ug.shuffling = true;
				if (SoundManager.soundOn)
				{
					GameObject.Find("soundShuffle").GetComponent<AudioSource>().Play();
				}
				InGameManager.potezDozvoljen = false;
				this.ug.comboSpriteRenderer.sprite = this.ug.comboSprites[4];
				this.ug.comboSpriteRenderer.GetComponent<Animator>().Play("Winner tekst");
				GameObject.Find("Shuffler_0").Animator().StopPlayback();
				GameObject.Find("Shuffler_0").Animator().Play("Shuffle izlazi");
				// A position other than (-1, -1) marks a hinted gem, whose animation is stopped
				// before the gems move out.
				if (this.ug._animirana1 != Vector2.one * -1f)
				{
					this.ug.glavnaMatrica[(int)this.ug._animirana1.x, (int)this.ug._animirana1.y].StopAnimTip();
					this.ug._animirana1 = Vector2.one * -1f;
				}
				if (this.ug.animirana2 != Vector2.one * -1f)
				{
					this.ug.glavnaMatrica[(int)this.ug.animirana2.x, (int)this.ug.animirana2.y].StopAnimTip();
					this.ug.animirana2 = Vector2.one * -1f;
				}
				InGameManager.potezDozvoljen = false;
				this.uf = new WaitForSeconds(0.3f);
				this.ue = 1;
				return true;
			case 1:
				if (InGameManager.endOfGame)
				{
					InGameManager.potezDozvoljen = true;
					return false;
				}
				this.ug.listaZaShuffle = new List<GemScript>();
				this.ug.pozicijeZaShuffle = new List<Vector2>();
				this.tz = 0;
				while (this.tz < this.ug.brojKolona)
				{
					this.ua = 0;
					while (this.ua < this.ug.brojVrsta)
					{
						// Only regular and special gems that are not marked for destroy or flagged
						// dontShuffle leave the board; every other cell keeps its content.
						if (this.ug.glavnaMatrica[this.tz, this.ua] != null && !this.ug.glavnaMatrica[this.tz, this.ua].markedForDestroy && (this.ug.glavnaMatrica[this.tz, this.ua].tipLoptice.GemType == GemTypeEnum.NormalGem || this.ug.glavnaMatrica[this.tz, this.ua].tipLoptice.GemType == GemTypeEnum.SpecialSuper || this.ug.glavnaMatrica[this.tz, this.ua].tipLoptice.GemType == GemTypeEnum.Bomb || this.ug.glavnaMatrica[this.tz, this.ua].tipLoptice.GemType == GemTypeEnum.SpecialHorizontal || this.ug.glavnaMatrica[this.tz, this.ua].tipLoptice.GemType == GemTypeEnum.SpecialVertical || this.ug.glavnaMatrica[this.tz, this.ua].tipLoptice.GemType == GemTypeEnum.Chameleon) && !this.ug.glavnaMatrica[this.tz, this.ua].dontShuffle)
						{
							this.ug.pozicijeZaShuffle.Add(new Vector2(this.tz, this.ua));
							this.ug.listaZaShuffle.Add(this.ug.glavnaMatrica[this.tz, this.ua]);
							this.ug.glavnaMatrica[this.tz, this.ua].MoveOut();
							// Each emptied cell is recorded once, so the position and gem lists
							// stay equal in length and every freed cell gets a gem back.
							this.ug.glavnaMatrica[this.tz, this.ua] = null;
						}
						this.ua++;
					}
					this.tz++;
				}
				this.uf = new WaitForSeconds(1.1f);
				this.ue = 2;
				return true;
			case 2:
				if (InGameManager.endOfGame)
				{
					InGameManager.potezDozvoljen = true;
					return false;
				}
				this.ub = this.ug.pozicijeZaShuffle.GetEnumerator();
				try
				{
					while (this.ub.MoveNext())
					{
						this.uc = this.ub.Current;
						// The upper bound is exclusive and the picked gem is removed, so each gem
						// is dealt once: with 3 gems the index comes from 0..2, then 0..1, then 0.
						this.ud = UnityEngine.Random.Range(0, this.ug.listaZaShuffle.Count);
						this.ug.glavnaMatrica[(int)this.uc.x, (int)this.uc.y] = this.ug.listaZaShuffle[this.ud];
						this.ug.glavnaMatrica[(int)this.uc.x, (int)this.uc.y].polozajUmatrici = this.uc;
						this.ug.glavnaMatrica[(int)this.uc.x, (int)this.uc.y].targetPolozajUmatrici = this.uc;
						this.ug.listaZaShuffle.RemoveAt(this.ud);
						if (this.ug.glavnaMatrica[(int)this.uc.x, (int)this.uc.y] != null && !this.ug.glavnaMatrica[(int)this.uc.x, (int)this.uc.y].markedForDestroy)
						{
							this.ug.glavnaMatrica[(int)this.uc.x, (int)this.uc.y].MoveBack();
						}
					}
				}
				finally
				{
					this.ub.Dispose();
				}
				return this.WaitForMovingGems();
			case 3:
				this.uf = null;
				this.ue = 4;
				return true;
			case 4:
				return this.WaitForMovingGems();
			}
			return false;
		}

		/// <summary>
		/// Rechecks every second frame through states 3 and 4; shuffling is cleared and moves are
		/// allowed only once no gem is moving.
		/// </summary>
		private bool WaitForMovingGems()
		{
			if (InGameManager.brojLopticaKojeSeKrecu.Count != 0)
			{
				this.uf = null;
				this.ue = 3;
				return true;
			}
			this.ug.shuffling = false;
			// Chain checking and the idle timer restart only when the new layout has a move.
			if (this.ug.checkForAvaiableMoves())
			{
				this.ug.proveriLance = true;
				this.ug._idle = 0f;
			}
			InGameManager.potezDozvoljen = true;
			this.ue = -1;
			return false;
		}

		[DebuggerHidden]
		public void Dispose()
		{
			this.ue = -1;
		}

		[DebuggerHidden]
		public void Reset()
		{
			throw new NotSupportedException();
		}
	}
}
