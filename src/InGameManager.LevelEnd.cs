/*
 * Handles the end of a level, plus a few helpers used during play: finding and animating a hint
 * pair of board cells, turning a candy into a special one after a delay, recording a pending life
 * loss while the app is paused, and running the fail and win sequences. The fail and win paths
 * each set endOfGame and return early if it is already set, so only the first of them runs in a
 * level, and CheckForRandomMove stops searching for hints once it is set. A win writes star and
 * unlock state to PlayerPrefs, including the tutorial key that CheckForRandomMove reads. A fail
 * fills in the fail screen, and failOdlozen finishes it half a second later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class InGameManager : MonoBehaviour
{
    /// <summary>
    /// Clears any hint that is showing, then looks for a new pair of neighbouring cells and starts
    /// their hint animation. Each pair is one cell and its neighbour below (row + 1) or to its
    /// right (column + 1), and a pair is taken when checkLanac returns true for it. The pair's
    /// positions are stored in _animirana1 and animirana2 so the next call can stop them. If no
    /// pair is found, checkForAvaiableMoves is called.
    /// </summary>
    private void CheckForRandomMove()
    {
        // In world 1, levels 1 to 6 played at the one-star tier show no hints until a win has
        // written the tutorijalNivo key for that level. That key is set in AnimiranjeKrajaPobeda.
        if (startStars == 1 && LoadWorld == 1 && LoadLevel < 7 && !PlayerPrefs.HasKey("tutorijalNivo" + LoadLevel))
        {
            return;
        }
        // (-1, -1) marks "no hinted cell". Clearing happens before the endOfGame check, so a hint
        // still showing is stopped even after the game has ended.
        if (_animirana1 != Vector2.one * -1f)
        {
            // The cell may have been emptied or queued for removal since the hint started, so
            // StopAnimTip is only called on a cell that is still present and not markedForDestroy.
            if (glavnaMatrica[(int)_animirana1.x, (int)_animirana1.y] != null && !glavnaMatrica[(int)_animirana1.x, (int)_animirana1.y].markedForDestroy)
            {
                glavnaMatrica[(int)_animirana1.x, (int)_animirana1.y].StopAnimTip();
            }
            _animirana1 = Vector2.one * -1f;
        }
        if (animirana2 != Vector2.one * -1f)
        {
            if (glavnaMatrica[(int)animirana2.x, (int)animirana2.y] != null && !glavnaMatrica[(int)animirana2.x, (int)animirana2.y].markedForDestroy)
            {
                glavnaMatrica[(int)animirana2.x, (int)animirana2.y].StopAnimTip();
            }
            animirana2 = Vector2.one * -1f;
        }
        if (endOfGame)
        {
            return;
        }
        // The search starts at a random cell, so repeated calls can hint at different pairs on the
        // same board.
        int column = UnityEngine.Random.Range(0, brojKolona - 1);
        int row = UnityEngine.Random.Range(0, brojVrsta - 1);
        int checkedColumns = 0;
        // The outer loop runs brojKolona times, stepping the column and wrapping to 0 after the
        // last one. The inner loop steps the row the same way. Row is not reset between columns,
        // but after brojVrsta steps it wraps back to its start value. For example, with brojVrsta
        // = 9 and a start row of 4, each column is scanned at rows 4..8 and then 0..3.
        while (checkedColumns < brojKolona)
        {
            for (int i = 0; i < brojVrsta; i++)
            {
                // The bounds checks keep the neighbour on the board, so a cell in the last row is
                // only paired to the right, and a cell in the last column only downwards.
                if (row + 1 < brojVrsta && checkLanac(new Vector2(column, row), new Vector2(column, row + 1)))
                {
                    _animirana1 = new Vector2(column, row);
                    animirana2 = new Vector2(column, row + 1);
                    glavnaMatrica[column, row].AnimateTip();
                    glavnaMatrica[column, row + 1].AnimateTip();
                    return;
                }
                if (column + 1 < brojKolona && checkLanac(new Vector2(column, row), new Vector2(column + 1, row)))
                {
                    _animirana1 = new Vector2(column, row);
                    animirana2 = new Vector2(column + 1, row);
                    glavnaMatrica[column, row].AnimateTip();
                    glavnaMatrica[column + 1, row].AnimateTip();
                    return;
                }
                row = (row + 1) % brojVrsta;
            }
            checkedColumns++;
            column = (column + 1) % brojKolona;
        }
        // This is reached only when no pair on the board passed checkLanac.
        checkForAvaiableMoves();
    }

    /// <summary>
    /// Coroutine that waits 1.5 seconds and then turns the candy into a horizontal or a vertical
    /// special.
    /// </summary>
    private IEnumerator MarkCandy(GemScript candy)
    {
        yield return new WaitForSeconds(1.5f);
        // Range(0, 100) gives 0..99, so values 51..99 (49 of 100) pick horizontal and 0..50 (51 of
        // 100) pick vertical. The null checks come after the wait because the candy can be
        // destroyed during those 1.5 seconds, and Unity's == treats a destroyed object as null.
        if (UnityEngine.Random.Range(0, 100) > 50)
        {
            if (candy != null)
            {
                candy.switchToSpecialHorizontal();
            }
        }
        else if (candy != null)
        {
            candy.switchToSpecialVertical();
        }
        yield break;
    }

    /// <summary>
    /// Unity calls this when the app is paused or resumed. TakeLife is written only when the app is
    /// paused during an unfinished level and is deleted on resume. The key is saved straight away,
    /// so it stays on disk only if the app never resumes.
    /// </summary>
    private void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            if (!endOfGame)
            {
                PlayerPrefs.SetInt("TakeLife", 1);
                PlayerPrefs.Save();
            }
        }
        else
        {
            PlayerPrefs.DeleteKey("TakeLife");
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Shows the fail screen and ends the level. The endOfGame guard means later calls do nothing,
    /// including calls that come after a win. It turns on the continue and end buttons and their
    /// texts, plays the mask animations, and picks the headline and long text from the reason for
    /// the fail. It then stops the music and the hint, reports the fail, shows the score and the
    /// stored high score, and schedules failOdlozen.
    /// </summary>
    public void AnimiranjeKrajaFail()
    {
        if (endOfGame)
        {
            return;
        }
        endOfGame = true;
        shuffling = false;
        StopCoroutine("ShuffleBoard");
        shuffling = false;
        GameObject.Find("ContinueButton").GetComponent<Collider>().enabled = true;
        GameObject.Find("EndButton").GetComponent<Collider>().enabled = true;
        GameObject.Find("ContinueButton").GetComponent<Renderer>().enabled = true;
        GameObject.Find("EndButton").GetComponent<Renderer>().enabled = true;
        GameObject.Find("ContinuePriceText").GetComponent<Renderer>().enabled = true;
        GameObject.Find("ContinueText").GetComponent<Renderer>().enabled = true;
        GameObject.Find("endText").GetComponent<Renderer>().enabled = true;
        GameObject.Find("outOfMovesText").GetComponent<Renderer>().enabled = true;
        GameObject.Find("longOutOfMovesText").GetComponent<Renderer>().enabled = true;
        GameObject.Find("maska druga").Animator().Play("Maska fail odlazi");
        GameObject.Find("maska prva").Animator().Play("Maska fail dolazi");
        GameObject.Find("dodaci novi_3").GetComponent<Renderer>().enabled = true;
        // Reasons are checked in a fixed order, and the first match sets the text: moves run out
        // on a turn mission, time runs out on a time mission, endRocketGame, killedByLoop,
        // vagicaFail, and otherwise the bomb text. endRocketGame is cleared here, so it only
        // affects this one fail.
        if (IsTurnMission() && movesSoFar == 0)
        {
            // Font choice: badLanguages2 uses koreanFont, badLanguages uses fallBackFont, "_alien"
            // uses ludFont, and anything else uses regularFont. The renderer material is set along
            // with the font so the TextMesh draws with that font's glyph texture. The three
            // branches after the time-mission branch check only "_alien" and regularFont.
            if (LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage))
            {
                GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
            }
            else if (LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage))
            {
                GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
            }
            else if (LanguageManager.chosenLanguage == "_alien")
            {
                GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
            }
            else
            {
                GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
            }
            GameObject.Find("outOfMovesText").TextMesh().text = LanguageManager.outOfMovesText;
            GameObject.Find("longOutOfMovesText").TextMesh().text = LanguageManager.continueLongMovesText;
        }
        else if (IsTimeMission() && secondsSoFar == 0)
        {
            if (LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage))
            {
                GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
            }
            else if (LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage))
            {
                GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
            }
            else if (LanguageManager.chosenLanguage == "_alien")
            {
                GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
            }
            else
            {
                GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
            }
            GameObject.Find("outOfMovesText").TextMesh().text = LanguageManager.outOfTimeText;
            GameObject.Find("longOutOfMovesText").TextMesh().text = LanguageManager.continueLongTimeText;
        }
        else if (endRocketGame)
        {
            endRocketGame = false;
            if (LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage))
            {
                GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
            }
            else if (LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage))
            {
                GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
            }
            else if (LanguageManager.chosenLanguage == "_alien")
            {
                GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
            }
            else
            {
                GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
            }
            GameObject.Find("outOfMovesText").TextMesh().text = "Boom";
            GameObject.Find("longOutOfMovesText").TextMesh().text = LanguageManager.continueLongRocketText;
        }
        else if (killedByLoop)
        {
            if (LanguageManager.chosenLanguage == "_alien")
            {
                GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
            }
            else
            {
                GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
            }
            GameObject.Find("outOfMovesText").TextMesh().text = LanguageManager.balanceDieText;
            GameObject.Find("longOutOfMovesText").TextMesh().text = LanguageManager.loopText;
        }
        else if (vagicaFail)
        {
            if (LanguageManager.chosenLanguage == "_alien")
            {
                GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
            }
            else
            {
                GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
            }
            GameObject.Find("outOfMovesText").TextMesh().text = LanguageManager.balanceDieText;
            GameObject.Find("longOutOfMovesText").TextMesh().text = LanguageManager.balanceDieLongText;
        }
        else
        {
            if (LanguageManager.chosenLanguage == "_alien")
            {
                GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
            }
            else
            {
                GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
            }
            GameObject.Find("outOfMovesText").TextMesh().text = "Booom!";
            GameObject.Find("longOutOfMovesText").TextMesh().text = LanguageManager.continueLongBombText;
        }
        GameObject.Find("outOfMovesText").SendMessage("funk");
        GameObject.Find("longOutOfMovesText").SendMessage("funk");
        // The second argument is false only when the chosen language is "_jp".
        GameObject.Find("longOutOfMovesText").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage != "_jp");
        GameObject.Find("musicGame1").GetComponent<AudioSource>().Stop();
        GameObject.Find("musicGame2").GetComponent<AudioSource>().Stop();
        StopAnimiranjeHinta();
        if (GameObject.Find("AnalyticsManager") != null)
        {
            AnalyticsManager.LevelFailed(LoadWorld, LoadLevel);
        }
        // The high score is read from a key built from the world and level, for example
        // "HighScoreW2L5" for world 2, level 5. A missing key reads as 0.
        GameObject.Find("ScoreFail").TextMesh().text = LanguageManager.ScoreInlineText + " " + score.ToString();
        GameObject.Find("HighScoreFail").TextMesh().text = PlayerPrefs.GetInt("HighScoreW" + LoadWorld + "L" + LoadLevel).ToString();
        GameObject.Find("Zaokruzuje anim").GetComponent<ParticleSystem>().Play();
        if (SoundManager.soundOn)
        {
            GameObject.Find("soundZaokruzi").GetComponent<AudioSource>().Play();
        }
        // The fail sound, level number and screen animation are held back by 0.5 seconds so they
        // follow the circle particles and sound started above.
        Invoke("failOdlozen", 0.5f);
    }

    /// <summary>
    /// Second step of the fail sequence, started by Invoke from AnimiranjeKrajaFail. It shows the
    /// level's overall number, which is (LoadWorld - 1) * 20 + LoadLevel. For example, world 2,
    /// level 5 shows 25.
    /// </summary>
    private void failOdlozen()
    {
        if (SoundManager.soundOn)
        {
            GameObject.Find("soundFail").GetComponent<AudioSource>().Play();
        }
        GameObject.Find("LEVELFail").TextMesh().text = ((LoadWorld - 1) * 20 + LoadLevel).ToString();
        // Resetting normalizedTime to 0 and speed to 1 before Play makes the clip run forwards
        // from its start, whatever state it was left in.
        GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>()["izlazi win"].normalizedTime = 0f;
        GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>()["izlazi win"].speed = 1f;
        GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>().Play("izlazi win");
        GameObject.Find("srce iznenadi").GetComponent<ParticleSystem>().Play();
        GameObject.Find("holder za animaciju").GetComponent<Animation>().Play("Silazi ovaj na pozornici");
        animiranjeDoKraja = true;
    }

    /// <summary>
    /// Ends the level as a win. It updates the stored star value and unlocks, stops the countdown
    /// on time missions, and starts PomocnoAnimiranjeKrajaPobeda. The countdown sound is stopped
    /// before the endOfGame guard, so it stops even on a call that returns early.
    /// </summary>
    private void AnimiranjeKrajaPobeda()
    {
        GameObject.Find("soundCountDown").GetComponent<AudioSource>().Stop();
        if (endOfGame)
        {
            return;
        }
        endOfGame = true;
        if (SoundManager.soundOn)
        {
            GameObject.Find("soundWinner").GetComponent<AudioSource>().Play();
        }
        // This key is built from the level number only, not the world. It is the key
        // CheckForRandomMove looks for on world 1's early levels.
        PlayerPrefs.SetInt("tutorijalNivo" + LoadLevel, 1);
        // pustiPrase is set when this win is new progress: the level has a tutorial, its stored
        // value is 0 or -1 (a missing key also reads as 0), or more stars are unlocked and the
        // stored value is neither 3 nor the tier just played (startStars). In those cases NewStar
        // is also reported.
        if (tutorijalOnThisLevel || PlayerPrefs.GetInt("world" + LoadWorld + "star" + LoadLevel) == 0 || PlayerPrefs.GetInt("world" + LoadWorld + "star" + LoadLevel) == -1 || (PlayerPrefs.HasKey("world" + LoadWorld + "UnlockedMoreStars") && PlayerPrefs.GetInt("world" + LoadWorld + "star" + LoadLevel) != 3 && PlayerPrefs.GetInt("world" + LoadWorld + "star" + LoadLevel) != startStars))
        {
            pustiPrase = true;
            AnalyticsManager.NewStar(LoadWorld, LoadLevel, startStars);
        }
        else
        {
            pustiPrase = false;
        }
        // A stored value of 0 marks a level that is open but not yet won. The first win sets it to
        // 1 and opens the next level by writing 0 for it, both locally and through SetProgress.
        // Level 20 has no next level, so winning it writes the world's UnlockedMoreStars key
        // instead.
        if (PlayerPrefs.HasKey("world" + LoadWorld + "star" + LoadLevel))
        {
            GameObject.Find("ButtonNextStar").GetComponent<Renderer>().enabled = false;
            GameObject.Find("ButtonNextStar").GetComponent<Collider>().enabled = false;
            if (PlayerPrefs.GetInt("world" + LoadWorld + "star" + LoadLevel) == 0)
            {
                PlayerPrefs.SetInt("world" + LoadWorld + "star" + LoadLevel, 1);
                PlayerPrefs.Save();
                if (LoadLevel != 20)
                {
                    PlayerPrefs.SetInt("world" + LoadWorld + "star" + (LoadLevel + 1), 0);
                    ServerManager.activeObject.SetProgress(LoadWorld, LoadLevel + 1, 0, 0);
                    PlayerPrefs.Save();
                }
                else
                {
                    PlayerPrefs.SetInt("world" + LoadWorld + "UnlockedMoreStars", 1);
                    PlayerPrefs.Save();
                }
            }
            else if (PlayerPrefs.HasKey("world" + LoadWorld + "UnlockedMoreStars"))
            {
                // The 2-to-3 check runs before the 1-to-2 check. A level at 1 that is just raised
                // to 2 therefore cannot reach 3 in the same win.
                if (PlayerPrefs.GetInt("world" + LoadWorld + "star" + LoadLevel) == 2 && startStars == 3)
                {
                    PlayerPrefs.SetInt("world" + LoadWorld + "star" + LoadLevel, 3);
                    PlayerPrefs.Save();
                }
                // Going from 1 to 2 needs the two-star tier, as the 2-to-3 step needs the third. It
                // also brings back the next-star button hidden above, looked up under the win interface.
                if (PlayerPrefs.GetInt("world" + LoadWorld + "star" + LoadLevel) == 1 && startStars == 2)
                {
                    GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonNextStar").GetComponent<Renderer>().enabled = true;
                    GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonNextStar").GetComponent<Collider>().enabled = true;
                    PlayerPrefs.SetInt("world" + LoadWorld + "star" + LoadLevel, 2);
                    PlayerPrefs.Save();
                }
            }
        }
        // On time missions the countdown coroutine is stopped by name, and the countdown display
        // is hidden before the win animation starts.
        win = true;
        if (IsTimeMission())
        {
            StopCoroutine("gameCountDown");
            odbrojavanje.GetComponent<Renderer>().enabled = false;
        }
        StartCoroutine("PomocnoAnimiranjeKrajaPobeda");
    }
}
