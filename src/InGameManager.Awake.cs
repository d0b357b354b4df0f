/*
 * Sets up a level scene when the manager loads. It resets per-level counters and flags, fills the
 * on-screen labels from LanguageManager's static texts, and for some language codes swaps their
 * fonts. It caches scene objects (sounds, particle effects, animators, holders) and works out the
 * starting star tier from PlayerPrefs. It then picks the loading/intro path, sizes the board
 * arrays, builds the board through InicijalizujTablu and starts music. Nearly every lookup is a
 * GameObject.Find by exact name chained straight into a member, so a renamed or inactive object
 * throws at that call and the rest of Awake never runs.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

public partial class InGameManager : MonoBehaviour 
{
	/// <summary>
	/// Unity calls Awake once when this component loads, before any Start, so the fields set here
	/// are ready for other members of this partial class. The order inside matters: fonts are
	/// chosen before the WatchVideo labels copy them, and the board arrays are sized before
	/// InicijalizujTablu runs.
	/// </summary>
	void Awake () 
    {
        // GameObject.Find only returns active objects, so odbrojavanje stays null if that object
        // starts disabled; unlike most lookups here, nothing is read from it on this line.
        odbrojavanje = GameObject.Find("Odbrojavanje");
        // A fresh list for this level; it is created again further down, and each assignment
        // replaces the previous list.
        brojLopticaKojeSeKrecu = new List<GemScript>();
        // Both end-of-move references are cleared at every Awake, so nothing assigned to them
        // before this load remains.
        EndOfMove = null;
		EndOfMoveRocket = null;
		// Incremented at each Awake, so it counts loads of this scene for as long as its value is
		// kept.
		levelInRow++;

        // The index is (LoadWorld - 1) * 20 + LoadLevel, and the holder shows only when it is
        // above zero. For example, world 1 level 3 gives 0 + 3 = 3 (shown), world 2 level 1 gives
        // 20 + 1 = 21 (shown), and world 1 level 0 gives 0 (hidden).
        if (((LoadWorld - 1) * 20) + LoadLevel > 0)
        {
            HolderKill.SetActive(true);   
        }
        else
        {
            HolderKill.SetActive(false);
        }
        // Same index test as the kill holder, so the shuffle holder shows or hides together with
        // it.
        if (((LoadWorld - 1) * 20) + LoadLevel > 0)
        {
            HolderShuffle.SetActive(true);
        }
        else
        {
            HolderShuffle.SetActive(false);
        }
        // Same index test again; with the same LoadWorld and LoadLevel, all three holders are
        // either shown or hidden as a set.
        if (((LoadWorld - 1) * 20) + LoadLevel > 0)
        {
            HolderMake.SetActive(true);
        }
        else
        {
            HolderMake.SetActive(false);
        }
        // Fixed values set in code at each Awake, so any value serialized on the component is
        // overwritten here before use.
        brzinaPada = 13.2f;
        brzinaRokade = 6f;

        // Makes sure a LanguageManager object is in the scene by loading the prefab from Resources
        // when none is found by that name. Every label below reads its text from LanguageManager's
        // static fields.
        if(GameObject.Find("LanguageManager") == null)
        {
            Instantiate(Resources.Load("LanguageManager") as GameObject);
        }

        // Each label follows the same two-step pattern: set the text, then call AdjustFontSize.
        // The second argument is false only when the chosen language code is "_jp". The first
        // argument is true for most labels and false for ContinueText, endText, getLifeText,
        // NoTnxText and WatchVideoText.
        GameObject.Find("PousedLife").TextMesh().text = LanguageManager.outOfLivesText;
        GameObject.Find("PousedLife").TextMesh().AdjustFontSize(true, !LanguageManager.chosenLanguage.Equals("_jp"));
		GameObject.Find("RestartLife").TextMesh().text = LanguageManager.nextLifeText;
		GameObject.Find("RestartLife").TextMesh().AdjustFontSize(true, !LanguageManager.chosenLanguage.Equals("_jp"));
		GameObject.Find("Poused").TextMesh().text = LanguageManager.pausedText;
		GameObject.Find("Poused").TextMesh().AdjustFontSize(true, !LanguageManager.chosenLanguage.Equals("_jp"));
		GameObject.Find("Restart").TextMesh().text = LanguageManager.restartText;
		GameObject.Find("Restart").TextMesh().AdjustFontSize(true, !LanguageManager.chosenLanguage.Equals("_jp"));
		// RestartP and RestartR get the same restart text as Restart, and the three menu labels
		// below share one text the same way.
		GameObject.Find("RestartP").TextMesh().text = LanguageManager.restartText;
		GameObject.Find("RestartP").TextMesh().AdjustFontSize(true, !LanguageManager.chosenLanguage.Equals("_jp"));
		GameObject.Find("RestartR").TextMesh().text = LanguageManager.restartText;
		GameObject.Find("RestartR").TextMesh().AdjustFontSize(true, !LanguageManager.chosenLanguage.Equals("_jp"));
		GameObject.Find("MenuR").TextMesh().text = LanguageManager.menuText;
		GameObject.Find("MenuR").TextMesh().AdjustFontSize(true, !LanguageManager.chosenLanguage.Equals("_jp"));
		GameObject.Find("MenuP").TextMesh().text = LanguageManager.menuText;
		GameObject.Find("MenuP").TextMesh().AdjustFontSize(true, !LanguageManager.chosenLanguage.Equals("_jp"));
		GameObject.Find("Menu").TextMesh().text = LanguageManager.menuText;
		GameObject.Find("Menu").TextMesh().AdjustFontSize(true, !LanguageManager.chosenLanguage.Equals("_jp"));
		GameObject.Find("NextP").TextMesh().text = LanguageManager.nextText;
		GameObject.Find("NextP").TextMesh().AdjustFontSize(true, !LanguageManager.chosenLanguage.Equals("_jp"));
		// The P and P2 result labels share the passed text, and the F and F2 labels share the
		// failed text.
		GameObject.Find("MISHION resultP").TextMesh().text = LanguageManager.levelPassedText;
		GameObject.Find("MISHION resultP").TextMesh().AdjustFontSize(true, !LanguageManager.chosenLanguage.Equals("_jp"));
		GameObject.Find("MISHION resultP2").TextMesh().text = LanguageManager.levelPassedText;
		GameObject.Find("MISHION resultP2").TextMesh().AdjustFontSize(true, !LanguageManager.chosenLanguage.Equals("_jp"));
		GameObject.Find("MISHION resultF").TextMesh().text = LanguageManager.levelFailedText;
		GameObject.Find("MISHION resultF").TextMesh().AdjustFontSize(true, !LanguageManager.chosenLanguage.Equals("_jp"));
		GameObject.Find("MISHION resultF2").TextMesh().text = LanguageManager.levelFailedText;
		GameObject.Find("MISHION resultF2").TextMesh().AdjustFontSize(true, !LanguageManager.chosenLanguage.Equals("_jp"));
		
		// ContinueText and endText pass false as the first AdjustFontSize argument, unlike the
		// labels above.
		GameObject.Find("ContinueText").TextMesh().text = LanguageManager.continueText;
		GameObject.Find("ContinueText").TextMesh().AdjustFontSize(false, !LanguageManager.chosenLanguage.Equals("_jp"));
		GameObject.Find("endText").TextMesh().text = LanguageManager.endGameText;
        GameObject.Find("endText").TextMesh().AdjustFontSize(false, !LanguageManager.chosenLanguage.Equals("_jp"));
		GameObject.Find("tuttText").TextMesh().text = LanguageManager.tutorialText;
		GameObject.Find("tuttText").TextMesh().AdjustFontSize(true, !LanguageManager.chosenLanguage.Equals("_jp"));

		// The font overrides run only when an object named exactly LanguageManager is found. Each
		// assignment reads the font from that object's LanguageManager component.
		if(GameObject.Find("LanguageManager") != null)
		{
			// The three language checks below are independent ifs, not else-ifs. If a code appears
			// in both badLanguages2 and badLanguages, fallBackFont overwrites koreanFont. The
			// "_alien" block runs last and wins over both.
			if(LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage))
			{
				// For each label the font and the renderer material are set together, because a
				// TextMesh draws its glyphs from the font's material texture. Changing only the
				// font would leave the old glyph atlas on screen.
				GameObject.Find("ScoreFail").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("ScoreFail").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
				
				GameObject.Find("ScorePass").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("ScorePass").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("MenuR").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("MenuR").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("tuttText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("tuttText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("MenuP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("MenuP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("Menu").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("Menu").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("RestartR").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("RestartR").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("RestartP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("RestartP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("Poused").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("Poused").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("Restart").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("Restart").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("PousedLife").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("PousedLife").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("RestartLife").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("RestartLife").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("Goal").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("Goal").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("Goal2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("Goal2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("TypeOfGame").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("TypeOfGame").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("TypeOfGame2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("TypeOfGame2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("tutText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("tutText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("NextP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("NextP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("MISHION resultP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("MISHION resultP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
	
				GameObject.Find("MISHION resultP2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("MISHION resultP2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
	
				GameObject.Find("MISHION resultF").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("MISHION resultF").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
	
				GameObject.Find("MISHION resultF2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("MISHION resultF2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
	
				GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("longOutOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("longOutOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("ContinueText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("ContinueText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("endText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("endText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("rateText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("rateText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("rateButtonText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("rateButtonText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("killText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("killText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("getLifeText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("getLifeText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

				GameObject.Find("NoTnxText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
				GameObject.Find("NoTnxText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
			}
			// Covers the same labels as the koreanFont block but applies fallBackFont, in a
			// slightly different order. The end result depends only on which block runs last, not
			// on the order of labels inside a block.
			if(LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage))
			{
				GameObject.Find("ScoreFail").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("ScoreFail").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
				
				GameObject.Find("ScorePass").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("ScorePass").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("MenuR").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("MenuR").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("tuttText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("tuttText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("MenuP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("MenuP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("Menu").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("Menu").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("RestartR").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("RestartR").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
	
				GameObject.Find("RestartP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("RestartP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
	
				GameObject.Find("Poused").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("Poused").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("Restart").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("Restart").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("PousedLife").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("PousedLife").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("RestartLife").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("RestartLife").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("Goal").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("Goal").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("Goal2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("Goal2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("TypeOfGame").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("TypeOfGame").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("TypeOfGame2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("TypeOfGame2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("tutText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("tutText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
	
				GameObject.Find("NextP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("NextP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
	
				GameObject.Find("MISHION resultP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("MISHION resultP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
	
				GameObject.Find("MISHION resultP2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("MISHION resultP2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
	
				GameObject.Find("MISHION resultF").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("MISHION resultF").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
	
				GameObject.Find("MISHION resultF2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("MISHION resultF2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("rateText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("rateText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("rateButtonText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("rateButtonText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("ContinueText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("ContinueText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("endText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("endText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("longOutOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("longOutOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("killText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("killText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("getLifeText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("getLifeText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

				GameObject.Find("NoTnxText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
				GameObject.Find("NoTnxText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
			}
			// Runs only for the exact code "_alien" and applies ludFont to the same set of labels.
			// Because it comes after the two list checks, its font is the one left in place.
			if(LanguageManager.chosenLanguage.Equals("_alien"))
			{
				GameObject.Find("ScoreFail").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("ScoreFail").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;				
				GameObject.Find("ScorePass").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("ScorePass").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find("MenuR").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("MenuR").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find("tuttText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("tuttText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find("MenuP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("MenuP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find("Menu").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("Menu").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find("RestartR").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("RestartR").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find("RestartP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("RestartP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find("Poused").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("Poused").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find("Restart").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("Restart").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find("PousedLife").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("PousedLife").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find("RestartLife").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("RestartLife").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find("Goal").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("Goal").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find("Goal2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("Goal2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find("TypeOfGame").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("TypeOfGame").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find("TypeOfGame2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("TypeOfGame2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find("tutText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("tutText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find("NextP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("NextP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find("MISHION resultP").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("MISHION resultP").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find("MISHION resultP2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("MISHION resultP2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find("MISHION resultF").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("MISHION resultF").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
				GameObject.Find("MISHION resultF2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("MISHION resultF2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

				GameObject.Find("outOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("outOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

				GameObject.Find("longOutOfMovesText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("longOutOfMovesText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

				GameObject.Find("rateText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("rateText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

				GameObject.Find("rateButtonText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("rateButtonText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

				GameObject.Find("ContinueText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("ContinueText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

				GameObject.Find("endText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("endText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

				GameObject.Find("killText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("killText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

				GameObject.Find("getLifeText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("getLifeText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

				GameObject.Find("NoTnxText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
				GameObject.Find("NoTnxText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
			}
		}

        // These texts are set after the font blocks, but that order does not matter: the font
        // blocks change only the font and material, never the text.
        GameObject.Find("killText").TextMesh().text = LanguageManager.killPowerText;
        GameObject.Find("killText").TextMesh().AdjustFontSize(true, !LanguageManager.chosenLanguage.Equals("_jp"));
        GameObject.Find("rateText").TextMesh().text = LanguageManager.doYouLikeText;
        GameObject.Find("rateText").TextMesh().AdjustFontSize(true, !LanguageManager.chosenLanguage.Equals("_jp"));
        GameObject.Find("rateButtonText").TextMesh().text = LanguageManager.rateText;
        GameObject.Find("rateButtonText").TextMesh().AdjustFontSize(true, !LanguageManager.chosenLanguage.Equals("_jp"));

        // getLifeText also passes false as the first AdjustFontSize argument, like ContinueText
        // and endText.
        GameObject.Find("getLifeText").TextMesh().text = LanguageManager.getLifeText;
        GameObject.Find("getLifeText").TextMesh().AdjustFontSize(false, !LanguageManager.chosenLanguage.Equals("_jp"));
        // SendMessage calls every method named funk on components of that object. With default
        // options Unity logs an error if no component has one. Here it is sent after the label's
        // text is set.
        GameObject.Find("getLifeText").SendMessage("funk");
        // For NoTnxText the message is sent before its text is assigned on the next line, so a
        // funk handler that reads the text sees the earlier value.
        GameObject.Find("NoTnxText").SendMessage("funk");
        GameObject.Find("NoTnxText").TextMesh().text = LanguageManager.notHvalaText;
        GameObject.Find("NoTnxText").TextMesh().AdjustFontSize(false, !LanguageManager.chosenLanguage.Equals("_jp"));
        // WatchVideoText has no branch in the font blocks above. It copies NoTnxText's font and
        // material, so it only ends up with the chosen font because this runs after those blocks
        // have set NoTnxText.
        GameObject.Find("WatchVideoText").TextMesh().font = GameObject.Find("NoTnxText").TextMesh().font;
        GameObject.Find("WatchVideoText").GetComponent<Renderer>().material = GameObject.Find("NoTnxText").GetComponent<Renderer>().material;
        GameObject.Find("WatchVideoText").TextMesh().text = LanguageManager.watchVideoText;
        GameObject.Find("WatchVideoText").TextMesh().AdjustFontSize(false, !LanguageManager.chosenLanguage.Equals("_jp"));
        GameObject.Find("WatchVideoText").SendMessage("funk");

        // The long video label copies its font from NoTnxText in the same way, but passes true as
        // the first AdjustFontSize argument, unlike the short one.
        GameObject.Find("WatchVideoLongText").TextMesh().font = GameObject.Find("NoTnxText").TextMesh().font;
        GameObject.Find("WatchVideoLongText").GetComponent<Renderer>().material = GameObject.Find("NoTnxText").GetComponent<Renderer>().material;
        GameObject.Find("WatchVideoLongText").TextMesh().text = LanguageManager.watchVideoLongText;
        GameObject.Find("WatchVideoLongText").TextMesh().AdjustFontSize(true, !LanguageManager.chosenLanguage.Equals("_jp"));
        GameObject.Find("WatchVideoLongText").SendMessage("funk");

        // These labels get funk only after their texts and fonts were set above.
        GameObject.Find("ContinueText").SendMessage("funk");
        GameObject.Find("endText").SendMessage("funk");
        GameObject.Find("outOfMovesText").SendMessage("funk");
        GameObject.Find("longOutOfMovesText").SendMessage("funk");

        // The key is built from the world number, e.g. "world2UnlockedMoreStars" for LoadWorld 2.
        // Only its presence is checked, not its value. When present, the star slot shows the
        // Zvezde3 sprite.
        if (PlayerPrefs.HasKey("world" + LoadWorld + "UnlockedMoreStars"))
        {
            GameObject.Find("Mesto za zvezdu").SpriteRenderer().sprite = Zvezde3;
        }

        // If no object named LifeManager is found, the LifeManagerAndroid prefab is instantiated
        // and moved to the fixed position. Otherwise the existing one is moved there, so either
        // path ends with a manager at the same coordinates.
        if (GameObject.Find("LifeManager") == null)
        {
            GameObject lm = Instantiate(Resources.Load("LifeManagerAndroid") as GameObject);
            lm.transform.position = new Vector3(-13.22245f, 22.89205f, 0);
        }
        else
        {
            GameObject.Find("LifeManager").transform.position = new Vector3(-13.22245f, 22.89205f, 0);
        }

        // Caches the drill animation object and all sound sources once, so later code does not
        // call Find during play. Each GetComponent line throws if its object is missing or
        // inactive.
        busilicaAnim = GameObject.Find("spusta se busilaca");
        soundLoadingOdlazi = GameObject.Find("soundLoadingOdlazi").GetComponent<AudioSource>();
		soundLoading = GameObject.Find("soundLoading").GetComponent<AudioSource>();
		// The field names and object names differ here: soundConnect3Combo1 comes from the object
		// ending in True, and soundConnect3Combo1v2 from the one ending in False.
		soundConnect3Combo1 = GameObject.Find("soundConnect3Combo1True").GetComponent<AudioSource>();
		soundConnect3Combo1v2 = GameObject.Find("soundConnect3Combo1False").GetComponent<AudioSource>();
		soundConnect3Combo2 = GameObject.Find("soundConnect3Combo2").GetComponent<AudioSource>();
		soundConnect3Combo3 = GameObject.Find("soundConnect3Combo3").GetComponent<AudioSource>();
		soundConnect3Combo4 = GameObject.Find("soundConnect3Combo4").GetComponent<AudioSource>();
		soundConnect3Combo5 = GameObject.Find("soundConnect3Combo5").GetComponent<AudioSource>();
		soundDestroyBomb = GameObject.Find("soundDestroyBomb").GetComponent<AudioSource>();
		soundDestroyFrozen = GameObject.Find("soundDestroyFrozen").GetComponent<AudioSource>();
		soundDestroyInfected = GameObject.Find("soundDestroyInfected").GetComponent<AudioSource>();
		soundDestroyStone = GameObject.Find("soundDestroyStone").GetComponent<AudioSource>();
		soundDestroyStriped = GameObject.Find("soundDestroyStriped").GetComponent<AudioSource>();
		soundDestroySuper = GameObject.Find("soundDestroySuper").GetComponent<AudioSource>();
		soundExcellent = GameObject.Find("soundExcellent").GetComponent<AudioSource>();
		soundBombAndBomb = GameObject.Find("soundBombAndBomb").GetComponent<AudioSource>();
		soundBombAndSuper = GameObject.Find("soundBombAndSuper").GetComponent<AudioSource>();
		soundStripedAndBomb = GameObject.Find("soundStripedAndBomb").GetComponent<AudioSource>();
		soundStripedAndStriped = GameObject.Find("soundStripedAndStriped").GetComponent<AudioSource>();
		soundStripedAndSuper = GameObject.Find("soundStripedAndSuper").GetComponent<AudioSource>();
		soundSuperAndSuper = GameObject.Find("soundSuperAndSuper").GetComponent<AudioSource>();
		soundMakeBomb = GameObject.Find("soundMakeBomb").GetComponent<AudioSource>();
		soundMakeInfected = GameObject.Find("soundMakeInfected").GetComponent<AudioSource>();
		soundMakeStriped = GameObject.Find("soundMakeStriped").GetComponent<AudioSource>();
		soundMakeSuper = GameObject.Find("soundMakeSuper").GetComponent<AudioSource>();
		soundMarvellous = GameObject.Find("soundMarvellous").GetComponent<AudioSource>();
		soundReplaceWrong = GameObject.Find("soundReplaceWrong").GetComponent<AudioSource>();
		soundSweet = GameObject.Find("soundSweet").GetComponent<AudioSource>();
		soundTerrific = GameObject.Find("soundTerrific").GetComponent<AudioSource>();

		// The time and move counters start from their configured start values on each load, so
		// every attempt begins with the same budget.
		secondsSoFar = startSeconds;

        pozicijeZaKamenPartikle = new List<Vector3>();

		// Flips the track choice: a value of 1 becomes 2, and any other value (2, 0 or anything
		// else) becomes 1. If the value is kept between loads, consecutive loads alternate between
		// the two.
		if(whatMusic == 1)
		{
			whatMusic = 2;
		}
		else
		{
			whatMusic = 1;
		}

		movesSoFar = startMoves;
		
		// Score and the end-of-game flag are reset for the new attempt.
		score = 0;
		endOfGame = false;
		
		// Cached parent transform; later code can place objects under iviceHolder without looking
		// it up again.
		iviceDonjeParent = GameObject.Find("iviceHolder").transform;
		
		// Stores this scene's name in StartScreenScript's static field, so other scenes can tell
		// which level was loaded last.
		StartScreenScript.previousLevel = Application.loadedLevelName;
		
		// -1 means no star tier was requested, so it is worked out from the saved star count for
		// this world and level. Any other value is used as it stands.
		if(startStars == -1)
		{
			// PlayerPrefs.GetInt returns 0 for a missing key, so a level with no saved stars
			// starts at 0 + 1 = 1. A saved value of 2 gives 3.
			startStars = PlayerPrefs.GetInt("world" + LoadWorld + "star" + LoadLevel) + 1;
			// Clamps non-positive results; for example, a saved value of -5 gives -4, which
			// becomes 1.
			if(startStars <= 0)
			{
				startStars = 1;
			}

            // Without the world's UnlockedMoreStars key the tier is forced to 1, so higher tiers
            // need that key. For example, a saved 2 gives 3 with the key but 1 without it.
            if (startStars >= 1 && !PlayerPrefs.HasKey("world" + LoadWorld + "UnlockedMoreStars"))
            {
                startStars = 1;
            }

			// A saved 3 or more gives 4 or above, and that wraps back to 1; the final range is 1
			// to 3.
			if(startStars > 3)
			{
				startStars = 1;
			}
		}

		// Three startup paths are checked in order: a requested next level, an existing LOADING
		// object, or neither.
		if(NextLevel)
		{
			// Intro2Wait runs half a second later. NextLevel is cleared right away so the request
			// is used only once, and waitForNext records that this path was taken.
			Invoke("Intro2Wait", 0.5f);
			NextLevel = false;
			waitForNext = true;
		}
		else if(GameObject.Find("LOADING") != null)
		{
			if(!NextLevel)
			{
				// Started by name, so the coroutine can also be stopped by its name string.
				StartCoroutine("LoadingAnimacijaIzlaz");
			}
		}
		else
		{
			// When neither a next-level request nor a LOADING object is present, a loading rig is
			// created from loadingStuff and named Camera. That is the same name looked up further
			// down to place the top-left buttons.
			GameObject loadingRig = Instantiate(loadingStuff);
			loadingRig.name = "Camera";
			// DontDestroyOnLoad keeps the rig alive across scene loads instead of destroying it
			// with this scene.
			DontDestroyOnLoad(loadingRig);
		}

		// Unity names an instantiated copy with a "(Clone)" suffix, so this check stops a second
		// Intro2 copy from being created if one already exists.
		if(GameObject.Find("Intro2(Clone)") == null)
		{
			Instantiate(intro2);
		}
		
		// The sound and music buttons show their off sprites to match SoundManager's current
		// flags; nothing is changed when a flag is on.
		if(!SoundManager.soundOn)
		{
			GameObject.Find("ButtonSound").GetComponent<SpriteRenderer>().sprite = soundOffSprite;
		}
		
		if(!SoundManager.musicOn)
		{
			GameObject.Find("ButtonMusic").GetComponent<SpriteRenderer>().sprite = musicOffSprite;
			// MALECKIp plays the "Malecki kulira" state only when music and sound are both off,
			// because this check sits inside the music-off branch.
			if(!SoundManager.soundOn)
			{
				GameObject.Find("MALECKIp").GetComponent<Animator>().Play("Malecki kulira");
			}
		}
		
		// Cached pause UI holder; Find returns null here if the object is inactive at load.
		pauzaHolder = GameObject.Find("Interfejs Gameplay_pauza");
		
        GameObject cam = GameObject.Find("Camera");
        // Places the holder at the camera's top-left corner. An orthographic camera's half-height
        // is orthographicSize and its half-width is aspect times that. For example, size 10 and
        // aspect 1.5 give an offset of (-15, 10, 0) from the camera position.
        GameObject.Find("ButtonsTopLeftHolder").transform.position = cam.transform.position + 
            new Vector3(-cam.GetComponent<Camera>().aspect*cam.GetComponent<Camera>().orthographicSize, cam.GetComponent<Camera>().orthographicSize, 0);
		
		// The animators and the combo sprite renderer are cached once; later code uses these
		// fields instead of calling Find.
		maleckiAlien = GameObject.Find("MALECKI").GetComponent<Animator>();
		listicZaPoteze = GameObject.Find("list se obrce").GetComponent<Animator>();
		comboSpriteRenderer = GameObject.Find("Sweet_0").GetComponent<SpriteRenderer>();
		// Asks Unity to aim for 60 frames per second; the platform can still limit the actual
		// rate.
		Application.targetFrameRate = 60;

        // The particle systems for each effect are looked up once and kept in fields, so playing
        // an effect later needs no search.
        bljesakCrnaUbija = GameObject.Find("Efekti bljesak crna kad pukne").GetComponent<ParticleSystem>();
		bljesak = GameObject.Find("Efekti bljesak 1").GetComponent<ParticleSystem>();
		bljesakSpecijalna = GameObject.Find("Efekti bljesak 1.2").GetComponent<ParticleSystem>();
		bljesakBomba = GameObject.Find("Efekti bljesak 1.3").GetComponent<ParticleSystem>();
		bljesakPoeni = GameObject.Find("Efekti bljesak POENI").GetComponent<ParticleSystem>();
		bljesakKamenPuca = GameObject.Find("Efekti kamen puca").GetComponent<ParticleSystem>();
		bljesakHorizontalna1 = GameObject.Find("Efekti bljesak horizontala1").GetComponent<ParticleSystem>();
		bljesakVertikalna1 = GameObject.Find("Efekti bljesak vertikala1").GetComponent<ParticleSystem>();
		bljesakHorizontalna2 = GameObject.Find("Efekti bljesak horizontala2").GetComponent<ParticleSystem>();
		bljesakVertikalna2 = GameObject.Find("Efekti bljesak vertikala2").GetComponent<ParticleSystem>();
		bljesakHorizontalna3 = GameObject.Find("Efekti bljesak horizontala3").GetComponent<ParticleSystem>();
		bljesakVertikalna3 = GameObject.Find("Efekti bljesak vertikala3").GetComponent<ParticleSystem>();
		
		// With multi-touch off, only one touch is reported at a time, so input code deals with a
		// single finger.
		Input.multiTouchEnabled = false;

		// The parent transform for the gems and the time text are cached for later updates.
		lopticeHolder = GameObject.Find("lopticeHolder").transform;
		timeSoFar = GameObject.Find("timeText").GetComponent<TextMesh>();
		
		// The move list and all board-check flags are reset before the board is built, so
		// InicijalizujTablu starts with potezDozvoljen and killBomb both false.
		brojLopticaKojeSeKrecu = new List<GemScript>();
		proveriRupe = false;
		proveriLance = false;
		proveriLanceSmall = false;
		potezDozvoljen = false;
		killBomb = false;
        // The grid is indexed [column, row], sized by brojKolona and brojVrsta; all cells start as
        // null.
        glavnaMatrica = new GemScript[brojKolona, brojVrsta];

        // One entry per cell. For example, 8 columns and 9 rows give 72 Vector2 slots.
        pomereneLoptice = new Vector2[brojVrsta * brojKolona];

        // Called only after the grid, the moved-gem array and the flags above are set, so those
        // fields already hold their new values when it runs.
        InicijalizujTablu();


        // One int per column; it is allocated after InicijalizujTablu, so it is not yet set while
        // that call runs.
        overTable = new int[brojKolona];

        
		// Music starts only when SoundManager reports music on; otherwise MusicLooper is not
		// called during Awake.
		if(SoundManager.musicOn)
		{
			MusicLooper();
		}
	}
}
