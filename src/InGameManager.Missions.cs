/*
 * Tracks mission goals and drives the animations and scene changes tied to them. CollectStuff and
 * CollectStuff2 count down collectCandy, and on balance levels collectCandy2, keeping totalSoFar
 * in step. They call ProveriPobedu once totalSoFar reaches zero. CollectStuff also flies a gem's
 * child away through BEZI, which later invokes DodajUTeglu to update the jar or the balance
 * display. scaleFirstSum, scaleSecondSum and BalanceMult supply the weighted totals that
 * BalanceScale evens out and that CheckBalance and DodajUTeglu compare with maxBalanceGap. The
 * remaining coroutines scrub animation clips by hand, drain a queue of stone-particle positions,
 * and play loading transitions before loading a scene by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class InGameManager : MonoBehaviour
{
	#region BringDown
	/// <summary>
	/// Waits 0.1 s, then polls every 0.1 s plus a frame until no gem is moving and proveriRupe is
	/// clear, so ProveriPobedu sees a settled grid.
	/// </summary>
	private IEnumerator WaitForEndBringDown()
	{
		yield return new WaitForSeconds(0.1f);
		
		while (brojLopticaKojeSeKrecu.Count != 0 || proveriRupe)
		{
			yield return new WaitForSeconds(0.1f);
			yield return null;
		}

		StopCoroutine("gameCountDown");
		odbrojavanje.GetComponent<Renderer>().enabled = false;
		ProveriPobedu();
	}
	#endregion


	#region NewCollect
	/// <summary>
	/// String lookup: for NormalGem the result depends only on the color, for other collect types
	/// only on the type, and anything unlisted gives "0". ColorNumbersY, ColorNumbersHeight and
	/// ColorNumbersWidth follow the same pattern.
	/// </summary>
	private string ColorNumbersX (GemColorEnum c, CollectTypeEnum t)
	{
		if (t == CollectTypeEnum.NormalGem) {
						switch (c) {
				case GemColorEnum.Blue:
					return "0";
						case GemColorEnum.Yellow:
						return "0.2f";
						case GemColorEnum.Green:
					return "0.41f";
						case GemColorEnum.Red:
					return "0.6f";
						case GemColorEnum.Pink:
						return "0.2f";
						case GemColorEnum.Orange:
						return "0.41f";
						default:
						return "0";
				}
		} else {
				switch (t) {
				case CollectTypeEnum.SpecialSuper:
						return "0.6f";
						case CollectTypeEnum.SpecialVertical:
					return "0f";
						case CollectTypeEnum.SpecialHorizontal:
					return "0.507f";
						case CollectTypeEnum.SpecialVerticalOrSpecialHorizontal:
						return "0f";
						case CollectTypeEnum.Bomb:
					return "0.268f";
						case CollectTypeEnum.Stone:
					return "0";
						case CollectTypeEnum.Rocket:
						return "0.8f";
						default:
						return "0";
				}
		}
	}

	private string ColorNumbersY (GemColorEnum c, CollectTypeEnum t)
	{
		if (t == CollectTypeEnum.NormalGem) {
			switch (c) {
				case GemColorEnum.Blue:
					return "0.805f";
				case GemColorEnum.Yellow:
					return "0.8f";
				case GemColorEnum.Green:
					return "0.8f";
				case GemColorEnum.Red:
					return "0.8f";
				case GemColorEnum.Pink:
					return "0.595f";
				case GemColorEnum.Orange:
					return "0.595f";
				default:
					return "0";
			}
		} else {
			switch (t) {
				case CollectTypeEnum.SpecialSuper:
					return "0.6f";
				case CollectTypeEnum.SpecialVertical:
					return "0.335f";
				case CollectTypeEnum.SpecialHorizontal:
					return "0.335f";
				case CollectTypeEnum.SpecialVerticalOrSpecialHorizontal:
					return "0.5714f";
				case CollectTypeEnum.Bomb:
					return "0.356f";
				case CollectTypeEnum.Stone:
					return "0.595f";
				case CollectTypeEnum.Rocket:
					return "0.74f";
				default:
					return "0";
			}
		}
	}

	private string ColorNumbersHeight (GemColorEnum c, CollectTypeEnum t)
	{
		if (t == CollectTypeEnum.NormalGem) {
			return "0.2f";
		} else {
			switch (t) {
				case CollectTypeEnum.SpecialSuper:
					return "0.19f";
				case CollectTypeEnum.SpecialVertical:
					return "0.25f";
				case CollectTypeEnum.SpecialHorizontal:
					return "0.25f";
				case CollectTypeEnum.SpecialVerticalOrSpecialHorizontal:
					return "0.5714f";
				case CollectTypeEnum.Bomb:
					return "0.22f";
				case CollectTypeEnum.Stone:
					return "0.21f";
				case CollectTypeEnum.Rocket:
					return "0.3f";
				default:
					return "0";
			}
		}
	}

	private string ColorNumbersWidth (GemColorEnum c, CollectTypeEnum t)
	{
		if (t == CollectTypeEnum.NormalGem) {
			return "0.2f";
		} else {
			switch (t) {
				case CollectTypeEnum.SpecialSuper:
					return "0.19f";
				case CollectTypeEnum.SpecialVertical:
					return "0.25f";
				case CollectTypeEnum.SpecialHorizontal:
					return "0.25f";
				case CollectTypeEnum.SpecialVerticalOrSpecialHorizontal:
					return "0.5714f";
				case CollectTypeEnum.Bomb:
					return "0.22f";
				case CollectTypeEnum.Stone:
					return "0.21f";
				case CollectTypeEnum.Rocket:
					return "0.2f";
				default:
					return "0";
			}
		}
	}

	/// <summary>
	/// Counts a gem toward the goals without touching the gem object. Every matching entry with
	/// number above zero loses one, so one gem can count for several entries. NormalGem entries
	/// match by color; other entries match when the collect type's name contains the gem type's
	/// name, so a Bomb gem matches CollectTypeEnum.Bomb.
	/// </summary>
	public void CollectStuff2 (GemScript gem)
	{
		if (!endOfGame) {
			for (int i = 0; i < collectCandy.Length; i++) {
						if (collectCandy [i].number > 0) {
								if (collectCandy [i].tip == CollectTypeEnum.NormalGem) {
										if (collectCandy [i].boja == gem.tipLoptice.GemColor) {
												collectCandy [i].number -= 1;
												totalSoFar--;
										}
								} else {
										if (collectCandy [i].tip.ToString ().Contains (gem.tipLoptice.GemType.ToString ())) {
												Debug.Log ("iii");
												collectCandy [i].number -= 1;
												totalSoFar--;
										}
								}
						}
				}

			if (LevelTypeContains (GameTypes.BalanceTime) || LevelTypeContains (GameTypes.BalanceTurns)) {
				for (int i = 0; i < collectCandy2.Length; i++) {
						if (collectCandy2 [i].number > 0) {
								if (collectCandy2 [i].tip == CollectTypeEnum.NormalGem) {
										if (collectCandy2 [i].boja == gem.tipLoptice.GemColor) {
												collectCandy2 [i].number -= 1;
												totalSoFar--;
										}
								} else {
										if (collectCandy2 [i].tip.ToString ().Contains (gem.tipLoptice.GemType.ToString ())) {
												Debug.Log ("iii");
												collectCandy2 [i].number -= 1;
												totalSoFar--;
										}
								}
						}
				}
		}
			SetMissionText ();
			
			// Reaching zero stops the countdown, hides its display and hands the result to
			// ProveriPobedu.
			if (totalSoFar <= 0 && !endOfGame) {
					StopCoroutine ("gameCountDown");
					odbrojavanje.GetComponent<Renderer>().enabled = false;
					ProveriPobedu ();
			}
		}
	}

	/// <summary>
	/// Weighted total of what is left in collectCandy: NormalGem 1, Stone and Rocket 2,
	/// SpecialVertical and SpecialHorizontal 3, Bomb 4, SpecialSuper 5; other types add nothing.
	/// Example: 10 normal gems and 2 bombs give 18. scaleSecondSum does the same for collectCandy2.
	/// </summary>
	private int scaleFirstSum ()
	{
		int ret = 0;
		for (int i = 0; i < collectCandy.Length; i++) {
						if (collectCandy [i].tip == CollectTypeEnum.NormalGem) {
								ret += collectCandy [i].number;
						}
						if (collectCandy [i].tip == CollectTypeEnum.Stone) {
								ret += collectCandy [i].number * 2;
						}
						if (collectCandy [i].tip == CollectTypeEnum.SpecialVertical) {
								ret += collectCandy [i].number * 3;
						}
						if (collectCandy [i].tip == CollectTypeEnum.SpecialHorizontal) {
								ret += collectCandy [i].number * 3;
						}
						if (collectCandy [i].tip == CollectTypeEnum.Bomb) {
								ret += collectCandy [i].number * 4;
						}
						if (collectCandy [i].tip == CollectTypeEnum.SpecialSuper) {
								ret += collectCandy [i].number * 5;
						}
						if (collectCandy [i].tip == CollectTypeEnum.Rocket) {
								ret += collectCandy [i].number * 2;
						}
				}
		return ret;

	}

	private int scaleSecondSum ()
	{
		int ret = 0;
		for (int i = 0; i < collectCandy2.Length; i++) {
			if (collectCandy2 [i].tip == CollectTypeEnum.NormalGem) {
				ret += collectCandy2 [i].number;
			}
			if (collectCandy2 [i].tip == CollectTypeEnum.Stone) {
				ret += collectCandy2 [i].number * 2;
			}
			if (collectCandy2 [i].tip == CollectTypeEnum.SpecialVertical) {
				ret += collectCandy2 [i].number * 3;
			}
			if (collectCandy2 [i].tip == CollectTypeEnum.SpecialHorizontal) {
				ret += collectCandy2 [i].number * 3;
			}
			if (collectCandy2 [i].tip == CollectTypeEnum.Bomb) {
				ret += collectCandy2 [i].number * 4;
			}
			if (collectCandy2 [i].tip == CollectTypeEnum.SpecialSuper) {
				ret += collectCandy2 [i].number * 5;
			}
			if (collectCandy2 [i].tip == CollectTypeEnum.Rocket) {
				ret += collectCandy2 [i].number * 2;
			}
		}
		return ret;		
	}
	/// <summary>
	/// Uses the same per-item weights as the sums, but unlisted types get 1 instead of 0.
	/// </summary>
	private int BalanceMult (CandyForCollecting d)
	{
		int k = 1;
		if (d.tip == CollectTypeEnum.NormalGem) {
			k = 1;
		}
		if (d.tip == CollectTypeEnum.Stone) {
			k = 2;
		}
		if (d.tip == CollectTypeEnum.SpecialVertical) {
			k = 3;
		}
		if (d.tip == CollectTypeEnum.SpecialHorizontal) {
			k = 3;
		}
		if (d.tip == CollectTypeEnum.Bomb) {
			k = 4;
		}
		if (d.tip == CollectTypeEnum.SpecialSuper) {
			k = 5;
		}
		if (d.tip == CollectTypeEnum.Rocket) {
			k = 2;
		}
		return k;

	}

	/// <summary>
	/// Brings both goal lists toward equal weight. Half the gap, in whole items, is removed from
	/// the heavier list starting at index 0. The other half, plus whatever could not be removed, is
	/// added to the lighter list one item at a time.
	/// </summary>
	private void BalanceScale ()
	{
		int first = scaleFirstSum ();
		int second = scaleSecondSum ();
		int gap = Mathf.Abs (first - second);
		if (first < second) {
			int toRemove = gap / 2;
			int k = 0;
			totalSoFar -= toRemove;
			while (toRemove > 0) {
				// An entry weighing more than what remains loses toRemove / weight whole items,
				// and the loop ends; lighter entries are emptied and the walk moves on, wrapping
				// around. Example: toRemove 5 against 5 bombs (weight 20) removes 1 bomb and
				// leaves 1 unremoved.
				if (collectCandy2 [k].number * BalanceMult (collectCandy2 [k]) > toRemove) {
					collectCandy2 [k].number -= toRemove / BalanceMult (collectCandy2 [k]);
					toRemove -= toRemove / BalanceMult (collectCandy2 [k]) * BalanceMult (collectCandy2 [k]);
					break;
				}
				
				toRemove -= collectCandy2 [k].number * BalanceMult (collectCandy2 [k]);
				collectCandy2 [k].number = 0;
				k = (k + 1) % collectCandy2.Length;
			}
			totalSoFar += toRemove;
			// The unremoved part is added to the half still to add: gap 10, half 5 and remainder 1
			// give 6. One item per entry is added in turn until gap drops to zero or below, which
			// can overshoot when an entry weighs more than 1.
			gap = gap - gap / 2 + toRemove;
			k = 0;
			totalSoFar += gap;
			while (gap > 0) {
				collectCandy [k].number += 1;
				gap -= BalanceMult (collectCandy [k]);
				k = (k + 1) % collectCandy.Length;
	
			}
			
		} else {
			// Same steps with the lists swapped; with equal sums, gap is 0 and nothing changes.
			int toRemove = gap / 2;
			int k = 0;
			totalSoFar -= toRemove;
			while (toRemove > 0) {
				if (collectCandy [k].number * BalanceMult (collectCandy [k]) > toRemove) {
					collectCandy [k].number -= toRemove / BalanceMult (collectCandy [k]);
					toRemove -= toRemove / BalanceMult (collectCandy [k]) * BalanceMult (collectCandy [k]);
					break;
				}
				
				toRemove -= collectCandy [k].number * BalanceMult (collectCandy [k]);
				collectCandy [k].number = 0;
				k = (k + 1) % collectCandy.Length;
			}
			totalSoFar += toRemove;
			gap = gap - gap / 2 + toRemove;
			k = 0;
			totalSoFar += gap;
			while (gap > 0) {
				collectCandy2 [k].number += 1;
				gap -= BalanceMult (collectCandy2 [k]);
				k = (k + 1) % collectCandy2.Length;
			}
		}


		// totalSoFar ends up as the plain item count of both lists, replacing the weighted
		// adjustments above.
		int totalNumbers = 0;
		for (int k = 0; k < collectCandy.Length; k++) {
			totalNumbers += collectCandy [k].number;
		}
		
		for (int k = 0; k < collectCandy2.Length; k++) {
			totalNumbers += collectCandy2 [k].number;
		}
		
		totalSoFar = totalNumbers;
		
	}
	/// <summary>
	/// Always true on non-balance levels. Otherwise it is false once the weighted sums differ by
	/// maxBalanceGap or more, e.g. 18 and 8 with a limit of 10.
	/// </summary>
	private bool CheckBalance ()
	{
		if (!LevelTypeContains (GameTypes.BalanceTime) && !LevelTypeContains (GameTypes.BalanceTurns)) {
				return true;
		}
		int first = scaleFirstSum ();
		int second = scaleSecondSum ();
		if (Mathf.Abs (first - second) >= maxBalanceGap) {
				return false;
		}
		return true;
	}
	/// <summary>
	/// Counts gems like CollectStuff2 and also handles their visuals. For a matching NormalGem
	/// entry, the first child flies off through BEZI and the gem is destroyed. For other matching
	/// entries the child flies off unless the gem is a Bomb, and the gem is kept.
	/// </summary>
	public void CollectStuff (GemScript gem)
	{
		if (!endOfGame) {
			for (int i = 0; i < collectCandy.Length; i++) {
				if (collectCandy [i].number > 0) {
						if (collectCandy [i].tip == CollectTypeEnum.NormalGem) {
								if (collectCandy [i].boja == gem.tipLoptice.GemColor) {
									
										// Unparenting lets the child outlive the gem, whose
										// children would otherwise be destroyed with it.
										if (gem.transform.childCount > 0) {
												Transform anim = gem.transform.GetChild (0);
												
												anim.GetComponent<Animation>().Stop ();
												anim.gameObject.SpriteRenderer().sortingOrder = 2;
												anim.localScale = Vector3.one;
												anim.parent = null;
												StartCoroutine ("BEZI", anim);
										}
										// Unity defers Destroy to the end of the frame, so later
										// iterations can still read gem.tipLoptice.
										Destroy (gem.gameObject);
										collectCandy [i].number -= 1;
										totalSoFar--;
									}
							
							
							
							
								} else {
										if (collectCandy [i].tip.ToString ().Contains (gem.tipLoptice.GemType.ToString ())) {
												if (gem.tipLoptice.gemType != GemTypeEnum.Bomb) {
														if (gem.transform.childCount > 0) {
																Transform anim = gem.transform.GetChild (0);
																
																anim.parent = null;
																anim.GetComponent<Animation>().Stop ();
																anim.gameObject.SpriteRenderer().sortingOrder = 2;
																anim.localScale = Vector3.one;
																anim.parent = null;
																StartCoroutine ("BEZI", anim);
														
														}
												}
												collectCandy [i].number -= 1;
												totalSoFar--;
										}
								}
				   
						}
			}
			
			
			if (LevelTypeContains (GameTypes.BalanceTime) || LevelTypeContains (GameTypes.BalanceTurns)) {
				for (int i = 0; i < collectCandy2.Length; i++) {
					if (collectCandy2 [i].number > 0) {
						if (collectCandy2 [i].tip == CollectTypeEnum.NormalGem) {
							if (collectCandy2 [i].boja == gem.tipLoptice.GemColor) {
								
								if (gem.transform.childCount > 0) {
									Transform anim = gem.transform.GetChild (0);
									
									anim.GetComponent<Animation>().Stop ();
									anim.gameObject.SpriteRenderer().sortingOrder = 2;
									anim.localScale = Vector3.one;
									anim.parent = null;
									StartCoroutine ("BEZI", anim);
								}
								Destroy (gem.gameObject);
								collectCandy2 [i].number -= 1;
								totalSoFar--;
							}
							
							
							
							
						} else {
							if (collectCandy2 [i].tip.ToString ().Contains (gem.tipLoptice.GemType.ToString ())) {
								if (gem.tipLoptice.gemType != GemTypeEnum.Bomb) {
									if (gem.transform.childCount > 0) {
										Transform anim = gem.transform.GetChild (0);
										
										anim.parent = null;
										anim.GetComponent<Animation>().Stop ();
										anim.gameObject.SpriteRenderer().sortingOrder = 2;
										anim.localScale = Vector3.one;
										anim.parent = null;
										StartCoroutine ("BEZI", anim);
										
									}
								}
								collectCandy2 [i].number -= 1;
								totalSoFar--;
							}
						}
						
					}
				}
			}
			SetMissionText ();
			
			if (totalSoFar <= 0 && !endOfGame) {
				StopCoroutine ("gameCountDown");
				odbrojavanje.GetComponent<Renderer>().enabled = false;
				ProveriPobedu ();
			}
		}
	}
	
	/// <summary>
	/// Moves the object at 30 units per second to a fixed point. MoveTowards lands exactly on the
	/// target, so the loop ends. It then triggers the effects on malecakBroji, schedules
	/// DodajUTeglu 1.35 s later, and shrinks the object by 0.1 per frame before destroying it.
	/// </summary>
	private IEnumerator BEZI(Transform anim){
		
		anim.localScale = Vector3.one;
		Vector3 pozicija = new Vector3 (4f, 13f, 14f);
		while (pozicija != anim.position) {
			anim.position = Vector3.MoveTowards(anim.position,pozicija,30 * Time.deltaTime);
			yield return new WaitForEndOfFrame ();
		}
		
		malecakBroji.transform.GetChild (0).GetComponent<ParticleSystem>().Emit (1);
		malecakBroji.transform.GetChild (1).GetChild (0).gameObject.Animator().Play ("Malecki sutira");
		Invoke ("DodajUTeglu", 1.35f);
		// Unity's Vector3 equality is approximate, so ten 0.1 steps reach zero despite float
		// rounding.
		while (anim.localScale != Vector3.zero) {
			anim.localScale -= Vector3.one * 0.1f;
			yield return new WaitForEndOfFrame ();
		}
		Destroy (anim.gameObject);
	}

	#endregion



	#region HoldAnimation

	/// <summary>
	/// After one second, freezes the clip with speed 0 and scrubs normalizedTime back by 0.01 per
	/// frame, calling Play each frame. It stops when the next step would pass 0, then sets the time
	/// exactly to 0.
	/// </summary>
	private IEnumerator ResetDrill ()
	{
		yield return new WaitForSeconds (1);
		busilicaAnim.GetComponent<Animation>()["Busilica se spusta"].speed = 0;
		float step = -0.01f;
		float targetTimeDrill=0;
		
		while (busilicaAnim.GetComponent<Animation>()["Busilica se spusta"].normalizedTime + step > targetTimeDrill) {
			busilicaAnim.GetComponent<Animation>()["Busilica se spusta"].normalizedTime += step;
			busilicaAnim.GetComponent<Animation>().Play ("Busilica se spusta");
			yield return null;
		}
		busilicaAnim.GetComponent<Animation>()["Busilica se spusta"].normalizedTime = targetTimeDrill;
		busilicaAnim.GetComponent<Animation>().Play ("Busilica se spusta");
	}

	private IEnumerator AnimDrill ()
	{
		busilicaAnim.GetComponent<Animation>()["Busilica se spusta"].speed = 0;
		float step = 0.003f;
		// The cast makes this a float division: digLevel 10 and currentDigLevel 4 give 0.6, about
		// 200 steps from 0. If the clip is already at or past the target, the loop is skipped and
		// the time jumps straight there.
		float targetTimeDrill = (float)(digLevel - currentDigLevel) / digLevel;

		while (busilicaAnim.GetComponent<Animation>()["Busilica se spusta"].normalizedTime + step < targetTimeDrill) {
			busilicaAnim.GetComponent<Animation>()["Busilica se spusta"].normalizedTime += step;
			busilicaAnim.GetComponent<Animation>().Play ("Busilica se spusta");
			yield return null;
		}
		busilicaAnim.GetComponent<Animation>()["Busilica se spusta"].normalizedTime = targetTimeDrill;
		busilicaAnim.GetComponent<Animation>().Play ("Busilica se spusta");
	}

	/// <summary>
	/// On balance levels the display updates only when tipNivoa[0] is itself a balance type.
	/// </summary>
	private void DodajUTeglu ()
	{
		if (LevelTypeContains (GameTypes.BalanceTime) || LevelTypeContains (GameTypes.BalanceTurns)) {
			if(tipNivoa[0]!=GameTypes.BalanceTime && tipNivoa[0]!= GameTypes.BalanceTurns)
				return;
			balanceAnim.transform.parent.GetComponent<Animation>().Play();
			int scale1 = scaleFirstSum ();
			int scale2 = scaleSecondSum ();
			// The signed difference is divided by maxBalanceGap, clamped to -1..1 and halved, so
			// targetTime stays in 0..1 with 0.5 for equal sides. Example: sums 18 and 8 with a
			// limit of 20 give 0.5 - 0.25 = 0.25.
			float t = Mathf.Clamp ((float)(scale1 - scale2) / maxBalanceGap, -1.0f, 1.0f);
			t /= 2.0f;
			targetTime = 0.5f - t;
			
			
			// A running BalanceAnimC reads targetTime every frame and so picks up the new value; a
			// new one is started only when none is running.
			if (!isBalanceRunning) {
				StartCoroutine ("BalanceAnimC");
			}
		
		} else {
			// Example: totalCollect 20 with totalSoFar 5 gives t = 0.75 and a _Cutoff of 0.25.
			float t = (float)(totalCollect - totalSoFar) / totalCollect;
			
			GameObject.Find ("tegla").GetComponent<Renderer>().material.SetFloat ("_Cutoff", 1 - t);
		}
	}

	private IEnumerator BalanceAnimC ()
	{
		if(tipNivoa[0]!=GameTypes.BalanceTime && tipNivoa[0]!= GameTypes.BalanceTurns)
			yield break;
		isBalanceRunning = true;
		
		float step = 0.01f;
		while (Mathf.Abs (balanceAnim.GetComponent<Animation>()["Vaga se krece"].normalizedTime - targetTime) > 0.01f) {
			// Below the target the step is -0.01, and subtracting it moves the time up; above the
			// target the time moves down by 0.01 per frame until within 0.01.
			if (Mathf.Sign (balanceAnim.GetComponent<Animation>()["Vaga se krece"].normalizedTime - targetTime) < 0) {
				step = -0.01f;
			} else {
				step = 0.01f;
			}
			balanceAnim.GetComponent<Animation>()["Vaga se krece"].normalizedTime -= step;
			balanceAnim.GetComponent<Animation>().Play ("Vaga se krece");
			yield return null;
		}
		balanceAnim.GetComponent<Animation>()["Vaga se krece"].normalizedTime = targetTime;
		balanceAnim.GetComponent<Animation>().Play ("Vaga se krece");
		
		isBalanceRunning = false;
	
	}   
	#endregion

	#region Types

	/// <summary>
	/// True unless a turn-based type is present, so a level with none of the listed types also
	/// counts as a time mission; IsTurnMission answers the opposite.
	/// </summary>
	public bool IsTimeMission ()
	{
		if (LevelTypeContains (GameTypes.DigTurns) || LevelTypeContains (GameTypes.BalanceTurns) || LevelTypeContains (GameTypes.BringDownTurns) || LevelTypeContains (GameTypes.CollectTurns) || LevelTypeContains (GameTypes.JellyTurns) || LevelTypeContains (GameTypes.PointsTurns) || LevelTypeContains (GameTypes.RocketTurns)) {
				return false;
		}
		return true;
	}

	public bool IsTurnMission ()
	{
		if (LevelTypeContains (GameTypes.DigTurns) || LevelTypeContains (GameTypes.BalanceTurns) | LevelTypeContains (GameTypes.BringDownTurns) || LevelTypeContains (GameTypes.CollectTurns) || LevelTypeContains (GameTypes.JellyTurns) || LevelTypeContains (GameTypes.PointsTurns) || LevelTypeContains (GameTypes.RocketTurns)) {
				return true;
		}
		return false;

	}

	private bool IsDigMission ()
	{
		if (LevelTypeContains (GameTypes.DigTime) || LevelTypeContains (GameTypes.DigTurns)) {
				return true;
		}
		return false;
	}
	#endregion

	#region StoneAnimation

	public void AnimatorControlerZaKamen ()
	{
		// The flag keeps a single CoroutineStone draining the shared pozicijeZaKamenPartikle;
		// while it runs, later calls rely on it to handle newly queued positions.
		if (!isCorutineRunning) {
			isCorutineRunning = true;
			StartCoroutine ("CoroutineStone");
		}
	}
	
	private IEnumerator CoroutineStone ()
	{
	
		yield return null;
		// Count is checked on every pass, so positions added while the coroutine runs are handled
		// too; each one is moved to, played a frame later and removed from the head.
		while (pozicijeZaKamenPartikle.Count>0) {
			bljesakKamenPuca.transform.position = pozicijeZaKamenPartikle [0];
			yield return null;
			bljesakKamenPuca.Play ();
			pozicijeZaKamenPartikle.RemoveAt(0);
			yield return new WaitForSeconds (0.001f);
		}
		isCorutineRunning = false;
		
	}	
	#endregion
	#region LoadingAnimations
	private IEnumerator LoadingAnimacijaIzlaz ()
	{
		
		if (SoundManager.soundOn) {
			GameObject.Find ("soundLoadingOdlazi").GetComponent<AudioSource>().Play ();
		}
		GameObject loading = GameObject.Find ("LOADING");
		List<int> nizKraj = new List<int> ();
		for (int i = 0; i < loading.transform.childCount; i++) {
			nizKraj.Add (i + 1);
		}
		yield return new WaitForSeconds (1);
		// Each tile plays once, in random order without repeats, by drawing and removing random
		// entries from 1..childCount. Tiles are found by name prefix plus number, so their names
		// must run from 1 to childCount.
		for (int i = 0; i < loading.transform.childCount; i++) {
			
			int range = UnityEngine.Random.Range (0, nizKraj.Count);
			int val = nizKraj [range];
			nizKraj.RemoveAt (range);
			loading.transform.FindChild ("Holder kockica loading" + (val)).GetComponentInChildren<Animation>()
					.Play ("Loading se sklanja");
			yield return new WaitForSeconds (0.01f);
		}
		
		yield return new WaitForSeconds (2);
		
	}

	/// <summary>
	/// Stops an exit sequence started by name and keeps the Camera object across the load. It then
	/// shows tiles 1 to childCount in order, 0.04 s apart, and loads the map scene for any scena
	/// except 2, which loads GameScene.
	/// </summary>
	private IEnumerator LoadingAnimacijaPojavljivanje (int scena)
	{
		if (SoundManager.soundOn) {
			GameObject.Find ("soundLoading").GetComponent<AudioSource>().Play ();
		}
		StopCoroutine ("LoadingAnimacijaIzlaz");
		GameObject loading = GameObject.Find ("LOADING");
		DontDestroyOnLoad (GameObject.Find ("Camera"));
		yield return new WaitForSeconds (0.2f);
		
		for (int i = 0; i < loading.transform.childCount; i++) {
			loading.transform.FindChild ("Holder kockica loading" + (i + 1)).GetComponentInChildren<Animation>()
						.Play ("Loading se pojavljuje2");
			yield return new WaitForSeconds (0.04f);
		}
		
		yield return new WaitForSeconds (0.5f);
		if (scena != 2) {
			Application.LoadLevel ("MAPA scena");
		} else {
			Application.LoadLevel ("GameScene");
		}
		
	}
	#endregion
	#region GameTutorialStart
	private void Intro2Wait ()
	{
		GameObject.Find ("Intro2(Clone)").Animator().Play ("Intro izlaz");
		bool isTutorial = false;
		// Counts as a tutorial only with startStars 1, LoadWorld 1, LoadLevel below 7 and no saved
		// key for the level, e.g. "tutorijalNivo3" for level 3; SetInfo runs only otherwise.
		if (startStars == 1 && LoadWorld == 1 && LoadLevel < 7 && !PlayerPrefs.HasKey ("tutorijalNivo" + LoadLevel)) {
				isTutorial = true;
		}
		if (!isTutorial)
				SetInfo ();
	}
	#endregion
}
