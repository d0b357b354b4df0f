/*
 * Builds a level's board, missions and HUD from a text file loaded from Resources.
 * InicijalizujTablu reads the file with one forward cursor, idx, in a fixed order: a header, the
 * gem layout, mission names, per-mission parameters picked by star tier, then optional drop-rate,
 * bomb, rocket, teleporter and dig sections. Every grid block in the file lists the top row first.
 * Gems go into glavnaMatrica, indexed [column, row] with row 0 at the bottom, and jelly goes into
 * a separate jellyMatrica. HUD TextMesh objects are found by name and filled in. When parsing
 * ends, the method starts the countdown for timed missions, checks for available moves, may start
 * the world-one tutorial, groups teleporter columns into _teleportList and sets the mission text.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Linq;

public partial class InGameManager : MonoBehaviour
{
    /// <summary>
    /// Call this only after LoadWorld, LoadLevel, startStars and the prefab and holder references
    /// are set, since it reads them on entry. Each section moves idx forward by exactly the number
    /// of lines it consumes, so adding or dropping a single read shifts every later section onto
    /// the wrong lines. Only the trailing optional sections sit inside a try. A parse error in the
    /// header, layout or mission blocks escapes this method and leaves the board partly built.
    /// </summary>
    private void InicijalizujTablu()
    {
        // Reset so the bring-down counter for this board starts at zero. By contrast,
        // bringDownNumberToSpawn is only ever added to in this method.
        bringDownOnScreen = 0;
        // The resource number runs on across worlds at twenty levels per world: world 2, level 3
        // gives (2 - 1) * 20 + 3 = 23 and loads Tables/TableLevel23. The text is split on '\n'
        // only, so a carriage return stays at the end of each line. int.Parse and float.Parse
        // accept that as trailing whitespace, but exact string comparisons such as the
        // mission-name switch do not.
        TextAsset levelData = Resources.Load("Tables/TableLevel" + ((LoadWorld - 1) * 20 + LoadLevel)) as TextAsset; // Unesi nivo 
        // This is the single read cursor for the whole file. Once the header has been read it
        // points at the first gem-layout line.
        int idx = 0; // Brojac
        string[] linije = levelData.text.Split('\n');
        string[] tutorialLines = null;
        // The tutorial layout is used only for a one-star start in world 1, levels 1 to 5, while
        // the PlayerPrefs key tutorijalNivo plus the level number does not exist. This same
        // four-part test recurs below. startStars is checked here before the unlimited-mode
        // resolution further down, so in that mode this test sees the unresolved value.
        if (startStars == (int)StarStates.JednaZvezdica && LoadWorld == 1 && LoadLevel < 6 && !PlayerPrefs.HasKey("tutorijalNivo" + LoadLevel))
        {
            // The tutorial file uses the same numbering and line layout as the level file, so the
            // row index computed for the level file also picks the matching tutorial row. Only its
            // gem characters are used, and only for colors.
            TextAsset tutorialLevelData = Resources.Load("Tables/TutorijalTableLevel" + ((LoadWorld - 1) * 20 + LoadLevel)) as TextAsset;
            tutorialLines = tutorialLevelData.text.Split('\n');
        }
        // The header is three integer lines: the column count, the row count, and how many colors
        // random draws may use. Random.Range with int arguments excludes its upper bound, so a
        // value of 5 gives colors 0 to 4.
        brojKolona = int.Parse(linije[idx++]); // Broj kolona
        brojVrsta = int.Parse(linije[idx++]); // Broj vrsta
        brojRazlBoja = int.Parse(linije[idx++]); // Broj razlicitih boja
        // An optional fourth header line such as '#2' gives the mission count. When it is absent,
        // numberOfMissions and toAdd keep the values they already had and the layout block starts
        // one line earlier.
        if (linije[idx].Contains("#"))
        {
            // Remove(0, 1) drops only the first character, so the '#' must lead the line for the
            // rest to parse. For example, '#3' yields 3.
            numberOfMissions = int.Parse(linije[idx++].Remove(0, 1)); // Broj misija
            // toAdd is paired with the layout's first line. The row loop reads line brojVrsta +
            // toAdd - idx while idx climbs, so the read index and idx always sum to brojVrsta +
            // toAdd. With the block starting at index 4, the value 7 makes the first read hit the
            // block's last line and the final read hit index 4.
            toAdd = 7;
        }

        // A null entry marks an empty cell. Every later section that addresses cells, such as the
        // bomb, dead-holder and teleport passes, uses this same [column, row] order with row 0 at
        // the bottom.
        glavnaMatrica = new GemScript[brojKolona, brojVrsta];
        // One slot per cell, brojVrsta * brojKolona, for example 81 on a 9 by 9 board. This method
        // only allocates the array and leaves its contents at their defaults.
        pomereneLoptice = new Vector2[brojVrsta * brojKolona];
        // LOPTICA
        GemScript klon;
        string trenutnaLinija;
        // Starts empty and is filled only on the tutorial path. There it holds the tutorial file's
        // row that matches trenutnaLinija.
        string tutorijalTrenutaLinija = string.Empty;

        // Stvaranje loptica
        for (int i = 0, j = brojVrsta - 1; j >= 0; j--)
        {
            if (startStars == (int)StarStates.JednaZvezdica && LoadWorld == 1 && LoadLevel < 6 && !PlayerPrefs.HasKey("tutorijalNivo" + LoadLevel))
            {
                // This is read before idx is incremented on the next line, so the tutorial row and
                // the level row share one index.
                tutorijalTrenutaLinija = tutorialLines[brojVrsta + toAdd - idx];
            }
            trenutnaLinija = linije[brojVrsta + toAdd - idx++];
            for (int k = 0; k < brojKolona; k++)
            {
                int boja;

                // 'N' means no gem. Any other character creates a gem and is later handed to
                // OfarbajSe together with the chosen color. Each layout line must hold at least
                // brojKolona characters, or the indexer throws.
                if (trenutnaLinija[k] != 'N')
                {
                    // World position equals matrix position: column k on x, row i on y, one unit
                    // per cell, so gems and cells line up without any offset.
                    klon = (Instantiate(lopticaObjekat, new Vector3(k, i), Quaternion.identity) as GameObject).GetComponent<GemScript>();
                    klon.transform.parent = lopticeHolder;
                    klon.polozajUmatrici = new Vector2(k, i);
                    klon.targetPolozajUmatrici = new Vector2(k, i);
                    // A new gem starts at rest, its target equal to its own cell, moving straight
                    // down and with no path. The teleport grouping at the end of this method
                    // relies on cuSeKrecem starting false here and sets it to true as it visits
                    // cells.
                    klon.krecemSe = klon.cuSeKrecem = false;
                    klon.brzinaKretanja = brzinaPada;
                    klon.smerKretanja = new Vector2(0, -1);
                    klon.Path = null;

                    // Counts how many of the four nearest built neighbours, two to the left and
                    // two below, share the candidate color. It is reset on every draw attempt.
                    int brojac = 0;
                    // In tutorial mode the color comes from the tutorial layout character through
                    // Gem.ConvertCharColorToNumber. No random draw and no match check are applied,
                    // so the tutorial file fully decides the colors.
                    if (startStars == (int)StarStates.JednaZvezdica
                        && LoadWorld == 1
                        && LoadLevel < 6
                        && !PlayerPrefs.HasKey("tutorijalNivo" + LoadLevel))
                    {
                        boja = Gem.ConvertCharColorToNumber(tutorijalTrenutaLinija[k]);
                    }
                    else
                    {
                        // Draws until the candidate shares its color with fewer than two of the
                        // checked neighbours. Left and lower matches are added together, so one
                        // matching left cell plus one matching lower cell also forces a redraw,
                        // not only a straight run of three.
                        do
                        {
                            // Random objekat
                            brojac = 0;
                            boja = UnityEngine.Random.Range(0, brojRazlBoja);
                            if (startStars == (int)StarStates.JednaZvezdica && LoadWorld == 1)
                            {
                                if (LoadLevel == 1 && !PlayerPrefs.HasKey("tutorijalNivo" + LoadLevel))
                                {
                                    if (i == 4 && k == 1)
                                        boja = 1;
                                    else if ((i == 3 || i == 5) && (k == 2))
                                        boja = 1;
                                    else if (i == 5 && k == 6)
                                        boja = 1;
                                    else if ((k == 5 || k == 7) && (i == 4))
                                        boja = 1;
                                    else
                                    {
                                        do
                                        {
                                            boja = UnityEngine.Random.Range(0, brojRazlBoja);
                                        } while (boja == 1);
                                    }
                                }

                                if (LoadLevel == 2 && !PlayerPrefs.HasKey("tutorijalNivo" + LoadLevel))
                                {
                                    if (k == 3 && i == 4)
                                        boja = 3;
                                    else if ((i == 1 && (k == 3 || k == 5)) || ((i == 2 || i == 3 || i == 5) && k == 4))
                                        boja = 3;
                                    else
                                    {
                                        do
                                        {
                                            boja = UnityEngine.Random.Range(0, brojRazlBoja);
                                        } while (boja == 3);
                                    }
                                }

                                if (LoadLevel == 3 && !PlayerPrefs.HasKey("tutorijalNivo" + LoadLevel))
                                {
                                    if ((k == 3 || k == 5 || k == 6) && i == 4)
                                        boja = 4;
                                    else if (i == 1 && (k == 3 || k == 5))
                                        boja = 4;
                                    else if ((i == 2 || i == 3) && k == 4)
                                        boja = 4;
                                    else
                                    {
                                        do
                                        {
                                            boja = UnityEngine.Random.Range(0, brojRazlBoja);
                                        } while (boja == 4);
                                    }
                                }

                                if (LoadLevel == 4 && !PlayerPrefs.HasKey("tutorijalNivo" + LoadLevel))
                                {
                                    if ((k == 2 || k == 3 || k == 5 || k == 6) && i == 7)
                                        boja = 0;
                                    else if (i == 8 && k == 4)
                                        boja = 0;
                                    else if (i > 4)
                                    {
                                        do
                                        {
                                            boja = UnityEngine.Random.Range(0, brojRazlBoja);
                                        } while (boja == 0);
                                    }
                                }

                                if (LoadLevel == 5 && !PlayerPrefs.HasKey("tutorijalNivo" + LoadLevel))
                                {
                                    if (k == 4 && i == 4)
                                        glavnaMatrica[3, 4].switchToBomb();
                                    if (k == 5 && i == 4)
                                    {
                                        glavnaMatrica[4, 4].switchToSpecialHorizontal();
                                        glavnaMatrica[4, 4].dontDestroyThisTurn = false;
                                    }
                                }

                                // Level 6 pattern, given as (column k, row i): cells (1,4), (2,3),
                                // (2,5), (6,5), (5,4) and (7,4) get color 1. Every other cell is
                                // redrawn until it is not 1, so color 1 appears only in those
                                // cells. The forced values still pass through the neighbour count
                                // below like any drawn value.
                                if (LoadLevel == 6 && !PlayerPrefs.HasKey("tutorijalNivo" + LoadLevel))
                                {
                                    if (i == 4 && k == 1)
                                        boja = 1;
                                    else if ((i == 3 || i == 5) && (k == 2))
                                        boja = 1;
                                    else if (i == 5 && k == 6)
                                        boja = 1;
                                    else if ((k == 5 || k == 7) && (i == 4))
                                        boja = 1;
                                    else
                                    {
                                        do
                                        {
                                            boja = UnityEngine.Random.Range(0, brojRazlBoja);
                                        } while (boja == 1);
                                    }
                                }
                            }


                            // Left neighbours are at k - 1 and k - 2 in the same row. The bounds
                            // checks cover the left edge and the null checks skip 'N' cells.
                            // GemColor is cast to int so it can be compared with the drawn number.
                            if ((k - 1) >= 0 && glavnaMatrica[k - 1, i] != null && (int)glavnaMatrica[k - 1, i].tipLoptice.GemColor == boja)
                                brojac++;
                            if ((k - 2) >= 0 && glavnaMatrica[k - 2, i] != null && (int)glavnaMatrica[k - 2, i].tipLoptice.GemColor == boja)
                                brojac++;

                            // Lower neighbours are at i - 1 and i - 2 in the same column. Example:
                            // the left cell is color 2, the cell below is color 2 and the
                            // candidate is 2, so brojac reaches 2 and another color is drawn.
                            if ((i - 1) >= 0 && glavnaMatrica[k, i - 1] != null && (int)glavnaMatrica[k, i - 1].tipLoptice.GemColor == boja)
                                brojac++;
                            if ((i - 2) >= 0 && glavnaMatrica[k, i - 2] != null && (int)glavnaMatrica[k, i - 2].tipLoptice.GemColor == boja)
                                brojac++;
                        } while (brojac >= 2);
                    }

                    // Paints the gem and passes its layout character as a string. This runs before
                    // the gem is stored in glavnaMatrica, so the neighbour checks above do not see
                    // the cell being built.
                    klon.OfarbajSe(boja, trenutnaLinija[k].ToString());

                    // Tutorial level 5 setup, run after coloring. When column 4 of row 4 is
                    // reached, the stored gem at (3, 4) becomes a bomb. When column 5 is reached,
                    // the gem at (4, 4) becomes a horizontal special with dontDestroyThisTurn
                    // cleared. Both targets lie left of the current cell, so they are already
                    // stored by then if their layout characters are not 'N'.
                    if (startStars == (int)StarStates.JednaZvezdica && LoadWorld == 1 && LoadLevel == 5 && !PlayerPrefs.HasKey("tutorijalNivo" + LoadLevel))
                    {
                        if (k == 4 && i == 4)
                            glavnaMatrica[3, 4].switchToBomb();
                        if (k == 5 && i == 4)
                        {
                            glavnaMatrica[4, 4].switchToSpecialHorizontal();
                            glavnaMatrica[4, 4].dontDestroyThisTurn = false;
                        }
                    }

                    // From here on this cell counts as a neighbour in the match checks of cells
                    // built after it.
                    glavnaMatrica[k, i] = klon; // Stavljanje u glavnu matricu

                    // foundContagious is set as soon as one contagious gem is placed. This method
                    // never clears it, so its earlier value is kept when the board has none.
                    if (klon.tipLoptice.GemType == GemTypeEnum.Contagious)
                        foundContagious = true;

                    // An edge piece goes where a live gem sits directly on a dead one. It is
                    // placed at the live cell, (k, i, 2), but named after the dead cell below.
                    // Example: a live gem at (3, 5) over a dead one at (3, 4) yields ivica34 at
                    // (3, 5, 2).
                    if (i > 0 && !glavnaMatrica[k, i].tipLoptice.IsDead() && glavnaMatrica[k, i - 1] != null && glavnaMatrica[k, i - 1].tipLoptice.IsDead())
                    {
                        GameObject ivica = Instantiate(donjaIvice, new Vector3(k, i, 2), Quaternion.identity) as GameObject;
                        ivica.transform.parent = iviceDonjeParent;
                        ivica.name = "ivica" + k + "" + (i - 1);
                    }
                }

                else
                {
                    // Prazno mesto na tabli
                    glavnaMatrica[k, i] = null;
                }
            }
            // i advances once per row so the next pass builds the row above. It ends at brojVrsta,
            // while j ends at -1.
            i++;
        }

        // One mission-name line per mission follows straight after the layout block, at the idx
        // the row loop left behind.
        string[] linijaMisija = new string[numberOfMissions];
        // tipNivoa is reallocated here, so mission types from an earlier board are not carried
        // over.
        tipNivoa = new GameTypes[numberOfMissions];
        // Odredjuje se tipNivoa
        for (int v = 0; v < numberOfMissions; v++)
        {
            // Mission names must match a case label exactly. Anything else, including a name with
            // a trailing carriage return, falls to the default and becomes a score-in-turns
            // mission.
            linijaMisija[v] = linije[idx++];
            // Besides mapping the name, the first mission (v == 0) switches on its HUD icons by
            // looking up scene objects by name. GameObject.Find returns only active objects, so
            // those objects must be active in the scene when this runs.
            switch (linijaMisija[v])
            {
                case "ScoreInTurns":
                    if (v == 0)
                        (GameObject.Find("Razni tipovi nivoa_3")).SpriteRenderer().enabled = true;
                    tipNivoa[v] = GameTypes.PointsTurns;
                    break;
                case "ScoreInTime":
                    if (v == 0)
                        (GameObject.Find("Razni tipovi nivoa_3")).SpriteRenderer().enabled = true;
                    tipNivoa[v] = GameTypes.PointsTime;
                    break;
                case "BringDownInTurns":
                    if (v == 0)
                    {
                        // Bring-down missions show the maliFound renderer next to the nivoa_5
                        // icon.
                        GameObject.Find("maliFound").GetComponent<Renderer>().enabled = true;
                        (GameObject.Find("Razni tipovi nivoa_5")).SpriteRenderer().enabled = true;
                    }
                    tipNivoa[v] = GameTypes.BringDownTurns;
                    break;
                case "BringDownInTime":
                    if (v == 0)
                    {
                        GameObject.Find("maliFound").GetComponent<Renderer>().enabled = true;
                        (GameObject.Find("Razni tipovi nivoa_5")).SpriteRenderer().enabled = true;
                    }
                    tipNivoa[v] = GameTypes.BringDownTime;
                    break;
                case "CollectInTurns":
                    if (v == 0)
                    {
                        (GameObject.Find("tegla")).SpriteRenderer().enabled = true;
                        // Collect missions activate malecakBroji together with the tegla and
                        // nivoa_4 sprites.
                        malecakBroji.SetActive(true);
                        (GameObject.Find("Razni tipovi nivoa_4")).SpriteRenderer().enabled = true;
                    }
                    tipNivoa[v] = GameTypes.CollectTurns;
                    break;
                case "CollectInTime":
                    if (v == 0)
                    {
                        (GameObject.Find("tegla")).SpriteRenderer().enabled = true;
                        malecakBroji.SetActive(true);
                        (GameObject.Find("Razni tipovi nivoa_4")).SpriteRenderer().enabled = true;
                    }
                    tipNivoa[v] = GameTypes.CollectTime;
                    break;
                case "JellyInTurns":
                    if (v == 0)
                    {
                        // Moves MALECKI HOLDER2 to the x of holder jelly, keeping its own y and
                        // setting z to 14, before the jelly sprites are shown.
                        GameObject.Find("MALECKI HOLDER2").transform.position = new Vector3(GameObject.Find("holder jelly").transform.position.x, GameObject.Find("MALECKI HOLDER2").transform.position.y, 14);
                        (GameObject.Find("JELLY")).SpriteRenderer().enabled = true;
                        (GameObject.Find("Razni tipovi nivoa_2")).SpriteRenderer().enabled = true;
                    }
                    tipNivoa[v] = GameTypes.JellyTurns;
                    break;
                case "JellyInTime":
                    if (v == 0)
                    {
                        GameObject.Find("MALECKI HOLDER2").transform.position = new Vector3(GameObject.Find("holder jelly").transform.position.x, GameObject.Find("MALECKI HOLDER2").transform.position.y, 14);
                        (GameObject.Find("JELLY")).SpriteRenderer().enabled = true;
                        (GameObject.Find("Razni tipovi nivoa_2")).SpriteRenderer().enabled = true;
                    }
                    tipNivoa[v] = GameTypes.JellyTime;
                    break;
                // Rocket missions reuse the same HUD objects as collect missions.
                case "RocketInTurns":
                    if (v == 0)
                    {
                        (GameObject.Find("tegla")).SpriteRenderer().enabled = true;
                        malecakBroji.SetActive(true);
                        (GameObject.Find("Razni tipovi nivoa_4")).SpriteRenderer().enabled = true;
                    }
                    tipNivoa[v] = GameTypes.RocketTurns;
                    break;
                case "RocketInTime":
                    if (v == 0)
                    {
                        (GameObject.Find("tegla")).SpriteRenderer().enabled = true;
                        malecakBroji.SetActive(true);
                        (GameObject.Find("Razni tipovi nivoa_4")).SpriteRenderer().enabled = true;
                    }
                    tipNivoa[v] = GameTypes.RocketTime;
                    break;
                // Balance missions switch on nothing here. Their scale is enabled later through
                // EnableScale when balance is the first mission.
                case "BalanceInTurns":
                    tipNivoa[v] = GameTypes.BalanceTurns;
                    break;
                case "BalanceInTime":
                    tipNivoa[v] = GameTypes.BalanceTime;
                    break;
                case "DigInTurns":
                    if (v == 0)
                    {
                        (GameObject.Find("Razni tipovi nivoa_6")).SpriteRenderer().enabled = true;
                        GameObject.Find("Razni tipovi nivoa_7").transform.GetComponent<Renderer>().enabled = true;
                        GameObject.Find("Razni tipovi nivoa_8").transform.GetComponent<Renderer>().enabled = true;
                    }
                    tipNivoa[v] = GameTypes.DigTurns;
                    break;
                // Unlike DigInTurns, the nivoa_6 sprite here is enabled for every mission index.
                // Only the _7 and _8 renderers depend on v == 0.
                case "DigInTime":
                    if (v == 0)
                    {
                        GameObject.Find("Razni tipovi nivoa_8").transform.GetComponent<Renderer>().enabled = true;
                        GameObject.Find("Razni tipovi nivoa_7").transform.GetComponent<Renderer>().enabled = true;
                    }
                    (GameObject.Find("Razni tipovi nivoa_6")).SpriteRenderer().enabled = true;
                    tipNivoa[v] = GameTypes.DigTime;
                    break;
                // Unknown names enable the score icon for any mission index, not just the first,
                // and fall back to PointsTurns.
                default:
                    (GameObject.Find("Razni tipovi nivoa_3")).SpriteRenderer().enabled = true;
                    tipNivoa[v] = GameTypes.PointsTurns;
                    break;
            }

            // Unlimited mode resolves the star tier from saved progress: stored stars plus one,
            // raised to at least 1, forced to 1 when the world's UnlockedMoreStars key is missing,
            // and capped at 3. Examples: nothing stored gives 0 + 1 = 1, 1 stored with the key
            // gives 2, and 4 stored gives 5, capped to 3. This runs after the board is built, so
            // the board's tutorial checks saw the unresolved value.
            if (startStars == (int)StarStates.NeogranicenaMogucnost)
            {
                startStars = PlayerPrefs.GetInt("world" + LoadWorld + "star" + LoadLevel) + 1;
                if (startStars <= 0)
                    startStars = 1;

                if (startStars >= 1 && !PlayerPrefs.HasKey("world" + LoadWorld + "UnlockedMoreStars"))
                    startStars = 1;

                if (startStars > 3)
                    startStars = 3;
            }

            // Obrada svakog tipa nivoa
            if (startStars == (int)StarStates.JednaZvezdica)
            {
                if (tipNivoa[v] == GameTypes.DigTurns)
                {
                    digLevel = int.Parse(linije[idx++]); // Digg level
                    // currentDigLevel starts equal to digLevel, so the counter text below starts
                    // at zero, for example '0/5' for a dig level of 5.
                    currentDigLevel = digLevel;
                    idx++; // Bodovi
                    idx++; // Poteza
                    movesSoFar = int.Parse(linije[idx++]);
                    firstRow = int.Parse(linije[idx++]);
                    // The world-1 tutorial replaces the move limit with 10000 before startMoves
                    // copies it, so both fields hold that value.
                    if (startStars == (int)StarStates.JednaZvezdica && LoadWorld == 1 && LoadLevel < 6 && !PlayerPrefs.HasKey("tutorijalNivo" + LoadLevel))
                        movesSoFar = 10000;
                    startMoves = movesSoFar;
                    // Written into whichever TextMesh timeSoFar currently points at. Dig missions
                    // do not switch it to another object.
                    timeSoFar.text = (digLevel - currentDigLevel) + "/" + digLevel;
                    GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                }
                // Same layout as dig in turns, with seconds in place of moves. No counter text is
                // written for timed dig missions in this branch.
                if (tipNivoa[v] == GameTypes.DigTime)
                {
                    digLevel = int.Parse(linije[idx++]); // Digg level
                    currentDigLevel = digLevel;
                    idx++; // Bodovi
                    idx++; // Poteza
                    secondsSoFar = int.Parse(linije[idx++]);
                    firstRow = int.Parse(linije[idx++]);
                    startSeconds = secondsSoFar;
                }
                if (tipNivoa[v] == GameTypes.PointsTurns)
                {
                    levelScoreCap = int.Parse(linije[idx++]); // Bodovi koje zelimo od nivoa
                    idx++; // Digg level
                    idx++; // Poteza
                    movesSoFar = int.Parse(linije[idx++]);
                    if (startStars == (int)StarStates.JednaZvezdica && LoadWorld == 1 && LoadLevel < 6 && !PlayerPrefs.HasKey("tutorijalNivo" + LoadLevel))
                        movesSoFar = 10000;
                    startMoves = movesSoFar;
                    GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                }
                // Timed score uses the same tier selection, with the fourth line read as seconds.
                // startSeconds keeps a copy of the starting value next to secondsSoFar.
                if (tipNivoa[v] == GameTypes.PointsTime)
                {
                    levelScoreCap = int.Parse(linije[idx++]); // Bodovi koje zelimo od nivoa
                    idx++; // Digg level
                    idx++; // Poteza
                    secondsSoFar = int.Parse(linije[idx++]);
                    startSeconds = secondsSoFar;
                }
                // A bring-down block starts with a shared count line, followed by three tier lines
                // holding the move limit, and this tier takes the first. The chained assignment
                // stores the count in bringDownNumber and adds it to bringDownNumberToSpawn, which
                // is not reset here. So two bring-down missions with counts 3 and 4 add 7 to it.
                if (tipNivoa[v] == GameTypes.BringDownTurns)
                {
                    bringDownNumberToSpawn += bringDownNumber = int.Parse(linije[idx++]); // Broj koliko za bring down
                    startBringDown = bringDownNumber;
                    movesSoFar = int.Parse(linije[idx++]);
                    startMoves = movesSoFar;
                    GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                    idx++; // Vreme
                    idx++; // Koordinate
                    // HUD swap pattern: hide the TextMesh that timeSoFar refers to, point the
                    // field at another named TextMesh, then show that one. A later mission hides
                    // whichever object an earlier mission chose.
                    timeSoFar.GetComponent<Renderer>().enabled = false;
                    timeSoFar = GameObject.Find("timeText3").TextMesh();
                    timeSoFar.GetComponent<Renderer>().enabled = true;
                    // The count is followed by a TextMesh rich-text quad that draws material 1
                    // with size 60, using the whole texture region (x 0, y 0, width 1, height 1).
                    timeSoFar.text = bringDownNumber + "<quad material=1 size=60 x=0 y=0 width=1 height=1 />";
                }
                // Timed bring-down: the count line, then three tier lines of seconds, with this
                // tier taking the first. startBringDown and startSeconds keep the starting values.
                if (tipNivoa[v] == GameTypes.BringDownTime)
                {
                    bringDownNumberToSpawn += bringDownNumber = int.Parse(linije[idx++]); // Broj koliko za bring down
                    secondsSoFar = int.Parse(linije[idx++]);
                    startBringDown = bringDownNumber;
                    startSeconds = secondsSoFar;
                    idx++; // Poteza
                    idx++; // Koordinate
                    timeSoFar.GetComponent<Renderer>().enabled = false;
                    timeSoFar = GameObject.Find("timeText3").TextMesh();
                    timeSoFar.GetComponent<Renderer>().enabled = true;
                    string prefix = bringDownNumber + "<quad material=1 size=60 x=0 y=0 width=1 height=1 />";
                    var builder = new StringBuilder();
                    // Builds the count icon, a line break and an MM:SS clock from the starting
                    // seconds. 125 seconds gives minutes 2 and seconds 5, each padded to two
                    // digits, so the second line reads 02:05. 600 seconds gives 10:00 with no
                    // padding on the minutes.
                    int minutes = secondsSoFar / 60;
                    int seconds = secondsSoFar % 60;
                    if (minutes < 10)
                        builder.Append(prefix).Append("\n").Append("0").Append(minutes); // prikaz na pocetku
                    else
                        builder.Append(prefix).Append("\n").Append(minutes);

                    if (seconds < 10)
                        builder.Append(":").Append("0").Append(seconds);
                    else
                        builder.Append(":").Append(seconds);

                    timeSoFar.text = builder + "";// upis broja sekundi
                }
                // Collect goals come as a ';' list in the first tier line. Each entry is a count,
                // optionally followed by one type letter, and plain numbers use type All. '20;15B'
                // gives 20 of type All and 15 of the type that Gem.ReverseTypeFromToChar returns
                // for 'B'. Two skipped tier lines and the move line follow.
                if (tipNivoa[v] == GameTypes.CollectTurns)
                {
                    string[] capsule = linije[idx++].Split(';');
                    // The array is replaced for each mission. collectCandy is a single field, so a
                    // later collect, balance or rocket mission on the same level overwrites an
                    // earlier mission's goals.
                    collectCandy = new CandyForCollecting[capsule.Length];
                    bool alreadyHave = false;
                    for (int i1 = 0; i1 < capsule.Length; i1++)
                    {
                        collectCandy[i1].tip = CollectTypeEnum.All;

                        // prima 20;B i parsira 
                        if (!int.TryParse(capsule[i1], out collectCandy[i1].number))
                        {
                            // The first typed goal found when the tutorijalSpecijalne key is
                            // missing sets tutorijalNededOverride to 1 and calls TutorialHandler2.
                            // The key is written first, so later levels with typed goals skip
                            // this.
                            if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
                            {
                                tutorijalNededOverride = 1;
                                PlayerPrefs.SetInt("tutorijalSpecijalne", 1);

                                TutorialHandler2();
                            }
                            // The type is the last character and the count is everything before
                            // it, so '15B' gives 'B' and 15. An entry can carry only one letter,
                            // or int.Parse throws on what remains.
                            char typeLetter = capsule[i1][capsule[i1].Length - 1];
                            collectCandy[i1].tip = Gem.ReverseTypeFromToChar(typeLetter.ToString());
                            collectCandy[i1].number = int.Parse(capsule[i1].Remove(capsule[i1].Length - 1));
                        }

                        // random boja za nivo
                        do
                        {
                            // Each goal gets a random color that differs from every earlier goal
                            // in the list, redrawn until it is unique. The list must not hold more
                            // goals than the draw has distinct colors, or the loop cannot end.
                            // With two goals and four colors, the second goal redraws only while
                            // it equals the first.
                            alreadyHave = false;
                            collectCandy[i1].boja = Gem.RandomEnum<GemColorEnum>(0, brojRazlBoja);
                            for (int i2 = 0; i2 < i1; i2++)
                                if (collectCandy[i1].boja == collectCandy[i2].boja)
                                {
                                    alreadyHave = true;
                                    break;
                                }
                        } while (alreadyHave);
                    }
                    idx++; // Bodovi
                    idx++; // Digg level
                    movesSoFar = int.Parse(linije[idx++]);
                    startMoves = movesSoFar;
                    GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                    // Collect goals are shown on timeText2 instead of the counter used for other
                    // missions.
                    timeSoFar.GetComponent<Renderer>().enabled = false;
                    timeSoFar = GameObject.Find("timeText2").TextMesh();
                    timeSoFar.GetComponent<Renderer>().enabled = true;
                    timeSoFar.text = "";

                    // The font gets smaller as the goal count grows. Three and four goals share a
                    // size, and any other count leaves the TextMesh's existing characterSize.
                    if (collectCandy.Length == 1)
                        timeSoFar.characterSize = 0.119f;

                    if (collectCandy.Length == 2)
                        timeSoFar.characterSize = 0.101f;

                    if (collectCandy.Length == 3)
                        timeSoFar.characterSize = 0.08f;

                    if (collectCandy.Length == 4)
                        timeSoFar.characterSize = 0.08f;

                    // Each goal is written as its number plus a rich-text quad whose texture
                    // region comes from ColorNumbersX, Y, Width and Height for that color and
                    // type. A break after the second goal, added only when a third follows, lays
                    // three or four goals out as two rows of up to two.
                    for (int i = 0; i < collectCandy.Length; i++)
                    {
                        timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";// upis broja loptica
                        if (i == 1 && (i + 1) < collectCandy.Length)
                            timeSoFar.text += "\n"; // upise drugi red
                    }
                }
                // A balance goal line holds two ';' lists separated by '/', one per side.
                // '10;5B/8' gives two goals on the first side and one on the second. This branch
                // reads the first tier line, skips two, then reads seconds and the maximum gap.
                if (tipNivoa[v] == GameTypes.BalanceTime)
                {
                    // prima 20;B/20;B i parsira 
                    string[] capsule = linije[idx++].Split('/');
                    // Only capsule[0] and capsule[1] are used. A line without '/' has no
                    // capsule[1], and the access throws.
                    string[] cap1 = capsule[0].Split(';');
                    string[] cap2 = capsule[1].Split(';');
                    collectCandy = new CandyForCollecting[cap1.Length];
                    collectCandy2 = new CandyForCollecting[cap2.Length];
                    bool alreadyHave = false;
                    for (int i1 = 0; i1 < cap1.Length; i1++)
                    {
                        // Entries use the same count-and-optional-letter format as collect goals,
                        // and the first typed goal triggers the same one-time special-gem
                        // tutorial.
                        collectCandy[i1].tip = CollectTypeEnum.All;
                        // prima 20;B i parsira 
                        if (!int.TryParse(cap1[i1], out collectCandy[i1].number))
                        {
                            Debug.Log(333333333);
                            if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
                            {
                                Debug.Log(333333333);
                                tutorijalNededOverride = 1;
                                PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
                                TutorialHandler2();
                            }

                            char typeLetter = cap1[i1][cap1[i1].Length - 1];
                            collectCandy[i1].tip = Gem.ReverseTypeFromToChar(typeLetter.ToString());
                            collectCandy[i1].number = int.Parse(cap1[i1].Remove(cap1[i1].Length - 1));
                        }

                        // random boja za nivo
                        do
                        {
                            alreadyHave = false;
                            collectCandy[i1].boja = Gem.RandomEnum<GemColorEnum>(0, brojRazlBoja);
                            for (int i2 = 0; i2 < i1; i2++)
                                if (collectCandy[i1].boja == collectCandy[i2].boja)
                                {
                                    alreadyHave = true;
                                    break;
                                }
                        } while (alreadyHave);
                    }
                    // Second-side colors must differ from earlier second-side goals and from every
                    // first-side goal, so the two sides together use distinct colors. Their
                    // combined count must fit in the number of colors the draw can return.
                    for (int i1 = 0; i1 < cap2.Length; i1++)
                    {
                        collectCandy2[i1].tip = CollectTypeEnum.All;
                        // prima 20;B i parsira 
                        if (!int.TryParse(cap2[i1], out collectCandy2[i1].number))
                        {
                            Debug.Log(333333333);
                            if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
                            {
                                Debug.Log(333333333);
                                tutorijalNededOverride = 1;
                                PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
                                TutorialHandler2();
                            }
                            char typeLetter = cap2[i1][cap2[i1].Length - 1];
                            collectCandy2[i1].tip = Gem.ReverseTypeFromToChar(typeLetter.ToString());
                            collectCandy2[i1].number = int.Parse(cap2[i1].Remove(cap2[i1].Length - 1));
                        }

                        // random boja za nivo
                        do
                        {
                            alreadyHave = false;
                            collectCandy2[i1].boja = Gem.RandomEnum<GemColorEnum>(0, brojRazlBoja);
                            // One index walks both arrays: i2 below i1 checks earlier
                            // collectCandy2 entries, and the rest check collectCandy[i2 - i1].
                            // With i1 = 1 and two first-side goals, i2 = 0 checks
                            // collectCandy2[0], i2 = 1 checks collectCandy[0] and i2 = 2 checks
                            // collectCandy[1].
                            for (int i2 = 0; i2 < i1 + collectCandy.Length; i2++)
                            {
                                if (i2 < i1)
                                {
                                    if (collectCandy2[i1].boja == collectCandy2[i2].boja)
                                    {
                                        alreadyHave = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (collectCandy2[i1].boja == collectCandy[i2 - i1].boja)
                                    {
                                        alreadyHave = true;
                                        break;
                                    }
                                }
                            }
                        } while (alreadyHave);
                    }
                    idx++; // Bodovi
                    idx++; // Digg level
                    secondsSoFar = int.Parse(linije[idx++]);
                    startSeconds = secondsSoFar;
                    // The maximum balance gap follows the seconds line.
                    maxBalanceGap = int.Parse(linije[idx++]);
                    // Writes the current movesSoFar into movesText even though this timed branch
                    // reads no move count from the file.
                    GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                    timeSoFar.GetComponent<Renderer>().enabled = false;
                    timeSoFar = GameObject.Find("timeText2").TextMesh();
                    timeSoFar.GetComponent<Renderer>().enabled = true;
                    timeSoFar.text = "";

                    // The size comes from the total goal count across both sides, from 2 to 6.
                    // Other totals keep the TextMesh's existing size.
                    if (collectCandy.Length + collectCandy2.Length == 2)
                        timeSoFar.characterSize = 0.101f;

                    if (collectCandy.Length + collectCandy2.Length == 3)
                        timeSoFar.characterSize = 0.08f;

                    if (collectCandy.Length + collectCandy2.Length == 4)
                        timeSoFar.characterSize = 0.08f;

                    if (collectCandy.Length + collectCandy2.Length == 5)
                        timeSoFar.characterSize = 0.063f;

                    if (collectCandy.Length + collectCandy2.Length == 6)
                        timeSoFar.characterSize = 0.06f;

                    // Layout per side: with more than four goals the break follows the third, with
                    // three or four it follows the second, and an extra '\n' separates the sides.
                    // Sides of 2 and 3 goals print 'a b', then 'c d', then 'e'.
                    for (int i = 0; i < collectCandy.Length; i++)
                    {
                        timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";// upis broja loptica

                        if (collectCandy.Length > 4)
                        {
                            if (i == 2)
                                timeSoFar.text += "\n"; // upise drugi red
                        }
                        else
                        {
                            if (collectCandy.Length >= 3 && i == 1)
                                timeSoFar.text += "\n"; // upise drugi red
                        }
                    }
                    timeSoFar.text += "\n";
                    for (int i = 0; i < collectCandy2.Length; i++)
                    {
                        timeSoFar.text += collectCandy2[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy2[i].boja, collectCandy2[i].tip) + " y=" + ColorNumbersY(collectCandy2[i].boja, collectCandy2[i].tip) + " width=" + ColorNumbersWidth(collectCandy2[i].boja, collectCandy2[i].tip) + " height=" + ColorNumbersHeight(collectCandy2[i].boja, collectCandy2[i].tip) + " /> ";// upis broja loptica

                        if (collectCandy2.Length > 4)
                        {
                            if (i == 2)
                                timeSoFar.text += "\n"; // upise drugi red
                        }
                        else
                        {
                            if (collectCandy2.Length >= 3 && i == 1)
                                timeSoFar.text += "\n"; // upise drugi red
                        }
                    }
                }
                // Balance in turns follows the timed form's goal, color and tutorial rules. After
                // the two skipped tier lines it reads moves and then the maximum gap.
                if (tipNivoa[v] == GameTypes.BalanceTurns)
                {
                    // prima 20;B/20;B i parsira 
                    string[] capsule = linije[idx++].Split('/');
                    Debug.Log(linije[idx - 1]);
                    string[] cap1 = capsule[0].Split(';');
                    string[] cap2 = capsule[1].Split(';');
                    collectCandy = new CandyForCollecting[cap1.Length];
                    collectCandy2 = new CandyForCollecting[cap2.Length];
                    bool alreadyHave = false;
                    // The first-side parse matches the timed balance branch, including its
                    // one-time special-gem tutorial for typed entries.
                    for (int i1 = 0; i1 < cap1.Length; i1++)
                    {
                        collectCandy[i1].tip = CollectTypeEnum.All;
                        // prima 20;B i parsira 
                        if (!int.TryParse(cap1[i1], out collectCandy[i1].number))
                        {
                            Debug.Log(333333333);
                            if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
                            {
                                Debug.Log(333333333);
                                tutorijalNededOverride = 1;
                                PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
                                TutorialHandler2();
                            }
                            char typeLetter = cap1[i1][cap1[i1].Length - 1];
                            collectCandy[i1].tip = Gem.ReverseTypeFromToChar(typeLetter.ToString());
                            collectCandy[i1].number = int.Parse(cap1[i1].Remove(cap1[i1].Length - 1));
                        }

                        // random boja za nivo
                        do
                        {
                            alreadyHave = false;
                            collectCandy[i1].boja = Gem.RandomEnum<GemColorEnum>(0, brojRazlBoja);
                            for (int i2 = 0; i2 < i1; i2++)
                                if (collectCandy[i1].boja == collectCandy[i2].boja)
                                {
                                    alreadyHave = true;
                                    break;
                                }
                        } while (alreadyHave);
                    }
                    // Second-side colors again avoid every earlier second-side goal and every
                    // first-side goal.
                    for (int i1 = 0; i1 < cap2.Length; i1++)
                    {
                        collectCandy2[i1].tip = CollectTypeEnum.All;
                        // prima 20;B i parsira 
                        if (!int.TryParse(cap2[i1], out collectCandy2[i1].number))
                        {
                            Debug.Log(333333333);
                            if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
                            {
                                Debug.Log(333333333);
                                tutorijalNededOverride = 1;
                                PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
                                TutorialHandler2();
                            }
                            char typeLetter = cap2[i1][cap2[i1].Length - 1];
                            collectCandy2[i1].tip = Gem.ReverseTypeFromToChar(typeLetter.ToString());
                            collectCandy2[i1].number = int.Parse(cap2[i1].Remove(cap2[i1].Length - 1));
                        }

                        // random boja za nivo
                        do
                        {
                            alreadyHave = false;
                            collectCandy2[i1].boja = Gem.RandomEnum<GemColorEnum>(0, brojRazlBoja);
                            for (int i2 = 0; i2 < i1 + collectCandy.Length; i2++)
                            {
                                if (i2 < i1)
                                {
                                    if (collectCandy2[i1].boja == collectCandy2[i2].boja)
                                    {
                                        alreadyHave = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (collectCandy2[i1].boja == collectCandy[i2 - i1].boja)
                                    {
                                        alreadyHave = true;
                                        break;
                                    }
                                }
                            }
                        } while (alreadyHave);
                    }
                    idx++; // Bodovi
                    idx++; // Digg level
                    // The move line comes before the gap line here, the same order the timed form
                    // uses for seconds.
                    movesSoFar = int.Parse(linije[idx++]);
                    maxBalanceGap = int.Parse(linije[idx++]);
                    startMoves = movesSoFar;
                    GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                    timeSoFar.GetComponent<Renderer>().enabled = false;
                    timeSoFar = GameObject.Find("timeText2").TextMesh();
                    timeSoFar.GetComponent<Renderer>().enabled = true;
                    timeSoFar.text = "";

                    if (collectCandy.Length + collectCandy2.Length == 2)
                        timeSoFar.characterSize = 0.101f;

                    if (collectCandy.Length + collectCandy2.Length == 3)
                        timeSoFar.characterSize = 0.08f;

                    if (collectCandy.Length + collectCandy2.Length == 4)
                        timeSoFar.characterSize = 0.08f;

                    if (collectCandy.Length + collectCandy2.Length == 5)
                        timeSoFar.characterSize = 0.063f;

                    if (collectCandy.Length + collectCandy2.Length == 6)
                        timeSoFar.characterSize = 0.06f;

                    // Same per-side line breaks and separator as the timed balance display.
                    for (int i = 0; i < collectCandy.Length; i++)
                    {
                        timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";// upis broja loptica
                        if (collectCandy.Length > 4)
                        {
                            if (i == 2)
                                timeSoFar.text += "\n"; // upise drugi red
                        }
                        else
                        {
                            if (collectCandy.Length >= 3 && i == 1)
                                timeSoFar.text += "\n"; // upise drugi red
                        }
                    }
                    timeSoFar.text += "\n";
                    for (int i = 0; i < collectCandy2.Length; i++)
                    {
                        timeSoFar.text += collectCandy2[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy2[i].boja, collectCandy2[i].tip) + " y=" + ColorNumbersY(collectCandy2[i].boja, collectCandy2[i].tip) + " width=" + ColorNumbersWidth(collectCandy2[i].boja, collectCandy2[i].tip) + " height=" + ColorNumbersHeight(collectCandy2[i].boja, collectCandy2[i].tip) + " /> ";// upis broja loptica

                        if (collectCandy2.Length > 4)
                        {
                            if (i == 2)
                                timeSoFar.text += "\n"; // upise drugi red
                        }
                        else
                        {
                            if (collectCandy2.Length >= 3 && i == 1)
                                timeSoFar.text += "\n"; // upise drugi red
                        }
                    }
                    Debug.Log(timeSoFar.text);
                }
                // Rocket goals are plain ';' counts of type Rocket and get no color draw, so a
                // letter suffix makes int.Parse throw. The first rocket mission with no
                // tutorijalRakete key sets tutorijalNededOverride to 2, resizes the current
                // timeSoFar, and calls TutorialHandler2 before the switch to timeText2.
                if (tipNivoa[v] == GameTypes.RocketTurns)
                {
                    if (!PlayerPrefs.HasKey("tutorijalRakete"))
                    {
                        tutorijalNededOverride = 2;
                        PlayerPrefs.SetInt("tutorijalRakete", 1);
                        timeSoFar.AdjustFontSize(false, true);
                        TutorialHandler2();
                    }
                    // The goal list is the first tier line, followed by two skipped tier lines and
                    // the move line. '3;2' gives two rocket goals of 3 and 2.
                    string[] capsule = linije[idx++].Split(';');
                    collectCandy = new CandyForCollecting[capsule.Length];
                    for (int i1 = 0; i1 < capsule.Length; i1++)
                    {
                        // prima 20;B i parsira 
                        collectCandy[i1].tip = CollectTypeEnum.Rocket;
                        collectCandy[i1].number = int.Parse(capsule[i1]);
                    }
                    idx++; // Bodovi
                    idx++; // Digg level
                    movesSoFar = int.Parse(linije[idx++]);
                    startMoves = movesSoFar;
                    GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                    timeSoFar.GetComponent<Renderer>().enabled = false;
                    timeSoFar = GameObject.Find("timeText2").TextMesh();
                    timeSoFar.GetComponent<Renderer>().enabled = true;
                    timeSoFar.text = "";

                    // Font sizes by goal count match the collect display, and counts above four
                    // keep the existing size.
                    if (collectCandy.Length == 1)
                        timeSoFar.characterSize = 0.119f;

                    if (collectCandy.Length == 2)
                        timeSoFar.characterSize = 0.101f;

                    if (collectCandy.Length == 3)
                        timeSoFar.characterSize = 0.08f;

                    if (collectCandy.Length == 4)
                        timeSoFar.characterSize = 0.08f;

                    for (int i = 0; i < collectCandy.Length; i++)
                    {
                        timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";// upis broja loptica
                        if (i == 1 && (i + 1) < collectCandy.Length)
                            timeSoFar.text += "\n"; // upise drugi red
                    }
                }
                // Timed rockets parse like rockets in turns, but the seconds are read only after
                // the display is built, from the line after the two skipped tier lines.
                if (tipNivoa[v] == GameTypes.RocketTime)
                {
                    if (!PlayerPrefs.HasKey("tutorijalRakete"))
                    {
                        tutorijalNededOverride = 2;
                        PlayerPrefs.SetInt("tutorijalRakete", 1);
                        timeSoFar.AdjustFontSize(false, true);
                        TutorialHandler2();
                    }
                    string[] capsule = linije[idx++].Split(';');
                    collectCandy = new CandyForCollecting[capsule.Length];
                    // Each entry becomes a Rocket goal with its plain count. The boja field is not
                    // assigned here.
                    for (int i = 0; i < capsule.Length; i++)
                    {
                        collectCandy[i].tip = CollectTypeEnum.Rocket;
                        // prima 20;B i parsira 
                        collectCandy[i].number = int.Parse(capsule[i]);
                    }
                    idx++; // Bodovi
                    idx++; // Digg level
                    timeSoFar.GetComponent<Renderer>().enabled = false;
                    timeSoFar = GameObject.Find("timeText2").TextMesh();
                    timeSoFar.GetComponent<Renderer>().enabled = true;
                    timeSoFar.text = "";

                    if (collectCandy.Length == 1)
                        timeSoFar.characterSize = 0.119f;

                    if (collectCandy.Length == 2)
                        timeSoFar.characterSize = 0.101f;

                    if (collectCandy.Length == 3)
                        timeSoFar.characterSize = 0.08f;

                    if (collectCandy.Length == 4)
                        timeSoFar.characterSize = 0.08f;

                    for (int i = 0; i < collectCandy.Length; i++)
                    {
                        timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";// upis broja loptica
                        if (i == 1 && (i + 1) < collectCandy.Length)
                            timeSoFar.text += "\n"; // upise drugi red
                    }
                    secondsSoFar = int.Parse(linije[idx++]);
                    startSeconds = secondsSoFar;
                }
                // Timed collect parses goals and draws unique colors as the turns form does. Its
                // first typed goal resizes timeSoFar and calls TutorialHandler rather than
                // TutorialHandler2. The seconds line follows the two skipped tier lines.
                if (tipNivoa[v] == GameTypes.CollectTime)
                {
                    // prima 20;B i parsira 
                    string[] capsule = linije[idx++].Split(';');
                    collectCandy = new CandyForCollecting[capsule.Length];
                    bool alreadyHave = false;
                    for (int i1 = 0; i1 < capsule.Length; i1++)
                    {
                        collectCandy[i1].tip = CollectTypeEnum.All;
                        // The same count-with-optional-letter rule as collect in turns applies, so
                        // '15B' yields 15 and the type for 'B'.
                        if (!int.TryParse(capsule[i1], out collectCandy[i1].number))
                        {
                            if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
                            {
                                tutorijalNededOverride = 1;
                                PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
                                timeSoFar.AdjustFontSize(false, true);
                                TutorialHandler();
                            }
                            char typeLetter = capsule[i1][capsule[i1].Length - 1];
                            collectCandy[i1].tip = Gem.ReverseTypeFromToChar(typeLetter.ToString());
                            collectCandy[i1].number = int.Parse(capsule[i1].Remove(capsule[i1].Length - 1));
                        }
                        // prima 20;B i parsira 

                        // random boja za nivo
                        do
                        {
                            alreadyHave = false;
                            collectCandy[i1].boja = Gem.RandomEnum<GemColorEnum>(0, brojRazlBoja);
                            for (int i2 = 0; i2 < i1; i2++)
                                if (collectCandy[i1].boja == collectCandy[i2].boja)
                                {
                                    alreadyHave = true;
                                    break;
                                }
                        } while (alreadyHave);
                    }
                    idx++; // Bodovi
                    idx++; // Digg level
                    timeSoFar.GetComponent<Renderer>().enabled = false;
                    timeSoFar = GameObject.Find("timeText2").TextMesh();
                    timeSoFar.GetComponent<Renderer>().enabled = true;
                    timeSoFar.text = "";

                    if (collectCandy.Length == 1)
                        timeSoFar.characterSize = 0.119f;

                    if (collectCandy.Length == 2)
                        timeSoFar.characterSize = 0.101f;

                    if (collectCandy.Length == 3)
                        timeSoFar.characterSize = 0.08f;

                    if (collectCandy.Length == 4)
                        timeSoFar.characterSize = 0.08f;

                    // Display and line breaks match collect in turns, and the seconds are read
                    // only after this text is built.
                    for (int i = 0; i < collectCandy.Length; i++)
                    {
                        timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";// upis broja loptica
                        if (i == 1 && (i + 1) < collectCandy.Length)
                            timeSoFar.text += "\n"; // upise drugi red
                    }
                    secondsSoFar = int.Parse(linije[idx++]);
                    startSeconds = secondsSoFar;
                }
                if (tipNivoa[v] == GameTypes.JellyTurns)
                {
                    movesSoFar = int.Parse(linije[idx++]);
                    startMoves = movesSoFar;
                    idx++; // Bodovi
                    idx++; // Digg level
                    GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                    timeSoFar.GetComponent<Renderer>().enabled = false;
                    timeSoFar = GameObject.Find("timeText4").TextMesh();
                    timeSoFar.GetComponent<Renderer>().enabled = true;
                    timeSoFar.text = "";
                }
                // Timed jelly reads the same three tier lines as seconds, taking the first.
                if (tipNivoa[v] == GameTypes.JellyTime)
                {
                    secondsSoFar = int.Parse(linije[idx++]);
                    startSeconds = secondsSoFar;
                    idx++; // Bodovi
                    idx++; // Digg level
                    timeSoFar.GetComponent<Renderer>().enabled = false;
                    timeSoFar = GameObject.Find("timeText4").TextMesh();
                    timeSoFar.GetComponent<Renderer>().enabled = true;
                    timeSoFar.text = "";
                }
                // Bring-down marker grid: brojVrsta lines, top row first. 'S' sets a column's
                // start row and 'E' its end row, each left at -1 if absent. Line i1 maps to row
                // brojVrsta - i1 - 1, so on 9 rows an 'E' on the last line gives row 0.
                if (tipNivoa[v] == GameTypes.BringDownTurns || tipNivoa[v] == GameTypes.BringDownTime)
                {
                    bringDownStartPos = new int[brojKolona];
                    bringDownEndPos = new int[brojKolona];
                    int countPos = 0;
                    for (int j1 = 0; j1 < brojKolona; j1++)
                    {
                        bringDownEndPos[j1] = -1;
                        bringDownStartPos[j1] = -1;
                    }

                    // A later 'S' or 'E' in the same column overwrites an earlier one, so the
                    // lowest marker wins. Every 'E' still adds to countPos, duplicates included.
                    for (int i1 = 0; i1 < brojVrsta; i1++)
                    {
                        trenutnaLinija = linije[idx++];
                        for (int j1 = 0; j1 < brojKolona; j1++)
                        {
                            if (trenutnaLinija[j1] == 'S')
                                bringDownStartPos[j1] = brojVrsta - i1 - 1;
                            else
                            {
                                if (trenutnaLinija[j1] == 'E')
                                {
                                    bringDownEndPos[j1] = brojVrsta - i1 - 1;
                                    countPos++;
                                }
                            }
                        }
                    }
                    // Drop signs are placed when fewer 'E' markers than columns were counted, and
                    // for world 2 level 17 regardless of the count. Each column with an end row
                    // gets one sign at y minus 0.9, z -3. On a 9-column board with one 'E' per
                    // column, outside that level, no signs appear.
                    if (countPos < brojKolona || ((LoadWorld == 2 && LoadLevel == 17)))
                    {
                        for (int j1 = 0; j1 < brojKolona; j1++)
                        {
                            if (bringDownEndPos[j1] > -1)
                                Instantiate(znakZaDrop, new Vector3(j1, bringDownEndPos[j1] - 0.9f, -3f), Quaternion.identity);
                        }
                    }
                }
                // Goal totals are reset for each mission and summed from the goal arrays for
                // collect, balance (both sides) and rocket missions. Dig missions only trigger
                // their one-time tutorial. totalSoFar starts equal to the total, so goals of 20
                // and 15 give 35.
                totalCollect = 0;
                if (tipNivoa[v] == GameTypes.CollectTime || tipNivoa[v] == GameTypes.CollectTurns)
                {
                    for (int j1 = 0; j1 < collectCandy.Length; j1++)
                    {
                        totalCollect += collectCandy[j1].number;
                    }
                }
                else
                {
                    if (tipNivoa[v] == GameTypes.BalanceTime || tipNivoa[v] == GameTypes.BalanceTurns)
                    {
                        // The balance tutorial sets tutorijalNededOverride to 3. Its PlayerPrefs
                        // key is written at once, so it appears only until that key exists.
                        if (!PlayerPrefs.HasKey("tutorijalBalance"))
                        {
                            Debug.Log(333333333);
                            tutorijalNededOverride = 3;
                            PlayerPrefs.SetInt("tutorijalBalance", 1);
                            TutorialHandler2();
                        }
                        for (int j1 = 0; j1 < collectCandy.Length; j1++)
                        {
                            totalCollect += collectCandy[j1].number;
                        }
                        for (int j1 = 0; j1 < collectCandy2.Length; j1++)
                        {
                            totalCollect += collectCandy2[j1].number;
                        }
                        // The scale is enabled only when balance is the first mission.
                        if (v == 0)
                            EnableScale();
                    }

                    else
                    {
                        if (tipNivoa[v] == GameTypes.DigTurns || tipNivoa[v] == GameTypes.DigTime)
                        {
                            // The dig tutorial sets tutorijalNededOverride to 4 and writes its key
                            // before the handler runs.
                            if (!PlayerPrefs.HasKey("tutorijalDig"))
                            {
                                tutorijalNededOverride = 4;
                                PlayerPrefs.SetInt("tutorijalDig", 1);
                                TutorialHandler2();
                            }
                        }
                        else
                        {
                            if (tipNivoa[v] == GameTypes.RocketTurns || tipNivoa[v] == GameTypes.RocketTime)
                            {
                                for (int j1 = 0; j1 < collectCandy.Length; j1++)
                                {
                                    totalCollect += collectCandy[j1].number;
                                }
                            }
                        }
                    }
                }
                totalSoFar = totalCollect;

                // Jelly grid: brojVrsta lines, top row first, one digit per cell, where '0' means
                // none. Digit d places a jelly gem on layer 2 (Unity's Ignore Raycast layer),
                // painted through OfarbajSe with 7 and 12 + d, and adds d to totalJelly. On 9
                // rows, a top line '0120' creates jellies at (1, 8) and (2, 8) and adds 3. Other
                // characters make int.Parse throw.
                if (tipNivoa[v] == GameTypes.JellyTime || tipNivoa[v] == GameTypes.JellyTurns)
                {
                    // jellyMatrica is separate from glavnaMatrica, so one cell can hold both a gem
                    // and a jelly.
                    jellyMatrica = new GemScript[brojKolona, brojVrsta];
                    int i2 = brojVrsta - 1;
                    for (int i1 = brojVrsta - 1; i1 >= 0; i1--)
                    {
                        trenutnaLinija = linije[idx++];
                        for (int j1 = 0; j1 < brojKolona; j1++)
                        {
                            if (trenutnaLinija[j1] != '0')
                            {
                                klon = (Instantiate(lopticaObjekat, new Vector3(j1, i2), Quaternion.identity) as GameObject).GetComponent<GemScript>();
                                klon.name = "Jelly";
                                klon.gameObject.layer = 2;
                                klon.transform.parent = lopticeHolder;
                                klon.polozajUmatrici = new Vector2(j1, i2);
                                klon.targetPolozajUmatrici = new Vector2(j1, i2);
                                klon.krecemSe = klon.cuSeKrecem = false;
                                klon.brzinaKretanja = brzinaPada;
                                klon.smerKretanja = new Vector2(0, -1);
                                klon.Path = null;
                                klon.OfarbajSe(7, 12 + int.Parse(trenutnaLinija[j1].ToString()));
                                jellyMatrica[j1, i2] = klon;
                                // totalJelly is only added to in this method, so any value it held
                                // before carries into the sum. startJelly copies the result.
                                totalJelly += int.Parse(trenutnaLinija[j1].ToString());
                            }
                        }
                        i2--;
                    }
                    startJelly = totalJelly;
                    // When IsTurnMission() is true, the count is shown with its icon quad.
                    // Otherwise the text stays empty as set above.
                    if (IsTurnMission())
                    {
                        timeSoFar.text = totalJelly.ToString() + "<quad material=1 size=60 x=0.7 y=0.7 width=0.33 height=0.33 />";
                    }
                }
            }
            else
            {
                if (startStars == (int)StarStates.DveZvezdice)
                {
                    if (tipNivoa[v] == GameTypes.DigTurns)
                    {
                        idx++; // Na koju se pokrece jelly
                        digLevel = int.Parse(linije[idx++]); // Digg level
                        currentDigLevel = digLevel;
                        idx++; // Poteza
                        movesSoFar = int.Parse(linije[idx++]);
                        firstRow = int.Parse(linije[idx++]);
                        if (startStars == (int)StarStates.JednaZvezdica && LoadWorld == 1 && LoadLevel < 6 && !PlayerPrefs.HasKey("tutorijalNivo" + LoadLevel))
                            movesSoFar = 10000;
                        startMoves = movesSoFar;
                        timeSoFar.text = (digLevel - currentDigLevel) + "/" + digLevel;
                        GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                    }
                    // Timed dig takes the dig level from the second tier line, then reads seconds
                    // and the first row. No counter text is written.
                    if (tipNivoa[v] == GameTypes.DigTime)
                    {
                        idx++; // Na koju se pokrece jelly
                        digLevel = int.Parse(linije[idx++]); // Digg level
                        currentDigLevel = digLevel;
                        idx++; // Bodovi
                        secondsSoFar = int.Parse(linije[idx++]);
                        firstRow = int.Parse(linije[idx++]);
                        startSeconds = secondsSoFar;
                    }
                    // The score target comes from the second tier line. With 1000, 2000, 3000, 25
                    // this gives 2000 and 25 moves.
                    if (tipNivoa[v] == GameTypes.PointsTurns)
                    {
                        idx++; // Na koju se pokrece jelly
                        levelScoreCap = int.Parse(linije[idx++]); // Bodovi koje zelimo od nivoa
                        idx++; // Digg level
                        movesSoFar = int.Parse(linije[idx++]);
                        startMoves = movesSoFar;
                        GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                    }
                    // Timed score reads its target from the second tier line and its seconds from
                    // the line after the three tier lines.
                    if (tipNivoa[v] == GameTypes.PointsTime)
                    {
                        idx++; // Na koju se pokrece jelly
                        levelScoreCap = int.Parse(linije[idx++]); // Bodovi koje zelimo od nivoa
                        idx++; // Digg level
                        secondsSoFar = int.Parse(linije[idx++]);
                        startSeconds = secondsSoFar;
                    }
                    // The shared count line comes first, then the move limit from the second of
                    // the three tier lines. The other two tier lines are skipped.
                    if (tipNivoa[v] == GameTypes.BringDownTurns)
                    {
                        bringDownNumberToSpawn += bringDownNumber = int.Parse(linije[idx++]); // Broj koliko za bring down
                        idx++; // Na koju se pokrece jelly
                        startBringDown = bringDownNumber;
                        movesSoFar = int.Parse(linije[idx++]);
                        startMoves = movesSoFar;
                        GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                        idx++; // Vreme
                        timeSoFar.GetComponent<Renderer>().enabled = false;
                        timeSoFar = GameObject.Find("timeText3").TextMesh();
                        timeSoFar.GetComponent<Renderer>().enabled = true;
                        timeSoFar.text = bringDownNumber + "<quad material=1 size=60 x=0 y=0 width=1 height=1 />";
                    }
                    // The count is followed by a skipped first tier line, seconds from the second
                    // tier line and a skipped third. The clock text is built the same way as in
                    // the one-star branch.
                    if (tipNivoa[v] == GameTypes.BringDownTime)
                    {
                        bringDownNumberToSpawn += bringDownNumber = int.Parse(linije[idx++]); // Broj koliko za bring down
                        idx++; // Na koju se pokrece jelly
                        secondsSoFar = int.Parse(linije[idx++]);
                        startBringDown = bringDownNumber;
                        startSeconds = secondsSoFar;
                        idx++; // Poteza
                        timeSoFar.GetComponent<Renderer>().enabled = false;
                        timeSoFar = GameObject.Find("timeText3").TextMesh();
                        timeSoFar.GetComponent<Renderer>().enabled = true;
                        string prefix = bringDownNumber + "<quad material=1 size=60 x=0 y=0 width=1 height=1 />";
                        var builder = new StringBuilder();
                        int minutes = secondsSoFar / 60;
                        int seconds = secondsSoFar % 60;
                        if (minutes < 10)
                            builder.Append(prefix).Append("\n").Append("0").Append(minutes); // prikaz na pocetku
                        else
                            builder.Append(prefix).Append("\n").Append(minutes);

                        if (seconds < 10)
                            builder.Append(":").Append("0").Append(seconds);
                        else
                            builder.Append(":").Append(seconds);

                        timeSoFar.text = builder + "";// upis broja sekundi
                    }
                    // Collect goals come from the second tier line. This tier shows no special-gem
                    // tutorial and sets no font size, so the TextMesh keeps its existing
                    // characterSize.
                    if (tipNivoa[v] == GameTypes.CollectTurns)
                    {
                        idx++; // Na koju se pokrece jelly
                        string[] capsule = linije[idx++].Split(';');
                        collectCandy = new CandyForCollecting[capsule.Length];
                        bool alreadyHave = false;
                        for (int i1 = 0; i1 < capsule.Length; i1++)
                        {
                            collectCandy[i1].tip = CollectTypeEnum.All;
                            if (!int.TryParse(capsule[i1], out collectCandy[i1].number))
                            {
                                char typeLetter = capsule[i1][capsule[i1].Length - 1];
                                collectCandy[i1].tip = Gem.ReverseTypeFromToChar(typeLetter.ToString());
                                collectCandy[i1].number = int.Parse(capsule[i1].Remove(capsule[i1].Length - 1));
                            }
                            // prima 20;B i parsira 

                            // random boja za nivo
                            do
                            {
                                alreadyHave = false;
                                collectCandy[i1].boja = Gem.RandomEnum<GemColorEnum>(0, brojRazlBoja);
                                for (int i2 = 0; i2 < i1; i2++)
                                    if (collectCandy[i1].boja == collectCandy[i2].boja)
                                    {
                                        alreadyHave = true;
                                        break;
                                    }
                            } while (alreadyHave);
                        }
                        idx++; // Digg level
                        movesSoFar = int.Parse(linije[idx++]);
                        startMoves = movesSoFar;
                        GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                        timeSoFar.GetComponent<Renderer>().enabled = false;
                        timeSoFar = GameObject.Find("timeText2").TextMesh();
                        timeSoFar.GetComponent<Renderer>().enabled = true;
                        timeSoFar.text = "";
                        for (int i = 0; i < collectCandy.Length; i++)
                        {
                            timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";// upis broja loptica
                            if (i == 1 && (i + 1) < collectCandy.Length)
                                timeSoFar.text += "\n"; // upise drugi red
                        }
                    }
                    // Timed collect takes its goals from the second tier line. The seconds are
                    // read after the display, from the line after the skipped third tier line.
                    if (tipNivoa[v] == GameTypes.CollectTime)
                    {
                        idx++; // Na koju se pokrece jelly
                        // prima 20;B i parsira 
                        string[] capsule = linije[idx++].Split(';');
                        collectCandy = new CandyForCollecting[capsule.Length];
                        bool alreadyHave = false;
                        for (int i1 = 0; i1 < capsule.Length; i1++)
                        {
                            collectCandy[i1].tip = CollectTypeEnum.All;
                            if (!int.TryParse(capsule[i1], out collectCandy[i1].number))
                            {
                                char typeLetter = capsule[i1][capsule[i1].Length - 1];
                                collectCandy[i1].tip = Gem.ReverseTypeFromToChar(typeLetter.ToString());
                                collectCandy[i1].number = int.Parse(capsule[i1].Remove(capsule[i1].Length - 1));
                            }

                            // random boja za nivo
                            do
                            {
                                alreadyHave = false;
                                collectCandy[i1].boja = Gem.RandomEnum<GemColorEnum>(0, brojRazlBoja);
                                for (int i2 = 0; i2 < i1; i2++)
                                    if (collectCandy[i1].boja == collectCandy[i2].boja)
                                    {
                                        alreadyHave = true;
                                        break;
                                    }
                            } while (alreadyHave);
                        }
                        idx++; // Digg level
                        timeSoFar.GetComponent<Renderer>().enabled = false;
                        timeSoFar = GameObject.Find("timeText2").TextMesh();
                        timeSoFar.GetComponent<Renderer>().enabled = true;
                        timeSoFar.text = "";
                        for (int i = 0; i < collectCandy.Length; i++)
                        {
                            timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";// upis broja loptica
                            if (i == 1 && (i + 1) < collectCandy.Length)
                                timeSoFar.text += "\n"; // upise drugi red
                        }
                        secondsSoFar = int.Parse(linije[idx++]);
                        startSeconds = secondsSoFar;
                    }
                    // Balance goals come from the second tier line and follow the one-star rules
                    // for the '/' split, unique colors across both sides, and the one-time
                    // tutorial. Then the third tier line is skipped and seconds and the maximum
                    // gap are read.
                    if (tipNivoa[v] == GameTypes.BalanceTime)
                    {
                        idx++; // Na koju se pokrece jelly
                        // prima 20;B/20;B i parsira 
                        string[] capsule = linije[idx++].Split('/');
                        string[] cap1 = capsule[0].Split(';');
                        string[] cap2 = capsule[1].Split(';');
                        collectCandy = new CandyForCollecting[cap1.Length];
                        collectCandy2 = new CandyForCollecting[cap2.Length];
                        bool alreadyHave = false;
                        for (int i1 = 0; i1 < cap1.Length; i1++)
                        {
                            collectCandy[i1].tip = CollectTypeEnum.All;
                            // prima 20;B i parsira 
                            if (!int.TryParse(cap1[i1], out collectCandy[i1].number))
                            {
                                Debug.Log(333333333);
                                if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
                                {
                                    Debug.Log(333333333);
                                    tutorijalNededOverride = 1;
                                    PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
                                    TutorialHandler2();
                                }
                                char typeLetter = cap1[i1][cap1[i1].Length - 1];
                                collectCandy[i1].tip = Gem.ReverseTypeFromToChar(typeLetter.ToString());
                                collectCandy[i1].number = int.Parse(cap1[i1].Remove(cap1[i1].Length - 1));
                            }

                            // random boja za nivo
                            do
                            {
                                alreadyHave = false;
                                collectCandy[i1].boja = Gem.RandomEnum<GemColorEnum>(0, brojRazlBoja);
                                for (int i2 = 0; i2 < i1; i2++)
                                    if (collectCandy[i1].boja == collectCandy[i2].boja)
                                    {
                                        alreadyHave = true;
                                        break;
                                    }
                            } while (alreadyHave);
                        }
                        for (int i1 = 0; i1 < cap2.Length; i1++)
                        {
                            collectCandy2[i1].tip = CollectTypeEnum.All;
                            // prima 20;B i parsira 
                            if (!int.TryParse(cap2[i1], out collectCandy2[i1].number))
                            {
                                Debug.Log(333333333);
                                if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
                                {
                                    Debug.Log(333333333);
                                    tutorijalNededOverride = 1;
                                    PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
                                    TutorialHandler2();
                                }
                                char typeLetter = cap2[i1][cap2[i1].Length - 1];
                                collectCandy2[i1].tip = Gem.ReverseTypeFromToChar(typeLetter.ToString());
                                collectCandy2[i1].number = int.Parse(cap2[i1].Remove(cap2[i1].Length - 1));
                            }

                            // random boja za nivo
                            do
                            {
                                alreadyHave = false;
                                collectCandy2[i1].boja = Gem.RandomEnum<GemColorEnum>(0, brojRazlBoja);
                                // The combined index checks earlier second-side goals and then
                                // every first-side goal, exactly as in the one-star branch.
                                for (int i2 = 0; i2 < i1 + collectCandy.Length; i2++)
                                {
                                    if (i2 < i1)
                                    {
                                        if (collectCandy2[i1].boja == collectCandy2[i2].boja)
                                        {
                                            alreadyHave = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (collectCandy2[i1].boja == collectCandy[i2 - i1].boja)
                                        {
                                            alreadyHave = true;
                                            break;
                                        }
                                    }
                                }
                            } while (alreadyHave);
                        }
                        idx++; // Digg level
                        secondsSoFar = int.Parse(linije[idx++]);
                        maxBalanceGap = int.Parse(linije[idx++]);
                        startSeconds = secondsSoFar;
                        // Shows the current movesSoFar even though this timed branch reads no move
                        // count.
                        GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                        timeSoFar.GetComponent<Renderer>().enabled = false;
                        timeSoFar = GameObject.Find("timeText2").TextMesh();
                        timeSoFar.GetComponent<Renderer>().enabled = true;
                        timeSoFar.text = "";

                        if (collectCandy.Length + collectCandy2.Length == 2)
                            timeSoFar.characterSize = 0.101f;

                        if (collectCandy.Length + collectCandy2.Length == 3)
                            timeSoFar.characterSize = 0.08f;

                        if (collectCandy.Length + collectCandy2.Length == 4)
                            timeSoFar.characterSize = 0.08f;

                        if (collectCandy.Length + collectCandy2.Length == 5)
                            timeSoFar.characterSize = 0.063f;

                        if (collectCandy.Length + collectCandy2.Length == 6)
                            timeSoFar.characterSize = 0.06f;

                        for (int i = 0; i < collectCandy.Length; i++)
                        {
                            timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";// upis broja loptica
                            if (collectCandy.Length > 4)
                            {
                                if (i == 2)
                                    timeSoFar.text += "\n"; // upise drugi red
                            }
                            else
                            {
                                if (collectCandy.Length >= 3 && i == 1)
                                    timeSoFar.text += "\n"; // upise drugi red
                            }
                        }
                        timeSoFar.text += "\n";
                        for (int i = 0; i < collectCandy2.Length; i++)
                        {
                            timeSoFar.text += collectCandy2[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy2[i].boja, collectCandy2[i].tip) + " y=" + ColorNumbersY(collectCandy2[i].boja, collectCandy2[i].tip) + " width=" + ColorNumbersWidth(collectCandy2[i].boja, collectCandy2[i].tip) + " height=" + ColorNumbersHeight(collectCandy2[i].boja, collectCandy2[i].tip) + " /> ";// upis broja loptica

                            if (collectCandy2.Length > 4)
                            {
                                if (i == 2)
                                    timeSoFar.text += "\n"; // upise drugi red
                            }
                            else
                            {
                                if (collectCandy2.Length >= 3 && i == 1)
                                    timeSoFar.text += "\n"; // upise drugi red
                            }
                        }
                    }
                    // Balance in turns takes the second tier line and reads moves and then the
                    // maximum gap after the skipped third line.
                    if (tipNivoa[v] == GameTypes.BalanceTurns)
                    {
                        idx++; // Na koju se pokrece jelly
                        // prima 20;B/20;B i parsira 
                        string[] capsule = linije[idx++].Split('/');
                        string[] cap1 = capsule[0].Split(';');
                        string[] cap2 = capsule[1].Split(';');
                        collectCandy = new CandyForCollecting[cap1.Length];
                        collectCandy2 = new CandyForCollecting[cap2.Length];
                        bool alreadyHave = false;
                        for (int i1 = 0; i1 < cap1.Length; i1++)
                        {
                            collectCandy[i1].tip = CollectTypeEnum.All;
                            if (!int.TryParse(cap1[i1], out collectCandy[i1].number))
                            {
                                Debug.Log(333333333);
                                if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
                                {
                                    Debug.Log(333333333);
                                    tutorijalNededOverride = 1;
                                    PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
                                    TutorialHandler2();
                                }
                                char typeLetter = cap1[i1][cap1[i1].Length - 1];
                                collectCandy[i1].tip = Gem.ReverseTypeFromToChar(typeLetter.ToString());
                                collectCandy[i1].number = int.Parse(cap1[i1].Remove(cap1[i1].Length - 1));
                            }
                            // prima 20;B i parsira 

                            // random boja za nivo
                            do
                            {
                                alreadyHave = false;
                                collectCandy[i1].boja = Gem.RandomEnum<GemColorEnum>(0, brojRazlBoja);
                                for (int i2 = 0; i2 < i1; i2++)
                                    if (collectCandy[i1].boja == collectCandy[i2].boja)
                                    {
                                        alreadyHave = true;
                                        break;
                                    }
                            } while (alreadyHave);
                        }
                        for (int i1 = 0; i1 < cap2.Length; i1++)
                        {
                            collectCandy2[i1].tip = CollectTypeEnum.All;
                            // prima 20;B i parsira 
                            if (!int.TryParse(cap2[i1], out collectCandy2[i1].number))
                            {
                                Debug.Log(333333333);
                                if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
                                {
                                    Debug.Log(333333333);
                                    tutorijalNededOverride = 1;
                                    PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
                                    TutorialHandler2();
                                }
                                char typeLetter = cap2[i1][cap2[i1].Length - 1];
                                collectCandy2[i1].tip = Gem.ReverseTypeFromToChar(typeLetter.ToString());
                                collectCandy2[i1].number = int.Parse(cap2[i1].Remove(cap2[i1].Length - 1));
                            }

                            // random boja za nivo
                            do
                            {
                                alreadyHave = false;
                                collectCandy2[i1].boja = Gem.RandomEnum<GemColorEnum>(0, brojRazlBoja);
                                // Second-side colors must again avoid all earlier goals on both
                                // sides, so the sides' combined size must fit the available
                                // colors.
                                for (int i2 = 0; i2 < i1 + collectCandy.Length; i2++)
                                {
                                    if (i2 < i1)
                                    {
                                        if (collectCandy2[i1].boja == collectCandy2[i2].boja)
                                        {
                                            alreadyHave = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (collectCandy2[i1].boja == collectCandy[i2 - i1].boja)
                                        {
                                            alreadyHave = true;
                                            break;
                                        }
                                    }
                                }
                            } while (alreadyHave);
                        }
                        idx++; // Digg level
                        movesSoFar = int.Parse(linije[idx++]);
                        maxBalanceGap = int.Parse(linije[idx++]);
                        startMoves = movesSoFar;
                        GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                        timeSoFar.GetComponent<Renderer>().enabled = false;
                        timeSoFar = GameObject.Find("timeText2").TextMesh();
                        timeSoFar.GetComponent<Renderer>().enabled = true;
                        timeSoFar.text = "";

                        if (collectCandy.Length + collectCandy2.Length == 2)
                            timeSoFar.characterSize = 0.101f;

                        if (collectCandy.Length + collectCandy2.Length == 3)
                            timeSoFar.characterSize = 0.08f;

                        if (collectCandy.Length + collectCandy2.Length == 4)
                            timeSoFar.characterSize = 0.08f;

                        if (collectCandy.Length + collectCandy2.Length == 5)
                            timeSoFar.characterSize = 0.063f;

                        if (collectCandy.Length + collectCandy2.Length == 6)
                            timeSoFar.characterSize = 0.06f;

                        for (int i = 0; i < collectCandy.Length; i++)
                        {
                            timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";// upis broja loptica
                            if (collectCandy.Length > 4)
                            {
                                if (i == 2)
                                    timeSoFar.text += "\n"; // upise drugi red
                            }
                            else
                            {
                                if (collectCandy.Length >= 3 && i == 1)
                                    timeSoFar.text += "\n"; // upise drugi red
                            }
                        }
                        timeSoFar.text += "\n";
                        for (int i = 0; i < collectCandy2.Length; i++)
                        {
                            timeSoFar.text += collectCandy2[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy2[i].boja, collectCandy2[i].tip) + " y=" + ColorNumbersY(collectCandy2[i].boja, collectCandy2[i].tip) + " width=" + ColorNumbersWidth(collectCandy2[i].boja, collectCandy2[i].tip) + " height=" + ColorNumbersHeight(collectCandy2[i].boja, collectCandy2[i].tip) + " /> ";// upis broja loptica

                            if (collectCandy2.Length > 4)
                            {
                                if (i == 2)
                                    timeSoFar.text += "\n"; // upise drugi red
                            }
                            else
                            {
                                if (collectCandy2.Length >= 3 && i == 1)
                                    timeSoFar.text += "\n"; // upise drugi red
                            }
                        }
                    }
                    // Rocket goals come from the second tier line as plain counts of type Rocket.
                    // This tier has no rocket tutorial, and the move line follows the skipped
                    // third tier line.
                    if (tipNivoa[v] == GameTypes.RocketTurns)
                    {
                        idx++; // Na koju se pokrece jelly
                        string[] capsule = linije[idx++].Split(';');
                        collectCandy = new CandyForCollecting[capsule.Length];
                        for (int i1 = 0; i1 < capsule.Length; i1++)
                        {
                            // prima 20;B i parsira 
                            collectCandy[i1].tip = CollectTypeEnum.Rocket;
                            collectCandy[i1].number = int.Parse(capsule[i1]);
                        }
                        idx++; // Digg level
                        movesSoFar = int.Parse(linije[idx++]);
                        startMoves = movesSoFar;
                        GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                        timeSoFar.GetComponent<Renderer>().enabled = false;
                        timeSoFar = GameObject.Find("timeText2").TextMesh();
                        timeSoFar.GetComponent<Renderer>().enabled = true;
                        timeSoFar.text = "";

                        if (collectCandy.Length == 1)
                            timeSoFar.characterSize = 0.119f;

                        if (collectCandy.Length == 2)
                            timeSoFar.characterSize = 0.101f;

                        if (collectCandy.Length == 3)
                            timeSoFar.characterSize = 0.08f;

                        if (collectCandy.Length == 4)
                            timeSoFar.characterSize = 0.08f;

                        for (int i = 0; i < collectCandy.Length; i++)
                        {
                            timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";// upis broja loptica
                            if (i == 1 && (i + 1) < collectCandy.Length)
                                timeSoFar.text += "\n"; // upise drugi red
                        }
                    }
                    // Timed rockets take their goals from the second tier line. The skipped third
                    // tier line and the seconds line are read only after the display is built.
                    if (tipNivoa[v] == GameTypes.RocketTime)
                    {
                        idx++; // Na koju se pokrece jelly
                        string[] capsule = linije[idx++].Split(';');
                        collectCandy = new CandyForCollecting[capsule.Length];
                        for (int i = 0; i < capsule.Length; i++)
                        {
                            collectCandy[i].tip = CollectTypeEnum.Rocket;
                            // prima 20;B i parsira 
                            collectCandy[i].number = int.Parse(capsule[i]);
                        }
                        timeSoFar.GetComponent<Renderer>().enabled = false;
                        timeSoFar = GameObject.Find("timeText2").TextMesh();
                        timeSoFar.GetComponent<Renderer>().enabled = true;
                        timeSoFar.text = "";

                        if (collectCandy.Length == 1)
                            timeSoFar.characterSize = 0.119f;

                        if (collectCandy.Length == 2)
                            timeSoFar.characterSize = 0.101f;

                        if (collectCandy.Length == 3)
                            timeSoFar.characterSize = 0.08f;

                        if (collectCandy.Length == 4)
                            timeSoFar.characterSize = 0.08f;

                        for (int i = 0; i < collectCandy.Length; i++)
                        {
                            timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";// upis broja loptica
                            if (i == 1 && (i + 1) < collectCandy.Length)
                                timeSoFar.text += "\n"; // upise drugi red
                        }
                        idx++; // Digg level
                        secondsSoFar = int.Parse(linije[idx++]);
                        startSeconds = secondsSoFar;
                    }
                    // Jelly in turns takes its move limit from the second of the three tier lines.
                    if (tipNivoa[v] == GameTypes.JellyTurns)
                    {
                        idx++; // Na koju se pokrece jelly
                        movesSoFar = int.Parse(linije[idx++]);
                        startMoves = movesSoFar;
                        idx++; // Digg level
                        timeSoFar.GetComponent<Renderer>().enabled = false;
                        timeSoFar = GameObject.Find("timeText4").TextMesh();
                        timeSoFar.GetComponent<Renderer>().enabled = true;
                        timeSoFar.text = "";

                        GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                    }
                    // Timed jelly takes its seconds from the second of the three tier lines.
                    if (tipNivoa[v] == GameTypes.JellyTime)
                    {
                        idx++; // Na koju se pokrece jelly
                        secondsSoFar = int.Parse(linije[idx++]);
                        startSeconds = secondsSoFar;
                        idx++; // Digg level
                        timeSoFar.GetComponent<Renderer>().enabled = false;
                        timeSoFar = GameObject.Find("timeText4").TextMesh();
                        timeSoFar.GetComponent<Renderer>().enabled = true;
                        timeSoFar.text = "";
                    }
                    // The bring-down marker grid is read as in the one-star branch and directly
                    // follows the mission's tier lines.
                    if (tipNivoa[v] == GameTypes.BringDownTurns || tipNivoa[v] == GameTypes.BringDownTime)
                    {
                        bringDownStartPos = new int[brojKolona];
                        bringDownEndPos = new int[brojKolona];
                        int countPos = 0;
                        for (int j1 = 0; j1 < brojKolona; j1++)
                        {
                            bringDownEndPos[j1] = -1;
                            bringDownStartPos[j1] = -1;
                        }

                        for (int i1 = 0; i1 < brojVrsta; i1++)
                        {
                            trenutnaLinija = linije[idx++];
                            for (int j1 = 0; j1 < brojKolona; j1++)
                            {
                                if (trenutnaLinija[j1] == 'S')
                                    bringDownStartPos[j1] = brojVrsta - i1 - 1;
                                else
                                {
                                    if (trenutnaLinija[j1] == 'E')
                                    {
                                        bringDownEndPos[j1] = brojVrsta - i1 - 1;
                                        countPos++;
                                    }
                                }
                            }
                        }
                        if (countPos < brojKolona || ((LoadWorld == 2 && LoadLevel == 17)))
                        {
                            for (int j1 = 0; j1 < brojKolona; j1++)
                            {
                                if (bringDownEndPos[j1] > -1)
                                    Instantiate(znakZaDrop, new Vector3(j1, bringDownEndPos[j1] - 0.9f, -3f), Quaternion.identity);
                            }
                        }
                    }
                    // Goal totals and the one-time balance and dig tutorials work as in the
                    // one-star branch.
                    totalCollect = 0;
                    if (tipNivoa[v] == GameTypes.CollectTime || tipNivoa[v] == GameTypes.CollectTurns)
                    {
                        for (int j1 = 0; j1 < collectCandy.Length; j1++)
                        {
                            totalCollect += collectCandy[j1].number;
                        }
                    }
                    else
                    {
                        if (tipNivoa[v] == GameTypes.BalanceTime || tipNivoa[v] == GameTypes.BalanceTurns)
                        {
                            if (!PlayerPrefs.HasKey("tutorijalBalance"))
                            {
                                Debug.Log(333333333);
                                tutorijalNededOverride = 3;
                                PlayerPrefs.SetInt("tutorijalBalance", 1);
                                TutorialHandler2();
                            }
                            for (int j1 = 0; j1 < collectCandy.Length; j1++)
                            {
                                totalCollect += collectCandy[j1].number;
                            }
                            for (int j1 = 0; j1 < collectCandy2.Length; j1++)
                            {
                                totalCollect += collectCandy2[j1].number;
                            }
                            if (v == 0)
                                EnableScale();
                        }

                        else
                        {
                            if (tipNivoa[v] == GameTypes.DigTurns || tipNivoa[v] == GameTypes.DigTime)
                            {
                                if (!PlayerPrefs.HasKey("tutorijalDig"))
                                {
                                    tutorijalNededOverride = 4;
                                    PlayerPrefs.SetInt("tutorijalDig", 1);
                                    TutorialHandler2();
                                }
                            }
                            else
                            {
                                if (tipNivoa[v] == GameTypes.RocketTurns || tipNivoa[v] == GameTypes.RocketTime)
                                {
                                    for (int j1 = 0; j1 < collectCandy.Length; j1++)
                                    {
                                        totalCollect += collectCandy[j1].number;
                                    }
                                }
                            }
                        }
                    }
                    totalSoFar = totalCollect;

                    // The jelly grid follows the same format and top-row-first order as in the
                    // one-star branch.
                    if (tipNivoa[v] == GameTypes.JellyTime || tipNivoa[v] == GameTypes.JellyTurns)
                    {
                        jellyMatrica = new GemScript[brojKolona, brojVrsta];
                        int i2 = brojVrsta - 1;
                        for (int i1 = brojVrsta - 1; i1 >= 0; i1--)
                        {
                            trenutnaLinija = linije[idx++];
                            for (int j1 = 0; j1 < brojKolona; j1++)
                            {
                                // The character is compared as a string here, which has the same
                                // effect as the char comparison in the one-star branch.
                                if (trenutnaLinija[j1].ToString() != "0")
                                {
                                    klon = (Instantiate(lopticaObjekat, new Vector3(j1, i2), Quaternion.identity) as GameObject).GetComponent<GemScript>();
                                    klon.name = "Jelly";
                                    klon.gameObject.layer = 2;
                                    klon.transform.parent = lopticeHolder;
                                    klon.polozajUmatrici = new Vector2(j1, i2);
                                    klon.targetPolozajUmatrici = new Vector2(j1, i2);
                                    klon.krecemSe = klon.cuSeKrecem = false;
                                    klon.brzinaKretanja = brzinaPada;
                                    klon.smerKretanja = new Vector2(0, -1);
                                    klon.Path = null;
                                    klon.OfarbajSe(7, 12 + int.Parse(trenutnaLinija[j1].ToString()));
                                    jellyMatrica[j1, i2] = klon;
                                    totalJelly += int.Parse(trenutnaLinija[j1].ToString());
                                }
                            }
                            i2--;
                        }
                        startJelly = totalJelly;
                        if (IsTurnMission())
                        {
                            timeSoFar.text = totalJelly.ToString() + "<quad material=1 size=60 x=0.7 y=0.7 width=0.33 height=0.33 />";
                        }
                    }
                }
                else
                {
                    if (startStars == (int)StarStates.TriZvezdice)
                    {
                        if (tipNivoa[v] == GameTypes.DigTurns)
                        {
                            idx++; // Na koju se pokrece jelly
                            idx++; // Tri zvezdice
                            digLevel = int.Parse(linije[idx++]); // Digg level
                            currentDigLevel = digLevel;
                            movesSoFar = int.Parse(linije[idx++]);
                            firstRow = int.Parse(linije[idx++]);
                            if (startStars == (int)StarStates.JednaZvezdica && LoadWorld == 1 && LoadLevel < 6 && !PlayerPrefs.HasKey("tutorijalNivo" + LoadLevel))
                                movesSoFar = 10000;
                            startMoves = movesSoFar;
                            GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                            timeSoFar.text = (digLevel - currentDigLevel) + "/" + digLevel;
                        }
                        // Timed dig reads the dig level from the third tier line, then seconds and
                        // the first row.
                        if (tipNivoa[v] == GameTypes.DigTime)
                        {
                            idx++; // Na koju se pokrece jelly
                            idx++; // Tri zvezde
                            digLevel = int.Parse(linije[idx++]); // Digg level
                            currentDigLevel = digLevel;
                            secondsSoFar = int.Parse(linije[idx++]);
                            firstRow = int.Parse(linije[idx++]);
                            startSeconds = secondsSoFar;
                        }
                        // The score target is the third tier line. With 1000, 2000, 3000, 25 this
                        // gives 3000 and 25 moves.
                        if (tipNivoa[v] == GameTypes.PointsTurns)
                        {
                            idx++; // Na koju se pokrece jelly
                            idx++; // Tri zvezdice
                            levelScoreCap = int.Parse(linije[idx++]); // Bodovi koje zelimo od nivoa
                            movesSoFar = int.Parse(linije[idx++]);
                            startMoves = movesSoFar;
                            GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                        }
                        if (tipNivoa[v] == GameTypes.PointsTime)
                        {
                            idx++; // Na koju se pokrece jelly
                            idx++; // Tri zvezdice
                            levelScoreCap = int.Parse(linije[idx++]); // Bodovi koje zelimo od nivoa
                            secondsSoFar = int.Parse(linije[idx++]);
                            startSeconds = secondsSoFar;
                        }
                        // After the count line, two tier lines are skipped and the third holds the
                        // move limit.
                        if (tipNivoa[v] == GameTypes.BringDownTurns)
                        {
                            bringDownNumberToSpawn += bringDownNumber = int.Parse(linije[idx++]); // Broj koliko za bring down
                            idx++; // Na koju se pokrece jelly
                            idx++; // Tri zvezdice
                            startBringDown = bringDownNumber;
                            movesSoFar = int.Parse(linije[idx++]);
                            startMoves = movesSoFar;
                            GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                            timeSoFar.GetComponent<Renderer>().enabled = false;
                            timeSoFar = GameObject.Find("timeText3").TextMesh();
                            timeSoFar.GetComponent<Renderer>().enabled = true;
                            timeSoFar.text = bringDownNumber + "<quad material=1 size=60 x=0 y=0 width=1 height=1 />";
                        }
                        // After the count line, two tier lines are skipped and the third holds the
                        // seconds. The clock text is built as in the other tiers.
                        if (tipNivoa[v] == GameTypes.BringDownTime)
                        {
                            bringDownNumberToSpawn += bringDownNumber = int.Parse(linije[idx++]); // Broj koliko za bring down
                            idx++; // Na koju se pokrece jelly
                            idx++; // Tri zvezdice
                            secondsSoFar = int.Parse(linije[idx++]);
                            startBringDown = bringDownNumber;
                            startSeconds = secondsSoFar;
                            timeSoFar.GetComponent<Renderer>().enabled = false;
                            timeSoFar = GameObject.Find("timeText3").TextMesh();
                            timeSoFar.GetComponent<Renderer>().enabled = true;
                            string prefix = bringDownNumber + "<quad material=1 size=60 x=0 y=0 width=1 height=1 />";
                            var builder = new StringBuilder();
                            int minutes = secondsSoFar / 60;
                            int seconds = secondsSoFar % 60;
                            if (minutes < 10)
                                builder.Append(prefix).Append("\n").Append("0").Append(minutes); // prikaz na pocetku
                            else
                                builder.Append(prefix).Append("\n").Append(minutes);

                            if (seconds < 10)
                                builder.Append(":").Append("0").Append(seconds);
                            else
                                builder.Append(":").Append(seconds);

                            timeSoFar.text = builder + "";// upis broja sekundi
                        }
                        // Collect goals come from the third tier line and are followed directly by
                        // the move line. This tier shows no tutorial and sets no font size.
                        if (tipNivoa[v] == GameTypes.CollectTurns)
                        {
                            idx++; // Na koju se pokrece jelly
                            idx++; // Tri zvezdice
                            string[] capsule = linije[idx++].Split(';');
                            collectCandy = new CandyForCollecting[capsule.Length];
                            bool alreadyHave = false;
                            for (int i1 = 0; i1 < capsule.Length; i1++)
                            {
                                collectCandy[i1].tip = CollectTypeEnum.All;
                                if (!int.TryParse(capsule[i1], out collectCandy[i1].number))
                                {
                                    char typeLetter = capsule[i1][capsule[i1].Length - 1];
                                    collectCandy[i1].tip = Gem.ReverseTypeFromToChar(typeLetter.ToString());
                                    collectCandy[i1].number = int.Parse(capsule[i1].Remove(capsule[i1].Length - 1));
                                }
                                // prima 20;B i parsira 

                                // random boja za nivo
                                do
                                {
                                    alreadyHave = false;
                                    collectCandy[i1].boja = Gem.RandomEnum<GemColorEnum>(0, brojRazlBoja);
                                    for (int i2 = 0; i2 < i1; i2++)
                                        if (collectCandy[i1].boja == collectCandy[i2].boja)
                                        {
                                            alreadyHave = true;
                                            break;
                                        }
                                } while (alreadyHave);
                            }
                            movesSoFar = int.Parse(linije[idx++]);
                            startMoves = movesSoFar;
                            GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                            timeSoFar.GetComponent<Renderer>().enabled = false;
                            timeSoFar = GameObject.Find("timeText2").TextMesh();
                            timeSoFar.GetComponent<Renderer>().enabled = true;
                            timeSoFar.text = "";
                            for (int i = 0; i < collectCandy.Length; i++)
                            {
                                timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";// upis broja loptica
                                if (i == 1 && (i + 1) < collectCandy.Length)
                                    timeSoFar.text += "\n"; // upise drugi red
                            }
                        }
                        // Timed collect takes its goals from the third tier line. The seconds line
                        // comes straight after it and is read only once the display is built.
                        if (tipNivoa[v] == GameTypes.CollectTime)
                        {
                            idx++; // Na koju se pokrece jelly
                            idx++; // Tri zvezde
                            string[] capsule = linije[idx++].Split(';');
                            collectCandy = new CandyForCollecting[capsule.Length];
                            bool alreadyHave = false;
                            for (int i1 = 0; i1 < capsule.Length; i1++)
                            {
                                collectCandy[i1].tip = CollectTypeEnum.All;
                                if (!int.TryParse(capsule[i1], out collectCandy[i1].number))
                                {
                                    char typeLetter = capsule[i1][capsule[i1].Length - 1];
                                    collectCandy[i1].tip = Gem.ReverseTypeFromToChar(typeLetter.ToString());
                                    collectCandy[i1].number = int.Parse(capsule[i1].Remove(capsule[i1].Length - 1));
                                }
                                // prima 20;B i parsira 

                                // random boja za nivo
                                do
                                {
                                    alreadyHave = false;
                                    collectCandy[i1].boja = Gem.RandomEnum<GemColorEnum>(0, brojRazlBoja);
                                    for (int i2 = 0; i2 < i1; i2++)
                                        if (collectCandy[i1].boja == collectCandy[i2].boja)
                                        {
                                            alreadyHave = true;
                                            break;
                                        }
                                } while (alreadyHave);
                            }
                            timeSoFar.GetComponent<Renderer>().enabled = false;
                            timeSoFar = GameObject.Find("timeText2").TextMesh();
                            timeSoFar.GetComponent<Renderer>().enabled = true;
                            timeSoFar.text = "";
                            for (int i = 0; i < collectCandy.Length; i++)
                            {
                                timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";// upis broja loptica
                                if (i == 1 && (i + 1) < collectCandy.Length)
                                    timeSoFar.text += "\n"; // upise drugi red
                            }
                            secondsSoFar = int.Parse(linije[idx++]);
                            startSeconds = secondsSoFar;
                        }
                        // Balance goals come from the third tier line, followed by seconds and the
                        // maximum gap. The color and tutorial rules match the other tiers.
                        if (tipNivoa[v] == GameTypes.BalanceTime)
                        {
                            idx++; // Na koju se pokrece jelly
                            idx++; // Tri zvezde
                            // prima 20;B/20;B i parsira 
                            string[] capsule = linije[idx++].Split('/');
                            string[] cap1 = capsule[0].Split(';');
                            string[] cap2 = capsule[1].Split(';');
                            collectCandy = new CandyForCollecting[cap1.Length];
                            collectCandy2 = new CandyForCollecting[cap2.Length];
                            bool alreadyHave = false;
                            for (int i1 = 0; i1 < cap1.Length; i1++)
                            {
                                collectCandy[i1].tip = CollectTypeEnum.All;
                                // prima 20;B i parsira 
                                if (!int.TryParse(cap1[i1], out collectCandy[i1].number))
                                {
                                    Debug.Log(333333333);
                                    if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
                                    {
                                        Debug.Log(333333333);
                                        tutorijalNededOverride = 1;
                                        PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
                                        TutorialHandler2();
                                    }
                                    char typeLetter = cap1[i1][cap1[i1].Length - 1];
                                    collectCandy[i1].tip = Gem.ReverseTypeFromToChar(typeLetter.ToString());
                                    collectCandy[i1].number = int.Parse(cap1[i1].Remove(cap1[i1].Length - 1));
                                }

                                // random boja za nivo
                                do
                                {
                                    alreadyHave = false;
                                    collectCandy[i1].boja = Gem.RandomEnum<GemColorEnum>(0, brojRazlBoja);
                                    for (int i2 = 0; i2 < i1; i2++)
                                        if (collectCandy[i1].boja == collectCandy[i2].boja)
                                        {
                                            alreadyHave = true;
                                            break;
                                        }
                                } while (alreadyHave);
                            }
                            for (int i1 = 0; i1 < cap2.Length; i1++)
                            {
                                collectCandy2[i1].tip = CollectTypeEnum.All;
                                // prima 20;B i parsira 
                                if (!int.TryParse(cap2[i1], out collectCandy2[i1].number))
                                {
                                    Debug.Log(333333333);
                                    if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
                                    {
                                        Debug.Log(333333333);
                                        tutorijalNededOverride = 1;
                                        PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
                                        TutorialHandler2();
                                    }
                                    char typeLetter = cap2[i1][cap2[i1].Length - 1];
                                    collectCandy2[i1].tip = Gem.ReverseTypeFromToChar(typeLetter.ToString());
                                    collectCandy2[i1].number = int.Parse(cap2[i1].Remove(cap2[i1].Length - 1));
                                }

                                // random boja za nivo
                                do
                                {
                                    alreadyHave = false;
                                    collectCandy2[i1].boja = Gem.RandomEnum<GemColorEnum>(0, brojRazlBoja);
                                    // The walk over both arrays runs as in the lower tiers, giving
                                    // every goal on either side its own color.
                                    for (int i2 = 0; i2 < i1 + collectCandy.Length; i2++)
                                    {
                                        if (i2 < i1)
                                        {
                                            if (collectCandy2[i1].boja == collectCandy2[i2].boja)
                                            {
                                                alreadyHave = true;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            if (collectCandy2[i1].boja == collectCandy[i2 - i1].boja)
                                            {
                                                alreadyHave = true;
                                                break;
                                            }
                                        }
                                    }
                                } while (alreadyHave);
                            }
                            secondsSoFar = int.Parse(linije[idx++]);
                            maxBalanceGap = int.Parse(linije[idx++]);
                            startSeconds = secondsSoFar;
                            // Writes movesSoFar into movesText, although no move count is read in
                            // this timed branch.
                            GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                            timeSoFar.GetComponent<Renderer>().enabled = false;
                            timeSoFar = GameObject.Find("timeText2").TextMesh();
                            timeSoFar.GetComponent<Renderer>().enabled = true;
                            timeSoFar.text = "";

                            if (collectCandy.Length + collectCandy2.Length == 2)
                                timeSoFar.characterSize = 0.101f;

                            if (collectCandy.Length + collectCandy2.Length == 3)
                                timeSoFar.characterSize = 0.08f;

                            if (collectCandy.Length + collectCandy2.Length == 4)
                                timeSoFar.characterSize = 0.08f;

                            if (collectCandy.Length + collectCandy2.Length == 5)
                                timeSoFar.characterSize = 0.063f;

                            if (collectCandy.Length + collectCandy2.Length == 6)
                                timeSoFar.characterSize = 0.06f;

                            for (int i = 0; i < collectCandy.Length; i++)
                            {
                                timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";// upis broja loptica
                                if (collectCandy.Length > 4)
                                {
                                    if (i == 2)
                                        timeSoFar.text += "\n"; // upise drugi red
                                }
                                else
                                {
                                    if (collectCandy.Length >= 3 && i == 1)
                                        timeSoFar.text += "\n"; // upise drugi red
                                }
                            }
                            timeSoFar.text += "\n";
                            for (int i = 0; i < collectCandy2.Length; i++)
                            {
                                timeSoFar.text += collectCandy2[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy2[i].boja, collectCandy2[i].tip) + " y=" + ColorNumbersY(collectCandy2[i].boja, collectCandy2[i].tip) + " width=" + ColorNumbersWidth(collectCandy2[i].boja, collectCandy2[i].tip) + " height=" + ColorNumbersHeight(collectCandy2[i].boja, collectCandy2[i].tip) + " /> ";// upis broja loptica

                                if (collectCandy2.Length > 4)
                                {
                                    if (i == 2)
                                        timeSoFar.text += "\n"; // upise drugi red
                                }
                                else
                                {
                                    if (collectCandy2.Length >= 3 && i == 1)
                                        timeSoFar.text += "\n"; // upise drugi red
                                }
                            }
                        }
                        // Balance in turns takes the third tier line and then reads moves and the
                        // maximum gap.
                        if (tipNivoa[v] == GameTypes.BalanceTurns)
                        {
                            idx++; // Na koju se pokrece jelly
                            idx++; // Tri zvezde
                            // prima 20;B/20;B i parsira 
                            string[] capsule = linije[idx++].Split('/');
                            string[] cap1 = capsule[0].Split(';');
                            string[] cap2 = capsule[1].Split(';');
                            collectCandy = new CandyForCollecting[cap1.Length];
                            collectCandy2 = new CandyForCollecting[cap2.Length];
                            bool alreadyHave = false;
                            for (int i1 = 0; i1 < cap1.Length; i1++)
                            {
                                collectCandy[i1].tip = CollectTypeEnum.All;
                                if (!int.TryParse(cap1[i1], out collectCandy[i1].number))
                                {
                                    Debug.Log(333333333);
                                    if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
                                    {
                                        Debug.Log(333333333);
                                        tutorijalNededOverride = 1;
                                        PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
                                        TutorialHandler2();
                                    }
                                    char typeLetter = cap1[i1][cap1[i1].Length - 1];
                                    collectCandy[i1].tip = Gem.ReverseTypeFromToChar(typeLetter.ToString());
                                    collectCandy[i1].number = int.Parse(cap1[i1].Remove(cap1[i1].Length - 1));
                                }
                                // prima 20;B i parsira 

                                // random boja za nivo
                                do
                                {
                                    alreadyHave = false;
                                    collectCandy[i1].boja = Gem.RandomEnum<GemColorEnum>(0, brojRazlBoja);
                                    for (int i2 = 0; i2 < i1; i2++)
                                        if (collectCandy[i1].boja == collectCandy[i2].boja)
                                        {
                                            alreadyHave = true;
                                            break;
                                        }
                                } while (alreadyHave);
                            }
                            for (int i1 = 0; i1 < cap2.Length; i1++)
                            {
                                collectCandy2[i1].tip = CollectTypeEnum.All;
                                // prima 20;B i parsira 
                                if (!int.TryParse(cap2[i1], out collectCandy2[i1].number))
                                {
                                    Debug.Log(333333333);
                                    if (!PlayerPrefs.HasKey("tutorijalSpecijalne"))
                                    {
                                        Debug.Log(333333333);
                                        tutorijalNededOverride = 1;
                                        PlayerPrefs.SetInt("tutorijalSpecijalne", 1);
                                        TutorialHandler2();
                                    }
                                    char typeLetter = cap2[i1][cap2[i1].Length - 1];
                                    collectCandy2[i1].tip = Gem.ReverseTypeFromToChar(typeLetter.ToString());
                                    collectCandy2[i1].number = int.Parse(cap2[i1].Remove(cap2[i1].Length - 1));
                                }

                                // random boja za nivo
                                do
                                {
                                    alreadyHave = false;
                                    collectCandy2[i1].boja = Gem.RandomEnum<GemColorEnum>(0, brojRazlBoja);
                                    for (int i2 = 0; i2 < i1 + collectCandy.Length; i2++)
                                    {
                                        if (i2 < i1)
                                        {
                                            if (collectCandy2[i1].boja == collectCandy2[i2].boja)
                                            {
                                                alreadyHave = true;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            if (collectCandy2[i1].boja == collectCandy[i2 - i1].boja)
                                            {
                                                alreadyHave = true;
                                                break;
                                            }
                                        }
                                    }
                                } while (alreadyHave);
                            }
                            movesSoFar = int.Parse(linije[idx++]);
                            maxBalanceGap = int.Parse(linije[idx++]);
                            startMoves = movesSoFar;
                            GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                            timeSoFar.GetComponent<Renderer>().enabled = false;
                            timeSoFar = GameObject.Find("timeText2").TextMesh();
                            timeSoFar.GetComponent<Renderer>().enabled = true;
                            timeSoFar.text = "";

                            if (collectCandy.Length + collectCandy2.Length == 2)
                                timeSoFar.characterSize = 0.101f;

                            if (collectCandy.Length + collectCandy2.Length == 3)
                                timeSoFar.characterSize = 0.08f;

                            if (collectCandy.Length + collectCandy2.Length == 4)
                                timeSoFar.characterSize = 0.08f;

                            if (collectCandy.Length + collectCandy2.Length == 5)
                                timeSoFar.characterSize = 0.063f;

                            if (collectCandy.Length + collectCandy2.Length == 6)
                                timeSoFar.characterSize = 0.06f;

                            for (int i = 0; i < collectCandy.Length; i++)
                            {
                                timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";// upis broja loptica
                                if (collectCandy.Length > 4)
                                {
                                    if (i == 2)
                                        timeSoFar.text += "\n"; // upise drugi red
                                }
                                else
                                {
                                    if (collectCandy.Length >= 3 && i == 1)
                                        timeSoFar.text += "\n"; // upise drugi red
                                }
                            }
                            timeSoFar.text += "\n";
                            for (int i = 0; i < collectCandy2.Length; i++)
                            {
                                timeSoFar.text += collectCandy2[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy2[i].boja, collectCandy2[i].tip) + " y=" + ColorNumbersY(collectCandy2[i].boja, collectCandy2[i].tip) + " width=" + ColorNumbersWidth(collectCandy2[i].boja, collectCandy2[i].tip) + " height=" + ColorNumbersHeight(collectCandy2[i].boja, collectCandy2[i].tip) + " /> ";// upis broja loptica

                                if (collectCandy2.Length > 4)
                                {
                                    if (i == 2)
                                        timeSoFar.text += "\n"; // upise drugi red
                                }
                                else
                                {
                                    if (collectCandy2.Length >= 3 && i == 1)
                                        timeSoFar.text += "\n"; // upise drugi red
                                }
                            }
                        }
                        // Rocket goals come from the third tier line, followed directly by the
                        // move line. No tutorial is shown in this tier.
                        if (tipNivoa[v] == GameTypes.RocketTurns)
                        {
                            idx++; // Na koju se pokrece jelly
                            idx++; // Tri zvezdice
                            string[] capsule = linije[idx++].Split(';');
                            collectCandy = new CandyForCollecting[capsule.Length];
                            for (int i1 = 0; i1 < capsule.Length; i1++)
                            {
                                // prima 20;B i parsira 
                                collectCandy[i1].tip = CollectTypeEnum.Rocket;
                                collectCandy[i1].number = int.Parse(capsule[i1]);
                            }
                            movesSoFar = int.Parse(linije[idx++]);
                            startMoves = movesSoFar;
                            GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                            timeSoFar.GetComponent<Renderer>().enabled = false;
                            timeSoFar = GameObject.Find("timeText2").TextMesh();
                            timeSoFar.GetComponent<Renderer>().enabled = true;
                            timeSoFar.text = "";

                            if (collectCandy.Length == 1)
                                timeSoFar.characterSize = 0.119f;

                            if (collectCandy.Length == 2)
                                timeSoFar.characterSize = 0.101f;

                            if (collectCandy.Length == 3)
                                timeSoFar.characterSize = 0.08f;

                            if (collectCandy.Length == 4)
                                timeSoFar.characterSize = 0.08f;

                            for (int i = 0; i < collectCandy.Length; i++)
                            {
                                timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";// upis broja loptica
                                if (i == 1 && (i + 1) < collectCandy.Length)
                                    timeSoFar.text += "\n"; // upise drugi red
                            }
                        }
                        // Timed rockets take their goals from the third tier line and read seconds
                        // after the display is built.
                        if (tipNivoa[v] == GameTypes.RocketTime)
                        {
                            idx++; // Na koju se pokrece jelly
                            idx++; // Tri zvezdice
                            string[] capsule = linije[idx++].Split(';');
                            collectCandy = new CandyForCollecting[capsule.Length];
                            for (int i = 0; i < capsule.Length; i++)
                            {
                                collectCandy[i].tip = CollectTypeEnum.Rocket;
                                // prima 20;B i parsira 
                                collectCandy[i].number = int.Parse(capsule[i]);
                            }

                            timeSoFar.GetComponent<Renderer>().enabled = false;
                            timeSoFar = GameObject.Find("timeText2").TextMesh();
                            timeSoFar.GetComponent<Renderer>().enabled = true;
                            timeSoFar.text = "";

                            if (collectCandy.Length == 1)
                                timeSoFar.characterSize = 0.119f;

                            if (collectCandy.Length == 2)
                                timeSoFar.characterSize = 0.101f;

                            if (collectCandy.Length == 3)
                                timeSoFar.characterSize = 0.08f;

                            if (collectCandy.Length == 4)
                                timeSoFar.characterSize = 0.08f;

                            for (int i = 0; i < collectCandy.Length; i++)
                            {
                                timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60 x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) + " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" + ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) + " /> ";// upis broja loptica
                                if (i == 1 && (i + 1) < collectCandy.Length)
                                    timeSoFar.text += "\n"; // upise drugi red
                            }
                            secondsSoFar = int.Parse(linije[idx++]);
                            startSeconds = secondsSoFar;
                        }
                        // Jelly in turns takes its move limit from the third tier line after
                        // skipping two.
                        if (tipNivoa[v] == GameTypes.JellyTurns)
                        {
                            idx++; // Na koju se pokrece jelly
                            idx++; // Tri zvezde
                            movesSoFar = int.Parse(linije[idx++]);
                            startMoves = movesSoFar;
                            timeSoFar.GetComponent<Renderer>().enabled = false;
                            timeSoFar = GameObject.Find("timeText4").TextMesh();
                            timeSoFar.GetComponent<Renderer>().enabled = true;
                            timeSoFar.text = "";

                            GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";// upis broja poteza
                        }
                        // Timed jelly takes its seconds from the third tier line after skipping
                        // two.
                        if (tipNivoa[v] == GameTypes.JellyTime)
                        {
                            idx++; // Na koju se pokrece jelly
                            idx++; // Tri zvezde
                            secondsSoFar = int.Parse(linije[idx++]);
                            startSeconds = secondsSoFar;
                            timeSoFar.GetComponent<Renderer>().enabled = false;
                            timeSoFar = GameObject.Find("timeText4").TextMesh();
                            timeSoFar.GetComponent<Renderer>().enabled = true;
                            timeSoFar.text = "";

                        }
                        // The marker grid and drop signs work as in the other tiers.
                        if (tipNivoa[v] == GameTypes.BringDownTurns || tipNivoa[v] == GameTypes.BringDownTime)
                        {
                            bringDownStartPos = new int[brojKolona];
                            bringDownEndPos = new int[brojKolona];
                            int countPos = 0;
                            for (int j1 = 0; j1 < brojKolona; j1++)
                            {
                                bringDownEndPos[j1] = -1;
                                bringDownStartPos[j1] = -1;
                            }

                            for (int i1 = 0; i1 < brojVrsta; i1++)
                            {
                                trenutnaLinija = linije[idx++];
                                for (int j1 = 0; j1 < brojKolona; j1++)
                                {
                                    if (trenutnaLinija[j1] == 'S')
                                        bringDownStartPos[j1] = brojVrsta - i1 - 1;
                                    else
                                    {
                                        if (trenutnaLinija[j1] == 'E')
                                        {
                                            bringDownEndPos[j1] = brojVrsta - i1 - 1;
                                            countPos++;
                                        }
                                    }
                                }
                            }

                            if (countPos < brojKolona || ((LoadWorld == 2 && LoadLevel == 17)))
                            {
                                for (int j1 = 0; j1 < brojKolona; j1++)
                                {
                                    if (bringDownEndPos[j1] > -1)
                                        Instantiate(znakZaDrop, new Vector3(j1, bringDownEndPos[j1] - 0.9f, -3f), Quaternion.identity);
                                }
                            }
                        }
                        // Goal totals and the one-time tutorials work as in the other tiers.
                        totalCollect = 0;
                        if (tipNivoa[v] == GameTypes.CollectTime || tipNivoa[v] == GameTypes.CollectTurns)
                        {
                            for (int j1 = 0; j1 < collectCandy.Length; j1++)
                            {
                                totalCollect += collectCandy[j1].number;
                            }
                        }
                        else
                        {
                            if (tipNivoa[v] == GameTypes.BalanceTime || tipNivoa[v] == GameTypes.BalanceTurns)
                            {
                                if (!PlayerPrefs.HasKey("tutorijalBalance"))
                                {
                                    Debug.Log(333333333);
                                    tutorijalNededOverride = 3;
                                    PlayerPrefs.SetInt("tutorijalBalance", 1);
                                    TutorialHandler2();
                                }
                                for (int j1 = 0; j1 < collectCandy.Length; j1++)
                                {
                                    totalCollect += collectCandy[j1].number;
                                }
                                for (int j1 = 0; j1 < collectCandy2.Length; j1++)
                                {
                                    totalCollect += collectCandy2[j1].number;
                                }
                                if (v == 0)
                                    EnableScale();
                            }

                            else
                            {
                                if (tipNivoa[v] == GameTypes.DigTurns || tipNivoa[v] == GameTypes.DigTime)
                                {
                                    if (!PlayerPrefs.HasKey("tutorijalDig"))
                                    {
                                        tutorijalNededOverride = 4;
                                        PlayerPrefs.SetInt("tutorijalDig", 1);
                                        TutorialHandler2();
                                    }
                                }
                                else
                                {
                                    if (tipNivoa[v] == GameTypes.RocketTurns || tipNivoa[v] == GameTypes.RocketTime)
                                    {
                                        for (int j1 = 0; j1 < collectCandy.Length; j1++)
                                        {
                                            totalCollect += collectCandy[j1].number;
                                        }
                                    }
                                }
                            }
                        }
                        totalSoFar = totalCollect;

                        // The jelly grid works as in the other tiers, still adding onto
                        // totalJelly.
                        if (tipNivoa[v] == GameTypes.JellyTime || tipNivoa[v] == GameTypes.JellyTurns)
                        {
                            jellyMatrica = new GemScript[brojKolona, brojVrsta];
                            int i2 = brojVrsta - 1;
                            for (int i1 = brojVrsta - 1; i1 >= 0; i1--)
                            {
                                trenutnaLinija = linije[idx++];
                                for (int j1 = 0; j1 < brojKolona; j1++)
                                {
                                    if (trenutnaLinija[j1].ToString() != "0")
                                    {
                                        klon = (Instantiate(lopticaObjekat, new Vector3(j1, i2), Quaternion.identity) as GameObject).GetComponent<GemScript>();
                                        klon.name = "Jelly";
                                        klon.gameObject.layer = 2;
                                        klon.transform.parent = lopticeHolder;
                                        klon.polozajUmatrici = new Vector2(j1, i2);
                                        klon.targetPolozajUmatrici = new Vector2(j1, i2);
                                        klon.krecemSe = klon.cuSeKrecem = false;
                                        klon.brzinaKretanja = brzinaPada;
                                        klon.smerKretanja = new Vector2(0, -1);
                                        klon.Path = null;
                                        klon.OfarbajSe(7, 12 + int.Parse(trenutnaLinija[j1].ToString()));
                                        jellyMatrica[j1, i2] = klon;
                                        totalJelly += int.Parse(trenutnaLinija[j1].ToString());
                                    }
                                }
                                i2--;
                            }
                            startJelly = totalJelly;
                            if (IsTurnMission())
                            {
                                timeSoFar.text = totalJelly.ToString() + "<quad material=1 size=60 x=0.7 y=0.7 width=0.33 height=0.33 />";
                            }
                        }
                    }
                }
            }

        }

        // Second pass over the missions, recomputing totalSoFar from the goal arrays the parse
        // left behind. collectCandy and collectCandy2 are shared fields, so every matching mission
        // sums the same arrays, and the last matching mission sets the final value.
        for (int v = 0; v < numberOfMissions; v++)
        {
            if (tipNivoa[v] == GameTypes.CollectTime || tipNivoa[v] == GameTypes.CollectTurns)
            {
                totalCollect = 0;
                for (int j1 = 0; j1 < collectCandy.Length; j1++)
                {
                    totalCollect += collectCandy[j1].number;
                }
                totalSoFar = totalCollect;
            }
            else
            {
                if (tipNivoa[v] == GameTypes.BalanceTime || tipNivoa[v] == GameTypes.BalanceTurns)
                {
                    totalCollect = 0;
                    // The tier branches normally write this key first, so this call runs only if
                    // none of them handled the balance mission. EnableScale runs again here when
                    // balance is the first mission.
                    if (!PlayerPrefs.HasKey("tutorijalBalance"))
                    {
                        Debug.Log(333333333);
                        tutorijalNededOverride = 3;
                        PlayerPrefs.SetInt("tutorijalBalance", 1);
                        TutorialHandler2();
                    }
                    for (int j1 = 0; j1 < collectCandy.Length; j1++)
                    {
                        totalCollect += collectCandy[j1].number;
                    }
                    for (int j1 = 0; j1 < collectCandy2.Length; j1++)
                    {
                        totalCollect += collectCandy2[j1].number;
                    }
                    if (v == 0)
                        EnableScale();
                    totalSoFar = totalCollect;
                }
                else
                {
                    if (tipNivoa[v] == GameTypes.RocketTurns || tipNivoa[v] == GameTypes.RocketTime)
                    {
                        totalCollect = 0;
                        for (int j1 = 0; j1 < collectCandy.Length; j1++)
                        {
                            totalCollect += collectCandy[j1].number;
                        }
                        totalSoFar = totalCollect;
                    }
                }
            }
        }
        // Optional trailing sections. Any exception inside ends them quietly: fields assigned
        // before it keep their new values, later fields keep what they had, and idx stays wherever
        // it had advanced to. That position matters to the dig section read after this block.
        try
        {

            // Falls back to 0 when the line is not a number. The invariant culture makes '0.25'
            // parse the same regardless of the device's decimal separator.
            if (!float.TryParse(linije[idx++], NumberStyles.Number, CultureInfo.InvariantCulture, out verovatnocaPadanja))
            {
                verovatnocaPadanja = 0;
            }
            // Unlike the line above, a bad value here throws and ends the optional sections.
            bombDropRate = float.Parse(linije[idx++], CultureInfo.InvariantCulture);
            bombDefault = int.Parse(linije[idx++]);
            // Bomb grid: brojVrsta lines, top row first, two characters per column. '00' means
            // none, and any other pair is parsed as a number and passed to ActivateBomb on that
            // cell's gem, so '0012' calls ActivateBomb(12) on column 1. A pair over an 'N' cell
            // has no gem to call, and the resulting exception ends the optional sections.
            for (int i1 = 0, j = brojVrsta - 1; j >= 0; j--)
            {
                // Reads idx + i1 without moving idx, and the whole block is skipped afterwards in
                // one step.
                trenutnaLinija = linije[idx + i1];
                int k;
                for (k = 0; k < brojKolona; k++)
                {
                    if (trenutnaLinija[2 * k] + "" + trenutnaLinija[2 * k + 1] != "00")
                        glavnaMatrica[k, j].ActivateBomb(int.Parse(trenutnaLinija[2 * k] + "" + trenutnaLinija[2 * k + 1]));
                }
                i1++;
            }
            idx += brojVrsta;
            // Rocket line: 'x:y' entries, each ended by '$'. '3:8$5:-1$' gives (3, 8) and (5, -1).
            // Text after the last '$' is ignored, and more than brojKolona entries overflow
            // rocketPositions and end the optional sections.
            trenutnaLinija = linije[idx++];
            string[] rocketEntries = trenutnaLinija.Split('$');
            rocketPositions = new Vector2[brojKolona];
            for (int i = 0; i < rocketEntries.Length - 1; i++)
            {
                // A y of exactly '-1' is stored as -1 without parsing. Other values are parsed
                // with the invariant culture, as is x.
                rocketPositions[i] = new Vector2(float.Parse(rocketEntries[i].Split(':')[0], CultureInfo.InvariantCulture), rocketEntries[i].Split(':')[1] == "-1" ? -1 : float.Parse(rocketEntries[i].Split(':')[1], CultureInfo.InvariantCulture));
            }
            // The rocket and chameleon rates follow on their own lines, each parsed with the
            // invariant culture.
            rocketRate = float.Parse(linije[idx], CultureInfo.InvariantCulture);
            idx++;
            chameleonRate = float.Parse(linije[idx], CultureInfo.InvariantCulture);
            idx++;

            // Teleporter grid: brojVrsta lines, top row first, three characters per column, where
            // 'NNN' means none. An entry cell is 'b' plus a two-character pair key and is stored
            // under its column followed by its row, so column 4, row 7 gives "47". The same block
            // is read again below for 'a' exits.
            TeleporterClass clas;
            // Stays null when the level has no entry teleporters. The grouping at the end of the
            // method checks for that.
            teleporteri = null;
            for (int i1 = 0, j = brojVrsta - 1; j >= 0; j--)
            {
                trenutnaLinija = linije[idx + i1];
                for (int k = 0; k < brojKolona; k++)
                    if (trenutnaLinija[3 * k] + "" + trenutnaLinija[3 * k + 1] + "" + trenutnaLinija[3 * k + 2] != "NNN" && trenutnaLinija[3 * k] == 'b')
                    {
                        if (teleporteri == null)
                            teleporteri = new Dictionary<string, TeleporterClass>();
                        clas = new TeleporterClass();
                        clas.key = trenutnaLinija[3 * k + 1] + "" + trenutnaLinija[3 * k + 2];


                        // Dictionary.Add throws on a repeated position key, which ends the
                        // optional sections.
                        teleporteri.Add(k + "" + j, clas);
                        GameObject ulaz = null;
                        // On row 8, columns 0 and 8 use Tprter4 and the rest use Tprter. The piece
                        // at column 0, row 8 is also turned 180 degrees about y and z.
                        if (j == 8)
                        {
                            if (k == 0 || k == 8)
                                ulaz = Instantiate(Resources.Load("Tprter4")) as GameObject;
                            else
                                ulaz = Instantiate(Resources.Load("Tprter")) as GameObject;
                        }
                        else
                            ulaz = Instantiate(Resources.Load("Tprter")) as GameObject;

                        ulaz.transform.position = new Vector3(k, j);
                        if (j == 8 && k == 0)
                            ulaz.transform.rotation = Quaternion.Euler(0, 180, 180);
                    }
                i1++;
            }
            // idx moves past the teleporter block, so the exit pass below reads the same lines
            // back at idx + o - brojVrsta.
            idx += brojVrsta;

            // Exit pass: each 'a' cell pairs with every entry whose two-character key matches and
            // stores the exit's column and row in x1 and y1. 'b07' at (2, 6) and 'a07' at (2, 1)
            // give entry "26" x1 = 2 and y1 = 1. An exit with no entries at all makes the foreach
            // over null teleporteri throw.
            int o = 0;
            int p;
            for (p = brojVrsta - 1; p >= 0; p--)
            {
                trenutnaLinija = linije[idx + o - brojVrsta];
                for (int k = 0; k < brojKolona; k++)
                    if (trenutnaLinija[3 * k] + "" + trenutnaLinija[3 * k + 1] + "" + trenutnaLinija[3 * k + 2] != "NNN" && trenutnaLinija[3 * k] == 'a')
                    {
                        foreach (KeyValuePair<string, TeleporterClass> ent in teleporteri)
                        {
                            if (ent.Value.key == trenutnaLinija[3 * k + 1] + "" + trenutnaLinija[3 * k + 2] + "")
                            {
                                ent.Value.x1 = k;
                                ent.Value.y1 = p;
                            }
                        }
                        GameObject izlaz = null;
                        // On row 0, columns 0 and 8 use Tprter3 and the rest use Tprter2. The one
                        // at (8, 0) is turned 180 degrees about y.
                        if (p == 0)
                        {
                            if (k == 0 || k == 8)
                                izlaz = Instantiate(Resources.Load("Tprter3")) as GameObject;
                            else
                                izlaz = Instantiate(Resources.Load("Tprter2")) as GameObject;
                        }
                        else
                            izlaz = Instantiate(Resources.Load("Tprter2")) as GameObject;

                        izlaz.transform.position = new Vector3(k, p);
                        if (k == 8 && p == 0)
                            izlaz.transform.rotation = Quaternion.Euler(0, 180, 0);
                    }
                o++;
            }
        }
        catch
        {
        }



        // Sakrivanje dead objekata
        for (int j = 0; j < brojVrsta; j++)
        {
            // Each cell has a DeadHolder object numbered k + j * brojVrsta, so column 2, row 3 on
            // 9 rows is DeadHolder29. Its sprite stays visible only under a dead gem; empty cells
            // and live gems hide it.
            for (int k = 0; k < brojKolona; k++)
            {
                if (glavnaMatrica[k, j] == null)
                {
                    GameObject.Find("DeadHolder" + (k + j * brojVrsta)).SpriteRenderer().enabled = false;
                    continue;
                }

                if (glavnaMatrica[k, j].tipLoptice.IsDead())
                    continue;
                GameObject.Find("DeadHolder" + (k + j * brojVrsta)).SpriteRenderer().enabled = false;
            }
        }

        // The dig section is read from wherever idx stopped. firstRow is lowered by one and
        // lineLevel is moved up by firstRow + 0.5, so a file value of 5 becomes 4 and a shift of
        // 4.5.
        if (LevelTypeContains(GameTypes.DigTime) || LevelTypeContains(GameTypes.DigTurns))
        {
            firstRow -= 1;
            GameObject.Find("lineLevel").SpriteRenderer().enabled = true;
            GameObject.Find("lineLevel").transform.Translate(0, firstRow + 0.5f, 0);
            // Dig prefab strings: brojVrsta lines, top row first into the highest index. Each cell
            // is written as its layout character plus '##', three characters per cell, so row 'AB'
            // becomes 'A##B##'.
            digPrefabs = new string[brojVrsta];
            for (int j = 0, i1 = brojVrsta - 1; i1 >= 0; i1--)
            {
                trenutnaLinija = linije[idx + j];
                digPrefabs[i1] = "";
                for (int k = 0; k < brojKolona; k++)
                    digPrefabs[i1] += trenutnaLinija[k] + "##";
                j++;
            }
            idx += brojVrsta;

            // Second dig grid, two characters per cell. Any pair other than '00' goes into the
            // cell's placeholder slots at 3k + 1 and 3k + 2. With 'A##B##' and codes '0012',
            // column 1 places '1' and '2' at positions 4 and 5.
            for (int j = 0, j1 = brojVrsta - 1; j1 >= 0; j1--)
            {
                trenutnaLinija = linije[idx + j];
                for (int k = 0; k < brojKolona; k++)
                {
                    if (trenutnaLinija[2 * k] + "" + trenutnaLinija[2 * k + 1] + "" != "00")
                    {
                        digPrefabs[j1] = digPrefabs[j1].ReplaceAt(3 * k + 1, trenutnaLinija[2 * k]);
                        digPrefabs[j1] = digPrefabs[j1].ReplaceAt(3 * k + 2, trenutnaLinija[2 * k + 1]);
                    }
                }
                j++;
            }

            idx += brojVrsta;
            // '0' turns rotateDeadDig off and anything else turns it on. This read sits outside
            // the try, so a missing line throws here.
            rotateDeadDig = (linije[idx] == "0" ? false : true);
        }

        // Timed missions start the gameCountDown coroutine by name, after every time limit has
        // been read.
        if (IsTimeMission())
            StartCoroutine("gameCountDown");   // Ako je nivo okacen na vreme

        // These flags are set before the first available-move check runs on the finished board.
        proveriLance = true;
        onlyOnce = false;
        checkForAvaiableMoves(); // Prva provera moguceg poteza
        // Frees loaded assets that nothing references any more, after all Resources.Load calls in
        // this method have finished.
        Resources.UnloadUnusedAssets();

        // The bound here is LoadLevel < 7, one higher than in the checks above, so level 6 also
        // calls TutorialHandler but skips SetMissionText at this point.
        if (startStars == (int)StarStates.JednaZvezdica && LoadWorld == 1 && LoadLevel < 7 && !PlayerPrefs.HasKey("tutorijalNivo" + LoadLevel))
        {
            if (LoadLevel != 6)
                SetMissionText();
            TutorialHandler();
        }

        //TeleporterList
        if (teleporteri != null)
        {
            // Teleport grouping: walks each column bottom to top and collects runs of cells whose
            // gems still have cuSeKrecem false, storing position lists in _teleportList and
            // marking each visited cell. A run ends at an already marked cell, at an exit or at
            // the column top. At an entry, NastaviListu takes over the run and its returned list
            // is used from then on. Every cell must hold a gem.
            bool IsEntryTeleporter = false;
            bool IsExitTeleporter = false;
            int count = 0;
            _teleportList = new List<List<Vector2>>();
            List<Vector2> nestedList = new List<Vector2>();
            for (int i = 0; i < brojKolona; i++)
            {
                for (int j = 0; j < brojVrsta; j++)
                {
                    if (!glavnaMatrica[i, j].cuSeKrecem)
                    {
                        foreach (KeyValuePair<string, TeleporterClass> ent in teleporteri)
                        {
                            // The exit test uses the coordinates paired in the exit pass. The
                            // entry test uses the position key, such as "26".
                            if (ent.Value.x1 == i && ent.Value.y1 == j)
                            {
                                IsExitTeleporter = true;
                            }
                            if (ent.Key == i + "" + j.ToString())
                            {
                                IsEntryTeleporter = true;
                            }
                        }

                        if (nestedList == null)
                            nestedList = new List<Vector2>();


                        // Ordinary cell: mark it and extend the current run.
                        if (!IsEntryTeleporter && !IsExitTeleporter)
                        {
                            glavnaMatrica[i, j].cuSeKrecem = true;
                            nestedList.Add(new Vector2(i, j));
                            count++;
                        }
                        else if (IsEntryTeleporter)
                        {
                            // Entry cell: it joins the run and NastaviListu continues from (i, j).
                            // count is cleared, so a following exit does not add the list; it is
                            // added later at a marked cell or the column end.
                            glavnaMatrica[i, j].cuSeKrecem = true;
                            nestedList.Add(new Vector2(i, j));
                            count++;
                            IsEntryTeleporter = false;

                            nestedList = NastaviListu(i, j, nestedList);

                            count = 0;
                        }
                        else if (IsExitTeleporter && !IsEntryTeleporter)
                        {
                            // Exit cell: a non-empty run built since the last entry is closed
                            // first. Three ordinary cells give count 3 and are stored as one list.
                            if (count > 0)
                            {
                                _teleportList.Add(nestedList);
                                nestedList = new List<Vector2>();
                                count = 0;
                            }

                            IsExitTeleporter = false;
                            // The scan then moves up the column to the next entry key and breaks
                            // with j on it, and the for loop's j++ moves past it. So cells from
                            // the exit up to that entry are not visited in this pass. With no
                            // entry above, j reaches brojVrsta and the column ends.
                            while (j < brojVrsta)
                            {
                                j++;
                                foreach (KeyValuePair<string, TeleporterClass> ent in teleporteri)
                                {
                                    if (ent.Key == i + "" + j.ToString())
                                    {
                                        IsExitTeleporter = true;
                                        break;
                                    }
                                }
                                if (IsExitTeleporter)
                                {
                                    IsExitTeleporter = false;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // An already marked cell closes the current run and resets the count.
                        count = 0;
                        if (nestedList.Count > 0)
                        {
                            _teleportList.Add(nestedList);
                            nestedList = new List<Vector2>();
                        }
                    }

                }
                // A run still open at the top of the column is closed, so the next column starts a
                // new list.
                if (nestedList.Count > 0)
                {
                    _teleportList.Add(nestedList);
                    nestedList = new List<Vector2>();
                }
                count = 0;
            }

            // Logs the list count and contents before and after SortTpList. The logging reads
            // _teleportList and changes no state.
            Debug.Log(_teleportList.Count + "###");
            foreach (List<Vector2> list in _teleportList)
            {
                string s = string.Empty;
                foreach (Vector2 entry in list)
                {
                    s += entry.ToString();
                }
                Debug.Log(s);
            }

            SortTpList();

            Debug.Log(_teleportList.Count + "###");
            foreach (List<Vector2> list in _teleportList)
            {
                string s = string.Empty;
                foreach (Vector2 entry in list)
                {
                    s += entry.ToString();
                }
                Debug.Log(s);
            }
        }
        // Mission texts are set last, once every mission field and total has its final value.
        SetUpMissionText();
        SetMissionText();


    }

}
