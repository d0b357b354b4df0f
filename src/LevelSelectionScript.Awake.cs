/*
 * Sets up the world-map scene each time it loads. It copies legacy unlock keys into new ones, puts
 * localized text and language fonts on the map's labels, and reads every level's star count from
 * PlayerPrefs into ten 20-slot arrays. From those counts it decides which worlds to show as open
 * and which to unlock with an animation, writing "world{n}Unlocked" and "world{n}star1" keys back
 * as it goes. When the field loadSvetUcitavanje names a world on entry, Awake either redraws and
 * shows that world's level grid at once or starts the star-unlock coroutine. LoadStars repeats the
 * star reading in one loop and refreshes all counters, and Awake calls it after writing keys so
 * the labels match what is stored.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

public partial class LevelSelectionScript : MonoBehaviour {
	/// <summary>
	/// Unity calls Awake once when this object loads. The order of its steps matters: key migration
	/// comes before the flags are read, oldPrev is captured before previousLevel is overwritten,
	/// and label fonts are set before the video labels copy them.
	/// </summary>
	void Awake(){
		// StartCMSAction with "Back" runs only on a return from "GameScene". The onPauseExit flag
		// lets one such return skip it, and the flag is cleared right after, so the skip covers a
		// single entry.
		if(StartScreenScript.previousLevel=="GameScene"&&!onPauseExit)
		{
			Debug.Log("AAA Reklama");
			ZenvirixCMS.Instance.StartCMSAction("Back"); 
		}
		onPauseExit = false;
		// Each field holds the "Mapa zakljucana planeta" child of one world object.
		// GameObject.Find sees only active objects, so every "Mapa Svetovi_N" parent must be
		// active at Awake or the chained call throws. The child is looked up through the
		// Transform, which also reaches inactive children.
		MapaSvetovi_2=GameObject.Find("Mapa Svetovi_2").transform.FindChild("Mapa zakljucana planeta").gameObject;
		MapaSvetovi_3=GameObject.Find("Mapa Svetovi_3").transform.FindChild("Mapa zakljucana planeta").gameObject;
		MapaSvetovi_4=GameObject.Find("Mapa Svetovi_4").transform.FindChild("Mapa zakljucana planeta").gameObject;
		MapaSvetovi_5=GameObject.Find("Mapa Svetovi_5").transform.FindChild("Mapa zakljucana planeta").gameObject;
		MapaSvetovi_6=GameObject.Find("Mapa Svetovi_6").transform.FindChild("Mapa zakljucana planeta").gameObject;
		MapaSvetovi_7=GameObject.Find("Mapa Svetovi_7").transform.FindChild("Mapa zakljucana planeta").gameObject;
		MapaSvetovi_8=GameObject.Find("Mapa Svetovi_8").transform.FindChild("Mapa zakljucana planeta").gameObject;
		MapaSvetovi_9=GameObject.Find("Mapa Svetovi_9").transform.FindChild("Mapa zakljucana planeta").gameObject;
		MapaSvetovi_10=GameObject.Find("Mapa Svetovi_10").transform.FindChild("Mapa zakljucana planeta").gameObject;
		// Copies each "world{n}Unlocked" key into a "SvetOtkljucan{n}" key set to 1. Only the
		// key's presence is tested, not its value, so any stored value, even 0, is copied. The new
		// key stays even if the old one is later deleted.
		if(PlayerPrefs.HasKey("world2Unlocked")){
			PlayerPrefs.SetInt("SvetOtkljucan2",1);
		}
		if(PlayerPrefs.HasKey("world3Unlocked")){
			PlayerPrefs.SetInt("SvetOtkljucan3",1);
		}
		if(PlayerPrefs.HasKey("world4Unlocked")){
			PlayerPrefs.SetInt("SvetOtkljucan4",1);
		}
		if(PlayerPrefs.HasKey("world5Unlocked")){
			PlayerPrefs.SetInt("SvetOtkljucan5",1);
		}
		if(PlayerPrefs.HasKey("world6Unlocked")){
			PlayerPrefs.SetInt("SvetOtkljucan6",1);
		}
		if(PlayerPrefs.HasKey("world7Unlocked")){
			PlayerPrefs.SetInt("SvetOtkljucan7",1);
		}
		if(PlayerPrefs.HasKey("world8Unlocked")){
			PlayerPrefs.SetInt("SvetOtkljucan8",1);
		}
		if(PlayerPrefs.HasKey("world9Unlocked")){
			PlayerPrefs.SetInt("SvetOtkljucan9",1);
		}
		if(PlayerPrefs.HasKey("world10Unlocked")){
			PlayerPrefs.SetInt("SvetOtkljucan10",1);
		}

		// Each flag comes from key presence alone. Because of the copy above, every world already
		// marked "world{n}Unlocked" gets its Dozvoljeno flag, and that flag later takes the world
		// through the unlock checks whatever the star total. The "Unlocked" key sets
		// sveDozvoljeno, which does the same for worlds 2 to 10 at once.
		if(PlayerPrefs.HasKey("Unlocked")){
			sveDozvoljeno=true;
		}
		if(PlayerPrefs.HasKey("SvetOtkljucan2")){
			Dozvoljeno2=true;
		}
		if(PlayerPrefs.HasKey("SvetOtkljucan3")){
			Dozvoljeno3=true;
		}
		if(PlayerPrefs.HasKey("SvetOtkljucan4")){
			Dozvoljeno4=true;
		}
		if(PlayerPrefs.HasKey("SvetOtkljucan5")){
			Dozvoljeno5=true;
		}
		if(PlayerPrefs.HasKey("SvetOtkljucan6")){
			Dozvoljeno6=true;
		}
		if(PlayerPrefs.HasKey("SvetOtkljucan7")){
			Dozvoljeno7=true;
		}
		if(PlayerPrefs.HasKey("SvetOtkljucan8")){
			Dozvoljeno8=true;
		}
		if(PlayerPrefs.HasKey("SvetOtkljucan9")){
			Dozvoljeno9=true;
		}
		if(PlayerPrefs.HasKey("SvetOtkljucan10")){
			Dozvoljeno10=true;
		}

		// Resets state left from the previous scene on every entry to the map: aktivanNastavi goes
		// to false, InGameManager.levelInRow to 0 and StartScreenScript.stopJede to false.
		aktivanNastavi = false;
		InGameManager.levelInRow=0;
		StartScreenScript.stopJede = false;
		// Font swaps run only when a LanguageManager object exists in the scene, because each swap
		// reads a font field through GetComponent. The three language checks are separate ifs, so
		// a language in more than one set ends with the last matching block's font. Each label
		// gets both the TextMesh font and the Renderer material; changing only the font would
		// leave the renderer on the old font's material.
		if(GameObject.Find("LanguageManager")!=null)
		{
		// Languages in badLanguages get fallBackFont on twenty labels: the life, goal and
		// game-type texts, the more-apps, locked and more-stars texts, the nine coinNeeded labels,
		// getLifeText and NoTnxText.
		if((LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage)))
		{

			// Every line calls Find again. A label that is missing or inactive makes Find return
			// null, and the chained call then has no object to work on, so all twenty names must
			// be active in the scene.
			GameObject.Find("PousedLife").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
			GameObject.Find("PousedLife").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
		
			GameObject.Find("RestartLife").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
			GameObject.Find("RestartLife").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
			
			GameObject.Find("Goal").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
			GameObject.Find("Goal").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
			
			GameObject.Find("Goal2").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
			GameObject.Find("Goal2").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
			
			GameObject.Find("TypeOfGame").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
			GameObject.Find("TypeOfGame").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
			
			GameObject.Find("TypeOfGame2").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
			GameObject.Find("TypeOfGame2").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
			
			GameObject.Find("moreAppsText").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
			GameObject.Find("moreAppsText").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
			
			GameObject.Find("zakljucanText").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
			GameObject.Find("zakljucanText").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
			
			GameObject.Find("josZvezdiceText").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
			GameObject.Find("josZvezdiceText").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
			
			GameObject.Find("coinNeeded2").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
			GameObject.Find("coinNeeded2").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
			
			GameObject.Find("coinNeeded3").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
			GameObject.Find("coinNeeded3").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
			
			GameObject.Find("coinNeeded4").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
			GameObject.Find("coinNeeded4").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
			
			GameObject.Find("coinNeeded5").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
			GameObject.Find("coinNeeded5").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
			
			GameObject.Find("coinNeeded6").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
			GameObject.Find("coinNeeded6").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
			
			GameObject.Find("coinNeeded7").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
			GameObject.Find("coinNeeded7").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
			
			GameObject.Find("coinNeeded8").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
			GameObject.Find("coinNeeded8").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
			
			GameObject.Find("coinNeeded9").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
			GameObject.Find("coinNeeded9").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
			
			GameObject.Find("coinNeeded10").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
			GameObject.Find("coinNeeded10").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
			
			GameObject.Find("getLifeText").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
			GameObject.Find("getLifeText").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
			
			GameObject.Find("NoTnxText").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
			GameObject.Find("NoTnxText").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
		}
		// Languages in badLanguages2 get koreanFont on the same twenty labels.
		if((LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage)))
		{

			GameObject.Find("PousedLife").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
			GameObject.Find("PousedLife").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
		
			GameObject.Find("RestartLife").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
			GameObject.Find("RestartLife").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
			
			GameObject.Find("Goal").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
			GameObject.Find("Goal").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
			
			GameObject.Find("Goal2").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
			GameObject.Find("Goal2").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
			
			GameObject.Find("TypeOfGame").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
			GameObject.Find("TypeOfGame").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
			
			GameObject.Find("TypeOfGame2").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
			GameObject.Find("TypeOfGame2").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
			
			GameObject.Find("moreAppsText").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
			GameObject.Find("moreAppsText").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
			
			GameObject.Find("zakljucanText").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
			GameObject.Find("zakljucanText").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
			
			GameObject.Find("josZvezdiceText").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
			GameObject.Find("josZvezdiceText").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
			
			GameObject.Find("coinNeeded2").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
			GameObject.Find("coinNeeded2").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
			
			GameObject.Find("coinNeeded3").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
			GameObject.Find("coinNeeded3").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
			
			GameObject.Find("coinNeeded4").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
			GameObject.Find("coinNeeded4").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
			
			GameObject.Find("coinNeeded5").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
			GameObject.Find("coinNeeded5").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
			
			GameObject.Find("coinNeeded6").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
			GameObject.Find("coinNeeded6").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
			
			GameObject.Find("coinNeeded7").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
			GameObject.Find("coinNeeded7").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
			
			GameObject.Find("coinNeeded8").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
			GameObject.Find("coinNeeded8").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
			
			GameObject.Find("coinNeeded9").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
			GameObject.Find("coinNeeded9").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
			
			GameObject.Find("coinNeeded10").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
			GameObject.Find("coinNeeded10").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
			
			GameObject.Find("getLifeText").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
			GameObject.Find("getLifeText").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
			
			GameObject.Find("NoTnxText").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
			GameObject.Find("NoTnxText").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
		}
		// Only the exact code "_alien" gets ludFont, again on the same twenty labels.
		if(LanguageManager.chosenLanguage=="_alien")
		{

			GameObject.Find("PousedLife").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
			GameObject.Find("PousedLife").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
		
			GameObject.Find("RestartLife").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
			GameObject.Find("RestartLife").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
			
			GameObject.Find("Goal").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
			GameObject.Find("Goal").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
			
			GameObject.Find("Goal2").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
			GameObject.Find("Goal2").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
			
			GameObject.Find("TypeOfGame").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
			GameObject.Find("TypeOfGame").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
			
			GameObject.Find("TypeOfGame2").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
			GameObject.Find("TypeOfGame2").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
			
			GameObject.Find("moreAppsText").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
			GameObject.Find("moreAppsText").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
			
			GameObject.Find("zakljucanText").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
			GameObject.Find("zakljucanText").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
			
			GameObject.Find("josZvezdiceText").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
			GameObject.Find("josZvezdiceText").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
			
			GameObject.Find("coinNeeded2").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
			GameObject.Find("coinNeeded2").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
			
			GameObject.Find("coinNeeded3").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
			GameObject.Find("coinNeeded3").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
			
			GameObject.Find("coinNeeded4").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
			GameObject.Find("coinNeeded4").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
			
			GameObject.Find("coinNeeded5").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
			GameObject.Find("coinNeeded5").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
			
			GameObject.Find("coinNeeded6").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
			GameObject.Find("coinNeeded6").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
			
			GameObject.Find("coinNeeded7").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
			GameObject.Find("coinNeeded7").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
			
			GameObject.Find("coinNeeded8").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
			GameObject.Find("coinNeeded8").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
			
			GameObject.Find("coinNeeded9").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
			GameObject.Find("coinNeeded9").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
			
			GameObject.Find("coinNeeded10").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
			GameObject.Find("coinNeeded10").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
			
			GameObject.Find("getLifeText").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
			GameObject.Find("getLifeText").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
			
			GameObject.Find("NoTnxText").TextMesh().font=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
			GameObject.Find("NoTnxText").GetComponent<Renderer>().material=GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
		}
		}
		// Text is assigned outside the LanguageManager check, from static strings, so labels are
		// filled even when no LanguageManager object is in the scene. The second AdjustFontSize
		// argument is false only for "_jp". The first is true for PousedLife, RestartLife,
		// zakljucanText, josZvezdiceText and WatchVideoLongText, and false for every other label.
		GameObject.Find("PousedLife").TextMesh().text=LanguageManager.outOfLivesText;
		GameObject.Find("PousedLife").TextMesh().AdjustFontSize(true,LanguageManager.chosenLanguage=="_jp"?false:true);

		GameObject.Find("RestartLife").TextMesh().text = LanguageManager.nextLifeText;
		GameObject.Find("RestartLife").TextMesh().AdjustFontSize(true,LanguageManager.chosenLanguage=="_jp"?false:true);

		GameObject.Find("moreAppsText").TextMesh().text = LanguageManager.moreAppsText;
		GameObject.Find("moreAppsText").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
	
		GameObject.Find("zakljucanText").TextMesh().text = LanguageManager.lockedPlanetText;
		GameObject.Find("zakljucanText").TextMesh().AdjustFontSize(true,LanguageManager.chosenLanguage=="_jp"?false:true);
		
		GameObject.Find("josZvezdiceText").TextMesh().text = LanguageManager.moreStarsText;
		GameObject.Find("josZvezdiceText").TextMesh().AdjustFontSize(true,LanguageManager.chosenLanguage=="_jp"?false:true);
		
		// The nine coinNeeded labels, for worlds 2 to 10, all show the same buyText.
		GameObject.Find("coinNeeded2").TextMesh().text = LanguageManager.buyText;
		GameObject.Find("coinNeeded2").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
		
		GameObject.Find("coinNeeded3").TextMesh().text = LanguageManager.buyText;
		GameObject.Find("coinNeeded3").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
		
		GameObject.Find("coinNeeded4").TextMesh().text = LanguageManager.buyText;
		GameObject.Find("coinNeeded4").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
		
		GameObject.Find("coinNeeded5").TextMesh().text = LanguageManager.buyText;
		GameObject.Find("coinNeeded5").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
		
		GameObject.Find("coinNeeded6").TextMesh().text = LanguageManager.buyText;
		GameObject.Find("coinNeeded6").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
		
		GameObject.Find("coinNeeded7").TextMesh().text = LanguageManager.buyText;
		GameObject.Find("coinNeeded7").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
		
		GameObject.Find("coinNeeded8").TextMesh().text = LanguageManager.buyText;
		GameObject.Find("coinNeeded8").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
		
		GameObject.Find("coinNeeded9").TextMesh().text = LanguageManager.buyText;
		GameObject.Find("coinNeeded9").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
		
		GameObject.Find("coinNeeded10").TextMesh().text = LanguageManager.buyText;
		GameObject.Find("coinNeeded10").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
		
		GameObject.Find("getLifeText").TextMesh().text = LanguageManager.getLifeText;
		GameObject.Find("getLifeText").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
		
		GameObject.Find("NoTnxText").TextMesh().text = LanguageManager.notHvalaText;
		GameObject.Find("NoTnxText").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);

		// The two video labels take their font and material from NoTnxText rather than from
		// LanguageManager. These lines must stay after the font blocks above; moved earlier, they
		// would copy whatever font NoTnxText had before the swap.
		GameObject.Find("WatchVideoText").TextMesh().font=GameObject.Find("NoTnxText").TextMesh().font;
		GameObject.Find("WatchVideoText").GetComponent<Renderer>().material=GameObject.Find("NoTnxText").GetComponent<Renderer>().material;
		GameObject.Find("WatchVideoText").TextMesh().text = LanguageManager.watchVideoText;
		GameObject.Find("WatchVideoText").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);

		GameObject.Find("WatchVideoLongText").TextMesh().font=GameObject.Find("NoTnxText").TextMesh().font;
		GameObject.Find("WatchVideoLongText").GetComponent<Renderer>().material=GameObject.Find("NoTnxText").GetComponent<Renderer>().material;
		GameObject.Find("WatchVideoLongText").TextMesh().text = LanguageManager.watchVideoLongText;
		GameObject.Find("WatchVideoLongText").TextMesh().AdjustFontSize(true,LanguageManager.chosenLanguage=="_jp"?false:true);

		// SendMessage calls every method named funk on the object's components, and with default
		// options Unity logs an error if none exists. These calls come after each label's text and
		// font are set, so funk sees the final values.
		GameObject.Find("WatchVideoLongText").SendMessage("funk");

		// oldPrev keeps the name of the scene that led here before previousLevel is overwritten
		// with this scene's name. The Intro unlock pass and the loading exit animation below test
		// oldPrev, so this capture must stay ahead of that overwrite.
		oldPrev = StartScreenScript.previousLevel;
		GameObject.Find("getLifeText").SendMessage ("funk");
		GameObject.Find("NoTnxText").SendMessage ("funk");
		GameObject.Find("WatchVideoText").SendMessage ("funk");


		StartScreenScript.previousLevel = Application.loadedLevelName;

		// With no LifeManager in the scene, one is created from the Resources prefab
		// "LifeManagerAndroid". Otherwise the existing one is moved to x 0, y 4.522085, z 0.
		if(GameObject.Find("LifeManager")==null){
			Instantiate(Resources.Load("LifeManagerAndroid") as GameObject);
		}
		else{
			GameObject.Find("LifeManager").transform.position=new Vector3(0f,4.522085f,0f);
		}
		// Writes the SvetOtkljucan keys set above to storage before the star reads begin.
		PlayerPrefs.Save();
		// Seeding "world1star1" with 0 makes world 1's first level read as 0 stars instead of -1.
		// That turns on its game-type sign and picks the 0-star sprite when the grid is drawn.
		if(!(PlayerPrefs.HasKey("world1star1"))){
			PlayerPrefs.SetInt("world1star1",0);
			PlayerPrefs.Save();
		}
		// Each slot holds one level's stars, or -1 when no "world{n}star{l}" key exists, and only
		// stored values add to the world total. Example: keys for levels 1 to 3 holding 3, 2 and
		// 0, and none beyond, give totalStars1 = 5 with slots 3 to 19 set to -1.
		starsWorld1=new int[20];
		starsWorld2=new int[20];
		starsWorld3=new int[20];
		starsWorld4=new int[20];
		starsWorld5=new int[20];
		starsWorld6=new int[20];
		starsWorld7=new int[20];
		starsWorld8=new int[20];
		starsWorld9=new int[20];
		starsWorld10=new int[20];
		totalStars10=totalStars9=totalStars8=totalStars7=totalStars6=totalStars5=totalStars4=totalStars3=totalStars2=totalStars1=0;
		for(int i=0;i<20;i++){
			if(PlayerPrefs.HasKey("world1star" + (i + 1))){
				starsWorld1[i]=PlayerPrefs.GetInt("world1star"+(i+1));
				totalStars1+=starsWorld1[i];
			}
			else{
				starsWorld1[i]=-1;
			}
		}
		Debug.Log("world1star##"+totalStars1);
		for(int i=0;i<20;i++){
			// This seeding check sits inside the level loop but writes at most once, because after
			// the first pass the key exists. It fires only for a world with a "world{n}Unlocked"
			// key, and the same pattern repeats for worlds 3 to 10.
			if(PlayerPrefs.HasKey("world2Unlocked")&&!(PlayerPrefs.HasKey("world2star1"))){
				PlayerPrefs.SetInt("world2star1",0);
				PlayerPrefs.Save();
			}
			if(PlayerPrefs.HasKey("world2star" + (i + 1))){
				starsWorld2[i]=PlayerPrefs.GetInt("world2star"+(i+1));
				totalStars2+=starsWorld2[i];
			}
			else{
				starsWorld2[i]=-1;
			}
		}
		for(int i=0;i<20;i++){
			if(PlayerPrefs.HasKey("world3Unlocked")&&!(PlayerPrefs.HasKey("world3star1"))){
				PlayerPrefs.SetInt("world3star1",0);
				PlayerPrefs.Save();
			}
			if(PlayerPrefs.HasKey("world3star" + (i + 1))){
				starsWorld3[i]=PlayerPrefs.GetInt("world3star"+(i+1));
				totalStars3+=starsWorld3[i];
			}
			else{
				starsWorld3[i]=-1;
			}
		}
		for(int i=0;i<20;i++){
			if(PlayerPrefs.HasKey("world4Unlocked")&&!(PlayerPrefs.HasKey("world4star1"))){
				PlayerPrefs.SetInt("world4star1",0);
				PlayerPrefs.Save();
			}
			if(PlayerPrefs.HasKey("world4star" + (i + 1))){
				starsWorld4[i]=PlayerPrefs.GetInt("world4star"+(i+1));
				totalStars4+=starsWorld4[i];
			}
			else{
				starsWorld4[i]=-1;
			}
		}
		for(int i=0;i<20;i++){
			if(PlayerPrefs.HasKey("world5Unlocked")&&!(PlayerPrefs.HasKey("world5star1"))){
				PlayerPrefs.SetInt("world5star1",0);
				PlayerPrefs.Save();
			}
			if(PlayerPrefs.HasKey("world5star" + (i + 1))){
				starsWorld5[i]=PlayerPrefs.GetInt("world5star"+(i+1));
				totalStars5+=starsWorld5[i];
			}
			else{
				starsWorld5[i]=-1;
			}
		}
		for(int i=0;i<20;i++){
			if(PlayerPrefs.HasKey("world6Unlocked")&&!(PlayerPrefs.HasKey("world6star1"))){
				PlayerPrefs.SetInt("world6star1",0);
				PlayerPrefs.Save();
			}
			if(PlayerPrefs.HasKey("world6star" + (i + 1))){
				starsWorld6[i]=PlayerPrefs.GetInt("world6star"+(i+1));
				totalStars6+=starsWorld6[i];
			}
			else{
				starsWorld6[i]=-1;
			}
		}
		for(int i=0;i<20;i++){
			if(PlayerPrefs.HasKey("world7Unlocked")&&!(PlayerPrefs.HasKey("world7star1"))){
				PlayerPrefs.SetInt("world7star1",0);
				PlayerPrefs.Save();
			}
			if(PlayerPrefs.HasKey("world7star" + (i + 1))){
				starsWorld7[i]=PlayerPrefs.GetInt("world7star"+(i+1));
				totalStars7+=starsWorld7[i];
			}
			else{
				starsWorld7[i]=-1;
			}
		}
		for(int i=0;i<20;i++){
			if(PlayerPrefs.HasKey("world8Unlocked")&&!(PlayerPrefs.HasKey("world8star1"))){
				PlayerPrefs.SetInt("world8star1",0);
				PlayerPrefs.Save();
			}
			if(PlayerPrefs.HasKey("world8star" + (i + 1))){
				starsWorld8[i]=PlayerPrefs.GetInt("world8star"+(i+1));
				totalStars8+=starsWorld8[i];
			}
			else{
				starsWorld8[i]=-1;
			}
		}
		for(int i=0;i<20;i++){
			if(PlayerPrefs.HasKey("world9Unlocked")&&!(PlayerPrefs.HasKey("world9star1"))){
				PlayerPrefs.SetInt("world9star1",0);
				PlayerPrefs.Save();
			}
			if(PlayerPrefs.HasKey("world9star" + (i + 1))){
				starsWorld9[i]=PlayerPrefs.GetInt("world9star"+(i+1));
				totalStars9+=starsWorld9[i];
			}
			else{
				starsWorld9[i]=-1;
			}
		}
		for(int i=0;i<20;i++){
			if(PlayerPrefs.HasKey("world10Unlocked")&&!(PlayerPrefs.HasKey("world10star1"))){
				PlayerPrefs.SetInt("world10star1",0);
				PlayerPrefs.Save();
			}
			if(PlayerPrefs.HasKey("world10star" + (i + 1))){
				starsWorld10[i]=PlayerPrefs.GetInt("world10star"+(i+1));
				totalStars10+=starsWorld10[i];
			}
			else{
				starsWorld10[i]=-1;
			}
		}
		// totalStars is the sum over all ten worlds and drives every unlock threshold below.
		totalStars=totalStars1+totalStars2+totalStars3+totalStars4+totalStars5+totalStars6+totalStars7+totalStars8+totalStars9+totalStars10;

		// Star totals write unlock keys here only on arrival from the "Intro" scene. The
		// thresholds are 20 for world 2, 50 for world 3, then 40 more per world up to 330 for
		// world 10. With 95 stars, worlds 2, 3 and 4 qualify. sveDozvoljeno or the world's own
		// Dozvoljeno flag qualifies a world regardless of stars.
		if(oldPrev=="Intro")
		{

			if(totalStars>=20||sveDozvoljeno||Dozvoljeno2){
				PlayerPrefs.SetInt("world2Unlocked",2);
				// A newly unlocked world also gets star1 = 0 so that its first level reads 0
				// rather than -1, and LoadStars runs at once to include it in the arrays and
				// labels. Each LoadStars call reloads all ten worlds, so several new worlds mean
				// several full reloads.
				if(!(PlayerPrefs.HasKey("world2star1"))){
					PlayerPrefs.SetInt("world2star1",0);
					LoadStars();
				}
			}
			if(totalStars>=50||sveDozvoljeno||Dozvoljeno3){
				PlayerPrefs.SetInt("world3Unlocked",2);
				if(!(PlayerPrefs.HasKey("world3star1"))){
					PlayerPrefs.SetInt("world3star1",0);
					LoadStars();
				}
			}
			if(totalStars>=90||sveDozvoljeno||Dozvoljeno4){
				PlayerPrefs.SetInt("world4Unlocked",2);
				if(!(PlayerPrefs.HasKey("world4star1"))){
					PlayerPrefs.SetInt("world4star1",0);
					LoadStars();
				}
			}
			if(totalStars>=130||sveDozvoljeno||Dozvoljeno5){
				PlayerPrefs.SetInt("world5Unlocked",2);
				if(!(PlayerPrefs.HasKey("world5star1"))){
					PlayerPrefs.SetInt("world5star1",0);
					LoadStars();
				}
			}
			if(totalStars>=170||sveDozvoljeno||Dozvoljeno6){
				PlayerPrefs.SetInt("world6Unlocked",2);
				if(!(PlayerPrefs.HasKey("world6star1"))){
					PlayerPrefs.SetInt("world6star1",0);
					LoadStars();
				}
			}
			if(totalStars>=210||sveDozvoljeno||Dozvoljeno7){
				PlayerPrefs.SetInt("world7Unlocked",2);
				if(!(PlayerPrefs.HasKey("world7star1"))){
					PlayerPrefs.SetInt("world7star1",0);
					LoadStars();
				}
			}
			if(totalStars>=250||sveDozvoljeno||Dozvoljeno8){
				PlayerPrefs.SetInt("world8Unlocked",2);
				if(!(PlayerPrefs.HasKey("world8star1"))){
					PlayerPrefs.SetInt("world8star1",0);
					LoadStars();
				}
			}
			if(totalStars>=290||sveDozvoljeno||Dozvoljeno9){
				PlayerPrefs.SetInt("world9Unlocked",2);
				if(!(PlayerPrefs.HasKey("world9star1"))){
					PlayerPrefs.SetInt("world9star1",0);
					LoadStars();
				}
			}
			if(totalStars>=330||sveDozvoljeno||Dozvoljeno10){
				PlayerPrefs.SetInt("world10Unlocked",2);
				if(!(PlayerPrefs.HasKey("world10star1"))){
					PlayerPrefs.SetInt("world10star1",0);
					LoadStars();
				}
			}
			// A world total of 20 or more sets "world{n}UnlockedMoreStars" to 3. That value
			// switches the world's counter from "/20" to "/60" both below and in LoadStars.
			if(totalStars1>=20){
				PlayerPrefs.SetInt("world1UnlockedMoreStars",3);
			}
			if(totalStars2>=20){
				PlayerPrefs.SetInt("world2UnlockedMoreStars",3);
			}
			if(totalStars3>=20){
				PlayerPrefs.SetInt("world3UnlockedMoreStars",3);
			}
			if(totalStars4>=20){
				PlayerPrefs.SetInt("world4UnlockedMoreStars",3);
			}
			if(totalStars5>=20){
				PlayerPrefs.SetInt("world5UnlockedMoreStars",3);
			}
			if(totalStars6>=20){
				PlayerPrefs.SetInt("world6UnlockedMoreStars",3);
			}
			if(totalStars7>=20){
				PlayerPrefs.SetInt("world7UnlockedMoreStars",3);
			}
			if(totalStars8>=20){
				PlayerPrefs.SetInt("world8UnlockedMoreStars",3);
			}
			if(totalStars9>=20){
				PlayerPrefs.SetInt("world9UnlockedMoreStars",3);
			}
			if(totalStars10>=20){
				PlayerPrefs.SetInt("world10UnlockedMoreStars",3);
			}
		}
		// The overall denominator is fixed at 600, which is ten worlds of 60.
		GameObject.Find("zvezdceUkupnoL").TextMesh().text=totalStars+"/600";
		GameObject.Find("zvezdceUkupnoL").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
		// Each world counter is written on the object and on its first child. Example: totalStars1
		// = 14 with UnlockedMoreStars not equal to 3 shows "14/20". A missing key reads as 0
		// through GetInt and also gives "/20".
		GameObject.Find("skupljeneZvezde1").TextMesh().text=totalStars1+(PlayerPrefs.GetInt("world"+1+"UnlockedMoreStars")!=3?"/20":"/60");
		GameObject.Find("skupljeneZvezde1").transform.GetChild(0).TextMesh().text=totalStars1+(PlayerPrefs.GetInt("world"+1+"UnlockedMoreStars")!=3?"/20":"/60");
		GameObject.Find("skupljeneZvezde2").TextMesh().text=totalStars2+(PlayerPrefs.GetInt("world"+2+"UnlockedMoreStars")!=3?"/20":"/60");
		GameObject.Find("skupljeneZvezde2").transform.GetChild(0).TextMesh().text=totalStars2+(PlayerPrefs.GetInt("world"+2+"UnlockedMoreStars")!=3?"/20":"/60");
		GameObject.Find("skupljeneZvezde3").TextMesh().text=totalStars3+(PlayerPrefs.GetInt("world"+3+"UnlockedMoreStars")!=3?"/20":"/60");
		GameObject.Find("skupljeneZvezde3").transform.GetChild(0).TextMesh().text=totalStars3+(PlayerPrefs.GetInt("world"+3+"UnlockedMoreStars")!=3?"/20":"/60");
		GameObject.Find("skupljeneZvezde4").TextMesh().text=totalStars4+(PlayerPrefs.GetInt("world"+4+"UnlockedMoreStars")!=3?"/20":"/60");
		GameObject.Find("skupljeneZvezde4").transform.GetChild(0).TextMesh().text=totalStars4+(PlayerPrefs.GetInt("world"+4+"UnlockedMoreStars")!=3?"/20":"/60");
		GameObject.Find("skupljeneZvezde5").TextMesh().text=totalStars5+(PlayerPrefs.GetInt("world"+5+"UnlockedMoreStars")!=3?"/20":"/60");
		GameObject.Find("skupljeneZvezde5").transform.GetChild(0).TextMesh().text=totalStars5+(PlayerPrefs.GetInt("world"+5+"UnlockedMoreStars")!=3?"/20":"/60");
		GameObject.Find("skupljeneZvezde6").TextMesh().text=totalStars6+(PlayerPrefs.GetInt("world"+6+"UnlockedMoreStars")!=3?"/20":"/60");
		GameObject.Find("skupljeneZvezde6").transform.GetChild(0).TextMesh().text=totalStars6+(PlayerPrefs.GetInt("world"+6+"UnlockedMoreStars")!=3?"/20":"/60");
		GameObject.Find("skupljeneZvezde7").TextMesh().text=totalStars7+(PlayerPrefs.GetInt("world"+7+"UnlockedMoreStars")!=3?"/20":"/60");
		GameObject.Find("skupljeneZvezde7").transform.GetChild(0).TextMesh().text=totalStars7+(PlayerPrefs.GetInt("world"+7+"UnlockedMoreStars")!=3?"/20":"/60");
		GameObject.Find("skupljeneZvezde8").TextMesh().text=totalStars8+(PlayerPrefs.GetInt("world"+8+"UnlockedMoreStars")!=3?"/20":"/60");
		GameObject.Find("skupljeneZvezde8").transform.GetChild(0).TextMesh().text=totalStars8+(PlayerPrefs.GetInt("world"+8+"UnlockedMoreStars")!=3?"/20":"/60");
		GameObject.Find("skupljeneZvezde9").TextMesh().text=totalStars9+(PlayerPrefs.GetInt("world"+9+"UnlockedMoreStars")!=3?"/20":"/60");
		GameObject.Find("skupljeneZvezde9").transform.GetChild(0).TextMesh().text=totalStars9+(PlayerPrefs.GetInt("world"+9+"UnlockedMoreStars")!=3?"/20":"/60");
		GameObject.Find("skupljeneZvezde10").TextMesh().text=totalStars10+(PlayerPrefs.GetInt("world"+10+"UnlockedMoreStars")!=3?"/20":"/60");
		GameObject.Find("skupljeneZvezde10").transform.GetChild(0).TextMesh().text=totalStars10+(PlayerPrefs.GetInt("world"+10+"UnlockedMoreStars")!=3?"/20":"/60");
		// Worlds 2 to 10 are tested against the same thresholds as the Intro pass. If the world's
		// "Unlocked" key already exists, it is shown as open: the lock child is hidden unless its
		// skipDeactive flag is set, the sprite is tinted white, the collider is enabled and the
		// star counter is scaled to one.
		if(totalStars>=20||sveDozvoljeno||Dozvoljeno2)
		{
			if(PlayerPrefs.HasKey("world2Unlocked"))
			{
				// skipDeactive2 is read but never set in this method, so for world 2 the lock
				// child is hidden whenever that field is false.
				if(!skipDeactive2){
					GameObject.Find("Mapa Svetovi_2").transform.FindChild("Mapa zakljucana planeta").gameObject.SetActive(false);
				}
				GameObject.Find("Mapa Svetovi_2").SpriteRenderer().color=Color.white;
				GameObject.Find("Mapa Svetovi_2").GetComponent<Collider>().enabled=true;
				GameObject.Find("skupljeneZvezde2").transform.localScale=Vector3.one;
			}
			else if(PlayerPrefs.GetInt("world"+loadSvetUcitavanje+"UnlockedMoreStars")!=2){
				loadSvetUcitavanje=-1;
				animiranjeOtkljucavanja=2;
				PlayerPrefs.SetInt("world2Unlocked",2);
				if(!(PlayerPrefs.HasKey("world2star1"))){
					PlayerPrefs.SetInt("world2star1",0);
				}
				// The coroutine is started by name, with the world number passed as its argument.
				// animiranjeOtkljucavanja is set as well, and if several worlds unlock in one
				// Awake it keeps only the last number.
				StartCoroutine("OtkljucajSvet",animiranjeOtkljucavanja);
			}
		}
		if(totalStars>=50||sveDozvoljeno||Dozvoljeno3)
		{
			if(PlayerPrefs.HasKey("world3Unlocked"))
			{

				// Unlike world 2, worlds 3 to 10 can replay the unlock here when the world is
				// already open. With no "world{n}UnlockedAnim" key and a first-level value of 0 or
				// less (a missing key reads 0), skipDeactive keeps the lock child visible and
				// OtkljucajSvet runs for that world.
				if(!(PlayerPrefs.HasKey("world3UnlockedAnim"))&&PlayerPrefs.GetInt("world"+3+"star1")<=0)
				{
					skipDeactive3=true;
					animiranjeOtkljucavanja=3;
					StartCoroutine("OtkljucajSvet",animiranjeOtkljucavanja);
				}
				if(!skipDeactive3){
					GameObject.Find("Mapa Svetovi_3").transform.FindChild("Mapa zakljucana planeta").gameObject.SetActive(false);
				}
				GameObject.Find("Mapa Svetovi_3").SpriteRenderer().color=Color.white;
				GameObject.Find("Mapa Svetovi_3").GetComponent<Collider>().enabled=true;
				GameObject.Find("skupljeneZvezde3").transform.localScale=Vector3.one;
			}
			else if(PlayerPrefs.GetInt("world"+loadSvetUcitavanje+"UnlockedMoreStars")!=2){
				// This branch writes keys without calling LoadStars as the Intro pass does. The
				// LoadStars call after the last world picks the new keys up.
				PlayerPrefs.SetInt("world3Unlocked",2);
				if(!(PlayerPrefs.HasKey("world3star1"))){
					PlayerPrefs.SetInt("world3star1",0);
				}
				loadSvetUcitavanje=-1;
				animiranjeOtkljucavanja=3;
				StartCoroutine("OtkljucajSvet",animiranjeOtkljucavanja);
			}
		}
		if(totalStars>=90||sveDozvoljeno||Dozvoljeno4)
		{
			if(PlayerPrefs.HasKey("world4Unlocked"))
			{
				if(!(PlayerPrefs.HasKey("world4UnlockedAnim"))&&PlayerPrefs.GetInt("world"+4+"star1")<=0)
				{
					skipDeactive4=true;
					animiranjeOtkljucavanja=4;
					StartCoroutine("OtkljucajSvet",animiranjeOtkljucavanja);
				}
				if(!skipDeactive4){
					GameObject.Find("Mapa Svetovi_4").transform.FindChild("Mapa zakljucana planeta").gameObject.SetActive(false);
				}
				GameObject.Find("Mapa Svetovi_4").SpriteRenderer().color=Color.white;
				GameObject.Find("Mapa Svetovi_4").GetComponent<Collider>().enabled=true;
				GameObject.Find("skupljeneZvezde4").transform.localScale=Vector3.one;
			}
			else if(PlayerPrefs.GetInt("world"+loadSvetUcitavanje+"UnlockedMoreStars")!=2){
				PlayerPrefs.SetInt("world4Unlocked",2);
				if(!(PlayerPrefs.HasKey("world4star1"))){
					PlayerPrefs.SetInt("world4star1",0);
				}
				Debug.Log(14);
				loadSvetUcitavanje=-1;
				animiranjeOtkljucavanja=4;
				StartCoroutine("OtkljucajSvet",animiranjeOtkljucavanja);
			}
		}
		if(totalStars>=130||sveDozvoljeno||Dozvoljeno5)
		{
			if(PlayerPrefs.HasKey("world5Unlocked"))
			{
				if(!(PlayerPrefs.HasKey("world5UnlockedAnim"))&&PlayerPrefs.GetInt("world"+5+"star1")<=0)
				{
					skipDeactive5=true;
					animiranjeOtkljucavanja=5;
					StartCoroutine("OtkljucajSvet",animiranjeOtkljucavanja);
				}
				if(!skipDeactive5){
					GameObject.Find("Mapa Svetovi_5").transform.FindChild("Mapa zakljucana planeta").gameObject.SetActive(false);
				}
				GameObject.Find("Mapa Svetovi_5").SpriteRenderer().color=Color.white;
				GameObject.Find("Mapa Svetovi_5").GetComponent<Collider>().enabled=true;
				GameObject.Find("skupljeneZvezde5").transform.localScale=Vector3.one;
			}
			else if(PlayerPrefs.GetInt("world"+loadSvetUcitavanje+"UnlockedMoreStars")!=2){
				PlayerPrefs.SetInt("world5Unlocked",2);
				if(!(PlayerPrefs.HasKey("world5star1"))){
					PlayerPrefs.SetInt("world5star1",0);
				}
				Debug.Log(14);
				loadSvetUcitavanje=-1;
				animiranjeOtkljucavanja=5;
				StartCoroutine("OtkljucajSvet",animiranjeOtkljucavanja);
			}
		}
		if(totalStars>=170||sveDozvoljeno||Dozvoljeno6)
		{
			if(PlayerPrefs.HasKey("world6Unlocked"))
			{
				if(!(PlayerPrefs.HasKey("world6UnlockedAnim"))&&PlayerPrefs.GetInt("world"+6+"star1")<=0)
				{
					skipDeactive6=true;
					animiranjeOtkljucavanja=6;
					StartCoroutine("OtkljucajSvet",animiranjeOtkljucavanja);
				}
				if(!skipDeactive6){
					GameObject.Find("Mapa Svetovi_6").transform.FindChild("Mapa zakljucana planeta").gameObject.SetActive(false);
				}
				GameObject.Find("Mapa Svetovi_6").SpriteRenderer().color=Color.white;
				GameObject.Find("Mapa Svetovi_6").GetComponent<Collider>().enabled=true;
				GameObject.Find("skupljeneZvezde6").transform.localScale=Vector3.one;
			}
			else if(PlayerPrefs.GetInt("world"+loadSvetUcitavanje+"UnlockedMoreStars")!=2){
				PlayerPrefs.SetInt("world6Unlocked",2);
				if(!(PlayerPrefs.HasKey("world6star1"))){
					PlayerPrefs.SetInt("world6star1",0);
				}
				Debug.Log(14);
				loadSvetUcitavanje=-1;
				animiranjeOtkljucavanja=6;
				StartCoroutine("OtkljucajSvet",animiranjeOtkljucavanja);
			}
		}
		if(totalStars>=210||sveDozvoljeno||Dozvoljeno7)
		{
			if(PlayerPrefs.HasKey("world7Unlocked"))
			{
				if(!(PlayerPrefs.HasKey("world7UnlockedAnim"))&&PlayerPrefs.GetInt("world"+7+"star1")<=0)
				{
					skipDeactive7=true;
					animiranjeOtkljucavanja=7;
					StartCoroutine("OtkljucajSvet",animiranjeOtkljucavanja);
				}
				if(!skipDeactive7){
					GameObject.Find("Mapa Svetovi_7").transform.FindChild("Mapa zakljucana planeta").gameObject.SetActive(false);
				}
				GameObject.Find("Mapa Svetovi_7").SpriteRenderer().color=Color.white;
				GameObject.Find("Mapa Svetovi_7").GetComponent<Collider>().enabled=true;
				GameObject.Find("skupljeneZvezde7").transform.localScale=Vector3.one;
			}
			else if(PlayerPrefs.GetInt("world"+loadSvetUcitavanje+"UnlockedMoreStars")!=2){
				PlayerPrefs.SetInt("world7Unlocked",2);
				if(!(PlayerPrefs.HasKey("world7star1"))){
					PlayerPrefs.SetInt("world7star1",0);
				}
				Debug.Log(14);
				loadSvetUcitavanje=-1;
				animiranjeOtkljucavanja=7;
				StartCoroutine("OtkljucajSvet",animiranjeOtkljucavanja);
			}
		}
		if(totalStars>=250||sveDozvoljeno||Dozvoljeno8)
		{
			if(PlayerPrefs.HasKey("world8Unlocked"))
			{
				if(!(PlayerPrefs.HasKey("world8UnlockedAnim"))&&PlayerPrefs.GetInt("world"+8+"star1")<=0)
				{
					skipDeactive8=true;
					animiranjeOtkljucavanja=8;
					StartCoroutine("OtkljucajSvet",animiranjeOtkljucavanja);
				}
				if(!skipDeactive8){
					GameObject.Find("Mapa Svetovi_8").transform.FindChild("Mapa zakljucana planeta").gameObject.SetActive(false);
				}
				GameObject.Find("Mapa Svetovi_8").SpriteRenderer().color=Color.white;
				GameObject.Find("Mapa Svetovi_8").GetComponent<Collider>().enabled=true;
				GameObject.Find("skupljeneZvezde8").transform.localScale=Vector3.one;
			}
			else if(PlayerPrefs.GetInt("world"+loadSvetUcitavanje+"UnlockedMoreStars")!=2){
				PlayerPrefs.SetInt("world8Unlocked",2);
				if(!(PlayerPrefs.HasKey("world8star1"))){
					PlayerPrefs.SetInt("world8star1",0);
				}
				Debug.Log(14);
				loadSvetUcitavanje=-1;
				animiranjeOtkljucavanja=8;
				StartCoroutine("OtkljucajSvet",animiranjeOtkljucavanja);
			}
		}
		if(totalStars>=290||sveDozvoljeno||Dozvoljeno9)
		{
			if(PlayerPrefs.HasKey("world9Unlocked"))
			{
				if(!(PlayerPrefs.HasKey("world9UnlockedAnim"))&&PlayerPrefs.GetInt("world"+9+"star1")<=0)
				{
					skipDeactive9=true;
					animiranjeOtkljucavanja=9;
					StartCoroutine("OtkljucajSvet",animiranjeOtkljucavanja);
				}
				if(!skipDeactive9){
					GameObject.Find("Mapa Svetovi_9").transform.FindChild("Mapa zakljucana planeta").gameObject.SetActive(false);
				}
				GameObject.Find("Mapa Svetovi_9").SpriteRenderer().color=Color.white;
				GameObject.Find("Mapa Svetovi_9").GetComponent<Collider>().enabled=true;
				GameObject.Find("skupljeneZvezde9").transform.localScale=Vector3.one;
			}
			else if(PlayerPrefs.GetInt("world"+loadSvetUcitavanje+"UnlockedMoreStars")!=2){
				PlayerPrefs.SetInt("world9Unlocked",2);
				if(!(PlayerPrefs.HasKey("world9star1"))){
					PlayerPrefs.SetInt("world9star1",0);
				}
				Debug.Log(14);
				loadSvetUcitavanje=-1;
				animiranjeOtkljucavanja=9;
				StartCoroutine("OtkljucajSvet",animiranjeOtkljucavanja);
			}
		}
		if(totalStars>=330||sveDozvoljeno||Dozvoljeno10)
		{
			if(PlayerPrefs.HasKey("world10Unlocked"))
			{
				if(!(PlayerPrefs.HasKey("world10UnlockedAnim"))&&PlayerPrefs.GetInt("world"+10+"star1")<=0)
				{
					skipDeactive10=true;
					animiranjeOtkljucavanja=10;
					StartCoroutine("OtkljucajSvet",animiranjeOtkljucavanja);
				}
				if(!skipDeactive10){
					GameObject.Find("Mapa Svetovi_10").transform.FindChild("Mapa zakljucana planeta").gameObject.SetActive(false);
				}
				GameObject.Find("Mapa Svetovi_10").SpriteRenderer().color=Color.white;
				GameObject.Find("Mapa Svetovi_10").GetComponent<Collider>().enabled=true;
				GameObject.Find("skupljeneZvezde10").transform.localScale=Vector3.one;
			}
			else if(PlayerPrefs.GetInt("world"+loadSvetUcitavanje+"UnlockedMoreStars")!=2){
				PlayerPrefs.SetInt("world10Unlocked",2);
				if(!(PlayerPrefs.HasKey("world10star1"))){
					PlayerPrefs.SetInt("world10star1",0);
				}
				Debug.Log(14);
				loadSvetUcitavanje=-1;
				animiranjeOtkljucavanja=10;
				StartCoroutine("OtkljucajSvet",animiranjeOtkljucavanja);
			}
		}
		// Rereads every key after the unlock branches may have seeded star1 for new worlds. This
		// keeps the arrays, world totals and labels in step with storage before any grid is drawn.
		LoadStars();
	

		// The hover sound and map music play only when their SoundManager flags are on. Nothing
		// here stops them when the flags are off.
		if(SoundManager.soundOn){
			GameObject.Find("soundHover").GetComponent<AudioSource>().Play();

		}
		if(SoundManager.musicOn){
			GameObject.Find("musicMapa").GetComponent<AudioSource>().Play();
		}

		// If a LOADING object remains from the previous scene, its exit coroutine runs only when
		// arriving from "GameScene". With no LOADING object, the loadingStuff prefab is
		// instantiated and renamed "Camera", replacing the default "(Clone)" name.
		if(GameObject.Find("LOADING")!=null){
			if(oldPrev=="GameScene"){

				StartCoroutine("LoadingAnimacijaIzlaz");
			}
		}
		else{
			GameObject loading=Instantiate(loadingStuff);
			loading.name="Camera";
		}


		// An existing "Intro 1" object plays its "Intro izlaz" state. Otherwise the introUno
		// prefab is instantiated.
		if(GameObject.Find("Intro 1")!=null){
			GameObject.Find("Intro 1").Animator().Play("Intro izlaz");
		}
		else{
			Instantiate(introUno);
		}
		// Caches scene objects in fields for later use. Each Find name must match an active
		// object, or the field stays null; on the next line, the GetComponent chain would then
		// throw.
		leteciTanjir=GameObject.Find("Mapa leteci tanjirBobby");
		glavaZaAnimiranje=GameObject.Find("Tanjir koska gore").GetComponent<Rigidbody>();
		levelInformationHolder=GameObject.Find("Interfejs Mapa_0");
		NivoiHolder=GameObject.Find("Nivoi");
		worldsHolder=GameObject.Find("Svetovi");
		SpaceHolder=GameObject.Find("Texture Mapa pozadina svemir");
		// Divides the screen height by 1.5 times the camera's orthographic size. For a
		// 1280-pixel-high screen and size 5, this is 1280 / 7.5 ≈ 170.7. The divisor is a float,
		// so the division is done in float.
		aspectRatio=Screen.height/(GetComponent<Camera>().orthographicSize*1.5f);
		// With both sound and music off, MALECKI plays its "Malecki kulira" state.
		if(!SoundManager.soundOn&&!SoundManager.musicOn){
			GameObject.Find("MALECKI").GetComponent<Animator>().Play("Malecki kulira");
		}
		// loadSvetUcitavanje names a world to reopen on entry. If that world's UnlockedMoreStars
		// value is 2, the else branch runs the star-unlock step instead of the grid. Otherwise,
		// when the field is not -1, that world's level grid is drawn and shown at its final pose.
		if(PlayerPrefs.GetInt("world"+loadSvetUcitavanje+"UnlockedMoreStars")!=2)
		{
			if(loadSvetUcitavanje!=-1){
				// While the grid is shown, the selected world's collider and the left and right
				// scroll buttons are disabled. Each way out of the grid turns them on again.
				GameObject.Find("Mapa Svetovi_"+loadSvetUcitavanje).GetComponent<Collider>().enabled=false;
				GameObject.Find("ButtonLeft").SpriteRenderer().enabled=false;
				GameObject.Find("ButtonLeft").GetComponent<Collider>().enabled=false;
				GameObject.Find("ButtonRight").GetComponent<Collider>().enabled=false;
				GameObject.Find("ButtonRight").SpriteRenderer().enabled=false;

				// pom adds 3 to the sprite index for a one-star level when the world has any
				// UnlockedMoreStars key. The index is stars + 1 + pom: -1 gives 0, 0 gives 1, 2
				// gives 3, 3 gives 4, and 1 gives 2, or 5 with the key. The ten cases differ only
				// in which starsWorld array they read.
				int pom=0; 
				for(int i = 0; i < 20; ++i) {
					pom=0;
					switch(loadSvetUcitavanje){
					case 1:
						if(starsWorld1[i]==1&&PlayerPrefs.HasKey("world"+loadSvetUcitavanje+"UnlockedMoreStars"))
						{
							pom=3;
						}
						GameObject.Find("nivo"+(i+1)).SpriteRenderer().sprite=starsSprites[starsWorld1[i]+1+(pom)];
						// The game-type sign is shown only for levels whose star key exists, with
						// a value of 0 or more. A value of -1 hides it.
						if(starsWorld1[i]>=0){
							GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=true;
						}
						else{
							GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=false;
						}
						break;
					case 2:
						if(starsWorld2[i]==1&&PlayerPrefs.HasKey("world"+loadSvetUcitavanje+"UnlockedMoreStars"))
						{
							pom=3;
						}
						GameObject.Find("nivo"+(i+1)).SpriteRenderer().sprite=starsSprites[starsWorld2[i]+1+(pom)];
						if(starsWorld2[i]>=0){
							GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=true;
						}
						else{
							GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=false;
						}
						break;
					case 3:
						if(starsWorld3[i]==1&&PlayerPrefs.HasKey("world"+loadSvetUcitavanje+"UnlockedMoreStars"))
						{
							pom=3;
						}
						GameObject.Find("nivo"+(i+1)).SpriteRenderer().sprite=starsSprites[starsWorld3[i]+1+(pom)];
						if(starsWorld3[i]>=0){
							GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=true;
						}
						else{
							GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=false;
						}
						break;
					case 4:
						if(starsWorld4[i]==1&&PlayerPrefs.HasKey("world"+loadSvetUcitavanje+"UnlockedMoreStars"))
						{
							pom=3;
						}
						GameObject.Find("nivo"+(i+1)).SpriteRenderer().sprite=starsSprites[starsWorld4[i]+1+(pom)];
						if(starsWorld4[i]>=0){
							GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=true;
						}
						else{
							GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=false;
						}
						break;
					case 5:
						if(starsWorld5[i]==1&&PlayerPrefs.HasKey("world"+loadSvetUcitavanje+"UnlockedMoreStars"))
						{
							pom=3;
						}
						GameObject.Find("nivo"+(i+1)).SpriteRenderer().sprite=starsSprites[starsWorld5[i]+1+(pom)];
						if(starsWorld5[i]>=0){
							GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=true;
						}
						else{
							GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=false;
						}
						break;
					case 6:
						if(starsWorld6[i]==1&&PlayerPrefs.HasKey("world"+loadSvetUcitavanje+"UnlockedMoreStars"))
						{
							pom=3;
						}
						GameObject.Find("nivo"+(i+1)).SpriteRenderer().sprite=starsSprites[starsWorld6[i]+1+(pom)];
						if(starsWorld6[i]>=0){
							GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=true;
						}
						else{
							GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=false;
						}
						break;
					case 7:
						if(starsWorld7[i]==1&&PlayerPrefs.HasKey("world"+loadSvetUcitavanje+"UnlockedMoreStars"))
						{
							pom=3;
						}
						GameObject.Find("nivo"+(i+1)).SpriteRenderer().sprite=starsSprites[starsWorld7[i]+1+(pom)];
						if(starsWorld7[i]>=0){
							GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=true;
						}
						else{
							GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=false;
						}
						break;
					case 8:
						if(starsWorld8[i]==1&&PlayerPrefs.HasKey("world"+loadSvetUcitavanje+"UnlockedMoreStars"))
						{
							pom=3;
						}
						GameObject.Find("nivo"+(i+1)).SpriteRenderer().sprite=starsSprites[starsWorld8[i]+1+(pom)];
						if(starsWorld8[i]>=0){
							GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=true;
						}
						else{
							GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=false;
						}
						break;
					case 9:
						if(starsWorld9[i]==1&&PlayerPrefs.HasKey("world"+loadSvetUcitavanje+"UnlockedMoreStars"))
						{
							pom=3;
						}
						GameObject.Find("nivo"+(i+1)).SpriteRenderer().sprite=starsSprites[starsWorld9[i]+1+(pom)];
						if(starsWorld9[i]>=0){
							GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=true;
						}
						else{
							GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=false;
						}
						break;
					case 10:
						if(starsWorld10[i]==1&&PlayerPrefs.HasKey("world"+loadSvetUcitavanje+"UnlockedMoreStars"))
						{
							pom=3;
						}
						GameObject.Find("nivo"+(i+1)).SpriteRenderer().sprite=starsSprites[starsWorld10[i]+1+(pom)];
						if(starsWorld10[i]>=0){
							GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=true;
						}
						else{
							GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=false;
						}
						break;
					}
					// Level tables are numbered across worlds as (world - 1) * 20 + level. For
					// example, world 3 with i = 4 loads "Tables/TableLevel45".
					TextAsset text = Resources.Load("Tables/TableLevel"+((loadSvetUcitavanje-1)*20 + (i+1))) as TextAsset;
					// If that table is missing, "TableLevel" plus the world number is tried and
					// numberOfLevel is set to 1. If that also fails, "TableLevel1" is used and
					// numberOfWorld is set to 1; that value is replaced later in this branch.
					if(text==null){
						text = Resources.Load("Tables/TableLevel"+((loadSvetUcitavanje-1)+1)) as TextAsset;
						numberOfLevel=1;
						if(text==null){
							text = Resources.Load("Tables/TableLevel"+(1)) as TextAsset;
							numberOfWorld=1;
						}
					}
					
					int counter = 0;
					string[] tempString = text.text.Split('\n');
					// A table with a single line, meaning no '\n' at all, is replaced by
					// TableLevel1 before parsing.
					if(tempString.Length==1){
						text = Resources.Load("Tables/TableLevel"+(1)) as TextAsset;
						tempString = text.text.Split('\n');
					}
					int widthOfMatrix = int.Parse(tempString[counter++]);
					Debug.Log("###Error : "+i);
					widthOfMatrix = int.Parse(tempString[counter++]);
					counter++;
					// multiple stays 1 unless the next line contains '#'. In that case the line's
					// first character is dropped and the rest is parsed, so "#3" gives 3 and moves
					// counter past that line.
					int multiple=1;
					if(tempString[counter].Contains("#")){
						multiple=int.Parse(tempString[counter++].Remove(0,1));
					}
					
					// widthOfMatrix lines are skipped, and the line after them names the game
					// type. Example: with width 9 and no '#' line, counter goes 3 + 9 = 12, so
					// tempString[12] is read. A multiple above 1 replaces that name with
					// "Multiple".
					counter+=(widthOfMatrix);
					string typeOfGame=tempString[counter++];
					if(multiple>1){
						typeOfGame="Multiple";
					}
					// The label shows the absolute level number: world 2 with i = 0 shows 21.
					GameObject.Find("nivo"+(i+1)).transform.FindChild("textnivo").gameObject.TextMesh().text=(i+1+((loadSvetUcitavanje-1)*20))+"";
					// Each Turns/Time pair shares one tipoviIgara sprite: Score uses 0, Jelly 1,
					// Collect 2, BringDown 3, Rocket 4, Balance 5, Dig 6 and Multiple 7. Any other
					// string falls to index 0.
					switch(typeOfGame){
					case "ScoreInTurns":
						GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[0];
						break;case "ScoreInTime":
						GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[0];
						break;
					case "BringDownInTurns":
						GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[3];
						break;case "BringDownInTime":
						GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[3];
						break;
					case "CollectInTurns":
						GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[2];
						break;case "CollectInTime":
						GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[2];
						break;
					case "JellyInTurns":
						GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[1];
						break;case "JellyInTime":
						GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[1];
						break;
					case "RocketInTurns":
						GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[4];
						break;case "RocketInTime":
						GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[4];
						break;
					case "BalanceInTurns":
						GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[5];
						break;case "BalanceInTime":
						GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[5];
						break;
					case "DigInTurns":
						GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[6];
						break;
					case "DigInTime":
						GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[6];
						break;
					case "Multiple":
						GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[7];
						break;default:
						GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[0];
						break;
					}
				}

				// The world holder moves 6 units left per world: world 4 gives x = -6 * 3 = -18.
				worldsHolder.transform.position=new Vector3(-6*((loadSvetUcitavanje-1)),0f,0f);

				// Before each Play, the animation state's speed is set to 1 and its normalizedTime
				// to 0.99. Playback therefore starts near the clip's end, and the back button,
				// level grid, monitor and selected world reach their last pose almost at once.
				GameObject.Find("ButtonBack").GetComponent<Animation>()["buttonBackEnters"].speed=1;
				GameObject.Find("ButtonBack").GetComponent<Animation>()["buttonBackEnters"].normalizedTime=1f-0.01f;

				GameObject.Find("ButtonBack").GetComponent<Animation>().Play("buttonBackEnters");
				NivoiHolder.GetComponent<Animation>()["PojavljivanjeNivoa"].normalizedTime=1f-0.01f;

				NivoiHolder.GetComponent<Animation>().Play("PojavljivanjeNivoa");
				// numberOfWorld is 1-based and currentWorld 0-based. With InsideWorld set,
				// LoadStars redraws this world's level sprites the next time it runs.
				numberOfWorld=loadSvetUcitavanje;
				
				// selectedWorld holds the clicked world object, and its animations are driven
				// below.
				selectedWorld=GameObject.Find("Mapa Svetovi_"+loadSvetUcitavanje);
				
				currentWorld = numberOfWorld-1;
				
				InsideWorld = true;

				GameObject.Find("Texture Mapa pozadina monitor").GetComponent<Animation>()["Monitor odlazi"].speed=1f;
				GameObject.Find("Texture Mapa pozadina monitor").GetComponent<Animation>()["Monitor odlazi"].normalizedTime=1f-0.01f;

				GameObject.Find("Texture Mapa pozadina monitor").GetComponent<Animation>().Play("Monitor odlazi");
				// Stop ends whatever clip the world was playing before "Svet kliknut" is placed at
				// its end.
				selectedWorld.GetComponent<Animation>().Stop();
				selectedWorld.GetComponent<Animation>()["Svet kliknut"].speed=1f;
				selectedWorld.GetComponent<Animation>()["Svet kliknut"].normalizedTime=1f-0.01f;

				selectedWorld.GetComponent<Animation>().Play("Svet kliknut");

				// Indicator 0 is reset first, then indicator world - 1 is marked selected. For
				// world 1 these are the same object, and it ends selected. No other indicator is
				// changed here.
				GameObject.Find("LevelIndicator0").GetComponent<SpriteRenderer>().sprite=notSelectedIndicator;
				GameObject.Find("LevelIndicator"+(loadSvetUcitavanje-1)).GetComponent<SpriteRenderer>().sprite=selectedIndicator;
				// Setting the field back to -1 keeps a later pass from reopening the grid.
				loadSvetUcitavanje=-1;
				leteciTanjir.GetComponent<SpriteRenderer>().enabled=false;
			}
		}
		else{
			// This branch runs when the chosen world's UnlockedMoreStars value is exactly 2.
			Debug.Log(2);
			// The value 2 is raised to 3 and saved, so a later Awake for the same world takes the
			// grid branch instead. The 3 also switches that world's counter to "/60".
			if(PlayerPrefs.GetInt("world"+loadSvetUcitavanje+"UnlockedMoreStars")==2){
				PlayerPrefs.SetInt("world"+loadSvetUcitavanje+"UnlockedMoreStars",3);
				PlayerPrefs.Save();
			}
			// OtkljucajZvezde is started without an argument, and the world number is left in
			// animiranjeOtkljucavanja just before the start.
			animiranjeOtkljucavanja=loadSvetUcitavanje;
			StartCoroutine("OtkljucajZvezde");
			loadSvetUcitavanje=-1;
		}
	}

	/// <summary>
	/// Reads the "world{n}star{l}" keys again as Awake does, then refreshes the star counters and,
	/// inside a world, its level sprites. Also sent by name from ServerManager after a sync.
	/// </summary>
	void LoadStars(){
		// The initializer assigns fresh 20-slot arrays to the ten starsWorld fields and also
		// gathers them in svetovi, so filling svetovi[w - 1] fills the fields. The old arrays are
		// replaced, not cleared.
		int[][] svetovi={starsWorld1=new int[20],starsWorld2=new int[20],starsWorld3=new int[20],starsWorld4=new int[20],starsWorld5=new int[20],starsWorld6=new int[20],starsWorld7=new int[20],starsWorld8=new int[20],starsWorld9=new int[20],starsWorld10=new int[20]};
		// ukupno[w - 1] holds world w's total, so index 0 is world 1.
		int[] ukupno=new int[10];
		for(int w=1;w<=10;w++){
			// Same seeding as in Awake: an unlocked world gets star1 = 0 and is saved, so its
			// first level reads 0 instead of -1.
			if(PlayerPrefs.HasKey("world"+w+"Unlocked")&&!(PlayerPrefs.HasKey("world"+w+"star1"))){
				PlayerPrefs.SetInt("world"+w+"star1",0);
				PlayerPrefs.Save();
			}
			for(int i=0;i<20;i++){
				// A missing key gives -1 and adds nothing. For example, world 5 with levels 1 and
				// 2 stored as 3 and 1 and no other keys gives ukupno[4] = 4.
				if(PlayerPrefs.HasKey("world"+w+"star"+(i+1))){
					svetovi[w-1][i]=PlayerPrefs.GetInt("world"+w+"star"+(i+1));
					ukupno[w-1]+=svetovi[w-1][i];
				}
				else{
					svetovi[w-1][i]=-1;
				}
			}
			// The counter and its first-child copy use "/60" only when UnlockedMoreStars is
			// exactly 3. Any other value, or a missing key, gives "/20".
			GameObject.Find("skupljeneZvezde"+w).TextMesh().text=ukupno[w-1]+(PlayerPrefs.GetInt("world"+w+"UnlockedMoreStars")!=3?"/20":"/60");
			GameObject.Find("skupljeneZvezde"+w).transform.GetChild(0).TextMesh().text=ukupno[w-1]+(PlayerPrefs.GetInt("world"+w+"UnlockedMoreStars")!=3?"/20":"/60");
		}
		// The totals are copied back into the fields Awake reads, then summed into totalStars for
		// the "/600" label.
		totalStars1=ukupno[0];totalStars2=ukupno[1];totalStars3=ukupno[2];totalStars4=ukupno[3];totalStars5=ukupno[4];
		totalStars6=ukupno[5];totalStars7=ukupno[6];totalStars8=ukupno[7];totalStars9=ukupno[8];totalStars10=ukupno[9];
		totalStars=totalStars1+totalStars2+totalStars3+totalStars4+totalStars5+totalStars6+totalStars7+totalStars8+totalStars9+totalStars10;
		GameObject.Find("zvezdceUkupnoL").TextMesh().text=totalStars+"/600";
		GameObject.Find("zvezdceUkupnoL").TextMesh().AdjustFontSize(false,LanguageManager.chosenLanguage=="_jp"?false:true);
		// Level sprites are redrawn only while a world's grid is open, and only for numberOfWorld,
		// using the same index rule as Awake. A one-star level with an UnlockedMoreStars key uses
		// index 5 rather than 2, and -1 uses index 0 with the sign hidden. The game-type sprites
		// set in Awake are left unchanged.
		if(InsideWorld){
			for(int i=0;i<20;i++){
				int zvezde=svetovi[numberOfWorld-1][i];
				GameObject.Find("nivo"+(i+1)).SpriteRenderer().sprite=starsSprites[zvezde+1+(zvezde==1&&PlayerPrefs.HasKey("world"+numberOfWorld+"UnlockedMoreStars")?3:0)];
				GameObject.Find("nivo"+(i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=zvezde>=0;
			}
		}
	}
}
