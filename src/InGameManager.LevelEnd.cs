using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class InGameManager : MonoBehaviour
{
    private void CheckForRandomMove()
    {
        // On world 1 levels 1 to 6 at one star, no hint is shown until a win for that level number
        // sets the tutorial key. The key does not include the world.
        if (InGameManager.startStars == 1 && InGameManager.LoadWorld == 1 && InGameManager.LoadLevel < 7 && !PlayerPrefs.HasKey("tutorijalNivo" + InGameManager.LoadLevel))
        {
            return;
        }
        // (-1,-1) means no hint is showing. The old hint is stopped before the endOfGame check, so
        // a finished game leaves no gem animating.
        if (this._animirana1 != Vector2.one * -1f)
        {
            // Gems already marked for destroy are not told to stop animating.
            if (this.glavnaMatrica[(int)this._animirana1.x, (int)this._animirana1.y] != null && !this.glavnaMatrica[(int)this._animirana1.x, (int)this._animirana1.y].markedForDestroy)
            {
                this.glavnaMatrica[(int)this._animirana1.x, (int)this._animirana1.y].StopAnimTip();
            }
            this._animirana1 = Vector2.one * -1f;
        }
        if (this.animirana2 != Vector2.one * -1f)
        {
            if (this.glavnaMatrica[(int)this.animirana2.x, (int)this.animirana2.y] != null && !this.glavnaMatrica[(int)this.animirana2.x, (int)this.animirana2.y].markedForDestroy)
            {
                this.glavnaMatrica[(int)this.animirana2.x, (int)this.animirana2.y].StopAnimTip();
            }
            this.animirana2 = Vector2.one * -1f;
        }
        if (InGameManager.endOfGame)
        {
            return;
        }
        // The search starts at a random cell and wraps with modulo, so every cell is tested once.
        // Both neighbours of the first hit get the hint.
        int column = UnityEngine.Random.Range(0, this.brojKolona - 1);
        int row = UnityEngine.Random.Range(0, this.brojVrsta - 1);
        int checkedColumns = 0;
        while (checkedColumns < this.brojKolona)
        {
            for (int i = 0; i < this.brojVrsta; i++)
            {
                // Only swaps with the cell below and the cell to the right are tested. Every
                // adjacent pair is still covered once across the whole board.
                if (row + 1 < this.brojVrsta && this.checkLanac(new Vector2(column, row), new Vector2(column, row + 1)))
                {
                    this._animirana1 = new Vector2(column, row);
                    this.animirana2 = new Vector2(column, row + 1);
                    this.glavnaMatrica[column, row].AnimateTip();
                    this.glavnaMatrica[column, row + 1].AnimateTip();
                    return;
                }
                if (column + 1 < this.brojKolona && this.checkLanac(new Vector2(column, row), new Vector2(column + 1, row)))
                {
                    this._animirana1 = new Vector2(column, row);
                    this.animirana2 = new Vector2(column + 1, row);
                    this.glavnaMatrica[column, row].AnimateTip();
                    this.glavnaMatrica[column + 1, row].AnimateTip();
                    return;
                }
                // After brojVrsta steps, row wraps back to its start value, so each column is
                // scanned from the same row offset.
                row = (row + 1) % this.brojVrsta;
            }
            checkedColumns++;
            column = (column + 1) % this.brojKolona;
        }
        // This is reached only when no tested swap forms a chain anywhere on the board.
        this.checkForAvaiableMoves();
    }

    private IEnumerator MarkCandy(GemScript candy)
    {
        yield return new WaitForSeconds(1.5f);
        // Range(0, 100) returns 0 to 99. Values above 50 (51 to 99) give horizontal, so horizontal
        // is 49 in 100 and vertical 51 in 100.
        if (UnityEngine.Random.Range(0, 100) > 50)
        {
            // The gem can be destroyed during the 1.5 s wait, so it is checked again after the
            // delay.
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

    private void OnApplicationPause(bool paused)
    {
        // The TakeLife flag is set while a game is running and the app is paused, and cleared on
        // resume. It is saved at once because the process may be killed while paused, leaving the
        // flag set.
        if (paused)
        {
            if (!InGameManager.endOfGame)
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

    public void AnimiranjeKrajaFail()
    {
        // endOfGame makes the fail sequence run once, even if several defeat causes fire.
        if (InGameManager.endOfGame)
        {
            return;
        }
        InGameManager.endOfGame = true;
        this.shuffling = false;
        // The string overload only stops a coroutine that was started by the same name.
        base.StopCoroutine("ShuffleBoard");
        this.shuffling = false;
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
        // The causes are tested in this order. A zero move counter on a turn mission wins over
        // every later flag, and the bomb text is the fallback when no flag is set.
        if (this.IsTurnMission() && InGameManager.movesSoFar == 0)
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
            GameObject.Find("outOfMovesText").TextMesh().text = LanguageManager.outOfMovesText;
            GameObject.Find("longOutOfMovesText").TextMesh().text = LanguageManager.continueLongMovesText;
        }
        else if (this.IsTimeMission() && InGameManager.secondsSoFar == 0)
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
        else if (this.endRocketGame)
        {
            // The rocket flag is cleared so a later defeat is not shown as an explosion again.
            this.endRocketGame = false;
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
        else if (this.killedByLoop)
        {
            // The loop and balance screens choose only between the alien and regular fonts,
            // without the per-language font lists.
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
        else if (this.vagicaFail)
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
        this.StopAnimiranjeHinta();
        if (GameObject.Find("AnalyticsManager") != null)
        {
            AnalyticsManager.LevelFailed(InGameManager.LoadWorld, InGameManager.LoadLevel);
        }
        GameObject.Find("ScoreFail").TextMesh().text = LanguageManager.ScoreInlineText + " " + InGameManager.score.ToString();
        // The high score is read from the key HighScoreW{world}L{level}. It shows 0 when no score
        // has been saved.
        GameObject.Find("HighScoreFail").TextMesh().text = PlayerPrefs.GetInt("HighScoreW" + InGameManager.LoadWorld + "L" + InGameManager.LoadLevel).ToString();
        GameObject.Find("Zaokruzuje anim").GetComponent<ParticleSystem>().Play();
        if (SoundManager.soundOn)
        {
            GameObject.Find("soundZaokruzi").GetComponent<AudioSource>().Play();
        }
        // The fail panel appears 0.5 s after the circle effect. Invoke uses the method name, so
        // renaming failOdlozen silently stops the panel.
        base.Invoke("failOdlozen", 0.5f);
    }

    private void failOdlozen()
    {
        if (SoundManager.soundOn)
        {
            GameObject.Find("soundFail").GetComponent<AudioSource>().Play();
        }
        // Levels are numbered across worlds with 20 levels per world, matching the level-20 check
        // in the win path. For example, world 2 level 3 shows 23.
        GameObject.Find("LEVELFail").TextMesh().text = ((InGameManager.LoadWorld - 1) * 20 + InGameManager.LoadLevel).ToString();
        // The clip is rewound and set to forward speed so it plays from the start even if it last
        // ran reversed or finished.
        GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>()["izlazi win"].normalizedTime = 0f;
        GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>()["izlazi win"].speed = 1f;
        GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>().Play("izlazi win");
        GameObject.Find("srce iznenadi").GetComponent<ParticleSystem>().Play();
        GameObject.Find("holder za animaciju").GetComponent<Animation>().Play("Silazi ovaj na pozornici");
        this.animiranjeDoKraja = true;
    }

    private void AnimiranjeKrajaPobeda()
    {
        // The countdown sound stops even when the game has already ended and the rest is skipped.
        GameObject.Find("soundCountDown").GetComponent<AudioSource>().Stop();
        if (InGameManager.endOfGame)
        {
            return;
        }
        InGameManager.endOfGame = true;
        if (SoundManager.soundOn)
        {
            GameObject.Find("soundWinner").GetComponent<AudioSource>().Play();
        }
        // The tutorial key is written on every win, which turns hints on for this level number in
        // CheckForRandomMove.
        PlayerPrefs.SetInt("tutorijalNivo" + InGameManager.LoadLevel, 1);
        // pustiPrase is set when the level has a tutorial, its stored stars are 0 or -1, or the
        // world's extra stars are unlocked and the stored value is neither 3 nor startStars. The
        // new star is reported to analytics only on this branch.
        if (this.tutorijalOnThisLevel || PlayerPrefs.GetInt("world" + InGameManager.LoadWorld + "star" + InGameManager.LoadLevel) == 0 || PlayerPrefs.GetInt("world" + InGameManager.LoadWorld + "star" + InGameManager.LoadLevel) == -1 || (PlayerPrefs.HasKey("world" + InGameManager.LoadWorld + "UnlockedMoreStars") && PlayerPrefs.GetInt("world" + InGameManager.LoadWorld + "star" + InGameManager.LoadLevel) != 3 && PlayerPrefs.GetInt("world" + InGameManager.LoadWorld + "star" + InGameManager.LoadLevel) != InGameManager.startStars))
        {
            this.pustiPrase = true;
            AnalyticsManager.NewStar(InGameManager.LoadWorld, InGameManager.LoadLevel, InGameManager.startStars);
        }
        else
        {
            this.pustiPrase = false;
        }
        // With no star key the level was never unlocked, so no progress is written.
        if (PlayerPrefs.HasKey("world" + InGameManager.LoadWorld + "star" + InGameManager.LoadLevel))
        {
            GameObject.Find("ButtonNextStar").GetComponent<Renderer>().enabled = false;
            GameObject.Find("ButtonNextStar").GetComponent<Collider>().enabled = false;
            // Stored star values: 0 means unlocked but not yet beaten, 1 to 3 mean stars earned. A
            // first clear sets 1 and unlocks the next level with 0. Level 20 has no next level, so
            // it unlocks the world's extra stars instead.
            if (PlayerPrefs.GetInt("world" + InGameManager.LoadWorld + "star" + InGameManager.LoadLevel) == 0)
            {
                PlayerPrefs.SetInt("world" + InGameManager.LoadWorld + "star" + InGameManager.LoadLevel, 1);
                PlayerPrefs.Save();
                if (InGameManager.LoadLevel != 20)
                {
                    PlayerPrefs.SetInt("world" + InGameManager.LoadWorld + "star" + (InGameManager.LoadLevel + 1), 0);
                    // The server is told that the next level is unlocked with zero stars and zero
                    // score.
                    ServerManager.activeObject.SetProgress(InGameManager.LoadWorld, InGameManager.LoadLevel + 1, 0, 0);
                    PlayerPrefs.Save();
                }
                else
                {
                    PlayerPrefs.SetInt("world" + InGameManager.LoadWorld + "UnlockedMoreStars", 1);
                    PlayerPrefs.Save();
                }
            }
            else if (PlayerPrefs.HasKey("world" + InGameManager.LoadWorld + "UnlockedMoreStars"))
            {
                // The 2-to-3 step is checked before the 1-to-2 step, so a single win moves the
                // stored value up by at most one.
                if (PlayerPrefs.GetInt("world" + InGameManager.LoadWorld + "star" + InGameManager.LoadLevel) == 2 && InGameManager.startStars == 3)
                {
                    PlayerPrefs.SetInt("world" + InGameManager.LoadWorld + "star" + InGameManager.LoadLevel, 3);
                    PlayerPrefs.Save();
                }
                // Going from 1 to 2 needs the two-star tier, as the 2-to-3 step needs the third. It
                // also brings back the next-star button hidden above, looked up under the win interface.
                if (PlayerPrefs.GetInt("world" + InGameManager.LoadWorld + "star" + InGameManager.LoadLevel) == 1 && InGameManager.startStars == 2)
                {
                    GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonNextStar").GetComponent<Renderer>().enabled = true;
                    GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonNextStar").GetComponent<Collider>().enabled = true;
                    PlayerPrefs.SetInt("world" + InGameManager.LoadWorld + "star" + InGameManager.LoadLevel, 2);
                    PlayerPrefs.Save();
                }
            }
        }
        this.win = true;
        if (this.IsTimeMission())
        {
            // Stopping the countdown by name keeps the timer from running out after the win.
            base.StopCoroutine("gameCountDown");
            this.odbrojavanje.GetComponent<Renderer>().enabled = false;
        }
        // The rest of the win sequence is started by name, so the coroutine's name must stay as
        // written.
        base.StartCoroutine("PomocnoAnimiranjeKrajaPobeda");
    }
}
