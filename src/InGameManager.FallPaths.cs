/*
 * Searches the gem grid `glavnaMatrica` (indexed column, row) for a gem that can fill a given
 * slot, following cells in increasing row index. The result is a '|'-separated string of
 * "column:row" steps, or a string containing DEADEND when no route exists. `FindPathToFall3`
 * starts the recursive `FindPathToFallRecursion`, which passes through empty, busy and
 * DeadMoveThrough cells and tries teleporters from the `teleporteri` dictionary and one-step
 * sideways moves. `FindPathToFall2` is a separate non-recursive-chain variant steered by a signed
 * column offset. `testRemoveDuplicate` thins consecutive same-column steps from a path string, and
 * `proveriPozicijuUMatrici` decides which cells count as holding a settled gem.
 */
using UnityEngine;
using System.Linq;
using System.Text;

public partial class InGameManager : MonoBehaviour 
{
    /// <summary>
    /// Builds the path back to front: the deepest call returns the source cell and each caller
    /// appends "|column:row" for its own cell, so the string lists the source first and the
    /// starting cell last. Any failure carries the DEADEND marker, and appended segments keep it,
    /// so callers test with Contains("DEADEND") rather than equality. `noLeftRight` true forbids a
    /// sideways step from this cell, and `total` counts the calls made along this branch.
    /// </summary>
    StringBuilder FindPathToFallRecursion(int indKol, int vrstaIznad, bool noLeftRight, int total)
    {
        // Each recursive call gets ++total, so the limit bounds the calls in a branch. For
        // example, a straight run of empty cells started with total 0 hands total 16 to the 17th
        // nested call, which gives up here.
        if(total > 15) return new StringBuilder("DEADEND");
        if (vrstaIznad < brojVrsta)
        {
            // A cell is treated as holding a gem only if it is non-null and neither marked for
            // destroy nor moving; all other cells fall through to the straight-descent branch
            // further down.
            if (proveriPozicijuUMatrici(indKol, vrstaIznad))
            {
                if (!glavnaMatrica[indKol, vrstaIznad].tipLoptice.IsLikeStone())
                {
                    // DeadMoveThrough gems are passed over like empty cells. Unlike the empty-cell
                    // branch, a dead end below is returned as is, with no teleporter or sideways
                    // retry.
                    if (glavnaMatrica[indKol, vrstaIznad].tipLoptice.gemType == GemTypeEnum.DeadMoveThrough)
                    {
                        StringBuilder res = FindPathToFallRecursion(indKol, vrstaIznad + 1, false, ++total);
                        res.Append("|").Append(indKol).Append(":").Append(vrstaIznad);
                        return res;
                    }
                    else
                    {
                        // An ordinary gem ends the search, so this single "column:row" is the
                        // first segment of the finished path.
                        return new StringBuilder().Append(indKol).Append(":").Append(vrstaIznad);
                    }
                }
                else
                {
                    if (teleporteri != null)
                    {
                        // Teleporter keys are the column and the row one index lower joined as
                        // text with no separator, so the entry checked is the cell in this column
                        // just before the current row.
                        if (teleporteri.ContainsKey(indKol + "" + (vrstaIznad - 1)))
                        {
                            // The search restarts at the teleporter exit (x1, y1) with sideways
                            // moves allowed again.
                            StringBuilder resExit = FindPathToFallRecursion(teleporteri[indKol + "" + (vrstaIznad - 1)].x1, teleporteri[indKol + "" + (vrstaIznad - 1)].y1, false, ++total);
                            // This check guards against cycles. If the path from the exit already
                            // passes through this same teleporter entry, the route is rejected.
                            // Otherwise the "teleport" marker and the entry cell are appended.
                            if(!resExit.ToString().Contains("|teleport|"+indKol + ":" + (vrstaIznad - 1)))
                            {
                                resExit.Append("|teleport").Append("|").Append(indKol + ":" + (vrstaIznad - 1));
                                return resExit;
                            }
                            else return new StringBuilder("DEADEND");
                        }
                        else
                        {
                            // A sideways step is allowed only once per straight run. The neighbour
                            // call receives noLeftRight = true, and a later straight step down
                            // passes false again.
                            if (!noLeftRight)
                            {
                                if (indKol + 1 < this.brojKolona)
                                {
                                    var resRight = FindPathToFallRecursion(indKol + 1, vrstaIznad, true, ++total);
                                    // The right neighbour on the same row is tried first.
                                    if (!resRight.ToString().Contains("DEADEND"))
                                    {
                                        if (resRight.ToString().Contains("|teleport"))
                                        {
                                            // When the right route went through a teleporter,
                                            // `CheckDirection` decides from that path string
                                            // whether the left neighbour is tried as well. A
                                            // successful left route replaces the right one;
                                            // otherwise the right route is kept.
                                            bool tryLeft = CheckDirection(resRight.ToString());
                                            if (tryLeft && indKol - 1 >= 0)
                                            {
                                                var resLeft = FindPathToFallRecursion(indKol - 1, vrstaIznad, true, ++total);
                                                if (!resLeft.ToString().Contains("DEADEND")) { return resLeft.Append("|").Append(indKol).Append(":").Append(vrstaIznad); }
                                            }
                                        }
                                        return resRight.Append("|").Append(indKol).Append(":").Append(vrstaIznad);
                                    }
                                }
                                // This point is reached when there is no right neighbour or the
                                // right route failed; the left neighbour on the same row is the
                                // last option.
                                if (indKol - 1 >= 0)
                                {
                                    var resLeft = FindPathToFallRecursion(indKol - 1, vrstaIznad, true, ++total);
                                    if (!resLeft.ToString().Contains("DEADEND")) { return resLeft.Append("|").Append(indKol).Append(":").Append(vrstaIznad); }
                                }
                                return new StringBuilder("DEADEND");
                            }
                            else
                            {
                                // A blocked cell reached by a sideways step cannot branch again,
                                // which keeps the search to one column shift per blocked cell.
                                return new StringBuilder("DEADEND");
                            }
                        }
                    }
                    else
                    {
                        // This is the same right-then-left search as above, used when no
                        // teleporter dictionary exists.
                        if (!noLeftRight)
                        {
                            if (indKol + 1 < this.brojKolona)
                            {
                                var resRight = FindPathToFallRecursion(indKol + 1, vrstaIznad, true, ++total);
                                if (!resRight.ToString().Contains("DEADEND"))
                                {
                                    if (resRight.ToString().Contains("|teleport"))
                                    {
                                        bool tryLeft = CheckDirection(resRight.ToString());
                                        if (tryLeft && indKol - 1 >= 0)
                                        {
                                            var resLeft = FindPathToFallRecursion(indKol - 1, vrstaIznad, true, ++total);
                                            if (!resLeft.ToString().Contains("DEADEND")) { return resLeft.Append("|").Append(indKol).Append(":").Append(vrstaIznad); }
                                        }
                                    }
                                    return resRight.Append("|").Append(indKol).Append(":").Append(vrstaIznad);
                                }
                            }
                            if (indKol - 1 >= 0)
                            {
                                var resLeft = FindPathToFallRecursion(indKol - 1, vrstaIznad, true, ++total);
                                if (!resLeft.ToString().Contains("DEADEND")) { return resLeft.Append("|").Append(indKol).Append(":").Append(vrstaIznad); }
                            }
                            return new StringBuilder("DEADEND");
                        }
                        else
                        {
                            return new StringBuilder("DEADEND");
                        }
                    }
                }
            }
            else
            {
                // An empty, dying or moving cell continues the search straight on. This cell is
                // appended even to a DEADEND result, so the marker survives for the check below.
                StringBuilder res = FindPathToFallRecursion(indKol, vrstaIznad + 1, false, ++total);
                res.Append("|").Append(indKol).Append(":").Append(vrstaIznad);
                if (res.ToString().Contains("DEADEND"))
                {
                    if (teleporteri != null)
                    {
                        // Only when the straight run failed does the search try a teleporter entry
                        // in the cell just before this one, and then sideways neighbours. `res` is
                        // overwritten by each attempt.
                        if (teleporteri.ContainsKey(indKol + "" + (vrstaIznad - 1)))
                        {
                            res = FindPathToFallRecursion(teleporteri[indKol + "" + (vrstaIznad - 1)].x1, teleporteri[indKol + "" + (vrstaIznad - 1)].y1, false, ++total);
                            if (!res.ToString().Contains("|teleport|" + indKol + ":" + (vrstaIznad - 1)))
                            {
                                res.Append("|teleport").Append("|").Append(indKol + ":" + (vrstaIznad - 1));
                                return res;
                            }
                            else return new StringBuilder("DEADEND");
                        }
                        else
                        {
                            // The sideways retry mirrors the blocked-cell branch. A success
                            // appends this cell, and the result replaces the failed straight
                            // route.
                            if (!noLeftRight)
                            {
                                if (indKol + 1 < this.brojKolona)
                                {
                                    res = FindPathToFallRecursion(indKol + 1, vrstaIznad, true, ++total);
                                    if (!res.ToString().Contains("DEADEND"))
                                    {
                                        if (res.ToString().Contains("|teleport"))
                                        {
                                            bool tryLeft = CheckDirection(res.ToString());
                                            if (tryLeft && indKol - 1 >= 0)
                                            {
                                                var resLeft = FindPathToFallRecursion(indKol - 1, vrstaIznad, true, ++total);
                                                if (!resLeft.ToString().Contains("DEADEND")) { return resLeft.Append("|").Append(indKol).Append(":").Append(vrstaIznad); }
                                            }
                                        }
                                        return res.Append("|").Append(indKol).Append(":").Append(vrstaIznad);
                                    }
                                }
                                if (indKol - 1 >= 0)
                                {
                                    res = FindPathToFallRecursion(indKol - 1, vrstaIznad, true, ++total);
                                    if (!res.ToString().Contains("DEADEND")) { return res.Append("|").Append(indKol).Append(":").Append(vrstaIznad); }
                                }
                                return new StringBuilder("DEADEND");
                            }
                            // With sideways moves forbidden, the failed straight route (still
                            // containing DEADEND) is handed back so the caller sees the failure.
                            return res;
                        }
                    }
                    else
                    {
                        if (!noLeftRight)
                        {
                            if (indKol + 1 < this.brojKolona)
                            {
                                res = FindPathToFallRecursion(indKol + 1, vrstaIznad, true, ++total);
                                if (!res.ToString().Contains("DEADEND"))
                                {
                                    if (res.ToString().Contains("|teleport"))
                                    {
                                        bool tryLeft = CheckDirection(res.ToString());
                                        if (tryLeft && indKol - 1 >= 0)
                                        {
                                            var resLeft = FindPathToFallRecursion(indKol - 1, vrstaIznad, true, ++total);
                                            if (!resLeft.ToString().Contains("DEADEND")) { return resLeft.Append("|").Append(indKol).Append(":").Append(vrstaIznad); }
                                        }
                                    }
                                    return res.Append("|").Append(indKol).Append(":").Append(vrstaIznad);
                                }
                            }
                            if (indKol - 1 >= 0)
                            {
                                res = FindPathToFallRecursion(indKol - 1, vrstaIznad, true, ++total);
                                if (!res.ToString().Contains("DEADEND")) { return res.Append("|").Append(indKol).Append(":").Append(vrstaIznad); }
                            }
                            return new StringBuilder("DEADEND");
                        }
                        return res;
                    }
                }
                // When the straight search succeeded, the result already has this cell appended.
                return res;
            }
        }
        else
        {
            // The search has gone past the last row, so only a teleporter entry at the last cell
            // of this column can continue it. Without one, the result is
            // "column:NemaLoptice|column:lastRow"; for column 3 with `brojVrsta` 9 that is
            // "3:NemaLoptice|3:8".
            if (teleporteri != null)
            {
                if (teleporteri.ContainsKey(indKol + "" + (vrstaIznad - 1)))
                {
                    // An occupied exit cell is usable only if its gem is not stone-like, and the
                    // search then starts at the exit itself.
                    if (this.glavnaMatrica[teleporteri[indKol + "" + (vrstaIznad - 1)].x1, teleporteri[indKol + "" + (vrstaIznad - 1)].y1] != null)
                    {
                        if (!this.glavnaMatrica[teleporteri[indKol + "" + (vrstaIznad - 1)].x1, teleporteri[indKol + "" + (vrstaIznad - 1)].y1].tipLoptice.IsLikeStone())
                        {
                            var res = FindPathToFallRecursion(teleporteri[indKol + "" + (vrstaIznad - 1)].x1, teleporteri[indKol + "" + (vrstaIznad - 1)].y1, false, ++total);
                            if (!res.ToString().Contains("|teleport|" + indKol + ":" + (vrstaIznad - 1)))
                            {
                                res.Append("|teleport").Append("|").Append(indKol + ":" + (vrstaIznad - 1));
                                return res;
                            }
                            else return new StringBuilder("DEADEND");
                        }
                        else return new StringBuilder("DEADEND");
                    }
                    else
                    {
                        // An empty exit cell is skipped: the search resumes one row past the exit,
                        // under the same cycle check as above.
                        var res = FindPathToFallRecursion(teleporteri[indKol + "" + (vrstaIznad - 1)].x1, teleporteri[indKol + "" + (vrstaIznad - 1)].y1 + 1, false, ++total);
                        if (!res.ToString().Contains("|teleport|" + indKol + ":" + (vrstaIznad - 1)))
                        {
                            res.Append("|teleport").Append("|").Append(indKol + ":" + (vrstaIznad - 1));
                            return res;
                        }
                        else return new StringBuilder("DEADEND");
                    }
                }
                else { StringBuilder sb = new StringBuilder(); return sb.Append(indKol).Append(":NemaLoptice|").Append(indKol).Append(":").Append(vrstaIznad - 1); }
            }
            else { StringBuilder sb = new StringBuilder(); return sb.Append(indKol).Append(":NemaLoptice|").Append(indKol).Append(":").Append(vrstaIznad - 1); }
        }
    }
    /// <summary>
    /// Starts the recursive search one row past `vrstaIznad` with total 0 and sideways moves
    /// allowed; `pathN` is not passed on. For example, for column 1 and `vrstaIznad` 2, with (1,3)
    /// empty and (1,4) holding a normal gem, the result is "1:4|1:3".
    /// </summary>
    string FindPathToFall3(int indKol, int vrstaIznad, int pathN)
    {
        return FindPathToFallRecursion(indKol, vrstaIznad + 1, false, 0).ToString();
    }

    /// <summary>
    /// `pathN` is a signed column offset that picks which side is tried first, and its sign is
    /// flipped to try the other side. Results are not chained: each return is either a single found
    /// cell, a two-segment string or DEADEND. The path through empty cells is not recorded.
    /// </summary>
    string FindPathToFall2(int indKol, int vrstaIznad, int pathN)
    {
        if (vrstaIznad < brojVrsta)
        {
            // For an empty cell the search continues straight on, and the deeper result is
            // returned unchanged when it succeeds.
            if (glavnaMatrica[indKol, vrstaIznad] == null)//ako je prazno polje idi do dna
            {
                string res = FindPathToFall2(indKol, vrstaIznad + 1, pathN);

                // When the straight search failed, the diagonal cell at column indKol + pathN on
                // the next row is tried if it holds a gem that is neither marked for destroy nor
                // stone-like.
                if (res.Contains("DEADEND"))
                {
                    if (res.Contains("DEADEND"))
                    {
                        //trazi dalje dole za puteve na vise
                        if (pathN > 0 && indKol + pathN < brojKolona && glavnaMatrica[indKol + pathN, vrstaIznad + 1] != null && !glavnaMatrica[indKol + pathN, vrstaIznad + 1].markedForDestroy
                            && !glavnaMatrica[indKol + pathN, vrstaIznad + 1].tipLoptice.IsLikeStone())
                        {
                            res = FindPathToFall2(indKol + pathN, vrstaIznad + 1, pathN);
                            if (!res.Contains("DEADEND"))
                                return res;
                        }
                        else if (pathN < 0 && indKol + pathN >= 0 && glavnaMatrica[indKol + pathN, vrstaIznad + 1] != null && !glavnaMatrica[indKol + pathN, vrstaIznad + 1].markedForDestroy
                            && !glavnaMatrica[indKol + pathN, vrstaIznad + 1].tipLoptice.IsLikeStone())//ako put nije siguran nadji siguran put levo/desno od pocetnog puta
                        {
                            res = FindPathToFall2(indKol + pathN, vrstaIznad + 1, pathN);
                            if (!res.Contains("DEADEND"))
                                return res;
                        }
                        // The first side failed or was not eligible, so the same test is repeated
                        // on the opposite side.
                        pathN = -pathN;
                        if (pathN > 0 && indKol + pathN < brojKolona && glavnaMatrica[indKol + pathN, vrstaIznad + 1] != null && !glavnaMatrica[indKol + pathN, vrstaIznad + 1].markedForDestroy
                            && !glavnaMatrica[indKol + pathN, vrstaIznad + 1].tipLoptice.IsLikeStone())
                        {
                            res = FindPathToFall2(indKol + pathN, vrstaIznad + 1, pathN);
                            if (!res.Contains("DEADEND"))
                                return res;
                        }
                        else if (pathN < 0 && indKol + pathN >= 0 && glavnaMatrica[indKol + pathN, vrstaIznad + 1] != null && !glavnaMatrica[indKol + pathN, vrstaIznad + 1].markedForDestroy
                            && !glavnaMatrica[indKol + pathN, vrstaIznad + 1].tipLoptice.IsLikeStone())
                        {
                            res = FindPathToFall2(indKol + pathN, vrstaIznad + 1, pathN);
                            if(!res.Contains("DEADEND"))
                            return res;
                        }
                        // If both sides fail, the last DEADEND result is returned.
                        return res;
                    }
                    else
                        return res;
                }
                return res;
            }
            else if (!glavnaMatrica[indKol, vrstaIznad].tipLoptice.IsLikeStone())
            {
                // DeadMoveThrough gems are passed over, keeping the current `pathN` for any later
                // side choice.
                if(glavnaMatrica[indKol, vrstaIznad].tipLoptice.gemType == GemTypeEnum.DeadMoveThrough)
                {
                    return FindPathToFall2(indKol, vrstaIznad + 1, pathN);
                }
                else
                {
                    return indKol + ":" + (vrstaIznad);
                }
            }
            else if (indKol + pathN < brojKolona && indKol + pathN >= 0)//provera ograncika ogleda gde treba loptica da ide
            {
                // The current cell is stone-like, so the neighbour on the same row in the `pathN`
                // column is examined. If that neighbour is empty or marked, the fall-through
                // result at the end of this block is used.
                if (glavnaMatrica[indKol + pathN, vrstaIznad] != null && !glavnaMatrica[indKol + pathN, vrstaIznad].markedForDestroy)
                {
                    if (!glavnaMatrica[indKol + pathN, vrstaIznad].tipLoptice.IsLikeStone())
                    {
                        // For example, `indKol` 2, `vrstaIznad` 5 and `pathN` 1 give "2:4|3:5":
                        // the cell before the stone, then the neighbour gem.
                        return indKol + ":" + (vrstaIznad - 1) + "|" + (indKol + pathN) + ":" + (vrstaIznad);//baci gde treba 
                    }
                    else
                    {
                        // Before flipping to the opposite side, its column must lie inside the
                        // grid; otherwise the search ends here.
                        if (pathN > 0)
                        {
                            if (indKol - pathN < 0)
                            {
                                return "DEADEND";
                            }
                        }
                        else
                        {
                            if (indKol - pathN >= this.brojKolona)
                            {
                                return "DEADEND";
                            }
                        }

                        // After the flip, an opposite neighbour that is empty or marked also falls
                        // through to the NemaLoptice result below, built with the flipped offset.
                        pathN = -pathN;
                        if (glavnaMatrica[indKol + pathN, vrstaIznad] != null && !glavnaMatrica[indKol + pathN, vrstaIznad].markedForDestroy)
                        {
                            if (!glavnaMatrica[indKol + pathN, vrstaIznad].tipLoptice.IsLikeStone())
                            {
                                return indKol + ":" + (vrstaIznad - 1) + "|" + (indKol + pathN) + ":" + (vrstaIznad);//baci gde treba 
                            }
                            else
                            {
                                return "DEADEND";
                            }
                        }
                    }
                }
                // For example, `indKol` 4, `vrstaIznad` 6 and `pathN` -1 with an empty neighbour
                // give "3:5|4:NemaLoptice".
                return (indKol + pathN) + ":" + (vrstaIznad - 1) + "|" + (indKol) + ":NemaLoptice";
            }
            else
            {
                if (glavnaMatrica[indKol, vrstaIznad].tipLoptice.IsLikeStone())
                    return "DEADEND";
                else
                    return (indKol - 1 < 0 ? indKol + 1 : indKol - 1) + ":" + (vrstaIznad - 1) + "|" + (indKol) + ":NemaLoptice";//baci gde treba 
            }
        }
        else
        {
            // Past the last row no gem exists in this column. The result pairs the last row's cell
            // with the NemaLoptice marker; for column 2 and `brojVrsta` 8 it is
            // "2:7|2:NemaLoptice".
            return indKol + ":" + (vrstaIznad - 1) + "|" + (indKol) + ":NemaLoptice";//baci gde treba 
        }
    }
    /// <summary>
    /// Keeps the first and last segments and drops each middle segment whose column part equals
    /// that of the segment just before it in the input, not the last kept one. For example,
    /// "2:5|2:4|3:4|3:3" becomes "2:5|3:4|3:3". A "teleport" segment has no ':' and compares as the
    /// text "teleport". A one-segment input "2:5" comes back as "2:5|2:5", because the first and
    /// last segment are the same element.
    /// </summary>
    private string testRemoveDuplicate(string putanja)
    {
        StringBuilder stringBuilder = new StringBuilder();
        string[] segmenti = putanja.Split('|');
        stringBuilder.Append(segmenti[0]).Append("|");
        // The loop stops before the last segment, which is appended unconditionally after the
        // loop.
        for (int m = 1; m < segmenti.Length - 1; m++)
        {
            if (segmenti[m - 1].Split(':')[0] != segmenti[m].Split(':')[0])
                stringBuilder.Append(segmenti[m]).Append("|");
        }
        stringBuilder.Append(segmenti[segmenti.Length-1]);
        return stringBuilder.ToString();
    }
    /// <summary>
    /// Returns true only for a non-null cell that is neither marked for destroy nor moving. Indices
    /// are not bounds-checked here, so callers must keep x and y inside the grid.
    /// </summary>
    bool proveriPozicijuUMatrici(int x, int y)
    {
        if (this.glavnaMatrica[x, y] != null)
        {
            if (glavnaMatrica[x, y].markedForDestroy || glavnaMatrica[x, y].krecemSe)
                return false;
            else
                return true;
        }
        else return false;
    }
}
