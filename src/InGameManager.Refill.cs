/*
 * Refills empty board cells. For each cell it visits, it either pulls an existing gem along a
 * route returned by FindPathToFall3, or drops a newly instantiated gem from a stack above the top
 * row, or leaves the cell as it is when the route is a dead end or the source is stone-like. The
 * route string is parsed into each gem's Path waypoints and first-step direction, the gem's old
 * cell in glavnaMatrica is cleared, and every moving gem is recorded in pomereneLoptice and
 * brojLopticaKojeSeKrecu. New gems get a random color and, through ordered weighted rolls,
 * possibly a special type, with extra rules on bring-down levels. Cells are visited in
 * _teleportList order when teleporteri is set and row by row otherwise, and per-column spawn
 * counts in overTable are reset once all cells are handled. Unless it returns early on restarting,
 * the call ends by either starting the UnistiPonovo coroutine or setting checkForMoves,
 * proveriLance and readyToFall.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using UnityEngine;

public partial class InGameManager : MonoBehaviour
{
    /// <summary>
    /// Runs one refill pass over shared board state. It takes no arguments and returns nothing, so
    /// everything it decides ends up in fields and in the GemScript objects it edits or creates.
    /// Gems only receive a target, a Path, a speed and a starting direction here, with krecemSe set
    /// to true. The movement itself is left to whatever later reads those fields.
    /// </summary>
    private void PopuniTablu2()
    {
        // The counter grows only on boards with teleporteri while endOfGame is false. The
        // increment comes before the restarting check, so a call that then returns early still
        // counts.
        if (teleporteri != null && !endOfGame)
        {
            popuniTabluBezPoteza++;
        }

        // Returning here leaves every other field as it was: animacija, the moving-gem records,
        // overTable and the closing flags checkForMoves, proveriLance and readyToFall keep their
        // previous values.
        if (restarting)
            return;

        // Flips animacija between 0 and 1 on each pass that gets this far: (0 + 1) % 2 is 1 and (1
        // + 1) % 2 is 0.
        animacija = (animacija + 1) % 2;

        // moveEnd is set through the GemScript type rather than through one gem, so the single
        // value is shared by all of them.
        GemScript.moveEnd = true;

        GemScript gem;
        Quaternion rotacija = Quaternion.identity;

        // Cleared on every pass. Only the teleport branch below sets it again, and only on every
        // second pass through that branch.
        proveriRupe = false;

        // Serves both as the next free index into pomereneLoptice and as the count of entries
        // written this pass. Restarting at zero means each call overwrites the array from its
        // first slot.
        brojPomerenihLoptica = 0;

        // i is the row and j the column of the cell being filled. Whichever loop runs below
        // reassigns both for each cell.
        int i = 0;
        int j = 0;
        bool preskociStvaranje = false;
        int brojac_kreirane_matrice = 0;

        // smer is worked out once and passed unchanged to FindPathToFall3 for every cell of this
        // pass.
        int smer = 1;

        // This test runs before any cell is chosen, while j still holds 0, so the j == 0 branch is
        // the one taken and smer becomes 1.
        if (j == 8)
        {
            smer = -1;
        }
        else if (j == 0)
        {
            smer = 1;
        }
        else if (UnityEngine.Random.Range(0, 100) > 50)
        {
            smer = -1;
        }

        // With teleporteri set, only cells listed in _teleportList are visited, in list order.
        // Otherwise every cell of the brojVrsta by brojKolona grid is scanned. Both branches do
        // the same per-cell work: find a route, move an existing gem or spawn a new one, then
        // record it.
        if (teleporteri != null)
        {
            // everyOther toggles on each pass through this branch, so proveriRupe ends up true on
            // alternate passes and stays false on the others.
            everyOther = !everyOther;
            if (everyOther)
            {
                proveriRupe = true;
            }
            foreach (List<Vector2> niz in _teleportList)
            {
                foreach (Vector2 polje in niz)
                {
                    // Each stored Vector2 holds a column in x and a row in y, truncated to int. A
                    // cell that appears in more than one list is checked again each time it
                    // appears.
                    j = (int)polje.x;
                    i = (int)polje.y;

                    // Only cells for which proveriPozicijuUMatrici returns false are worked on;
                    // every other listed cell is passed over untouched.
                    if (!proveriPozicijuUMatrici(j, i))
                    {
                        brojac_kreirane_matrice++;
                        preskociStvaranje = false;
                        bool stvoriNovu = true;
                        // The route comes back as text split on '|'. The first segment always
                        // starts with a column, and for a found gem it is that gem's column:row.
                        // Later segments are column:row waypoints, with a segment containing
                        // "teleport" placed before a waypoint reached by teleport. The markers
                        // NemaLoptice and DEADEND are looked for anywhere in the string.
                        string putanja = FindPathToFall3(j, i, smer);
                        string[] segmenti = putanja.Split('|');
                        // Only a path with neither marker names a real gem to move. Clearing
                        // stvoriNovu here stops a new gem also being spawned for the same cell.
                        if (!putanja.Contains("NemaLoptice") && !putanja.Contains("DEADEND"))
                        {
                            brojac_kreirane_matrice--;
                            stvoriNovu = false;
                            // The gem is read from glavnaMatrica at the column and row given by
                            // the first segment, before anything about it is changed.
                            gem = glavnaMatrica[int.Parse(segmenti[0].Split(':')[0]), int.Parse(segmenti[0].Split(':')[1])];
                            // Stone-like pieces are never moved. The cell stays empty this pass,
                            // and because stvoriNovu is already false, nothing is spawned for it
                            // either.
                            if (!gem.tipLoptice.IsLikeStone())
                            {
                                // The target is always the cell being filled, (j, i), whatever
                                // route the gem takes to reach it.
                                gem.targetPolozajUmatrici = new Vector2(j, i);
                                // Path gets one slot per segment, minus one per teleport marker.
                                // The loop writes one entry per waypoint, and the slot left over
                                // from the source segment holds the target. Example:
                                // "4:6|4:5|teleport|2:8" has 4 segments and 1 marker, so Path has
                                // 3 slots: (4,5), then (-2,-8), then (j, i).
                                int brojTeleporta = Regex.Matches(putanja, "teleport").Count;
                                gem.Path = new Vector2[segmenti.Length - brojTeleporta];
                                int korak = 0;
                                // k starts at 1 to skip the source segment. korak advances once
                                // per entry written, so it trails k by the number of teleport
                                // markers passed so far.
                                for (int k = 1; k < segmenti.Length; k++)
                                {
                                    if (segmenti[k].Contains("teleport"))
                                    {
                                        // A teleport marker is used up together with the segment
                                        // after it. ++k moves onto that segment, its coordinates
                                        // are stored with both signs flipped, and the loop's own
                                        // increment then steps past it.
                                        gem.Path[korak] = new Vector2(0f - float.Parse(segmenti[++k].Split(':')[0], CultureInfo.InvariantCulture), 0f - float.Parse(segmenti[k].Split(':')[1], CultureInfo.InvariantCulture));
                                    }
                                    else
                                    {
                                        // An ordinary waypoint is stored with its coordinates
                                        // exactly as parsed, read with InvariantCulture so the
                                        // result does not depend on the device's number format.
                                        gem.Path[korak] = new Vector2(float.Parse(segmenti[k].Split(':')[0], CultureInfo.InvariantCulture), float.Parse(segmenti[k].Split(':')[1], CultureInfo.InvariantCulture));
                                    }

                                    korak++;
                                }

                                // The loop never writes the last slot, so this assignment is what
                                // makes Path always end at the target cell (j, i).
                                gem.Path[gem.Path.Length - 1] = new Vector2(j, i);

                                // The gem is marked as moving and given the shared fall speed
                                // brzinaPada, so every gem taken in this pass moves at the same
                                // rate.
                                gem.krecemSe = true;
                                gem.brzinaKretanja = brzinaPada;
                                // The starting direction is the sign, on each axis, of Path[0]
                                // minus the gem's current cell. Example: a gem at (3,7) whose
                                // first waypoint is (3,6) gets smerKretanja (0, -1), and a first
                                // waypoint of (4,7) would give (1, 0).
                                gem.smerKretanja = new Vector2(0f, 0f);
                                if (gem.Path[0].x > gem.polozajUmatrici.x)
                                {
                                    gem.smerKretanja.x = 1f;
                                }
                                else if (gem.Path[0].x < gem.polozajUmatrici.x)
                                {
                                    gem.smerKretanja.x = -1f;
                                }

                                if (gem.Path[0].y > gem.polozajUmatrici.y)
                                {
                                    gem.smerKretanja.y = 1f;
                                }
                                else if (gem.Path[0].y < gem.polozajUmatrici.y)
                                {
                                    gem.smerKretanja.y = -1f;
                                }

                                // The source cell is cleared only after the gem and its route are
                                // set up. From here on in this pass, glavnaMatrica holds null at
                                // the gem's old position, and later cells are resolved against
                                // that.
                                glavnaMatrica[int.Parse(segmenti[0].Split(':')[0]), int.Parse(segmenti[0].Split(':')[1])] = null;

                                // Each moved gem is recorded by its target cell, and
                                // brojPomerenihLoptica advances past the entry. The same gem is
                                // also added to brojLopticaKojeSeKrecu.
                                pomereneLoptice[brojPomerenihLoptica++] = new Vector2(j, i);
                                brojLopticaKojeSeKrecu.Add(gem);
                            }
                        }

                        // Spawning happens only when no existing gem was taken (stvoriNovu still
                        // true) and the path is not a dead end. That means the path reported
                        // "NemaLoptice".
                        if (!preskociStvaranje && stvoriNovu && !putanja.Contains("DEADEND"))
                        {
                            // overTable counts, per spawn column, the gems already created above
                            // the board in this pass. The post-increment hands the old count to
                            // brojStvorenih, so the first spawn in a column gets 0, the next 1,
                            // and so on.
                            int brojStvorenih = overTable[int.Parse(segmenti[0].Split(':')[0])]++;
                            // The new gem is placed brojStvorenih rows above the top row. With
                            // brojVrsta 9, the first spawn in a column sits at y = 9 + 1 - 1 = 9
                            // and the second at y = 10, so stacked spawns never share a position.
                            // Its x is the column from the first route segment.
                            gem = (Instantiate(lopticaObjekat, new Vector3(int.Parse(segmenti[0].Split(':')[0]), brojVrsta + overTable[int.Parse(segmenti[0].Split(':')[0])] - 1, 0f), rotacija) as GameObject).GetComponent<GemScript>();
                            // Assigning transform.parent directly keeps the world position just
                            // given, so the gem stays at its spawn point under lopticeHolder.
                            gem.transform.parent = lopticeHolder;
                            // The grid position matches the spawn point and lies above the top row
                            // brojVrsta - 1. The direction check below therefore compares the
                            // first waypoint against a row outside the grid.
                            gem.polozajUmatrici = new Vector2(int.Parse(segmenti[0].Split(':')[0]), brojVrsta + overTable[int.Parse(segmenti[0].Split(':')[0])] - 1);
                            gem.targetPolozajUmatrici = new Vector2(j, i);
                            gem.krecemSe = true;
                            // Sized exactly as for a moved gem: one slot per waypoint, plus the
                            // closing target slot.
                            int brojTeleporta = Regex.Matches(putanja, "teleport").Count;
                            gem.Path = new Vector2[segmenti.Length - brojTeleporta];
                            int korak = 0;
                            for (int k = 1; k < segmenti.Length; k++)
                            {
                                if (segmenti[k].Contains("teleport"))
                                {
                                    // Teleport exits are handled as in the moved-gem loop: the
                                    // marker is skipped and the next segment is stored negated.
                                    // Here korak advances inline instead of after the if.
                                    gem.Path[korak++] = new Vector2(0f - float.Parse(segmenti[++k].Split(':')[0], CultureInfo.InvariantCulture), 0f - float.Parse(segmenti[k].Split(':')[1], CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    // Unlike the moved-gem loop, each ordinary waypoint here gets
                                    // 1 added to its row, so "2:5" becomes (2, 6). Teleport exits
                                    // are not shifted.
                                    gem.Path[korak++] = new Vector2(float.Parse(segmenti[k].Split(':')[0], CultureInfo.InvariantCulture), float.Parse(segmenti[k].Split(':')[1], CultureInfo.InvariantCulture) + 1f);
                                }
                            }

                            // As with moved gems, the slot the loop leaves unwritten becomes the
                            // cell being filled.
                            gem.Path[gem.Path.Length - 1] = new Vector2(j, i);
                            // Spawned gems use the same brzinaPada as gems taken from the board.
                            gem.brzinaKretanja = brzinaPada;
                            gem.smerKretanja = new Vector2(0f, 0f);
                            // A new gem starts above the grid, so a first waypoint lower in the
                            // same column gives smerKretanja (0, -1). For example, with the gem at
                            // (2, 9) and Path[0] at (2, 6), x is equal and y is smaller.
                            if (gem.Path[0].x > gem.polozajUmatrici.x)
                            {
                                gem.smerKretanja.x = 1f;
                            }
                            else if (gem.Path[0].x < gem.polozajUmatrici.x)
                            {
                                gem.smerKretanja.x = -1f;
                            }

                            if (gem.Path[0].y > gem.polozajUmatrici.y)
                            {
                                gem.smerKretanja.y = 1f;
                            }
                            else if (gem.Path[0].y < gem.polozajUmatrici.y)
                            {
                                gem.smerKretanja.y = -1f;
                            }

                            // Bring-down levels, timed or turn-based, add rules for spawning the
                            // "A" piece. Every other level goes straight to the type rolls further
                            // down.
                            if (LevelTypeContains(GameTypes.BringDownTime) || LevelTypeContains(GameTypes.BringDownTurns))
                            {
                                // The bring-down rules apply only while bringDownNumberToSpawn is
                                // positive and bringDownNumber exceeds bringDownOnScreen.
                                // Otherwise the spawn rolls the ordinary types and still counts
                                // toward bringFromPrevious.
                                if (bringDownNumberToSpawn > 0 && bringDownNumber - bringDownOnScreen > 0)
                                {
                                    // With no bring-down piece on screen, an "A" piece is placed
                                    // outright, without any random roll, provided the column
                                    // allows it.
                                    if (bringDownOnScreen == 0 && bringDownNumber - bringDownOnScreen > 0)
                                    {
                                        // bringDownStartPos is indexed by j, the column of the
                                        // target cell, not by the spawn column. A value of -1
                                        // there turns this spawn into an ordinary gem.
                                        if (bringDownStartPos[j] != -1)
                                        {
                                            // OfarbajSe is called with the string "A" in place of
                                            // a numeric type. After an "A" piece,
                                            // bringFromPrevious restarts from 0.
                                            gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), "A");
                                            bringFromPrevious = 0;
                                        }
                                        else
                                        {
                                            // The column takes no "A" piece, so the ordinary type
                                            // rolls run and this spawn counts toward
                                            // bringFromPrevious.
                                            if (verovatnocaPadanja != 0f)
                                            {
                                                // Each special roll draws a float from 0 to
                                                // brojRazlBoja plus the rate and succeeds at
                                                // brojRazlBoja or above, so its chance is about rate
                                                // / (brojRazlBoja + rate). Example: 5 colors and
                                                // verovatnocaPadanja 1 draw from 0 to 6 and succeed
                                                // about 1 time in 6.
                                                if (UnityEngine.Random.Range(0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja)
                                                {
                                                    // Type 15 is set without any further activation
                                                    // call.
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 15);
                                                }
                                                else if (bombDropRate != 0f && bombOnScreen < 2)
                                                {
                                                    // The bomb roll is reached only when the previous
                                                    // roll failed and fewer than two bombs are on
                                                    // screen. With 5 colors, verovatnocaPadanja 1 and
                                                    // bombDropRate 1, a bomb therefore comes out about
                                                    // 5/6 × 1/6 = 5/36 of the time.
                                                    if (UnityEngine.Random.Range(0f, brojRazlBoja + bombDropRate) >= brojRazlBoja)
                                                    {
                                                        // Type 17 is paired with ActivateBomb, passing
                                                        // bombDefault.
                                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 17);
                                                        gem.ActivateBomb(bombDefault);
                                                    }
                                                    else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                                    {
                                                        // Type 20 is paired with ActivateChameleon. The
                                                        // chameleon test rolls whenever chameleonRate is
                                                        // nonzero, and a rate above 99 makes it pass even
                                                        // when the roll fails.
                                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                        gem.ActivateChameleon();
                                                    }
                                                    else
                                                    {
                                                        // A plain type 0 gem in a random color is the
                                                        // fallback when every special roll fails or is
                                                        // skipped.
                                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                                    }
                                                }
                                                else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                    gem.ActivateChameleon();
                                                }
                                                else
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                                }
                                            }
                                            else if (bombDropRate != 0f && bombOnScreen < 2)
                                            {
                                                if (UnityEngine.Random.Range(0f, brojRazlBoja + bombDropRate) >= brojRazlBoja)
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 17);
                                                    gem.ActivateBomb(bombDefault);
                                                }
                                                else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                    gem.ActivateChameleon();
                                                }
                                                else
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                                }
                                            }
                                            else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                gem.ActivateChameleon();
                                            }
                                            else
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                            }

                                            // bringFromPrevious counts ordinary spawns since the
                                            // last "A" piece. It feeds the chance formula of the
                                            // next branch.
                                            bringFromPrevious++;
                                        }
                                    }
                                    else if (UnityEngine.Random.Range(0, 100) < 5f + bringFromPrevious / 10f - bringDownOnScreen * 2f && bringFromPrevious > 30 && bringDownNumber - bringDownOnScreen > 0)
                                    {
                                        // Reached when bringDownOnScreen is not zero,
                                        // bringFromPrevious is above 30, and an integer roll from
                                        // 0 to 99 is below 5 + bringFromPrevious / 10 - 2 ×
                                        // bringDownOnScreen. Example: 40 ordinary spawns and 1
                                        // piece on screen give 5 + 4 - 2 = 7, so rolls 0 to 6
                                        // pass, 7 in 100.
                                        if (bringDownStartPos[j] != -1)
                                        {
                                            // Same column test as in the case with no piece on
                                            // screen. A placed "A" piece resets the count, so the
                                            // chance falls back to its lowest value.
                                            gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), "A");
                                            bringFromPrevious = 0;
                                        }
                                        else
                                        {
                                            // The column takes no "A" piece: the spawn rolls the
                                            // ordinary types and the miss still adds to
                                            // bringFromPrevious.
                                            if (verovatnocaPadanja != 0f)
                                            {
                                                // Example with 6 colors and verovatnocaPadanja 2:
                                                // the draw runs from 0 to 8 and succeeds from 6 up,
                                                // about 1 in 4.
                                                if (UnityEngine.Random.Range(0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja)
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 15);
                                                }
                                                else if (bombDropRate != 0f && bombOnScreen < 2)
                                                {
                                                    // A bombDropRate of 0, or two bombs already on
                                                    // screen, skips this roll entirely and passes
                                                    // straight to the chameleon test.
                                                    if (UnityEngine.Random.Range(0f, brojRazlBoja + bombDropRate) >= brojRazlBoja)
                                                    {
                                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 17);
                                                        gem.ActivateBomb(bombDefault);
                                                    }
                                                    else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                                    {
                                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                        gem.ActivateChameleon();
                                                    }
                                                    else
                                                    {
                                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                                    }
                                                }
                                                else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                                {
                                                    // Example: chameleonRate 100 with 5 colors passes
                                                    // whether or not the draw from 0 to 105 reaches 5.
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                    gem.ActivateChameleon();
                                                }
                                                else
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                                }
                                            }
                                            else if (bombDropRate != 0f && bombOnScreen < 2)
                                            {
                                                if (UnityEngine.Random.Range(0f, brojRazlBoja + bombDropRate) >= brojRazlBoja)
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 17);
                                                    gem.ActivateBomb(bombDefault);
                                                }
                                                else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                    gem.ActivateChameleon();
                                                }
                                                else
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                                }
                                            }
                                            else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                gem.ActivateChameleon();
                                            }
                                            else
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                            }

                                            bringFromPrevious++;
                                        }
                                    }
                                    else
                                    {
                                        // The roll failed or bringFromPrevious is still 30 or
                                        // less. The spawn is ordinary, and once past 30, every 10
                                        // more such spawns raise the next threshold by one point
                                        // out of 100.
                                        if (verovatnocaPadanja != 0f)
                                        {
                                            if (UnityEngine.Random.Range(0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja)
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 15);
                                            }
                                            else if (bombDropRate != 0f && bombOnScreen < 2)
                                            {
                                                if (UnityEngine.Random.Range(0f, brojRazlBoja + bombDropRate) >= brojRazlBoja)
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 17);
                                                    gem.ActivateBomb(bombDefault);
                                                }
                                                else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                    gem.ActivateChameleon();
                                                }
                                                else
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                                }
                                            }
                                            else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                gem.ActivateChameleon();
                                            }
                                            else
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                            }
                                        }
                                        else if (bombDropRate != 0f && bombOnScreen < 2)
                                        {
                                            if (UnityEngine.Random.Range(0f, brojRazlBoja + bombDropRate) >= brojRazlBoja)
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 17);
                                                gem.ActivateBomb(bombDefault);
                                            }
                                            else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                gem.ActivateChameleon();
                                            }
                                            else
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                            }
                                        }
                                        else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                        {
                                            gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                            gem.ActivateChameleon();
                                        }
                                        else
                                        {
                                            gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                        }

                                        bringFromPrevious++;
                                    }
                                }
                                else
                                {
                                    // Either bringDownNumberToSpawn is zero or less, or
                                    // bringDownOnScreen has reached bringDownNumber. Only ordinary
                                    // types are rolled, yet bringFromPrevious still grows.
                                    if (verovatnocaPadanja != 0f)
                                    {
                                        if (UnityEngine.Random.Range(0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja)
                                        {
                                            gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 15);
                                        }
                                        else if (bombDropRate != 0f && bombOnScreen < 2)
                                        {
                                            if (UnityEngine.Random.Range(0f, brojRazlBoja + bombDropRate) >= brojRazlBoja)
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 17);
                                                gem.ActivateBomb(bombDefault);
                                            }
                                            else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                gem.ActivateChameleon();
                                            }
                                            else
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                            }
                                        }
                                        else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                        {
                                            gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                            gem.ActivateChameleon();
                                        }
                                        else
                                        {
                                            gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                        }
                                    }
                                    else if (bombDropRate != 0f && bombOnScreen < 2)
                                    {
                                        if (UnityEngine.Random.Range(0f, brojRazlBoja + bombDropRate) >= brojRazlBoja)
                                        {
                                            gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 17);
                                            gem.ActivateBomb(bombDefault);
                                        }
                                        else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                        {
                                            gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                            gem.ActivateChameleon();
                                        }
                                        else
                                        {
                                            gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                        }
                                    }
                                    else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                    {
                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                        gem.ActivateChameleon();
                                    }
                                    else
                                    {
                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                    }

                                    bringFromPrevious++;
                                }
                            }
                            else if (verovatnocaPadanja != 0f)
                            {
                                // Levels without bring-down use the same fixed order: the
                                // verovatnocaPadanja roll, then bomb, then chameleon, then plain.
                                // They leave bringFromPrevious untouched.
                                if (UnityEngine.Random.Range(0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja)
                                {
                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 15);
                                }
                                else if (bombDropRate != 0f && bombOnScreen < 2)
                                {
                                    // Each roll takes a fresh draw. A failed verovatnocaPadanja
                                    // roll only decides whether the bomb roll is reached; it does
                                    // not shift the bomb's own chance.
                                    if (UnityEngine.Random.Range(0f, brojRazlBoja + bombDropRate) >= brojRazlBoja)
                                    {
                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 17);
                                        gem.ActivateBomb(bombDefault);
                                    }
                                    else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                    {
                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                        gem.ActivateChameleon();
                                    }
                                    else
                                    {
                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                    }
                                }
                                else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                {
                                    // Example: chameleonRate 2 with 4 colors draws from 0 to 6 and
                                    // passes from 4 up, about 1 in 3.
                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                    gem.ActivateChameleon();
                                }
                                else
                                {
                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                }
                            }
                            else if (bombDropRate != 0f && bombOnScreen < 2)
                            {
                                // With verovatnocaPadanja at 0 the bomb test comes first. 4 colors
                                // and bombDropRate 1 then give a bomb about 1 time in 5, while
                                // fewer than two are on screen.
                                if (UnityEngine.Random.Range(0f, brojRazlBoja + bombDropRate) >= brojRazlBoja)
                                {
                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 17);
                                    gem.ActivateBomb(bombDefault);
                                }
                                else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                {
                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                    gem.ActivateChameleon();
                                }
                                else
                                {
                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                }
                            }
                            else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                            {
                                // Reached when verovatnocaPadanja is 0 and either bombDropRate is
                                // 0 or two bombs are already on screen.
                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                gem.ActivateChameleon();
                            }
                            else
                            {
                                // No special type applies: a plain gem in one of brojRazlBoja
                                // colors, 0 through brojRazlBoja - 1, since the integer Range
                                // excludes its upper bound.
                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                            }

                            // Spawned gems are recorded as (target column j, brojStvorenih), the
                            // gem's place in its spawn stack, not the target row used for moved
                            // gems.
                            pomereneLoptice[brojPomerenihLoptica++] = new Vector2(j, brojStvorenih);
                            // Spawned gems join brojLopticaKojeSeKrecu just as moved ones do.
                            brojLopticaKojeSeKrecu.Add(gem);
                        }
                    }
                }
            }
        }
        else
        {
            // Without teleporteri every cell is scanned, rows from 0 up to brojVrsta - 1 and
            // columns 0 to brojKolona - 1 within each row. Each source taken is nulled at once, so
            // later cells in the scan see glavnaMatrica as already changed by earlier ones.
            for (i = 0; i < brojVrsta; i++)
            {
                for (j = 0; j < brojKolona; j++)
                {
                    // The per-cell work below matches the teleport-list branch line for line, with
                    // i and j coming from the loop counters.
                    if (!proveriPozicijuUMatrici(j, i))
                    {
                        brojac_kreirane_matrice++;
                        preskociStvaranje = false;
                        bool stvoriNovu = true;
                        // The route request uses the same smer for every cell of the scan.
                        string putanja = FindPathToFall3(j, i, smer);
                        string[] segmenti = putanja.Split('|');
                        if (!putanja.Contains("NemaLoptice") && !putanja.Contains("DEADEND"))
                        {
                            brojac_kreirane_matrice--;
                            stvoriNovu = false;
                            gem = glavnaMatrica[int.Parse(segmenti[0].Split(':')[0]), int.Parse(segmenti[0].Split(':')[1])];
                            if (!gem.tipLoptice.IsLikeStone())
                            {
                                gem.targetPolozajUmatrici = new Vector2(j, i);
                                // Example without teleports: "1:4|1:3|1:2" gives 3 segments and no
                                // markers, so 3 slots: (1,3), (1,2), then (j, i).
                                int brojTeleporta = Regex.Matches(putanja, "teleport").Count;
                                gem.Path = new Vector2[segmenti.Length - brojTeleporta];
                                int korak = 0;
                                for (int k = 1; k < segmenti.Length; k++)
                                {
                                    if (segmenti[k].Contains("teleport"))
                                    {
                                        // Teleport exits are stored with both coordinates negated,
                                        // the marker segment itself leaving no entry.
                                        gem.Path[korak] = new Vector2(0f - float.Parse(segmenti[++k].Split(':')[0], CultureInfo.InvariantCulture), 0f - float.Parse(segmenti[k].Split(':')[1], CultureInfo.InvariantCulture));
                                    }
                                    else
                                    {
                                        gem.Path[korak] = new Vector2(float.Parse(segmenti[k].Split(':')[0], CultureInfo.InvariantCulture), float.Parse(segmenti[k].Split(':')[1], CultureInfo.InvariantCulture));
                                    }

                                    korak++;
                                }

                                // The closing slot the loop never writes becomes the target cell.
                                gem.Path[gem.Path.Length - 1] = new Vector2(j, i);
                                gem.krecemSe = true;
                                gem.brzinaKretanja = brzinaPada;
                                gem.smerKretanja = new Vector2(0f, 0f);
                                // A gem at (5,4) whose first waypoint is (4,3) starts out
                                // diagonally: both axes are smaller, so smerKretanja is (-1, -1).
                                if (gem.Path[0].x > gem.polozajUmatrici.x)
                                {
                                    gem.smerKretanja.x = 1f;
                                }
                                else if (gem.Path[0].x < gem.polozajUmatrici.x)
                                {
                                    gem.smerKretanja.x = -1f;
                                }

                                if (gem.Path[0].y > gem.polozajUmatrici.y)
                                {
                                    gem.smerKretanja.y = 1f;
                                }
                                else if (gem.Path[0].y < gem.polozajUmatrici.y)
                                {
                                    gem.smerKretanja.y = -1f;
                                }

                                // The source cell is cleared only after its gem has been read and
                                // given a route.
                                glavnaMatrica[int.Parse(segmenti[0].Split(':')[0]), int.Parse(segmenti[0].Split(':')[1])] = null;

                                // Moved gems are recorded by target cell, as in the teleport-list
                                // branch.
                                pomereneLoptice[brojPomerenihLoptica++] = new Vector2(j, i);
                                brojLopticaKojeSeKrecu.Add(gem);
                            }
                        }

                        if (!preskociStvaranje && stvoriNovu && !putanja.Contains("DEADEND"))
                        {
                            // Example: three spawns in column 2 during one scan get brojStvorenih
                            // 0, 1 and 2, and overTable[2] ends at 3 until it is reset after the
                            // scan.
                            int brojStvorenih = overTable[int.Parse(segmenti[0].Split(':')[0])]++;
                            // The gem is created at world position (column, brojVrsta +
                            // brojStvorenih, 0), using grid units directly as world units, with
                            // the identity rotation held in rotacija.
                            gem = (Instantiate(lopticaObjekat, new Vector3(int.Parse(segmenti[0].Split(':')[0]), brojVrsta + overTable[int.Parse(segmenti[0].Split(':')[0])] - 1, 0f), rotacija) as GameObject).GetComponent<GemScript>();
                            gem.transform.parent = lopticeHolder;
                            gem.polozajUmatrici = new Vector2(int.Parse(segmenti[0].Split(':')[0]), brojVrsta + overTable[int.Parse(segmenti[0].Split(':')[0])] - 1);
                            gem.targetPolozajUmatrici = new Vector2(j, i);
                            gem.krecemSe = true;
                            int brojTeleporta = Regex.Matches(putanja, "teleport").Count;
                            gem.Path = new Vector2[segmenti.Length - brojTeleporta];
                            int korak = 0;
                            for (int k = 1; k < segmenti.Length; k++)
                            {
                                if (segmenti[k].Contains("teleport"))
                                {
                                    // Teleport exits are stored negated and are not shifted by a
                                    // row.
                                    gem.Path[korak++] = new Vector2(0f - float.Parse(segmenti[++k].Split(':')[0], CultureInfo.InvariantCulture), 0f - float.Parse(segmenti[k].Split(':')[1], CultureInfo.InvariantCulture));
                                }
                                else
                                {
                                    // Ordinary waypoints get one row added, as in the
                                    // teleport-list branch, so "0:3" becomes (0, 4).
                                    gem.Path[korak++] = new Vector2(float.Parse(segmenti[k].Split(':')[0], CultureInfo.InvariantCulture), float.Parse(segmenti[k].Split(':')[1], CultureInfo.InvariantCulture) + 1f);
                                }
                            }

                            gem.Path[gem.Path.Length - 1] = new Vector2(j, i);
                            gem.brzinaKretanja = brzinaPada;
                            gem.smerKretanja = new Vector2(0f, 0f);
                            // Example: a gem spawned at (0, 10) with Path[0] at (0, 4) gets
                            // smerKretanja (0, -1).
                            if (gem.Path[0].x > gem.polozajUmatrici.x)
                            {
                                gem.smerKretanja.x = 1f;
                            }
                            else if (gem.Path[0].x < gem.polozajUmatrici.x)
                            {
                                gem.smerKretanja.x = -1f;
                            }

                            if (gem.Path[0].y > gem.polozajUmatrici.y)
                            {
                                gem.smerKretanja.y = 1f;
                            }
                            else if (gem.Path[0].y < gem.polozajUmatrici.y)
                            {
                                gem.smerKretanja.y = -1f;
                            }

                            // Same bring-down rules as in the teleport-list branch, with j here
                            // being the column from the scan.
                            if (LevelTypeContains(GameTypes.BringDownTime) || LevelTypeContains(GameTypes.BringDownTurns))
                            {
                                if (bringDownNumberToSpawn > 0 && bringDownNumber - bringDownOnScreen > 0)
                                {
                                    // No bring-down piece on screen, so an "A" piece is placed
                                    // without a roll if column j allows it.
                                    if (bringDownOnScreen == 0 && bringDownNumber - bringDownOnScreen > 0)
                                    {
                                        // A bringDownStartPos entry of -1 makes column j spawn an
                                        // ordinary gem here instead.
                                        if (bringDownStartPos[j] != -1)
                                        {
                                            gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), "A");
                                            bringFromPrevious = 0;
                                        }
                                        else
                                        {
                                            if (verovatnocaPadanja != 0f)
                                            {
                                                // Example: 3 colors and verovatnocaPadanja 3 draw
                                                // from 0 to 6 and pass from 3 up, about half the
                                                // time.
                                                if (UnityEngine.Random.Range(0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja)
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 15);
                                                }
                                                else if (bombDropRate != 0f && bombOnScreen < 2)
                                                {
                                                    if (UnityEngine.Random.Range(0f, brojRazlBoja + bombDropRate) >= brojRazlBoja)
                                                    {
                                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 17);
                                                        gem.ActivateBomb(bombDefault);
                                                    }
                                                    else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                                    {
                                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                        gem.ActivateChameleon();
                                                    }
                                                    else
                                                    {
                                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                                    }
                                                }
                                                else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                    gem.ActivateChameleon();
                                                }
                                                else
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                                }
                                            }
                                            else if (bombDropRate != 0f && bombOnScreen < 2)
                                            {
                                                if (UnityEngine.Random.Range(0f, brojRazlBoja + bombDropRate) >= brojRazlBoja)
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 17);
                                                    gem.ActivateBomb(bombDefault);
                                                }
                                                else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                    gem.ActivateChameleon();
                                                }
                                                else
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                                }
                                            }
                                            else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                gem.ActivateChameleon();
                                            }
                                            else
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                            }

                                            // The ordinary spawn adds to bringFromPrevious, which
                                            // raises the later "A" chance once it passes 30.
                                            bringFromPrevious++;
                                        }
                                    }
                                    else if (UnityEngine.Random.Range(0, 100) < 5f + bringFromPrevious / 10f - bringDownOnScreen * 2f && bringFromPrevious > 30 && bringDownNumber - bringDownOnScreen > 0)
                                    {
                                        // Threshold example: bringFromPrevious 31 and 2 pieces on
                                        // screen give 5 + 3.1 - 4 = 4.1, so rolls 0 to 4 pass, 5
                                        // in 100.
                                        if (bringDownStartPos[j] != -1)
                                        {
                                            gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), "A");
                                            bringFromPrevious = 0;
                                        }
                                        else
                                        {
                                            if (verovatnocaPadanja != 0f)
                                            {
                                                if (UnityEngine.Random.Range(0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja)
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 15);
                                                }
                                                else if (bombDropRate != 0f && bombOnScreen < 2)
                                                {
                                                    if (UnityEngine.Random.Range(0f, brojRazlBoja + bombDropRate) >= brojRazlBoja)
                                                    {
                                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 17);
                                                        gem.ActivateBomb(bombDefault);
                                                    }
                                                    else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                                    {
                                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                        gem.ActivateChameleon();
                                                    }
                                                    else
                                                    {
                                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                                    }
                                                }
                                                else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                    gem.ActivateChameleon();
                                                }
                                                else
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                                }
                                            }
                                            else if (bombDropRate != 0f && bombOnScreen < 2)
                                            {
                                                if (UnityEngine.Random.Range(0f, brojRazlBoja + bombDropRate) >= brojRazlBoja)
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 17);
                                                    gem.ActivateBomb(bombDefault);
                                                }
                                                else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                    gem.ActivateChameleon();
                                                }
                                                else
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                                }
                                            }
                                            else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                gem.ActivateChameleon();
                                            }
                                            else
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                            }

                                            bringFromPrevious++;
                                        }
                                    }
                                    else
                                    {
                                        // Example: bringFromPrevious 35 and 5 pieces on screen
                                        // give 5 + 3.5 - 10 = -1.5, which no roll from 0 to 99 can
                                        // beat, so the spawn lands here as an ordinary gem.
                                        if (verovatnocaPadanja != 0f)
                                        {
                                            if (UnityEngine.Random.Range(0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja)
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 15);
                                            }
                                            else if (bombDropRate != 0f && bombOnScreen < 2)
                                            {
                                                if (UnityEngine.Random.Range(0f, brojRazlBoja + bombDropRate) >= brojRazlBoja)
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 17);
                                                    gem.ActivateBomb(bombDefault);
                                                }
                                                else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                    gem.ActivateChameleon();
                                                }
                                                else
                                                {
                                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                                }
                                            }
                                            else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                gem.ActivateChameleon();
                                            }
                                            else
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                            }
                                        }
                                        else if (bombDropRate != 0f && bombOnScreen < 2)
                                        {
                                            if (UnityEngine.Random.Range(0f, brojRazlBoja + bombDropRate) >= brojRazlBoja)
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 17);
                                                gem.ActivateBomb(bombDefault);
                                            }
                                            else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                gem.ActivateChameleon();
                                            }
                                            else
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                            }
                                        }
                                        else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                        {
                                            gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                            gem.ActivateChameleon();
                                        }
                                        else
                                        {
                                            gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                        }

                                        bringFromPrevious++;
                                    }
                                }
                                else
                                {
                                    // bringDownNumberToSpawn is zero or less, or bringDownOnScreen
                                    // has reached bringDownNumber: only ordinary types are rolled.
                                    if (verovatnocaPadanja != 0f)
                                    {
                                        if (UnityEngine.Random.Range(0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja)
                                        {
                                            gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 15);
                                        }
                                        else if (bombDropRate != 0f && bombOnScreen < 2)
                                        {
                                            if (UnityEngine.Random.Range(0f, brojRazlBoja + bombDropRate) >= brojRazlBoja)
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 17);
                                                gem.ActivateBomb(bombDefault);
                                            }
                                            else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                                gem.ActivateChameleon();
                                            }
                                            else
                                            {
                                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                            }
                                        }
                                        else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                        {
                                            gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                            gem.ActivateChameleon();
                                        }
                                        else
                                        {
                                            gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                        }
                                    }
                                    else if (bombDropRate != 0f && bombOnScreen < 2)
                                    {
                                        if (UnityEngine.Random.Range(0f, brojRazlBoja + bombDropRate) >= brojRazlBoja)
                                        {
                                            gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 17);
                                            gem.ActivateBomb(bombDefault);
                                        }
                                        else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                        {
                                            gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                            gem.ActivateChameleon();
                                        }
                                        else
                                        {
                                            gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                        }
                                    }
                                    else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                    {
                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                        gem.ActivateChameleon();
                                    }
                                    else
                                    {
                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                    }

                                    // bringFromPrevious keeps counting here even though no "A"
                                    // piece could have been chosen.
                                    bringFromPrevious++;
                                }
                            }
                            else if (verovatnocaPadanja != 0f)
                            {
                                // Levels without bring-down: rolls in the fixed order
                                // verovatnocaPadanja, bomb, chameleon, plain, with
                                // bringFromPrevious left alone.
                                if (UnityEngine.Random.Range(0f, brojRazlBoja + verovatnocaPadanja) >= brojRazlBoja)
                                {
                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 15);
                                }
                                else if (bombDropRate != 0f && bombOnScreen < 2)
                                {
                                    if (UnityEngine.Random.Range(0f, brojRazlBoja + bombDropRate) >= brojRazlBoja)
                                    {
                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 17);
                                        gem.ActivateBomb(bombDefault);
                                    }
                                    else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                    {
                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                        gem.ActivateChameleon();
                                    }
                                    else
                                    {
                                        gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                    }
                                }
                                else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                {
                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                    gem.ActivateChameleon();
                                }
                                else
                                {
                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                }
                            }
                            else if (bombDropRate != 0f && bombOnScreen < 2)
                            {
                                // Reached with verovatnocaPadanja at 0. Example: 5 colors and
                                // bombDropRate 0.5 draw from 0 to 5.5, giving a bomb about 1 time
                                // in 11.
                                if (UnityEngine.Random.Range(0f, brojRazlBoja + bombDropRate) >= brojRazlBoja)
                                {
                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 17);
                                    gem.ActivateBomb(bombDefault);
                                }
                                else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                                {
                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                    gem.ActivateChameleon();
                                }
                                else
                                {
                                    gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                                }
                            }
                            else if ((chameleonRate != 0f && UnityEngine.Random.Range(0f, brojRazlBoja + chameleonRate) >= brojRazlBoja) || chameleonRate > 99f)
                            {
                                // Both earlier rates are 0, or the bomb cap of two on screen
                                // applies, so the chameleon test is the only special roll left.
                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 20);
                                gem.ActivateChameleon();
                            }
                            else
                            {
                                // Plain gem in a random color when nothing special was chosen.
                                gem.OfarbajSe(UnityEngine.Random.Range(0, brojRazlBoja), 0);
                            }

                            // Spawn record as in the teleport-list branch: target column and place
                            // in the spawn stack.
                            pomereneLoptice[brojPomerenihLoptica++] = new Vector2(j, brojStvorenih);
                            brojLopticaKojeSeKrecu.Add(gem);
                        }
                    }
                }
            }
        }

        // overTable is replaced by a fresh zeroed array only after every cell is handled, so the
        // next pass starts stacking spawns at the top row again. Resetting it between cells would
        // let two spawns in one column share a position.
        overTable = new int[brojKolona];
        // With a bomb position pending and a gem at that cell, the flag is cleared and the gem may
        // be set moving again. If the cell is empty, destroyBombAgain stays set and is tested
        // again on the next call.
        if (destroyBombAgain && glavnaMatrica[(int)wherebomb.x, (int)wherebomb.y] != null)
        {
            destroyBombAgain = false;
            Debug.Log("Revert!!!");
            // Only a gem that is not markedForDestroy and whose GemType is Bomb gets krecemSe set.
            // Any other gem there is left alone, though the flag has already been cleared.
            if (!glavnaMatrica[(int)wherebomb.x, (int)wherebomb.y].markedForDestroy && glavnaMatrica[(int)wherebomb.x, (int)wherebomb.y].tipLoptice.GemType == GemTypeEnum.Bomb)
            {
                glavnaMatrica[(int)wherebomb.x, (int)wherebomb.y].krecemSe = true;
            }
        }

        // A pending destroyAgain starts UnistiPonovo and returns before the three flags below are
        // set, leaving them as they were.
        if (destroyAgain)
        {
            // The string overload of StartCoroutine looks up the coroutine method by name on this
            // MonoBehaviour.
            StartCoroutine("UnistiPonovo");
            return;
        }

        // These flags are set only on calls without destroyAgain, after every moving gem has its
        // target, Path and direction and after overTable has been reset.
        checkForMoves = true;
        proveriLance = true;
        readyToFall = true;
    }
}
