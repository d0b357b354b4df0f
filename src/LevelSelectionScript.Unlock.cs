/*
 * Runs the animated part of the world-select screen: a coroutine that reveals newly collected
 * stars and unlocks further worlds by total star count, a small queue that starts the per-world
 * unlock animation, the loading-tile transitions in and out of the game scene, and the return from
 * a world's level list to the world map. The unlock chain records progress in PlayerPrefs and uses
 * animiranjeOtkljucavanja both as the world currently being handled and, when set to -1, as the
 * sign that no unlock is running. Scene objects are found by name on each call, so renaming any of
 * them in the scene breaks the lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class LevelSelectionScript : MonoBehaviour
{
    private IEnumerator OtkljucajZvezde() // ovde ide animacija za zvezdice
    {
        GameObject.Find("LevelIndicator0").GetComponent<SpriteRenderer>().sprite = notSelectedIndicator;
        // The indicator index is one less than the world being animated, so for world 3
        // "LevelIndicator2" is shown as selected.
        GameObject.Find("LevelIndicator" + (animiranjeOtkljucavanja - 1)).GetComponent<SpriteRenderer>().sprite = selectedIndicator;
        // Worlds sit 6 units apart, so loadSvetUcitavanje = 3 places the holder at x = -12 to
        // centre the third world.
        this.worldsHolder.transform.position = new Vector3(-6 * (loadSvetUcitavanje - 1), 0f, 0f);
        this.numberOfWorld = loadSvetUcitavanje;
        yield return new WaitForSeconds(2f);
        GameObject.Find("nivoZvezda").transform.Translate(-50f, 0f, 0f);
        // Reparenting under "Svetovi" makes the star panel move together with the world holder
        // from now on.
        GameObject.Find("nivoZvezda").transform.parent = GameObject.Find("Svetovi").transform;
        GameObject.Find("nivoZvezda").GetComponent<Animation>().Play();
        this.nastavi1 = true;
        GameObject.Find("dodaci novi_5").GetComponent<Animation>().Play();

        GameObject.Find("skupljeneZvezde" + animiranjeOtkljucavanja).GetComponent<Animation>().Play();
        // Only the collected count before the '/' is kept and the total is rewritten as 60, e.g.
        // "12/40" becomes "12/60"; the text and its first child are both set to it.
        string[] s = GameObject.Find("skupljeneZvezde" + animiranjeOtkljucavanja).TextMesh().text.Split('/');
        GameObject.Find("skupljeneZvezde" + animiranjeOtkljucavanja).TextMesh().text = s[0] + "/60";
        GameObject.Find("skupljeneZvezde" + animiranjeOtkljucavanja).transform.GetChild(0).TextMesh().text = s[0] + "/60";
        yield return new WaitForSeconds(0.5f);
        // Unlocking world 2 has no star threshold, only the check that its unlock animation was
        // not recorded yet.
        if (animiranjeOtkljucavanja == 1)
        {
            Debug.Log(2222);
            if (!PlayerPrefs.HasKey("world2UnlockedAnim"))
            {
                Debug.Log(1111);
                PlayerPrefs.SetInt("world2star1", 0);
                PlayerPrefs.SetInt("world2Unlocked", 2);
                PlayerPrefs.Save();
                animiranjeOtkljucavanja = 2;
                // OtkljucajSvet only queues or starts the unlock and then yields a single frame,
                // so this wait lasts about one frame, not the whole AnimirajOtkljucanSvet
                // animation.
                yield return StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
            }
        }

        // Each step needs the previous world to have just been handled, because
        // animiranjeOtkljucavanja is raised inside each taken branch. One run can therefore
        // cascade: with 95 stars after world 1, worlds 2, 3 and 4 unlock in a row. The thresholds
        // rise by 40 stars per world, from 50 to 330.
        if (animiranjeOtkljucavanja == 2 && totalStars >= 50 && !PlayerPrefs.HasKey("world3UnlockedAnim"))
        {
            // Setting the first level's star count to 0 and the Unlocked value to 2 stores the
            // world as opened in PlayerPrefs; Save writes it out straight away.
            PlayerPrefs.SetInt("world3star1", 0);
            PlayerPrefs.SetInt("world3Unlocked", 2);
            PlayerPrefs.Save();
            animiranjeOtkljucavanja = 3;
            yield return StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
        }

        if (animiranjeOtkljucavanja == 3 && totalStars >= 90 && !PlayerPrefs.HasKey("world4UnlockedAnim"))
        {
            PlayerPrefs.SetInt("world4star1", 0);
            PlayerPrefs.SetInt("world4Unlocked", 2);
            PlayerPrefs.Save();
            animiranjeOtkljucavanja = 4;
            yield return StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
        }

        if (animiranjeOtkljucavanja == 4 && totalStars >= 130 && !PlayerPrefs.HasKey("world5UnlockedAnim"))
        {
            PlayerPrefs.SetInt("world5star1", 0);
            PlayerPrefs.SetInt("world5Unlocked", 2);
            PlayerPrefs.Save();
            animiranjeOtkljucavanja = 5;
            yield return StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
        }

        if (animiranjeOtkljucavanja == 5 && totalStars >= 170 && !PlayerPrefs.HasKey("world6UnlockedAnim"))
        {
            PlayerPrefs.SetInt("world6star1", 0);
            PlayerPrefs.SetInt("world6Unlocked", 2);
            PlayerPrefs.Save();
            animiranjeOtkljucavanja = 6;
            yield return StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
        }

        if (animiranjeOtkljucavanja == 6 && totalStars >= 210 && !PlayerPrefs.HasKey("world7UnlockedAnim"))
        {
            PlayerPrefs.SetInt("world7star1", 0);
            PlayerPrefs.SetInt("world7Unlocked", 2);
            PlayerPrefs.Save();
            animiranjeOtkljucavanja = 7;
            yield return StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
        }

        if (animiranjeOtkljucavanja == 7 && totalStars >= 250 && !PlayerPrefs.HasKey("world8UnlockedAnim"))
        {
            PlayerPrefs.SetInt("world8star1", 0);
            PlayerPrefs.SetInt("world8Unlocked", 2);
            PlayerPrefs.Save();
            animiranjeOtkljucavanja = 8;
            yield return StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
        }

        if (animiranjeOtkljucavanja == 8 && totalStars >= 290 && !PlayerPrefs.HasKey("world9UnlockedAnim"))
        {
            PlayerPrefs.SetInt("world9star1", 0);
            PlayerPrefs.SetInt("world9Unlocked", 2);
            PlayerPrefs.Save();
            animiranjeOtkljucavanja = 9;
            yield return StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
        }

        if (animiranjeOtkljucavanja == 9 && totalStars >= 330 && !PlayerPrefs.HasKey("world10UnlockedAnim"))
        {
            PlayerPrefs.SetInt("world10star1", 0);
            PlayerPrefs.SetInt("world10Unlocked", 2);
            PlayerPrefs.Save();
            animiranjeOtkljucavanja = 10;
            yield return StartCoroutine("OtkljucajSvet", animiranjeOtkljucavanja);
        }
        // LoadStars runs after every unlock in the chain, so the star displays pick up the values
        // just written.
        LoadStars();
        animiranjeOtkljucavanja = -1;
    }

    private void odbaci()
    {
        // Drops any pending unlock animation state without playing anything.
        animiranjeOtkljucavanja = -1;
        return;
    }

    private IEnumerator OtkljucajSvetReg(int animOtk)
    {

        // Works the same way as OtkljucajSvet: the first entry, or any entry added when the list
        // is empty, starts OtkljucajSvetNow at once.
        if (this.toUnlock == null)
        {
            Debug.Log(333);
            this.toUnlock = new List<int>();
            toUnlock.Add(animOtk);
            StartCoroutine("OtkljucajSvetNow", animOtk);
        }
        else if (toUnlock.Count == 0)
        {
            Debug.Log(4444);
            toUnlock.Add(animOtk);
            StartCoroutine("OtkljucajSvetNow", animOtk);
        }
        else
        {
            Debug.Log(6666);
            toUnlock.Add(animOtk);
        }

        yield return null;
       
    }

    private IEnumerator OtkljucajSvet(int animOtk)
    {

        if (this.toUnlock == null)
        {
            Debug.Log(333);
            this.toUnlock = new List<int>();
            toUnlock.Add(animOtk);
            StartCoroutine("OtkljucajSvetNow", animOtk);
        }
        else if (toUnlock.Count == 0)
        {
            Debug.Log(4444);
            toUnlock.Add(animOtk);
            StartCoroutine("OtkljucajSvetNow", animOtk);
        }
        else
        {
            Debug.Log(6666);
            toUnlock.Add(animOtk);
        }

        yield return null;
      
    }

    private IEnumerator OtkljucajSvetNow(int animOtk)
    {
        Debug.Log(animOtk);
        Debug.Log(animOtk);
      
        // Coroutines are started by name, so AnimirajOtkljucanSvet must exist with a single int
        // parameter on this component.
        yield return StartCoroutine("AnimirajOtkljucanSvet", animOtk);
    }

    private IEnumerator LoadingAnimacijaIzlaz()
    {
        this.LoadingActive = true;
        if (SoundManager.soundOn)
        {
            GameObject.Find("soundLoadingOdlazi").GetComponent<AudioSource>().Play();
        }
        GameObject loading = GameObject.Find("LOADING");
        // Holds the tile numbers 1..childCount that have not yet been hidden; the tiles are named
        // from 1, not 0.
        List<int> nizKraj = new List<int>();
        for (int i = 0; i < loading.transform.childCount; i++)
        {
            nizKraj.Add(i + 1);
        }
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < loading.transform.childCount; i++)
        {
            // Picking and removing a random entry hides each tile exactly once in random order:
            // with three tiles, list [1,2,3] and index 1 give tile 2, leaving [1,3].
            int range = UnityEngine.Random.Range(0, nizKraj.Count);
            int val = nizKraj[range];
            nizKraj.RemoveAt(range);
            loading.transform.FindChild("Holder kockica loading" + val).GetComponentInChildren<Animation>().Play("Loading se sklanja");
            yield return new WaitForSeconds(0.01f);
        }
        yield return new WaitForSeconds(0.5f);
        // LoadingActive is cleared only after the last tile's exit plus half a second.
        this.LoadingActive = false;
    }

    private IEnumerator LoadingAnimacijaPojavljivanje()
    {
        this.LoadingActive = true;
        GameObject loading = GameObject.Find("LOADING");
        // Keeping the camera across the scene load means the covering tiles stay on screen while
        // GameScene opens.
        DontDestroyOnLoad(GameObject.Find("Camera"));
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < loading.transform.childCount; i++)
        {
            // Unlike the exit, tiles appear in fixed order 1..childCount, spaced by
            // pauzaIzmedjuLoadingaEnter.
            loading.transform.FindChild("Holder kockica loading" + (i + 1)).GetComponentInChildren<Animation>().Play("Loading se pojavljuje2");
            yield return new WaitForSeconds(this.pauzaIzmedjuLoadingaEnter);
        }
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("GameScene");
    }

    private void loadBack()
    {
        // Index 0 is the first scene in the build settings.
        Application.LoadLevel(0);
    }

    private IEnumerator MoveToNext()
    {
        this.NivoiHolder.GetComponent<Animation>().Stop();
        // Speed -1 with normalizedTime 1 plays the clip backwards from its end, undoing the back
        // button's entry; the monitor is reversed in the same way.
        GameObject.Find("ButtonBack").GetComponent<Animation>()["buttonBackEnters"].speed = -1f;
        GameObject.Find("ButtonBack").GetComponent<Animation>()["buttonBackEnters"].normalizedTime = 1f;
        GameObject.Find("ButtonBack").GetComponent<Animation>().Play("buttonBackEnters");
        GameObject.Find("Texture Mapa pozadina monitor").GetComponent<Animation>()["Monitor odlazi"].speed = -1f;
        GameObject.Find("Texture Mapa pozadina monitor").GetComponent<Animation>()["Monitor odlazi"].normalizedTime = 1f;
        GameObject.Find("Texture Mapa pozadina monitor").GetComponent<Animation>().Play("Monitor odlazi");
        this.NivoiHolder.transform.position = new Vector3(12.5f, -8.4042f, 2.24395f);
        this.InsideWorld = false;
        // The collider of the world being left is turned back on so it can be tapped again;
        // selectedWorld must still be set here, so clearing it has to follow these calls.
        this.selectedWorld.GetComponent<Collider>().enabled = true;
        this.selectedWorld.GetComponent<Animation>().Stop();
        this.selectedWorld.GetComponent<Animation>()["Svet se vraca"].speed = 1f;
        this.selectedWorld.GetComponent<Animation>()["Svet se vraca"].normalizedTime = 0f;
        this.selectedWorld.GetComponent<Animation>().Play("Svet se vraca");
        this.selectedWorld = null;
        this.numberOfWorld = -1;
        GameObject.Find("Mapa leteci tanjir2").GetComponent<Animation>()["Leteci tanjir mapa warp nazad"].speed = 1f;
        GameObject.Find("Mapa leteci tanjir2").GetComponent<Animation>()["Leteci tanjir mapa warp nazad"].normalizedTime = 0f;
        GameObject.Find("Mapa leteci tanjir2").GetComponent<Animation>().Play("Leteci tanjir mapa warp nazad");
        this.GetComponent<Animation>()["Mapa Worp kamera"].speed = 1f;
        this.GetComponent<Animation>()["Mapa Worp kamera"].normalizedTime = 0f;
        this.GetComponent<Animation>().Play("Mapa Worp kamera nazad");
        this.leteciTanjir.GetComponent<SpriteRenderer>().enabled = true;
        GameObject.Find("WARP").GetComponent<Animator>().speed = 1f;
        GameObject.Find("WARP").GetComponent<Animator>().Play("Warp pozadina nazad", 0, 0f);
        // The two snaps run one after the other, each waiting for the previous one to finish,
        // before animiranjeOtkljucavanja is reset to -1.
        yield return StartCoroutine("SnapToWorldButton", 0);
        yield return StartCoroutine("SnapToWorldButton", 1);
        this.animiranjeOtkljucavanja = -1;
    }
}
