/*
 * Runs the per-frame input loop of the level-selection screen: keyboard shortcuts, taps on named
 * scene objects, horizontal drag scrolling with momentum, and opening and closing its popups.
 * After the popup Escape keys, the D and S keys and the tutorial continue gate, each frame takes
 * at most one of two modes: the no-lives panel while infoOZivotima is set, or normal map handling
 * while animiranjeOtkljucavanja is -1. A tap counts only when the raycast on release hits the same
 * object as on press, and the handler is then chosen by that object's name, so renaming a scene
 * object disconnects its handler without a compile error. Popup state lives in shared flags
 * (kupovinaSrca, inAppOut, levelInfoOut, InsideWorld) that Escape reads to decide what to close,
 * so any path that opens or closes a screen must keep its flag in step. Drag velocity lives in
 * forceX; it is applied to the holders with parallax divisors and damped once per normal-mode
 * frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class LevelSelectionScript : MonoBehaviour {
	/// <summary>
	/// Order matters inside this method: the popup Escape handling runs before the mode branches,
	/// and the forceX damping runs last, so this frame's drag delta is applied before it decays.
	/// </summary>
	private void Update() {
		// Escape closes only the topmost popup, checked in the order heart shop, daily screen,
		// in-app screen. Each branch returns because GetKeyUp stays true for the whole frame;
		// without the return, the same release would also reach the Escape handlers further down
		// and close the level info, leave the world or start the back-to-intro transition.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			// Setting speed to -1 and normalizedTime to 1 plays the opening clip backwards, from
			// its end, so the same clip also closes the heart shop.
			if (kupovinaSrca) {
				GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
				GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1.0f;
				GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
				// Clearing the flag lets the next Escape fall through to the other popups.
				kupovinaSrca=false;
				return;
			}
			// The daily-screen flag is a static on NotificationManager rather than a field of this
			// class; it is cleared here as the screen's closing state plays.
			if(NotificationManager.dailyOut){
				GameObject.Find("DailyScreen").Animator().Play("Inapp izlazi 0");
				NotificationManager.dailyOut=false;
				return;
			}
			if(inAppOut){
				GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
				inAppOut=false;
				return;
			}
		}
		
		
		// D and S step the world carousel one world left (-1) or right (+1). StopCoroutine with a
		// string only stops instances started through the string overload, which is why
		// StartCoroutine also uses the name; stopping first keeps two snaps from driving the
		// holder at once.
		if(Input.GetKeyUp(KeyCode.D)){
			StopCoroutine("SnapToWorldButton");
			StartCoroutine("SnapToWorldButton",-1);
		}
		
		if(Input.GetKeyUp(KeyCode.S)){
			StopCoroutine("SnapToWorldButton");
			StartCoroutine("SnapToWorldButton",1);
		}
		
		// Tutorial continue gate: while aktivanNastavi is set, the first press anywhere clears it
		// together with whichever step flag is armed. The step's help clip is not stopped; its
		// speed is set to 2 for step one and 1 for step two. nastavi2 is armed further down when a
		// world with a non-white tint is tapped.
		if(aktivanNastavi==true){
			if(nastavi1){
				if(Input.GetMouseButtonDown(0)){
					aktivanNastavi=false;
					nastavi1=false;
					GameObject.Find("dodaci novi_5").GetComponent<Animation>()["Help za unlock"].speed=2;
				}
			}
			if(nastavi2){
				if(Input.GetMouseButtonDown(0)){
					aktivanNastavi=false;
					nastavi2=false;
					GameObject.Find("dodaci novi_4").GetComponent<Animation>()["Help za unlock"].speed=1;
				}
			}
		}
		
		// No-lives panel mode: while infoOZivotima is set, this block owns all pointer and Escape
		// input, and the normal map handling in the else-if below is skipped entirely, including
		// drag and momentum.
		if(infoOZivotima==true){
            // The panel is handled only while the player has no lives; once lifeLeft rises above
            // 0, the else branch at the bottom of this block closes it on the next frame.
            if (LifeManager.lifeLeft <= 0)
            {
                // The panel's life text copies the countdown timer's text every frame, so it
                // always shows the current wait.
                GameObject.Find("lifeText").TextMesh().text = GameObject.Find("lifeTimer").TextMesh().text;
			
				if(Input.GetMouseButtonDown(0)){
					// Only GetButton and WatchVideo keep their pressed state here; any other hit
					// is reset to null, so a release over it is handled like a release over empty
					// space.
					clickedOn = RaycastFunct(Input.mousePosition);
					if(clickedOn!=null){
						Debug.Log(clickedOn.name);
						if(clickedOn.name!="GetButton" && clickedOn.name!="WatchVideo"){
							clickedOn=null;
						}else{
							AnimateButton(clickedOn,1);
						}
					}
				}
				// Any release closes the panel, whatever was hit. With no button pressed, the CMS
				// action named NoLives starts; with a button pressed, its released look plays
				// first.
				if(Input.GetMouseButtonUp(0)){
					infoOZivotima=false;
					GameObject.Find("nolife").GetComponent<Animation>().Play("OdlaziInfo");
					if(clickedOn!=null){
						AnimateButton(clickedOn,2);
					}else{
						ZenvirixCMS.Instance.StartCMSAction("NoLives");
					}
					// A second raycast on release: a handler runs only if press and release landed
					// on the same non-null object, so sliding off a button cancels it.
					GameObject hitObject = RaycastFunct (Input.mousePosition);
				
					if (hitObject == clickedOn && hitObject!=null) {
					if(hitObject.name=="ButtonCancelR"){
                        infoOZivotima = false;
                        GameObject.Find("nolife").GetComponent<Animation>().Play("OdlaziInfo");
                    }
					// WatchVideo only starts the CMS action named Reward; no life is added in this
					// method for it.
					if(hitObject.name=="WatchVideo"){
						ZenvirixCMS.Instance.StartCMSAction("Reward");
					}
					if(hitObject.name=="GetButton"){
						// When ReduceCoins returns true for lifePrice, a life is added through
						// SendMessage to the LifeManager object and the win interface clip plays
						// backwards from its end. When it returns false, the in-app coin screen
						// opens and inAppOut is set so Escape can close it.
						if(CoinManager.ReduceCoins(LifeManager.lifePrice)){
							GameObject.Find("LifeManager").SendMessage("AddLife");
							GameObject.Find ("Interfejs Gameplay_time").GetComponent<Animation>() ["izlazi win"].normalizedTime = 1.0f;
								GameObject.Find ("Interfejs Gameplay_time").GetComponent<Animation>() ["izlazi win"].speed = -1;
								GameObject.Find ("Interfejs Gameplay_time").GetComponent<Animation>().Play("izlazi win");
						}else{
							GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
							inAppOut=true;
							if(SoundManager.soundOn){
							GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
							}
						}
					}
					// With fewer than 5 lives, addLife opens the heart shop only if coins already
					// cover lifePrice, tested without charging: the heart sprite is placed, the
					// shop clip runs forward from 0, and kupovinaSrca is set so Escape reverses
					// it. Short of coins, the in-app screen opens instead. At exactly 5 lives the
					// timer's default clip plays; counts above 5 do nothing.
					if(hitObject.name=="addLife"){
						if(LifeManager.lifeLeft<5){
							if(CoinManager.coins >= LifeManager.lifePrice){
								GameObject.Find("Srce Kupovna").transform.localPosition=new Vector3(3.226477f,0.105469f,-11);
								if(SoundManager.soundOn){
								GameObject.Find("soundOutLifeBuy").GetComponent<AudioSource>().Play();
								}
								GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = 1;
								GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 0.0f;
								GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
								kupovinaSrca=true;
							}else{
								GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
								inAppOut=true;
								if(SoundManager.soundOn){
								GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
								}
							}
						}else if(LifeManager.lifeLeft==5){
							GameObject.Find ("lifeTimer").GetComponent<Animation>().Play();
						}
					}
					// buyLife charges on tap and is ignored at 5 or more lives. The lifeLeft == 4
					// test reads the count before AddLife is sent, so it picks the purchase made
					// at 4 lives: that one closes the shop by reversing its clip and clears
					// kupovinaSrca, while earlier purchases replay the heart clip. A failed charge
					// opens the in-app screen and also closes the shop.
					if(hitObject.name=="buyLife" && LifeManager.lifeLeft<5){
						if(CoinManager.ReduceCoins(LifeManager.lifePrice)){
							if(LifeManager.lifeLeft==4){
								kupovinaSrca=false;
								GameObject.Find ("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
                                GameObject.Find ("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1.0f;
								GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
							}else{
							GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("zivot kupovina");
							}
							GameObject.Find("LifeManager").SendMessage("AddLife");
						}else{
							GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
							inAppOut=true;
							if(SoundManager.soundOn){
							GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
							}
							GameObject.Find ("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
                            GameObject.Find ("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1.0f;
							GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
						}
					}
					// AddCoins writes a one-time first-open key to PlayerPrefs, then opens the
					// in-app screen only when ServerManager reports a connection; otherwise a No
					// Connection message is shown and no analytics event is sent.
					if(hitObject.name=="AddCoins"){
						if(!PlayerPrefs.HasKey("fistAppOpen")){
							PlayerPrefs.SetInt("fistAppOpen",1);
							PlayerPrefs.Save();
						}
						if(ServerManager.CheckForInternetConnection()){
							ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins",new string[]{"Method"},new string[]{"TapJoy"});
							GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
							inAppOut=true;
							if(SoundManager.soundOn){
							GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
							}
						}else{
							SystemMessaging.Show.RegularMessage("No Connection");
						}
					}
					// One cancel name serves two popups: a parent whose name contains Rate closes
					// the rate screen, and any other parent closes the in-app screen, clears
					// inAppOut and plays the closing sound.
					if(hitObject.name=="cancel"){
						if(hitObject.transform.parent.name.Contains("Rate")){
							GameObject.Find("RateScreen").Animator().Play("Inapp izlazi 0");
						}else{
							GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
							inAppOut=false;
							if(SoundManager.soundOn){
							GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
							}
						}
					}
						// cancelLife and ButtonConfirm close the confirm screen by playing
						// CoinsbuY backwards from its end; ButtonConfirm also sends AddLife to the
						// LifeManager object first.
						if(hitObject.name=="cancelLife"){
						GameObject.Find("ConfirmScreen").GetComponent<Animation>() ["CoinsbuY"].speed = -1;
						GameObject.Find("ConfirmScreen").GetComponent<Animation>() ["CoinsbuY"].normalizedTime = 1.0f;
						GameObject.Find("ConfirmScreen").GetComponent<Animation>().Play("CoinsbuY");
					}
					if(hitObject.name=="ButtonConfirm"){
						GameObject.Find("LifeManager").SendMessage("AddLife");
						GameObject.Find("ConfirmScreen").GetComponent<Animation>() ["CoinsbuY"].speed = -1;
						GameObject.Find("ConfirmScreen").GetComponent<Animation>() ["CoinsbuY"].normalizedTime = 1.0f;
						GameObject.Find("ConfirmScreen").GetComponent<Animation>().Play("CoinsbuY");
					}
					// Save writes the Rate key to disk at once instead of waiting for the
					// application to quit.
					if(hitObject.name=="RateButton"){
						GameObject.Find("RateScreen").Animator().Play("Inapp izlazi 0");
						PlayerPrefs.SetInt("Rate",1);
						PlayerPrefs.Save();
					}
					// fortumo only closes the in-app screen. The small through tera buttons also
					// close it and then request a purchase with a fixed amount tied to the button
					// name; medium, for example, passes 1800.
					if(hitObject.name=="fortumo"){
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
					}
					if(hitObject.name=="small"){
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						OpenIABGoogleInappManager.activeObject.MakePurchase(600);
					}
					if(hitObject.name=="medium"){
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						OpenIABGoogleInappManager.activeObject.MakePurchase(1800);
					}
					if(hitObject.name=="large"){
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						OpenIABGoogleInappManager.activeObject.MakePurchase(4200);
					}
					if(hitObject.name=="mega"){
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						OpenIABGoogleInappManager.activeObject.MakePurchase(8500);
					}
					if(hitObject.name=="giga"){
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						OpenIABGoogleInappManager.activeObject.MakePurchase(23000);
					}
					if(hitObject.name=="tera"){
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						OpenIABGoogleInappManager.activeObject.MakePurchase(46500);
					}
					// Builds a payment request from the static settings on FortumoAndroidScript,
					// marks it consumable, closes the in-app screen and clears inAppOut before
					// passing the request to MpUtils.MakePayment.
					if(hitObject.name=="fortumoAndroid"){
						mp.PaymentRequest payment = new mp.PaymentRequest();
						payment.serviceId=FortumoAndroidScript.serviceId;
						payment.appSecret=FortumoAndroidScript.appSecret;
						payment.productName=FortumoAndroidScript.productName;
						payment.displayString="Coins";
						payment.consumable=true;
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						mp.MpUtils.MakePayment(payment); 
					}
					// Each offer-wall button logs an OpenFreeCoins analytics event whose Method
					// value names its source, closes the in-app screen with the closing sound when
					// sound is on, and then opens that source.
					if(hitObject.name=="getJarCoins"){
						ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins",new string[]{"Method"},new string[]{"GetJar"});
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						if(SoundManager.soundOn){
						GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
						}
						ServerManager.activeObject.checkForConnectionAndCallAndroid("GetJar");
					}
					if(hitObject.name=="SponsorPayCoins"){
						ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins",new string[]{"Method"},new string[]{"SponsorPay"});
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						if(SoundManager.soundOn){
						GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
						}
						AndroidExtension.CallMethod("SponsorPay");
					}
					// In this block, tapJoyCoins plays the in-app closing state and sound and then
					// the opening state and sound, so it ends with inAppOut true.
					if(hitObject.name=="tapJoyCoins"){
						ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins",new string[]{"Method"},new string[]{"TapJoy"});
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						if(SoundManager.soundOn){
						GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
						}
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
						inAppOut=true;
						if(SoundManager.soundOn){
						GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
						}
					}
					// freeCoinsCms passes the number 70 to checkForConnectionAndCallAndroid
					// together with the method name; getJarCoins passes the name alone.
					if(hitObject.name=="freeCoinsCms"){
						ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins",new string[]{"Method"},new string[]{"CmsWall"});
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						if(SoundManager.soundOn){
						GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
						}
						ServerManager.activeObject.checkForConnectionAndCallAndroid("GetZenvirixFreeCoins", 70);
					}
					if(hitObject.name=="ButtonRestore"){
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						if(SoundManager.soundOn){
						GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
						}
						// Restore and remove-ads are sent out through ZenvirixBinding as "Buy"
						// requests with the action name.
						ZenvirixBinding.sendInApp("Buy","Restore");
					}
					if(hitObject.name=="Buttonremoveads"){
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						if(SoundManager.soundOn){
						GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
						}
						ZenvirixBinding.sendInApp("Buy","RemoveAds");
					}
					// The daily reward amount comes from the parent's name: 20 by default, and
					// each later digit test overrides the earlier ones, so the highest matching
					// digit from 2 to 5 wins. A parent whose name contains 3 gives 60 coins and
					// reports day 60 / 20 = 3; a name containing both 2 and 5 gives 100.
					if(hitObject.name=="collectDaily"){
						GameObject.Find("DailyScreen").Animator().Play("Inapp izlazi 0");
						if(SoundManager.soundOn){
						GameObject.Find("soundDailyOut").GetComponent<AudioSource>().Play();
						}
						int test=20;
						if(hitObject.transform.parent.name.Contains("2")){test=40;}
						if(hitObject.transform.parent.name.Contains("3")){test=60;}
						if(hitObject.transform.parent.name.Contains("4")){test=80;}
						if(hitObject.transform.parent.name.Contains("5")){test=100;}
						CoinManager.AddCoins(test);
						AnalyticsManager.CollectedDaily(test/20);
					}
					}
				}
				// Escape in the panel closes the level info first if it is open and leaves the
				// panel up; otherwise it closes the panel.
				if(Input.GetKeyUp (KeyCode.Escape)){
					if(levelInfoOut){
							levelInfoOut = false;
							levelInformationHolder.GetComponent<Animation>().Play("OdlaziInfo");
					}else{
					infoOZivotima=false;
					GameObject.Find("nolife").GetComponent<Animation>().Play("OdlaziInfo");
					}
				}
			}else{
				infoOZivotima=false;
				GameObject.Find("nolife").GetComponent<Animation>().Play("OdlaziInfo");
			}
		}else if(animiranjeOtkljucavanja==-1){
		// While a level is loading, pointer and Escape input are ignored, but the forceX damping
		// after this block still runs.
		if(!LoadingActive){
		// Escape goes back one step: it closes the level info; or, on the world map, plays the
		// intro transition and leaves through loadBack; or, inside a world, undoes the world-entry
		// tap.
		if(Input.GetKeyUp (KeyCode.Escape)){
				if(levelInfoOut){
						levelInfoOut = false;
						levelInformationHolder.GetComponent<Animation>().Play("OdlaziInfo");
				}else if(!InsideWorld){
				GameObject.Find("Intro 1").Animator().Play("Intro Prelaz");
				if(SoundManager.soundOn){
				GameObject.Find("soundIntroPojavljuje").GetComponent<AudioSource>().Play();
				}
				// Invoke calls loadBack by name after one second, which leaves time for the intro
				// transition; renaming loadBack breaks this without a compile error.
				Invoke("loadBack",1);
				}else{
				// Leaving a world mirrors the entry steps. The back button and monitor clips play
				// backwards from their ends, the level strip is stopped, the world's collider is
				// turned back on so it can be tapped again, its return clip plays, and
				// numberOfWorld goes back to -1.
				NivoiHolder.GetComponent<Animation>().Stop();
				GameObject.Find ("ButtonBack").GetComponent<Animation>() ["buttonBackEnters"].speed = -1;
				GameObject.Find ("ButtonBack").GetComponent<Animation>() ["buttonBackEnters"].normalizedTime = 1.0f;
				GameObject.Find ("ButtonBack").GetComponent<Animation>().Play("buttonBackEnters");
				
				GameObject.Find ("Texture Mapa pozadina monitor").GetComponent<Animation>() ["Monitor odlazi"].speed = -1;
				GameObject.Find ("Texture Mapa pozadina monitor").GetComponent<Animation>() ["Monitor odlazi"].normalizedTime = 1.0f;
				GameObject.Find ("Texture Mapa pozadina monitor").GetComponent<Animation>().Play("Monitor odlazi");
				
				// The strip returns to a fixed parking position instead of keeping its scroll
				// offset.
				NivoiHolder.transform.position=new Vector3(12.5f,-8.4042f,2.24395f);
				
				InsideWorld=false;
				selectedWorld.GetComponent<Collider>().enabled=true;
				selectedWorld.GetComponent<Animation>().Stop();
				selectedWorld.GetComponent<Animation>()["Svet se vraca"].speed = 1;
								selectedWorld.GetComponent<Animation>()["Svet se vraca"].normalizedTime = 0.0f;
								selectedWorld.GetComponent<Animation>().Play("Svet se vraca");
								selectedWorld=null;
								numberOfWorld=-1;
								
								GameObject.Find ("Mapa leteci tanjir2").GetComponent<Animation>() ["Leteci tanjir mapa warp nazad"].speed = 1;
								GameObject.Find ("Mapa leteci tanjir2").GetComponent<Animation>() ["Leteci tanjir mapa warp nazad"].normalizedTime = 0.0f;
								GameObject.Find ("Mapa leteci tanjir2").GetComponent<Animation>().Play("Leteci tanjir mapa warp nazad");
								
								GetComponent<Animation>() ["Mapa Worp kamera"].speed = 1;
								GetComponent<Animation>() ["Mapa Worp kamera"].normalizedTime = 0.0f;
								GetComponent<Animation>().Play("Mapa Worp kamera nazad");
								
								leteciTanjir.GetComponent<SpriteRenderer>().enabled=true;
								
								GameObject.Find ("WARP").GetComponent<Animator>().speed = 1;
								GameObject.Find ("WARP").GetComponent<Animator>().Play("Warp pozadina nazad", 0, 0.0f);
								StartCoroutine("SnapToWorldButton",0);
				}
		}
		
		
		// Press: record where the drag starts (startX for the 20-pixel threshold, previousX for
		// per-frame deltas), zero any coasting velocity and show the pressed look on whatever the
		// raycast hit.
		if(Input.GetMouseButtonDown (0)){
			startX=Input.mousePosition.x;
			clickedOn = RaycastFunct(Input.mousePosition);
				if(clickedOn!=null){
				AnimateButton(clickedOn,1);
				}
				isClicked=true;
				moveWithForce=true;
				previousX=Input.mousePosition.x;
				forceX=0;
		}else if(Input.GetMouseButtonUp(0)){
			isClicked=false;
			if(clickedOn!=null){
				AnimateButton(clickedOn,2);
				}
			GameObject hitObject = RaycastFunct (Input.mousePosition);
			// On the world map, a release that is not a tap on the pressed object lets SnapToWorld
			// settle the carousel on a world; both snap coroutines are stopped first so only one
			// moves the holder. A release with nothing pressed and nothing hit also snaps.
			if(!InsideWorld){
				if(hitObject!=clickedOn || hitObject==null || clickedOn==null){
				StopCoroutine("SnapToWorld");
				StopCoroutine("SnapToWorldButton");
				StartCoroutine("SnapToWorld");
				}
			}
			
			// Tap dispatch: the handlers below run only when press and release hit the same
			// non-null object, and each one tests the object's name. The checks are independent
			// ifs, so a name that passes two tests (such as two Contains matches) runs both
			// handlers.
			if (hitObject == clickedOn && hitObject!=null) {
			// addLife, buyLife, AddCoins and the coin-shop buttons below behave as in the no-lives
			// panel block above.
			if(hitObject.name=="addLife"){
						if(LifeManager.lifeLeft<5){
							if(CoinManager.coins >= LifeManager.lifePrice){
								GameObject.Find("Srce Kupovna").transform.localPosition=new Vector3(3.226477f,0.105469f,-11);
								if(SoundManager.soundOn){
								GameObject.Find("soundOutLifeBuy").GetComponent<AudioSource>().Play();
								}
								GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = 1;
								GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 0.0f;
								GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
								kupovinaSrca=true;
							}else{
								GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
								inAppOut=true;
								if(SoundManager.soundOn){
								GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
								}
							}
						}else if(LifeManager.lifeLeft==5){
							GameObject.Find("lifeTimer").GetComponent<Animation> ().Play ();
						}
					}
					if(hitObject.name=="buyLife" && LifeManager.lifeLeft<5){
						if(CoinManager.ReduceCoins(LifeManager.lifePrice)){
							if(LifeManager.lifeLeft==4){
								kupovinaSrca=false;
								GameObject.Find ("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
                                GameObject.Find ("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1.0f;
								GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
							}else{
							GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("zivot kupovina");
							}
							GameObject.Find("LifeManager").SendMessage("AddLife");
						}else{
							GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
							inAppOut=true;
							if(SoundManager.soundOn){
							GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
							}
							GameObject.Find ("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
                            GameObject.Find ("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1.0f;
							GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
						}
					}
					if(hitObject.name=="AddCoins"){
						
								if(!PlayerPrefs.HasKey("fistAppOpen")){
									PlayerPrefs.SetInt("fistAppOpen",1);
									PlayerPrefs.Save();
								}
						if(ServerManager.CheckForInternetConnection()){
							ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins",new string[]{"Method"},new string[]{"TapJoy"});
							GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
							inAppOut=true;
							if(SoundManager.soundOn){
							GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
							}
						}else{
							SystemMessaging.Show.RegularMessage("No Connection");
						}
					}
					if(hitObject.name=="cancel"){
						if(hitObject.transform.parent.name.Contains("Rate")){
							GameObject.Find("RateScreen").Animator().Play("Inapp izlazi 0");
						}else{
							GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
							inAppOut=false;
							if(SoundManager.soundOn){
							GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
							}
						}
					}
					// Here RateButton also opens the store page through Application.OpenURL before
					// closing the rate screen and saving Rate = 1.
					if(hitObject.name=="RateButton"){
						Application.OpenURL("https://play.google.com/store/apps/details?id=com.Sweets.Mania.Space.Quest");
						GameObject.Find("RateScreen").Animator().Play("Inapp izlazi 0");
						PlayerPrefs.SetInt("Rate",1);
						PlayerPrefs.Save();
					}
					if(hitObject.name=="cancelLife"){
						GameObject.Find("ConfirmScreen").GetComponent<Animation>() ["CoinsbuY"].speed = -1;
						GameObject.Find("ConfirmScreen").GetComponent<Animation>() ["CoinsbuY"].normalizedTime = 1.0f;
						GameObject.Find("ConfirmScreen").GetComponent<Animation>().Play("CoinsbuY");
					}
					if(hitObject.name=="ButtonConfirm"){
						GameObject.Find("LifeManager").SendMessage("AddLife");
						GameObject.Find("ConfirmScreen").GetComponent<Animation>() ["CoinsbuY"].speed = -1;
						GameObject.Find("ConfirmScreen").GetComponent<Animation>() ["CoinsbuY"].normalizedTime = 1.0f;
						GameObject.Find("ConfirmScreen").GetComponent<Animation>().Play("CoinsbuY");
					}
					if(hitObject.name=="fortumo"){
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
					}
					if(hitObject.name=="fortumoAndroid"){
						mp.PaymentRequest payment = new mp.PaymentRequest();
						payment.serviceId=FortumoAndroidScript.serviceId;
						payment.appSecret=FortumoAndroidScript.appSecret;
						payment.productName=FortumoAndroidScript.productName;
						payment.displayString="Coins";
						payment.consumable=true;
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						mp.MpUtils.MakePayment(payment); 
					}
					if(hitObject.name=="small"){
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						OpenIABGoogleInappManager.activeObject.MakePurchase(600);
					}
					if(hitObject.name=="medium"){
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						OpenIABGoogleInappManager.activeObject.MakePurchase(1800);
					}
					if(hitObject.name=="large"){
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						OpenIABGoogleInappManager.activeObject.MakePurchase(4200);
					}
					if(hitObject.name=="mega"){
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						OpenIABGoogleInappManager.activeObject.MakePurchase(8500);
					}
					if(hitObject.name=="giga"){
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						OpenIABGoogleInappManager.activeObject.MakePurchase(23000);
					}
					if(hitObject.name=="tera"){
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						OpenIABGoogleInappManager.activeObject.MakePurchase(46500);
					}
					if(hitObject.name=="getJarCoins"){
						ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins",new string[]{"Method"},new string[]{"GetJar"});
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						if(SoundManager.soundOn){
						GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
						}
						ServerManager.activeObject.checkForConnectionAndCallAndroid("GetJar");
					}
					// In this block, tapJoyCoins closes the in-app screen and then opens the offer
					// wall through TapjoyPlugin.ShowOffers.
					if(hitObject.name=="tapJoyCoins"){
						ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins",new string[]{"Method"},new string[]{"TapJoy"});
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						if(SoundManager.soundOn){
						GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
						}

						TapjoyPlugin.ShowOffers();

					}
					if(hitObject.name=="SponsorPayCoins"){
						ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins",new string[]{"Method"},new string[]{"SponsorPay"});
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						if(SoundManager.soundOn){
						GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
						}
						AndroidExtension.CallMethod("SponsorPay");
					}
					if(hitObject.name=="freeCoinsCms"){
						ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins",new string[]{"Method"},new string[]{"CmsWall"});
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						if(SoundManager.soundOn){
						GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
						}
						ServerManager.activeObject.checkForConnectionAndCallAndroid("GetZenvirixFreeCoins", 70);
					}
					
					if(hitObject.name=="ButtonRestore"){
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						if(SoundManager.soundOn){
						GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
						}
						ZenvirixBinding.sendInApp("Buy","Restore");
					}
					if(hitObject.name=="Buttonremoveads"){
						GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
						inAppOut=false;
						if(SoundManager.soundOn){
						GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
						}
						ZenvirixBinding.sendInApp("Buy","RemoveAds");
					}
					if(hitObject.name=="collectDaily"){
						GameObject.Find("DailyScreen").Animator().Play("Inapp izlazi 0");
						if(SoundManager.soundOn){
						GameObject.Find("soundDailyOut").GetComponent<AudioSource>().Play();
						}
						int test=20;
						if(hitObject.transform.parent.name.Contains("2")){test=40;}
						if(hitObject.transform.parent.name.Contains("3")){test=60;}
						if(hitObject.transform.parent.name.Contains("4")){test=80;}
						if(hitObject.transform.parent.name.Contains("5")){test=100;}
						CoinManager.AddCoins(test);
						AnalyticsManager.CollectedDaily(test/20);
					}
					
					// The on-screen arrows stop any running snap, including the drag-settle
					// SnapToWorld, before stepping one world.
					if(hitObject.name=="ButtonLeft"){
					StopCoroutine("SnapToWorld");
					StopCoroutine("SnapToWorldButton");
					StartCoroutine("SnapToWorldButton",-1);
					}
					if(hitObject.name=="ButtonRight"){
					StopCoroutine("SnapToWorld");
					StopCoroutine("SnapToWorldButton");
					StartCoroutine("SnapToWorldButton",1);
					}
					// ButtonBackNesto leaves the map the same way as Escape on the world map: the
					// intro transition, then loadBack after one second.
					if(hitObject.name=="ButtonBackNesto"){
						if(SoundManager.soundOn){
						GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
						}
						GameObject.Find("Intro 1").Animator().Play("Intro Prelaz");
						if(SoundManager.soundOn){
						GameObject.Find("soundIntroPojavljuje").GetComponent<AudioSource>().Play();
						}
						Invoke("loadBack",1);
					}
					// Inside a world, ButtonBack also closes an open level info and then runs the
					// same exit steps as Escape; on the world map it only plays the click.
					if(hitObject.name=="ButtonBack"){
						if(SoundManager.soundOn){
						GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
						}
						if(InsideWorld){
						if(levelInfoOut){
						levelInfoOut = false;
						levelInformationHolder.GetComponent<Animation>().Play("OdlaziInfo");
						}
						NivoiHolder.GetComponent<Animation>().Stop();
						GameObject.Find ("ButtonBack").GetComponent<Animation>() ["buttonBackEnters"].speed = -1;
								GameObject.Find ("ButtonBack").GetComponent<Animation>() ["buttonBackEnters"].normalizedTime = 1.0f;
								GameObject.Find ("ButtonBack").GetComponent<Animation>().Play("buttonBackEnters");
								
								GameObject.Find ("Texture Mapa pozadina monitor").GetComponent<Animation>() ["Monitor odlazi"].speed = -1;
								GameObject.Find ("Texture Mapa pozadina monitor").GetComponent<Animation>() ["Monitor odlazi"].normalizedTime = 1.0f;
								GameObject.Find ("Texture Mapa pozadina monitor").GetComponent<Animation>().Play("Monitor odlazi");
								
							NivoiHolder.transform.position=new Vector3(12.5f,-8.4042f,2.24395f);
							
							InsideWorld=false;
							selectedWorld.GetComponent<Collider>().enabled=true;
							selectedWorld.GetComponent<Animation>().Stop();
							selectedWorld.GetComponent<Animation>()["Svet se vraca"].speed = 1;
								selectedWorld.GetComponent<Animation>()["Svet se vraca"].normalizedTime = 0.0f;
								selectedWorld.GetComponent<Animation>().Play("Svet se vraca");
								selectedWorld=null;
								numberOfWorld=-1;
								
				GameObject.Find ("Mapa leteci tanjir2").GetComponent<Animation>() ["Leteci tanjir mapa warp nazad"].speed = 1;
								GameObject.Find ("Mapa leteci tanjir2").GetComponent<Animation>() ["Leteci tanjir mapa warp nazad"].normalizedTime = 0.0f;
								GameObject.Find ("Mapa leteci tanjir2").GetComponent<Animation>().Play("Leteci tanjir mapa warp nazad");
								
								GetComponent<Animation>() ["Mapa Worp kamera"].speed = 1;
								GetComponent<Animation>() ["Mapa Worp kamera"].normalizedTime = 0.0f;
								GetComponent<Animation>().Play("Mapa Worp kamera nazad");
								
								leteciTanjir.GetComponent<SpriteRenderer>().enabled=true;
								
								GameObject.Find ("WARP").GetComponent<Animator>().speed = 1;
								GameObject.Find ("WARP").GetComponent<Animator>().Play("Warp pozadina nazad", 0, 0.0f);
								StartCoroutine("SnapToWorldButton",0);
						}
			}
					// Play passes the chosen level and world to InGameManager through static
					// fields before starting the loading coroutine, so a nivo tap must already
					// have set numberOfLevel and numberOfWorld.
					if(hitObject.name=="ButtonPlay"){
						if(SoundManager.soundOn){
						GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
						}
						if(SoundManager.soundOn){
						GameObject.Find("soundLoading").GetComponent<AudioSource>().Play();
						}
						levelInformationHolder.GetComponent<Animation>().Play("OdlaziInfo");
						InGameManager.LoadLevel=numberOfLevel;
						InGameManager.LoadWorld=numberOfWorld;
						StartCoroutine("LoadingAnimacijaPojavljivanje");
						
					}
                   

                    if (hitObject.name == "NextWorld")
                    {
                        if (SoundManager.soundOn)
                        {
                            GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                        }

                        // NextWorld sets the unlock-animation target to the next world before
                        // MoveToNext starts, which also blocks normal map input until the value is
                        // back at -1.
                        animiranjeOtkljucavanja = currentWorld + 1;
                        StartCoroutine("MoveToNext");
                    }
                    if (hitObject.name == "MORE Apps")
                    {
                        if (SoundManager.soundOn)
                        {
                            GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                        }
                        
                    // Calls MoreApps on the current Android activity through JNI, and the using
                    // blocks dispose the Java references. AndroidJavaClass needs an Android player
                    // to reach the activity.
                    using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
					jo.Call("MoreApps");
                    }
                    }
					}
					if(hitObject.name=="ButtonCancel"){
						if(SoundManager.soundOn){
						GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
						}
						levelInfoOut = false;
						levelInformationHolder.GetComponent<Animation>().Play("OdlaziInfo");
					}
					// Unlock buttons are named otkljucaj followed by the world number. Remove(0,
					// 9) strips those nine letters, so otkljucaj4 unlocks world 4 for 500 coins; a
					// failed charge opens the in-app screen instead.
					if(hitObject.name.Contains("otkljucaj")){
						if(CoinManager.ReduceCoins(500)){
						int test=int.Parse(hitObject.name.Remove(0,9));
                            AnalyticsManager.PlanetBuy(test);
							
						// Unlocking sets SvetOtkljucan to 2 and worldNUnlocked to 3 for that
						// world.
						PlayerPrefs.SetInt("SvetOtkljucan"+test,2);
						PlayerPrefs.Save();
						PlayerPrefs.SetInt("world"+test+"Unlocked",3);
						// Resetting star1 and uploading progress happens unless star1 exists and
						// holds 0. GetInt returns 0 for a missing key, so the three tests reduce
						// to "value other than 0, or key absent".
						if(PlayerPrefs.GetInt("world"+test+"star1")==-1 || PlayerPrefs.GetInt("world"+test+"star1")!=0 || !PlayerPrefs.HasKey("world"+test+"star1")){
						PlayerPrefs.SetInt("world"+test+"star1",0);
							Debug.Log("dodajjjjjj");
							ServerManager.activeObject.SetProgress(test,1,0,0);
                            PlayerPrefs.Save();
						}
						
						// Storing the world in animiranjeOtkljucavanja blocks map input while
						// OtkljucajSvetReg runs with the same number; LoadStars is called before
						// the coroutine starts.
						animiranjeOtkljucavanja=test;
						LoadStars();
						
						StartCoroutine("OtkljucajSvetReg",animiranjeOtkljucavanja);
						}else{
							GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
							inAppOut=true;
							if(SoundManager.soundOn){
							GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
							}
						}
					}
					
					// Level buttons are named nivo plus the level number within the world, and
					// Remove(0, 4) yields that number. A button showing starsSprites[0] counts as
					// locked, and the level info opens only while lifeLeft is above 0.
					if(hitObject.name.Contains("nivo")){
						if(SoundManager.soundOn){
						GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
						}
						
						if(hitObject.SpriteRenderer().sprite != starsSprites[0] && LifeManager.lifeLeft>0){
						
						levelInfoOut = true;
						numberOfLevel=int.Parse(hitObject.name.Remove(0,4));
						// brojZvezda picks which of the three target tiers to show: the stored
						// star value plus one. It is forced to 1 when that sum is 0 or less (a
						// stored -1), when the world lacks the UnlockedMoreStars key, or when the
						// sum exceeds 3. Stored 1 with the key gives tier 2; stored 3 gives 4,
						// which falls back to 1.
						int brojZvezda=PlayerPrefs.GetInt("world"+numberOfWorld+"star"+numberOfLevel) +1;
						
						if(brojZvezda<=0) brojZvezda=1;
						
						if(brojZvezda>=1){
						if(!PlayerPrefs.HasKey("world"+numberOfWorld+"UnlockedMoreStars")){
						brojZvezda=1;
						}
						}
							Debug.Log(brojZvezda);
						if(brojZvezda>3)brojZvezda=1;
								
						TextMesh highScore=GameObject.Find ("HighScore").TextMesh();
						highScore.text = PlayerPrefs.GetInt("HighScoreW"+numberOfWorld+"L"+numberOfLevel).ToString();
						
						levelInformationHolder.GetComponent<Animation>().Play("IzlaziInfo");
						
						// Level tables are numbered across worlds at 20 levels per world, so world
						// 3 level 5 loads Tables/TableLevel45. If that is absent, the world's
						// first level is used and numberOfLevel becomes 1; if that is absent too,
						// TableLevel1 is used and numberOfWorld becomes 1, and Play later loads
						// the changed numbers.
						TextAsset asset =Resources.Load("Tables/TableLevel" + ((numberOfWorld-1)*20 + numberOfLevel) )as TextAsset;
								if(asset==null){
								asset =Resources.Load("Tables/TableLevel" + ((numberOfWorld-1)*20 + 1) ) as TextAsset;
								numberOfLevel=1;
								if(asset==null){
									asset =Resources.Load("Tables/TableLevel" + 1 ) as TextAsset;
								numberOfWorld=1;
								}
								}
						
						GameObject.Find("Level").TextMesh().text=((numberOfWorld-1)*20 + numberOfLevel).ToString();
				
		    // Table layout as read here: two integer lines, where the second value wins and counts
		    // a block to skip; a third line that is skipped; an optional fourth line containing #
		    // whose text after its first character is the goal count; the skipped block; then each
		    // goal's type line and its values. With 9 on the second line and no # line, the first
		    // type is words[12].
		    int brojac=0;
			string[] words = asset.text.Split('\n');
			int moves_pecovanje_kapi = int.Parse(words[brojac++]);
			moves_pecovanje_kapi = int.Parse (words[brojac++]);
			
			int brojNivoa=1;
			brojac++;
			if(words[brojac].Contains("#")){
			brojNivoa=int.Parse(words[brojac++].Remove(0,1));
			}
			
			brojac+=moves_pecovanje_kapi;
			
			// Hides star markers for lower tiers: tier 1 hides the second and third, tier 2 only
			// the third.
			if(brojZvezda==1){
				GameObject.Find("forStarstar3").SpriteRenderer().enabled=false;
				GameObject.Find("forStarstar2").SpriteRenderer().enabled=false;
			}
			if(brojZvezda==2){
				GameObject.Find("forStarstar3").SpriteRenderer().enabled=false;
			}
			
			
			// indicator collects every goal's label joined by andText; it replaces the goal text
			// only for multi-goal levels, after the loop.
			string indicator=string.Empty;
			for(int sublevel = 0; sublevel < brojNivoa;sublevel++){
			
			string Type = words[brojac++];
			string opis=string.Empty;
			// posle3zap is the index of the first value after this goal's type line. Every lookup
			// below is relative to it, and the switch at the end of the loop moves brojac past the
			// goal's block.
			int posle3zap=brojac;
			// Each goal type maps to a localized label, with the InTurns and InTime variants
			// sharing one; an unknown type shows Score.
			switch(Type){
				case "ScoreInTurns": opis=LanguageManager.scoreText; break;
				case "ScoreInTime": opis=LanguageManager.scoreText; break;
				case "BringDownInTurns": opis=LanguageManager.saveText; break;
				case "BringDownInTime": opis=LanguageManager.saveText; break;
				case "CollectInTurns": opis=LanguageManager.collectText; break;
				case "CollectInTime": opis=LanguageManager.collectText; break;
				case "JellyInTurns": opis=LanguageManager.clearText; break;
				case "JellyInTime": opis=LanguageManager.clearText; break;
				case "RocketInTurns": opis=LanguageManager.clearText; break;
				case "RocketInTime": opis=LanguageManager.clearText; break;
				case "BalanceInTurns": opis=LanguageManager.balanceText; break;
				case "BalanceInTime": opis=LanguageManager.balanceText; break;
				case "DigInTurns": opis=LanguageManager.digText; break;
				case "DigInTime": opis=LanguageManager.digText; break;
				default: opis="Score "; break;
				
			}
			indicator+=opis;
			if(sublevel<brojNivoa-1){
			indicator+=" "+LanguageManager.andText+" ";
			}
			
			// TypeOfGame and TypeOfGame2 always receive the same text; the second AdjustFontSize
			// argument is false only for the _jp language.
			GameObject.Find("TypeOfGame").TextMesh().text=opis.ToString();
			GameObject.Find("TypeOfGame").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage=="_jp"? false:true);
			GameObject.Find("TypeOfGame2").TextMesh().text=opis.ToString();
			GameObject.Find("TypeOfGame2").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage=="_jp"? false:true);
				// Tier targets are the three values starting at posle3zap, picked by brojZvezda -
				// 1; the value after them, words[posle3zap + 3], fills the $ placeholder in
				// templates that have one. With posle3zap 13 and tier 2, # becomes words[14] and $
				// becomes words[16].
				if(Type.Contains("Jelly")){
				if(Type.Contains("Time")){
				GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled=true;
				GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled=true;
				GameObject.Find("Goal").transform.localPosition=new Vector3(0.00154f, 0.2255f, -0.2552f);
				GameObject.Find("Goal").TextMesh().text=LanguageManager.inSecondsText.Replace("#",words[posle3zap-1+brojZvezda]);
				GameObject.Find("Goal").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage=="_jp"? false:true);
				GameObject.Find("Goal2").TextMesh().text= GameObject.Find("Goal").TextMesh().text;
				GameObject.Find("Goal2").TextMesh().characterSize =GameObject.Find("Goal").TextMesh().characterSize;
				
				}
				if(Type.Contains("Turns")){
				GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled=true;
				GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled=true;
				GameObject.Find("Goal").transform.localPosition=new Vector3(0.00154f, 0.2255f, -0.2552f);
				GameObject.Find("Goal").TextMesh().text=LanguageManager.inMovesText.Replace("#",words[posle3zap-1+brojZvezda]);
				GameObject.Find("Goal").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage=="_jp"? false:true);
				GameObject.Find("Goal2").TextMesh().text= GameObject.Find("Goal").TextMesh().text;
				GameObject.Find("Goal2").TextMesh().characterSize =GameObject.Find("Goal").TextMesh().characterSize;
				
				}
				}
				// Rocket, Score, Dig and BringDown use a goal-only layout: the type label is
				// hidden and Goal is placed higher. Jelly, Collect and Balance show the label and
				// place Goal lower.
				if(Type.Contains("Rocke")){
				if(Type.Contains("Time")){
				GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled=false;
				GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled=false;
				GameObject.Find("Goal").transform.localPosition=new Vector3(0.00154f, 0.6f, -0.2552f);
				GameObject.Find("Goal").TextMesh().text=LanguageManager.rocketTimeText.Replace("#",words[posle3zap-1+brojZvezda]).Replace("$",words[posle3zap+3]);
				GameObject.Find("Goal").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage=="_jp"? false:true);
				GameObject.Find("Goal2").TextMesh().text= GameObject.Find("Goal").TextMesh().text;
				GameObject.Find("Goal2").TextMesh().characterSize =GameObject.Find("Goal").TextMesh().characterSize;
				}
				if(Type.Contains("Turns")){
				GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled=false;
				GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled=false;
				GameObject.Find("Goal").transform.localPosition=new Vector3(0.00154f, 0.6f, -0.2552f);
				GameObject.Find("Goal").TextMesh().text=LanguageManager.rocketTurnsText.Replace("#",words[posle3zap-1+brojZvezda]).Replace("$",words[posle3zap+3]);
				GameObject.Find("Goal").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage=="_jp"? false:true);
				GameObject.Find("Goal2").TextMesh().text= GameObject.Find("Goal").TextMesh().text;
				GameObject.Find("Goal2").TextMesh().characterSize =GameObject.Find("Goal").TextMesh().characterSize;
				
				}
				}
				// Score and Dig put the label in front of the goal text because the label itself
				// is hidden.
				if(Type.Contains("Scor")){
				if(Type.Contains("Time")){
					GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled=false;
				GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled=false;
				GameObject.Find("Goal").transform.localPosition=new Vector3(0.00154f, 0.68f, -0.2552f);
				GameObject.Find("Goal").TextMesh().text=opis+" "+ LanguageManager.pointsInSecondsText.Replace("#",words[posle3zap-1+brojZvezda]).Replace("$",words[posle3zap+3]);
				GameObject.Find("Goal").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage=="_jp"? false:true);
				GameObject.Find("Goal2").TextMesh().text= GameObject.Find("Goal").TextMesh().text;
				GameObject.Find("Goal2").TextMesh().characterSize =GameObject.Find("Goal").TextMesh().characterSize;
				}
				if(Type.Contains("Turns")){
				GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled=false;
				GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled=false;
				GameObject.Find("Goal").transform.localPosition=new Vector3(0.00154f, 0.68f, -0.2552f);
				GameObject.Find("Goal").TextMesh().text=opis+" "+LanguageManager.pointsInMovesText.Replace("#",words[posle3zap-1+brojZvezda]).Replace("$",words[posle3zap+3]);
				GameObject.Find("Goal").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage=="_jp"? false:true);
				GameObject.Find("Goal2").TextMesh().text= GameObject.Find("Goal").TextMesh().text;
				GameObject.Find("Goal2").TextMesh().characterSize =GameObject.Find("Goal").TextMesh().characterSize;
				}
				}
				if(Type.Contains("Dig") ){
				if(Type.Contains("Time")){
				GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled=false;
				GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled=false;
				GameObject.Find("Goal").transform.localPosition=new Vector3(0.00154f, 0.68f, -0.2552f);
				GameObject.Find("Goal").TextMesh().text=opis+" "+ LanguageManager.digTimeText.Replace("#",words[posle3zap-1+brojZvezda]).Replace("$",words[posle3zap+3]);
				GameObject.Find("Goal").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage=="_jp"? false:true);
				GameObject.Find("Goal2").TextMesh().text= GameObject.Find("Goal").TextMesh().text;
				GameObject.Find("Goal2").TextMesh().characterSize =GameObject.Find("Goal").TextMesh().characterSize;
				}
				if(Type.Contains("Turns")){
				GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled=false;
				GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled=false;
				GameObject.Find("Goal").transform.localPosition=new Vector3(0.00154f, 0.68f, -0.2552f);
				GameObject.Find("Goal").TextMesh().text=opis+" "+ LanguageManager.digTurnsText.Replace("#",words[posle3zap-1+brojZvezda]).Replace("$",words[posle3zap+3]);
				GameObject.Find("Goal").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage=="_jp"? false:true);
				GameObject.Find("Goal2").TextMesh().text= GameObject.Find("Goal").TextMesh().text;
				GameObject.Find("Goal2").TextMesh().characterSize =GameObject.Find("Goal").TextMesh().characterSize;
				}
				}
				// BringDown fills # from words[posle3zap] through brojac++, which moves brojac to
				// posle3zap + 1, so $ comes from words[posle3zap + brojZvezda]; tier 1 reads
				// words[posle3zap + 1]. C# evaluates the two Replace calls left to right, so the
				// increment happens before the $ index is computed.
				if(Type.Contains("Bring") ){
				if(Type.Contains("Time")){
				GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled=false;
				GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled=false;
				GameObject.Find("Goal").transform.localPosition=new Vector3(0.00154f, 0.68f, -0.2552f);
				GameObject.Find("Goal").TextMesh().text=opis+" "+ LanguageManager.aliensSecondsText.Replace("#",words[brojac++]).Replace("$",words[brojac-1+brojZvezda]);
				GameObject.Find("Goal").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage=="_jp"? false:true);
				GameObject.Find("Goal2").TextMesh().text= GameObject.Find("Goal").TextMesh().text;
				GameObject.Find("Goal2").TextMesh().characterSize =GameObject.Find("Goal").TextMesh().characterSize;
				}
				if(Type.Contains("Turns")){
				GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled=false;
				GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled=false;
				GameObject.Find("Goal").transform.localPosition=new Vector3(0.00154f, 0.68f, -0.2552f);
				GameObject.Find("Goal").TextMesh().text=opis+" "+LanguageManager.aliensMovesText.Replace("#",words[brojac++]).Replace("$",words[brojac-1+brojZvezda]);
				GameObject.Find("Goal").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage=="_jp"? false:true);
				GameObject.Find("Goal2").TextMesh().text= GameObject.Find("Goal").TextMesh().text;
				GameObject.Find("Goal2").TextMesh().characterSize =GameObject.Find("Goal").TextMesh().characterSize;
				}
				}
				// Collect and Balance ignore the tier: the goal always uses words[posle3zap + 3],
				// whatever brojZvezda is.
				if(Type.Contains("Colle") ){
				if(Type.Contains("Time")){
				GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled=true;
				GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled=true;
				GameObject.Find("Goal").transform.localPosition=new Vector3(0.00154f, 0.2255f, -0.2552f);
				GameObject.Find("Goal").TextMesh().text=LanguageManager.inSecondsText.Replace("#",words[posle3zap+3]);
				GameObject.Find("Goal").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage=="_jp"? false:true);
				GameObject.Find("Goal2").TextMesh().text= GameObject.Find("Goal").TextMesh().text;
				GameObject.Find("Goal2").TextMesh().characterSize =GameObject.Find("Goal").TextMesh().characterSize;
				}
				if(Type.Contains("Turns")){
				GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled=true;
				GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled=true;
				GameObject.Find("Goal").transform.localPosition=new Vector3(0.00154f, 0.2255f, -0.2552f);
				GameObject.Find("Goal").TextMesh().text=LanguageManager.inMovesText.Replace("#",words[posle3zap+3]);
				GameObject.Find("Goal").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage=="_jp"? false:true);
				GameObject.Find("Goal2").TextMesh().text= GameObject.Find("Goal").TextMesh().text;
				GameObject.Find("Goal2").TextMesh().characterSize =GameObject.Find("Goal").TextMesh().characterSize;
				}
				}
				if(Type.Contains("Balance") ){
				if(Type.Contains("Time")){
				GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled=true;
				GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled=true;
				GameObject.Find("Goal").transform.localPosition=new Vector3(0.00154f, 0.2255f, -0.2552f);
				GameObject.Find("Goal").TextMesh().text=LanguageManager.inSecondsText.Replace("#",words[posle3zap+3]);
				GameObject.Find("Goal").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage=="_jp"? false:true);
				GameObject.Find("Goal2").TextMesh().text= GameObject.Find("Goal").TextMesh().text;
				GameObject.Find("Goal2").TextMesh().characterSize =GameObject.Find("Goal").TextMesh().characterSize;
				}
				if(Type.Contains("Turns")){
				GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled=true;
				GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled=true;
				GameObject.Find("Goal").transform.localPosition=new Vector3(0.00154f, 0.2255f, -0.2552f);
				GameObject.Find("Goal").TextMesh().text=LanguageManager.inMovesText.Replace("#",words[posle3zap+3]);
				GameObject.Find("Goal").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage=="_jp"? false:true);
				GameObject.Find("Goal2").TextMesh().text= GameObject.Find("Goal").TextMesh().text;
				GameObject.Find("Goal2").TextMesh().characterSize =GameObject.Find("Goal").TextMesh().characterSize;
				}
				}
				
				// At tier 1, levels 1 to 6 of world 1 that have no tutorijalNivo key show the pass
				// text in place of the goal.
				if(brojZvezda==1){
				if(numberOfWorld==1 && numberOfLevel<7 && !PlayerPrefs.HasKey("tutorijalNivo"+numberOfLevel)){
					GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled=true;
				GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled=true;
				GameObject.Find("TypeOfGame").TextMesh().text=LanguageManager.passText;
				GameObject.Find("TypeOfGame2").TextMesh().text=LanguageManager.passText;
				GameObject.Find("TypeOfGame").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage=="_jp"? false:true);
				GameObject.Find("TypeOfGame2").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage=="_jp"? false:true);
				GameObject.Find("Goal").TextMesh().text=string.Empty;
				GameObject.Find("Goal2").TextMesh().text= GameObject.Find("Goal").TextMesh().text;
				}
				}else{
				if(LifeManager.lifeLeft<=0){
						infoOZivotima=true;
						GameObject.Find("nolife").GetComponent<Animation> ().Play("IzlaziInfo");
				}
				}
				
				
				
				// Advance past this goal's block before reading the next goal: 4 values for most
				// types, 12 for Jelly. An unrecognized type matches no case and leaves brojac at
				// posle3zap.
				switch(Type){
				case "ScoreInTurns": brojac=posle3zap+4; break;
				case "ScoreInTime": brojac=posle3zap+4; break;
				case "BringDownInTurns": brojac=posle3zap+4; break;
				case "BringDownInTime": brojac=posle3zap+4; break;
				case "CollectInTurns": brojac=posle3zap+4; break;
				case "CollectInTime": brojac=posle3zap+4; break;
				case "JellyInTurns": brojac=posle3zap+12;break;
				case "JellyInTime": brojac=posle3zap+12; break;
				case "RocketInTurns": brojac=posle3zap+4; break;
				case "RocketInTime": brojac=posle3zap+4; break;
				case "BalanceInTurns": brojac=posle3zap+4; break;
				case "BalanceInTime": brojac=posle3zap+4; break;
				case "DigInTurns": brojac=posle3zap+4; break;
				case "DigInTime": brojac=posle3zap+4; break;
				
				}
			}
			
			// With two or more goals, the combined indicator replaces the single-goal layout. It
			// uses the higher Goal position and always passes true as the second AdjustFontSize
			// argument.
			if(brojNivoa>=2){
			GameObject.Find("Goal").transform.localPosition=new Vector3(0.00154f, 0.68f, -0.2552f);
			GameObject.Find("TypeOfGame").GetComponent<Renderer>().enabled=false;
			GameObject.Find("TypeOfGame2").GetComponent<Renderer>().enabled=false;
				GameObject.Find("Goal").GetComponent<Renderer>().enabled=true;
				GameObject.Find("Goal2").GetComponent<Renderer>().enabled=true;
			GameObject.Find("Goal").TextMesh().text=indicator;
			GameObject.Find("Goal").TextMesh().AdjustFontSize(true, true);
			GameObject.Find("Goal2").TextMesh().text= GameObject.Find("Goal").TextMesh().text;
			GameObject.Find("Goal2").TextMesh().characterSize =GameObject.Find("Goal").TextMesh().characterSize;
			}
			
						}else{
							if(LifeManager.lifeLeft<=0){
								infoOZivotima=true;
								GameObject.Find("nolife").GetComponent<Animation> ().Play("IzlaziInfo");
							}
						}
                    }
					
			// World buttons are named Mapa Svetovi_ plus the world number, and Remove(0, 13)
			// strips that 13-character prefix. World 11 opens an external store page instead of
			// being entered.
			if(hitObject.name.Contains("Mapa Svetovi_")){
				if(hitObject.name=="Mapa Svetovi_11"){
					string googleStore="https://play.google.com/store/apps/details?id=com.Fantasy.Journey";
					Application.OpenURL (googleStore);
				}else{
			// Only a world drawn with a pure white tint can be entered. Any other tint plays the
			// help clip on dodaci novi_4 and arms nastavi2 for the continue gate at the top of
			// Update.
			if(hitObject.SpriteRenderer().color == Color.white){
			if(GameObject.Find("nivoZvezda")!=null){
				Destroy(GameObject.Find("nivoZvezda"));
			}
					int brojZaSpriteOVE=0;
				
				
				// Entering from the map: before the warp animations start, each of the 20 level
				// buttons is refreshed from the chosen world's star array and its table file.
				if(!InsideWorld){
				numberOfWorld=int.Parse(hitObject.name.Remove(0,13));
					for(int i=0;i<20;i++){
					
						// The sprite index is stars + 1, plus 3 when the level has exactly 1 star
						// and the world has UnlockedMoreStars: -1 gives sprite 0 (the locked look
						// tested by the nivo tap), 0 gives 1, and 1 with the key gives 5. World 1
						// clamps the index into the array, and the game-type badge shows only for
						// star values of 0 or more.
						brojZaSpriteOVE=0;
						// Worlds 1 to 10 each have their own star array; for any other number the
						// switch does nothing and the buttons keep their previous sprites and
						// badges.
						switch(numberOfWorld){
						case 1: if(starsWorld1[i]==1 && PlayerPrefs.HasKey("world"+numberOfWorld+"UnlockedMoreStars")){
						brojZaSpriteOVE=3; }
						GameObject.Find("nivo" + (i+1)).SpriteRenderer().sprite = starsSprites[Mathf.Clamp(starsWorld1[i]+1+brojZaSpriteOVE,0,starsSprites.Length-1)];
							if(starsWorld1[i]>=0){
								GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=true;
							}else{
							GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=false;
							}
							break;
						case 2: if(starsWorld2[i]==1 && PlayerPrefs.HasKey("world"+numberOfWorld+"UnlockedMoreStars")){
						brojZaSpriteOVE=3; }
						GameObject.Find("nivo" + (i+1)).SpriteRenderer().sprite = starsSprites[starsWorld2[i]+1+brojZaSpriteOVE];
							if(starsWorld2[i]>=0){
								GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=true;
							}else{
							GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=false;
							}
							break;
						case 3:if(starsWorld3[i]==1 && PlayerPrefs.HasKey("world"+numberOfWorld+"UnlockedMoreStars")){
						brojZaSpriteOVE=3; }
						GameObject.Find("nivo" + (i+1)).SpriteRenderer().sprite = starsSprites[starsWorld3[i]+1+brojZaSpriteOVE];
							if(starsWorld3[i]>=0){
								GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=true;
							}else{
							GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=false;
							}
							break;
						case 4: if(starsWorld4[i]==1 && PlayerPrefs.HasKey("world"+numberOfWorld+"UnlockedMoreStars")){
						brojZaSpriteOVE=3; }
						GameObject.Find("nivo" + (i+1)).SpriteRenderer().sprite = starsSprites[starsWorld4[i]+1+brojZaSpriteOVE];
							if(starsWorld4[i]>=0){
								GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=true;
							}else{
							GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=false;
							}
							break;
						case 5: if(starsWorld5[i]==1 && PlayerPrefs.HasKey("world"+numberOfWorld+"UnlockedMoreStars")){
						brojZaSpriteOVE=3; }
						GameObject.Find("nivo" + (i+1)).SpriteRenderer().sprite = starsSprites[starsWorld5[i]+1+brojZaSpriteOVE];
							if(starsWorld5[i]>=0){
								GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=true;
							}else{
							GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=false;
							}
							break;
						case 6: if(starsWorld6[i]==1 && PlayerPrefs.HasKey("world"+numberOfWorld+"UnlockedMoreStars")){
						brojZaSpriteOVE=3; }
						GameObject.Find("nivo" + (i+1)).SpriteRenderer().sprite = starsSprites[starsWorld6[i]+1+brojZaSpriteOVE];
							if(starsWorld6[i]>=0){
								GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=true;
							}else{
							GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=false;
							}
							break;
						case 7: if(starsWorld7[i]==1 && PlayerPrefs.HasKey("world"+numberOfWorld+"UnlockedMoreStars")){
						brojZaSpriteOVE=3; }
						GameObject.Find("nivo" + (i+1)).SpriteRenderer().sprite = starsSprites[starsWorld7[i]+1+brojZaSpriteOVE];
							if(starsWorld7[i]>=0){
								GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=true;
							}else{
							GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=false;
							}
							break;
						case 8: if(starsWorld8[i]==1 && PlayerPrefs.HasKey("world"+numberOfWorld+"UnlockedMoreStars")){
						brojZaSpriteOVE=3; }
						GameObject.Find("nivo" + (i+1)).SpriteRenderer().sprite = starsSprites[starsWorld8[i]+1+brojZaSpriteOVE];
							if(starsWorld8[i]>=0){
								GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=true;
							}else{
							GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=false;
							}
							break;
						case 9: if(starsWorld9[i]==1 && PlayerPrefs.HasKey("world"+numberOfWorld+"UnlockedMoreStars")){
						brojZaSpriteOVE=3; }
						GameObject.Find("nivo" + (i+1)).SpriteRenderer().sprite = starsSprites[starsWorld9[i]+1+brojZaSpriteOVE];
							if(starsWorld9[i]>=0){
								GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=true;
							}else{
							GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=false;
							}
							break;
						case 10: if(starsWorld10[i]==1 && PlayerPrefs.HasKey("world"+numberOfWorld+"UnlockedMoreStars")){
						brojZaSpriteOVE=3; }
						GameObject.Find("nivo" + (i+1)).SpriteRenderer().sprite = starsSprites[starsWorld10[i]+1+brojZaSpriteOVE];
							if(starsWorld10[i]>=0){
								GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=true;
							}else{
							GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").SpriteRenderer().enabled=false;
							}
							break;
						}
						// Labels show the global level number: button 5 in world 3 shows 45.
						GameObject.Find("nivo" + (i+1)).transform.FindChild("textnivo").gameObject.TextMesh().text=(i+1+(numberOfWorld-1)*20).ToString();
						
						// Same table lookup and fallback as the level-info path, but only the
						// first goal's type is read, and more than one goal switches the badge to
						// tipoviIgara[7].
						TextAsset asset =Resources.Load("Tables/TableLevel" + ((numberOfWorld-1)*20 + (i+1)) )as TextAsset;
						
						if(asset==null){
								asset =Resources.Load("Tables/TableLevel" + ((numberOfWorld-1)*20 + 1) ) as TextAsset;
								numberOfLevel=1;
								if(asset==null){
									asset =Resources.Load("Tables/TableLevel" + 1 ) as TextAsset;
								numberOfWorld=1;
								}
						}
						
							int brojac=0;
							string[] words = asset.text.Split('\n');
							int moves_pecovanje_kapi = int.Parse(words[brojac++]);
							moves_pecovanje_kapi = int.Parse (words[brojac++]);
							brojac++;
							
							int brojNivoa=1;
							if(words[brojac].Contains("#")){
								brojNivoa=int.Parse(words[brojac++].Remove(0,1));
							}
							brojac+=moves_pecovanje_kapi;
							string Type = words[brojac++];
							
							if(brojNivoa>1){
							Type="Multiple";
							}
							
						GameObject.Find("nivo" + (i+1)).transform.FindChild("textnivo").gameObject.TextMesh().text=(i+1+(numberOfWorld-1)*20).ToString();
							// Badge index by type: 0 score and unknown types, 1 jelly, 2 collect,
							// 3 bring-down, 4 rocket, 5 balance, 6 dig, 7 multiple.
							switch(Type){
							case "ScoreInTurns": GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[0];break;
							case "ScoreInTime":  GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[0]; break;
							case "BringDownInTurns":  GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[3];break;
							case "BringDownInTime":  GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[3]; break;
							case "CollectInTurns":  GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[2];break;
							case "CollectInTime":  GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[2]; break;
							case "JellyInTurns":  GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[1]; break;
							case "JellyInTime":  GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[1];  break;
							case "RocketInTurns":  GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[4];break;
							case "RocketInTime":  GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[4]; break;
							case "BalanceInTurns":  GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[5];break;
							case "BalanceInTime":  GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[5]; break;
							case "DigInTurns":  GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[6];break;
							case "DigInTime":  GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[6]; break;
							case "Multiple":  GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[7]; break;
							default: GameObject.Find("nivo" + (i+1)).transform.FindChild("signGame").gameObject.SpriteRenderer().sprite=tipoviIgara[0];  break;
							
							}
			
					}
					if(SoundManager.soundOn){
					GameObject.Find("soundClickPlanet").GetComponent<AudioSource>().Play();
					}
					// Entry clips run forward from time 0, and the exit paths play the same clips
					// at speed -1 from time 1, which is why both speed and normalizedTime are set
					// before each Play.
					GameObject.Find ("ButtonBack").GetComponent<Animation>() ["buttonBackEnters"].speed = 1;
					GameObject.Find ("ButtonBack").GetComponent<Animation>() ["buttonBackEnters"].normalizedTime = 0.0f;
					GameObject.Find ("ButtonBack").GetComponent<Animation>().Play("buttonBackEnters");
				
					// Turning off the entered world's collider keeps taps on it from reaching this
					// handler while inside; the exit paths turn it back on.
					hitObject.GetComponent<Collider>().enabled = false;
				
					// Resetting normalizedTime to 0 restarts the levels' appear clip from the
					// beginning even if it was mid-play.
					NivoiHolder.GetComponent<Animation>() ["PojavljivanjeNivoa"].normalizedTime = 0.0f;
					NivoiHolder.GetComponent<Animation>().Play("PojavljivanjeNivoa");
				
					// Parsing again restores the tapped world's number even if the table fallback
					// in the loop set numberOfWorld to 1.
					numberOfWorld=int.Parse(hitObject.name.Remove(0,13));
					selectedWorld=hitObject;
				
					// InsideWorld switches drag bounds, Escape and ButtonBack handling over to the
					// level strip.
					InsideWorld=true;
					
					GameObject.Find ("Texture Mapa pozadina monitor").GetComponent<Animation>() ["Monitor odlazi"].speed = 1;
					GameObject.Find ("Texture Mapa pozadina monitor").GetComponent<Animation>() ["Monitor odlazi"].normalizedTime = 0.0f;
					GameObject.Find ("Texture Mapa pozadina monitor").GetComponent<Animation>().Play("Monitor odlazi");
				
					hitObject.GetComponent<Animation>().Stop();
					hitObject.GetComponent<Animation>()["Svet kliknut"].speed = 1;
					hitObject.GetComponent<Animation>()["Svet kliknut"].normalizedTime = 0.0f;
					hitObject.GetComponent<Animation>().Play("Svet kliknut");
						
					GameObject.Find ("Mapa leteci tanjir2").GetComponent<Animation>() ["Leteci tanjir mapa warp"].speed = 1;
					GameObject.Find ("Mapa leteci tanjir2").GetComponent<Animation>() ["Leteci tanjir mapa warp"].normalizedTime = 0.0f;
					GameObject.Find ("Mapa leteci tanjir2").GetComponent<Animation>().Play("Leteci tanjir mapa warp");
					
					GetComponent<Animation>() ["Mapa Worp kamera"].speed = 1;
					GetComponent<Animation>() ["Mapa Worp kamera"].normalizedTime = 0.0f;
					GetComponent<Animation>().Play("Mapa Worp kamera");
					
					GameObject.Find ("WARP").GetComponent<Animator>().speed = 1;
					GameObject.Find ("WARP").GetComponent<Animator>().Play("WARP pozadina", 0, 0.0f);
					
					leteciTanjir.GetComponent<SpriteRenderer>().enabled=false;
				}else{
				GameObject.Find ("ButtonBack").GetComponent<Animation>() ["buttonBackEnters"].speed = -1;
				GameObject.Find ("ButtonBack").GetComponent<Animation>() ["buttonBackEnters"].normalizedTime = 1.0f;
				GameObject.Find ("ButtonBack").GetComponent<Animation>().Play("buttonBackEnters");
				
					NivoiHolder.GetComponent<Animation>().Stop();
					
					NivoiHolder.transform.position=new Vector3(12.5f,-8.4042f,2.24395f);
					
					InsideWorld=false;
					
				GameObject.Find ("Texture Mapa pozadina monitor").GetComponent<Animation>() ["Monitor odlazi"].speed = -1;
				GameObject.Find ("Texture Mapa pozadina monitor").GetComponent<Animation>() ["Monitor odlazi"].normalizedTime = 1.0f;
				GameObject.Find ("Texture Mapa pozadina monitor").GetComponent<Animation>().Play("Monitor odlazi");
					
					
				selectedWorld.GetComponent<Collider>().enabled=true;
				GameObject.Find("ButtonLeft").SpriteRenderer().enabled=true;
				GameObject.Find("ButtonLeft").GetComponent<Collider>().enabled=true;
				GameObject.Find("ButtonRight").GetComponent<Collider>().enabled=true;
				GameObject.Find("ButtonRight").SpriteRenderer().enabled=true;
				selectedWorld.GetComponent<Animation>().Stop();
				selectedWorld.GetComponent<Animation>()["Svet se vraca"].speed = 1;
					selectedWorld.GetComponent<Animation>()["Svet se vraca"].normalizedTime = 0.0f;
					selectedWorld.GetComponent<Animation>().Play("Svet se vraca");
					selectedWorld=null;
					numberOfWorld=-1;
					leteciTanjir.GetComponent<SpriteRenderer>().enabled=true;
				leteciTanjir.GetComponent<Animation>() ["Leteci tanjir mapa warp nazad"].speed = 1;
					leteciTanjir.GetComponent<Animation>() ["Leteci tanjir mapa warp nazad"].normalizedTime = 0.0f;
					leteciTanjir.GetComponent<Animation>().Play("Leteci tanjir mapa warp nazad");
					
					GetComponent<Animation>() ["Mapa Worp kamera"].speed = 1;
					GetComponent<Animation>() ["Mapa Worp kamera"].normalizedTime = 0.0f;
					GetComponent<Animation>().Play("Mapa Worp kamera nazad");
					
					GameObject.Find ("WARP").GetComponent<Animator>().speed = 1;
					GameObject.Find ("WARP").GetComponent<Animator>().Play("Warp pozadina nazad", 0, 0.0f);
				}
			}
				else{
				GameObject.Find("dodaci novi_4").GetComponent<Animation>().Play();
				nastavi2=true;
				}
			}
			}
			}
		}else if (Input.GetMouseButton (0)) {
			// While the button is held, dragging works only when no level info is open and
			// userScrolControl allows it. forceX becomes this frame's horizontal pointer delta; a
			// previousX of 0 counts as unset, so the first delta is 0 instead of the full x
			// coordinate.
			if(!levelInfoOut && userScrolControl){
			if(moveWithForce && isClicked){
				if(previousX==0) previousX = Input.mousePosition.x;
				forceX=Input.mousePosition.x-previousX;
				
				previousX = Input.mousePosition.x;
				
				// Once the pointer moves more than 20 pixels from startX, the pressed object gets
				// AnimateButton state 3 instead of staying in the pressed look.
				if(Mathf.Abs(startX-Input.mousePosition.x)>20 && clickedOn!=null){
					AnimateButton(clickedOn,3);
				}
			
				}
			}
		}else if(forceX==0){
			// With no button activity and forceX exactly zero, device tilt scaled by 25 pushes the
			// glavaZaAnimiranje body instead. The 0.92 damping shrinks forceX step by step without
			// setting it to 0, so this mostly runs after a press and release with no horizontal
			// movement.
			glavaZaAnimiranje.GetComponent<Rigidbody>().AddForce(Input.acceleration*25, ForceMode.Impulse);
		}
		
		// Dragging on the map moves the worlds by forceX / aspectRatio and the space backdrop 16
		// times slower for parallax, and each step nudges the glavaZaAnimiranje body by forceX /
		// 5. Inside a world the level strip moves at full rate, the worlds at 1/12 and the
		// backdrop at 1/32.
		if(isClicked&& !levelInfoOut){
			if(!InsideWorld){
			glavaZaAnimiranje.GetComponent<Rigidbody>().AddForce(forceX/5, 0 , 0, ForceMode.Impulse);
			worldsHolder.transform.Translate(forceX/aspectRatio, 0,0);
			SpaceHolder.transform.Translate(forceX/aspectRatio/16, 0,0);
			}else{
			// The strip's next x must stay strictly between rightEdge and leftEdge, so leftEdge is
			// the larger bound. Crossing it ends the drag and bounces: forceX flips and shrinks to
			// a tenth (30 becomes -3), and that step is applied at once.
			if(NivoiHolder.transform.position.x+ forceX/aspectRatio<leftEdge && NivoiHolder.transform.position.x+ forceX/aspectRatio>rightEdge){
				glavaZaAnimiranje.GetComponent<Rigidbody>().AddForce(forceX/5, 0 , 0, ForceMode.Impulse);
				NivoiHolder.transform.Translate(forceX/aspectRatio, 0,0);
				worldsHolder.transform.Translate(forceX/aspectRatio/12, 0,0);
				SpaceHolder.transform.Translate(forceX/aspectRatio/32, 0,0);
			}else{
			isClicked=false;
			forceX*= -0.1f;
			glavaZaAnimiranje.GetComponent<Rigidbody>().AddForce(forceX/5, 0 , 0, ForceMode.Impulse);
			NivoiHolder.transform.Translate(forceX/aspectRatio, 0,0);
			worldsHolder.transform.Translate(forceX/aspectRatio/12, 0,0);
			SpaceHolder.transform.Translate(forceX/aspectRatio/32, 0,0);
			}
			}
			

			
		}else{
			// After release, the strip keeps coasting by forceX inside a world, with the same
			// bounce at the edges; on the map nothing moves here after release.
			if(!levelInfoOut && InsideWorld){
				if(NivoiHolder.transform.position.x+ forceX/aspectRatio<leftEdge && NivoiHolder.transform.position.x+ forceX/aspectRatio>rightEdge){
					glavaZaAnimiranje.GetComponent<Rigidbody>().AddForce(forceX/5, 0 , 0, ForceMode.Impulse);
					NivoiHolder.transform.Translate(forceX/aspectRatio, 0,0);
					worldsHolder.transform.Translate(forceX/aspectRatio/12, 0,0);
					SpaceHolder.transform.Translate(forceX/aspectRatio/32, 0,0);
				}else{
					forceX*= -0.1f;
					glavaZaAnimiranje.GetComponent<Rigidbody>().AddForce(forceX/5, 0 , 0, ForceMode.Impulse);
					NivoiHolder.transform.Translate(forceX/aspectRatio, 0,0);
					worldsHolder.transform.Translate(forceX/aspectRatio/12, 0,0);
					SpaceHolder.transform.Translate(forceX/aspectRatio/32, 0,0);
				}
			}
		}
		}
		// Momentum loses 8% each frame, so a release at 30 gives 27.6, then about 25.4. The rate
		// is per frame, not per second, so coasting distance depends on the frame rate.
		forceX=forceX*0.92f;
		}
	}
}
