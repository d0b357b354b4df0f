using UnityEngine;
using System.Timers;
using System;
using System.Linq;

using mp;
#if UNITY_5_3
using UnityEngine.SceneManagement;
#endif

public partial class InGameManager : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {

        if (animatingMovement)
            return;

        hlpBrojLoop = brojLopticaKojeSeKrecu; //DEBUG

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (kupovinaSrca)
            {
                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1;
                GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
                kupovinaSrca = false;
                return;
            }

            if (NotificationManager.dailyOut)
            {
                GameObject.Find("DailyScreen").Animator().Play("Inapp izlazi 0");
                NotificationManager.dailyOut = false;
                return;
            }

            if (inAppOut)
            {
                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                inAppOut = false;
                return;
            }
        }

        if (jumping != 0)
            return;

        if (outOfLives)
        {
            if (LifeManager.lifeLeft <= 0)
            {
                GameObject.Find("lifeText").TextMesh().text = GameObject.Find("lifeTimer").TextMesh().text;

                if (Input.GetMouseButtonDown(0))
                {
                    clickedOn = RaycastFunct(Input.mousePosition);
                    if (clickedOn != null)
                    {
                        Debug.Log(11);
                        if (clickedOn.name != "WatchVideo" && clickedOn.name != "GetButton" && clickedOn.name != "buyThisLife" && clickedOn.name != "addLife" && clickedOn.name != "buyLife" &&
                            clickedOn.name != "AddCoins" && clickedOn.name != "small" && clickedOn.name != "medium" && clickedOn.name != "large" && clickedOn.name != "back" && clickedOn.name != "cancel" &&
                            clickedOn.name != "mega" && clickedOn.name != "giga" && clickedOn.name != "tera" &&
                            clickedOn.name != "fortumoAndroid" && clickedOn.name != "getJarCoins" && clickedOn.name != "SponsorPayCoins" && clickedOn.name != "tapJoyCoins" &&
                            clickedOn.name != "freeCoinsCms" && clickedOn.name != "ButtonRestore" && clickedOn.name != "Buttonremoveads" && clickedOn.name != "collectDaily" && clickedOn.name != "ButtonCancelR")
                        {
                            clickedOn = null;
                        }
                        else
                        {

                            AnimateButton(clickedOn, 1);
                        }
                    }
                }

                if (Input.GetMouseButtonUp(0))
                {


                    if (clickedOn != null)
                    {
                        AnimateButton(clickedOn, 2);

                        GameObject lifeClicked = RaycastFunct(Input.mousePosition);
                        if (clickedOn == lifeClicked)
                        {

                            if (lifeClicked.name == "addLife")
                            {
                                if (LifeManager.lifeLeft < 5)
                                {
                                    if (CoinManager.coins >= LifeManager.lifePrice)
                                    {
                                        GameObject.Find("Srce Kupovna").transform.localPosition = new Vector3(3.226477f, 0.105469f, -11);
                                        if (SoundManager.soundOn)
                                            GameObject.Find("soundOutLifeBuy").GetComponent<AudioSource>().Play();
                                        GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = 1;
                                        GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 0;
                                        GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
                                        kupovinaSrca = true;
                                    }
                                    else
                                    {
                                        GameObject.Find("inAppScreen").GetComponent<Animation>()["CoinsbuY"].speed = 1;
                                        GameObject.Find("inAppScreen").GetComponent<Animation>()["CoinsbuY"].normalizedTime = 0;
                                        GameObject.Find("inAppScreen").GetComponent<Animation>().Play("CoinsbuY");
                                    }
                                }
                                else if (LifeManager.lifeLeft == 5)
                                {
                                    GameObject.Find("lifeTimer").GetComponent<Animation>().Play();
                                }
                            }

                            if (lifeClicked.name == "buyLife" && LifeManager.lifeLeft < 5)
                            {


                                if (CoinManager.ReduceCoins(LifeManager.lifePrice))
                                {
                                    if (LifeManager.lifeLeft == 4)
                                    {
                                        kupovinaSrca = false;
                                        GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
                                        GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1;
                                        GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
                                    }
                                    else
                                    {
                                        GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("zivot kupovina");
                                    }

                                    GameObject.Find("LifeManager").SendMessage("AddLife");
                                }
                                else
                                {
                                    GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                                    inAppOut = true;
                                    if (SoundManager.soundOn)
                                        GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();

                                    GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
                                    GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1;
                                    GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
                                }

                            }

                            if (lifeClicked.name == "WatchVideo")
                            {
                                ZenvirixCMS.Instance.StartCMSAction("Reward");
                            }


                            if (lifeClicked.name == "GetButton")
                            {

                                if (CoinManager.ReduceCoins(LifeManager.lifePrice))
                                {
                                    GameObject.Find("LifeManager").SendMessage("AddLife");
                                    GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].normalizedTime = 1;
                                    GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].speed = -1;
                                    GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>().Play("izlazi win");
                                }
                                else
                                {
                                    GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                                    inAppOut = true;
                                    if (SoundManager.soundOn)
                                        GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                                }
                            }

                            if (lifeClicked.name == "AddCoins")
                            {

                                if (!PlayerPrefs.HasKey("fistAppOpen"))
                                {
                                    PlayerPrefs.SetInt("fistAppOpen", 1);
                                    PlayerPrefs.Save();
                                }

                                if (ServerManager.CheckForInternetConnection())
                                {
                                	ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[]{"Method"}, new string[]{"TapJoy"});
                                    GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                                    inAppOut = true;
                                    if (SoundManager.soundOn)
                                        GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                                }

                                else
                                {
                                    SystemMessaging.Show.RegularMessage("No Connection");
                                }


                            }

                            if (lifeClicked.name == "cancel")
                            {
                                if (lifeClicked.transform.parent.name.Contains("Rate"))
                                {
                                    GameObject.Find("RateScreen").Animator().Play("Inapp izlazi 0");
                                    Invoke("ContinueLoading", 1.2f);
                                }
                                else
                                {
                                    GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                    inAppOut = false;
                                    if (SoundManager.soundOn)
                                        GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                                }

                            }

                            if (lifeClicked.name == "cancelLife")
                            {
                                GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].speed = -1;
                                GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].normalizedTime = 1;
                                GameObject.Find("ConfirmScreen").GetComponent<Animation>().Play("CoinsbuY");
                            }

                            if (lifeClicked.name == "ButtonConfirm")
                            {
                                GameObject.Find("LifeManager").SendMessage("AddLife");
                                GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].speed = -1;
                                GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].normalizedTime = 1;
                                GameObject.Find("ConfirmScreen").GetComponent<Animation>().Play("CoinsbuY");
                            }
                            if (lifeClicked.name == "fortumoAndroid")
                            {

                                PaymentRequest paymentRequest = new PaymentRequest();
                                paymentRequest.serviceId = FortumoAndroidScript.serviceId;
                                paymentRequest.appSecret = FortumoAndroidScript.appSecret;
                                paymentRequest.productName = FortumoAndroidScript.productName;
                                paymentRequest.displayString = "Coins";
                                paymentRequest.consumable = true;
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;
                                MpUtils.MakePayment(paymentRequest);
                            }

                            if (lifeClicked.name == "getJarCoins")
                            {
								ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[]{"Method"}, new string[]{"GetJar"});
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;

                                if (SoundManager.soundOn)
                                    GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();

                                ServerManager.activeObject.checkForConnectionAndCallAndroid("GetJar");
                            }

                            if (lifeClicked.name == "small")
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;

                                OpenIABGoogleInappManager.activeObject.MakePurchase(600);
                            }

                            if (lifeClicked.name == "medium")
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;

                                OpenIABGoogleInappManager.activeObject.MakePurchase(1800);
                            }

                            if (lifeClicked.name == "large")
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;

                                OpenIABGoogleInappManager.activeObject.MakePurchase(4200);
                            }

                            if (lifeClicked.name == "mega")
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;

                                OpenIABGoogleInappManager.activeObject.MakePurchase(8500);
                            }
                            if (lifeClicked.name == "giga")
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;

                                OpenIABGoogleInappManager.activeObject.MakePurchase(23000);
                            }
                            if (lifeClicked.name == "tera")
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;

                                OpenIABGoogleInappManager.activeObject.MakePurchase(46500);
                            }

                            if (lifeClicked.name == "SponsorPayCoins")
                            {
								ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[]{"Method"}, new string[]{"SponsorPay"});
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();

                                AndroidExtension.CallMethod("SponsorPay");
                            }

                            if (lifeClicked.name == "tapJoyCoins")
                            {
								ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[]{"Method"}, new string[]{"TapJoy"});
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();

                                TapjoyPlugin.ShowOffers();

                            }

                            //samo na android
                            if (lifeClicked.name == "freeCoinsCms")
                            {
								ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[]{"Method"}, new string[]{"CmsWall"});
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();

                                ServerManager.activeObject.checkForConnectionAndCallAndroid("GetZenvirixFreeCoins", 70);
                            }

                            //ios
                            if (lifeClicked.name == "ButtonRestore")
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundClick").GetComponent<AudioSource>().Play();

                                ZenvirixBinding.sendInApp("Buy", "Restore");

                            }

                            //ios
                            if (lifeClicked.name == "Buttonremoveads")
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                                inAppOut = false;
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundClick").GetComponent<AudioSource>().Play();

                                ZenvirixBinding.sendInApp("Buy", "RemoveAds");

                            }

                            //za sve
                            if (lifeClicked.name == "collectDaily")
                            {
                                GameObject.Find("DailyScreen").Animator().Play("Inapp izlazi 0");
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundDailyOut").GetComponent<AudioSource>().Play();

                                int coinsAmount = 20;

                                if (lifeClicked.transform.parent.name.Contains("2"))
                                {
                                    coinsAmount = 40;
                                }

                                if (lifeClicked.transform.parent.name.Contains("3"))
                                {
                                    coinsAmount = 60;
                                }
                                if (lifeClicked.transform.parent.name.Contains("4"))
                                {
                                    coinsAmount = 80;
                                }
                                if (lifeClicked.transform.parent.name.Contains("5"))
                                {
                                    coinsAmount = 100;
                                }

                                CoinManager.AddCoins(coinsAmount);
                                AnalyticsManager.CollectedDaily(coinsAmount / 20);
                            }

                            if (lifeClicked.name == "buyThisLife")
                            {


                                if (CoinManager.ReduceCoins(LifeManager.lifePrice))
                                {
                                    GameObject.Find("LifeManager").SendMessage("AddLife");
                                }
                                else
                                {
                                    GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                                    inAppOut = true;
                                    if (SoundManager.soundOn)
                                        GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                                }

                            }

                            if (lifeClicked.name == "ButtonCancelR")
                            {
                                outOfLives = false;
                                GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].normalizedTime = 1;
                                GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].speed = -1;
                                GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>().Play("izlazi win");

                            }
                        }
                    }
                    else
                    {
                        outOfLives = false;
                        StartCoroutine("LoadingAnimacijaPojavljivanje", 1);
                        Debug.Log("1111");
                        ZenvirixCMS.Instance.StartCMSAction("NoLives");
                        LevelSelectionScript.onPauseExit = true;
                    }
                }
            }
            else
            {
                outOfLives = false;
                GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].normalizedTime = 1;
                GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].speed = -1;
                GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>().Play("izlazi win");
                StartCoroutine("RestartBoard");
            }

            return;
        }



        //firsClick - first communication with user

        if (!waitForNext)
        {
            if (Input.GetMouseButtonDown(0))
            {
                firsClick = true;
            }
        }

        if (potezDozvoljen && !endOfGame)
        {
            if (_idle == 0)
                _idle = Time.time;
            else if (_idle + 3 < Time.time)
            {
                CheckForRandomMove();
                _idle = Mathf.Infinity;
                idleStart = Time.time;
            }
            else if (_idle == Mathf.Infinity && idleStart + 4 < Time.time)
            {

                CheckForRandomMove();
                _idle = Mathf.Infinity;
                idleStart = Time.time;
            }

        }

        if (Input.GetMouseButtonDown(0))
        {
            clickedOn = RaycastFunct(Input.mousePosition);
            if (clickedOn != null)
            {

                if (clickedOn.name == "Loptica(Clone)")
                    clickedOn.SendMessage("MouseDownClick");

                AnimateButton(clickedOn, 1);
            }
            _idle = 0;
            if (_animirana1 != Vector2.one * -1)
            {
                if (glavnaMatrica[(int)_animirana1.x, (int)_animirana1.y] != null && !glavnaMatrica[(int)_animirana1.x, (int)_animirana1.y].markedForDestroy)
                    glavnaMatrica[(int)_animirana1.x, (int)_animirana1.y].StopAnimTip();

                _animirana1 = Vector2.one * -1;
            }

            if (animirana2 != Vector2.one * -1)
            {
                if (glavnaMatrica[(int)animirana2.x, (int)animirana2.y] != null && !glavnaMatrica[(int)animirana2.x, (int)animirana2.y].markedForDestroy)
                    glavnaMatrica[(int)animirana2.x, (int)animirana2.y].StopAnimTip();

                animirana2 = Vector2.one * -1;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (clickedOn != null)
            {

                AnimateButton(clickedOn, 2);
            }

            GameObject releasedOn = RaycastFunct(Input.mousePosition);

            if (releasedOn != null)
            {
                if (releasedOn.name == "Loptica(Clone)")
                {
                    if (clickedOn != null && clickedOn.name == "Loptica(Clone)")
                    {
                        clickedOn.SendMessage("MouseUpClick");

                        if (killSwitch && clickedOn == releasedOn && clickedOn.GetComponent<GemScript>().tipLoptice.GemType != GemTypeEnum.Dead &&
                                  clickedOn.GetComponent<GemScript>().tipLoptice.GemType != GemTypeEnum.DeadMoveThrough
                                  && clickedOn.GetComponent<GemScript>().tipLoptice.GemType != GemTypeEnum.DropDown)
                        {

                            if (clickedOn.GetComponent<GemScript>().tipLoptice.GemType == GemTypeEnum.Stone2 ||
                                    clickedOn.GetComponent<GemScript>().tipLoptice.GemType == GemTypeEnum.Stone3)
                            {
                                clickedOn.GetComponent<GemScript>().tipLoptice.GemType = GemTypeEnum.Stone;
                            }
                            if (clickedOn.GetComponent<GemScript>().tipLoptice.GemType == GemTypeEnum.FrozenKillerBomb ||
                                    clickedOn.GetComponent<GemScript>().tipLoptice.GemType == GemTypeEnum.Frozen)
                            {
                                clickedOn.GetComponent<GemScript>().tipLoptice.GemType = GemTypeEnum.Regular;
                            }


                            if (clickedOn.GetComponent<GemScript>().tipLoptice.GemType == GemTypeEnum.Contagious)
                            {
                                clickedOn.GetComponent<GemScript>().krecemSe = true;
                                brojLopticaKojeSeKrecu.Add(clickedOn.GetComponent<GemScript>());
                                clickedOn.GetComponent<GemScript>().lanacUspesan = true;
                                clickedOn.GetComponent<GemScript>().vecProverena = true;
                                clickedOn.GetComponent<GemScript>().redniBrojUlancu = 1;
                            }
                            else if (clickedOn.GetComponent<GemScript>().tipLoptice.GemType == GemTypeEnum.Stone)
                            {
                                clickedOn.GetComponent<GemScript>().BreakStone();
                            }

                            else
                            {
                                clickedOn.GetComponent<GemScript>().krecemSe = true;
                                brojLopticaKojeSeKrecu.Add(clickedOn.GetComponent<GemScript>());
                                clickedOn.GetComponent<GemScript>().lanacUspesan = true;
                                clickedOn.GetComponent<GemScript>().vecProverena = true;
                                clickedOn.GetComponent<GemScript>().redniBrojUlancu = 1;
                            }

                            if (LevelTypeContains(GameTypes.JellyTurns) || LevelTypeContains(GameTypes.JellyTime))
                            {
                                BreakJelly(clickedOn.GetComponent<GemScript>().polozajUmatrici);
                                BreakJelly(clickedOn.GetComponent<GemScript>().polozajUmatrici);
                            }

                            potezDozvoljen = false;

                            CoinManager.ReduceCoins(200);


                            killSwitch = false;
                            oneMove = false;

                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundPowerTargerFire").GetComponent<AudioSource>().Play();
                            }

                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundPowerTargerFire").GetComponent<AudioSource>().Play();
                            }

                            HolderKill.transform.GetChild(0).SpriteRenderer().sprite = killActiveSprite;
                            HolderKill.transform.GetChild(0).GetComponent<Collider>().enabled = true;

                            GameObject.Find("Izabrao snajper 1").Animator().Play("New State");
                            GameObject.Find("snajperNisan").Animator().Play("New State");
                            GameObject.Find("Zrak puca").transform.position = new Vector3(clickedOn.GetComponent<GemScript>().targetPolozajUmatrici.x, clickedOn.GetComponent<GemScript>().targetPolozajUmatrici.y, -3);
                            GameObject.Find("dodaci novi_8").Animator().Play("Zrak puca");
                            if (SoundManager.soundOn)
                                GameObject.Find("soundPowerTargerChoose").GetComponent<AudioSource>().Stop();

                            proveriRupe = true;


                        }

                    }
                }
                else if (clickedOn != null && clickedOn.name == "Loptica(Clone)")
                    clickedOn.SendMessage("MouseUpClick");
            }

            if (clickedOn != null && clickedOn.name == "Loptica(Clone)")
                clickedOn.SendMessage("MouseUpClick");

            if (releasedOn == clickedOn && releasedOn != null) // ovo je paznja oko dugmica
            {
                if (!tutorijalActive)
                {
                    if (releasedOn.name == "ShuffleButton")
                    {
                        Debug.Log(!shuffleInThisMove + "&&" + !endOfGame + "&&" + !killSwitch + "&& " + !shuffling + "&&" + potezDozvoljen);

                        if (!shuffleInThisMove && !endOfGame && !killSwitch && !shuffling && potezDozvoljen)
                        {
                            if (CoinManager.ReduceCoins(50))
                            {
                                oneMove = false;
                                AnalyticsManager.KupioMoc(LoadWorld, LoadLevel, "Shuffle");
                                if (!shuffling && potezDozvoljen && jumping == 0)
                                    StartCoroutine("ShuffleBoard");

                                shuffleInThisMove = true;
                                HolderShuffle.transform.GetChild(0).SpriteRenderer().sprite = shuffleUnactiveSprite;
                                HolderShuffle.transform.GetChild(0).GetComponent<Collider>().enabled = false;

                            }
                            else
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                                inAppOut = true;
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                            }
                        }

                    }

                    if (releasedOn.name == "KillOneButton")
                    {
                        if (!shuffling && potezDozvoljen && !killSwitch && !endOfGame)
                        {
                            if (CoinManager.coins >= 200)
                            {
                                AnalyticsManager.KupioMoc(LoadWorld, LoadLevel, "Sniper");

                                if (SoundManager.soundOn)
                                {
                                    GameObject.Find("soundPowerTargerChoose").GetComponent<AudioSource>().Play();
                                }
                                killSwitch = true;
                                HolderKill.transform.GetChild(0).SpriteRenderer().sprite = killUnactiveSprite;

                                GameObject.Find("Izabrao snajper 1").Animator().Play("Snajper");
                                GameObject.Find("snajperNisan").Animator().Play("Snajper zrak");
                            }
                            else
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                                inAppOut = true;
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                            }
                        }
                        else
                        {
                            if (killSwitch)
                            {
                                killSwitch = false;
                                HolderKill.transform.GetChild(0).SpriteRenderer().sprite = killActiveSprite;
                                GameObject.Find("Izabrao snajper 1").Animator().Play("New State");
                                GameObject.Find("snajperNisan").Animator().Play("New State");
                            }
                        }


                    }

                    if (releasedOn.name == "MakeButton")
                    {
                        if (!shuffling && potezDozvoljen && !endOfGame && !killSwitch)
                        {
                            bool itFound = false;

                            for (int i = 0; i < brojKolona; i++)
                            {
                                for (int j = 0; j < brojVrsta; j++)
                                {
                                    if (glavnaMatrica[i, j] != null && !glavnaMatrica[i, j].markedForDestroy && glavnaMatrica[i, j].tipLoptice.IsSpecial())
                                    {
                                        itFound = true;
                                        break;
                                    }
                                }
                                if (itFound)
                                    break;
                            }


                            if (!itFound)
                            {
                                if (CoinManager.ReduceCoins(110))
                                {
                                    oneMove = false;
                                    AnalyticsManager.KupioMoc(LoadWorld, LoadLevel, "MakeSpecial");

                                    if (SoundManager.soundOn)
                                    {
                                        GameObject.Find("soundPowerMake").GetComponent<AudioSource>().Play();
                                    }

                                    bool specialMade = false;

                                    int mkCol = UnityEngine.Random.Range(0, brojKolona);
                                    int mkRow = UnityEngine.Random.Range(0, brojVrsta);

                                    for (int k = 0; k < brojKolona; k++)
                                    {
                                        for (int j = 0; j < brojVrsta; j++)
                                        {
                                            if (glavnaMatrica[mkCol, mkRow] != null && !glavnaMatrica[mkCol, mkRow].markedForDestroy && glavnaMatrica[mkCol, mkRow].tipLoptice.CanBeTurnedIntoSpecial())
                                            {
                                                glavnaMatrica[mkCol, mkRow].switchToSpecial2();

                                                specialMade = true;
                                                break;
                                            }
                                            else
                                            {
                                                mkRow = (mkRow + 1) % brojVrsta;
                                            }

                                        }
                                        if (specialMade)
                                            break;
                                        else
                                        {
                                            mkCol = (mkCol + 1) % brojKolona;
                                        }
                                    }

                                    if (specialMade)
                                    {
                                        GameObject.Find("Kupio specijalku").transform.position = new Vector3(mkCol, mkRow, 1);
                                        GameObject.Find("Super").GetComponent<Animation>().Play();
                                    }

                                    HolderMake.transform.GetChild(0).SpriteRenderer().sprite = makeUnactiveSprite;
                                    HolderMake.transform.GetChild(0).GetComponent<Collider>().enabled = false;

                                }
                                else
                                {
                                    GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                                    inAppOut = true;
                                    if (SoundManager.soundOn)
                                        GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                                }
                            }

                        }
                    }

                    if (releasedOn.name == "addLife")
                    {
                        if (LifeManager.lifeLeft < 5 && !killSwitch)
                        {
                            if (CoinManager.coins >= LifeManager.lifePrice)
                            {
                                GameObject.Find("Srce Kupovna").transform.localPosition = new Vector3(3.226477f, 0.105469f, -11);
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundOutLifeBuy").GetComponent<AudioSource>().Play();
                                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = 1;
                                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 0;
                                GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
                                kupovinaSrca = true;
                            }
                            else
                            {
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                                inAppOut = true;
                                if (SoundManager.soundOn)
                                    GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                            }

                        }
                        else if (LifeManager.lifeLeft == 5)
                        {
                            GameObject.Find("lifeTimer").GetComponent<Animation>().Play();
                        }
                    }

                    if (releasedOn.name == "buyLife" && LifeManager.lifeLeft < 5)
                    {
                        if (CoinManager.ReduceCoins(LifeManager.lifePrice))
                        {
                            if (LifeManager.lifeLeft == 4)
                            {
                                kupovinaSrca = false;
                                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
                                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1;
                                GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
                            }
                            else
                            {
                                GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("zivot kupovina");
                            }

                            GameObject.Find("LifeManager").SendMessage("AddLife");
                        }
                        else
                        {
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                            inAppOut = true;
                            if (SoundManager.soundOn)
                                GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();

                            GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1;
                            GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1;
                            GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
                        }

                    }

                    if (releasedOn.name == "AddCoins")
                    {
                        if (!PlayerPrefs.HasKey("fistAppOpen"))
                        {
                            PlayerPrefs.SetInt("fistAppOpen", 1);
                            PlayerPrefs.Save();
                        }

                        if (ServerManager.CheckForInternetConnection())
                        {
                            ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[]{"Method"}, new string[]{"TapJoy"});
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                            inAppOut = true;
                            if (SoundManager.soundOn)
                                GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();

                        }

                        else
                        {
                            SystemMessaging.Show.RegularMessage("No Connection");
                        }


                    }

                    if (releasedOn.name == "cancel")
                    {
                        if (releasedOn.transform.parent.name.Contains("Rate"))
                        {
                            GameObject.Find("RateScreen").Animator().Play("Inapp izlazi 0");
                            if (SoundManager.soundOn)
                                GameObject.Find("soundRateOut").GetComponent<AudioSource>().Play();
                            Invoke("ContinueLoading", 1.2f);
                        }
                        else
                        {
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            if (SoundManager.soundOn)
                                GameObject.Find("soundRateOut").GetComponent<AudioSource>().Play();
                        }

                    }

                    if (releasedOn.name == "cancelLife")
                    {
                        GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].speed = -1;
                        GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].normalizedTime = 1;
                        GameObject.Find("ConfirmScreen").GetComponent<Animation>().Play("CoinsbuY");
                    }

                    if (releasedOn.name == "ButtonConfirm")
                    {
                        GameObject.Find("LifeManager").SendMessage("AddLife");
                        GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].speed = -1;
                        GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].normalizedTime = 1;
                        GameObject.Find("ConfirmScreen").GetComponent<Animation>().Play("CoinsbuY");
                    }

                    if (releasedOn.name == "small")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;

                        OpenIABGoogleInappManager.activeObject.MakePurchase(600);
                    }

                    if (releasedOn.name == "medium")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;

                        OpenIABGoogleInappManager.activeObject.MakePurchase(1800);
                    }

                    if (releasedOn.name == "large")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;

                        OpenIABGoogleInappManager.activeObject.MakePurchase(4200);
                    }

                    if (releasedOn.name == "mega")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;

                        OpenIABGoogleInappManager.activeObject.MakePurchase(8500);
                    }
                    if (releasedOn.name == "giga")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;

                        OpenIABGoogleInappManager.activeObject.MakePurchase(23000);
                    }
                    if (releasedOn.name == "tera")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;

                        OpenIABGoogleInappManager.activeObject.MakePurchase(46500);
                    }

                    if (releasedOn.name == "SponsorPayCoins")
                    {
						ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[]{"Method"}, new string[]{"SponsorPay"});
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        if (SoundManager.soundOn)
                            GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();

                        AndroidExtension.CallMethod("SponsorPay");
                    }

                    if (releasedOn.name == "fortumoAndroid")
                    {
                        PaymentRequest paymentRequest = new PaymentRequest();
                        paymentRequest.serviceId = FortumoAndroidScript.serviceId;
                        paymentRequest.appSecret = FortumoAndroidScript.appSecret;
                        paymentRequest.productName = FortumoAndroidScript.productName;
                        paymentRequest.displayString = "Coins";
                        paymentRequest.consumable = true;
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        MpUtils.MakePayment(paymentRequest);
                    }

                    if (releasedOn.name == "getJarCoins")
                    {
						ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[]{"Method"}, new string[]{"GetJar"});
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        if (SoundManager.soundOn)
                            GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();

                        ServerManager.activeObject.checkForConnectionAndCallAndroid("GetJar");
                    }

                    if (releasedOn.name == "tapJoyCoins")
                    {
						ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[]{"Method"}, new string[]{"TapJoy"});
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        if (SoundManager.soundOn)
                            GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();


                        TapjoyPlugin.ShowOffers();

                    }
                    if (releasedOn.name == "freeCoinsCms")
                    {
						ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[]{"Method"}, new string[]{"CmsWall"});
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        if (SoundManager.soundOn)
                            GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();

                        ServerManager.activeObject.checkForConnectionAndCallAndroid("GetZenvirixFreeCoins", 70);
                    }

                    if (releasedOn.name == "ButtonRestore")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        if (SoundManager.soundOn)
                            GameObject.Find("soundClick").GetComponent<AudioSource>().Play();

                        ZenvirixBinding.sendInApp("Buy", "Restore");

                    }

                    //ios
                    if (releasedOn.name == "Buttonremoveads")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        if (SoundManager.soundOn)
                            GameObject.Find("soundClick").GetComponent<AudioSource>().Play();

                        ZenvirixBinding.sendInApp("Buy", "RemoveAds");

                    }

                    //za sve
                    if (releasedOn.name == "collectDaily")
                    {
                        GameObject.Find("DailyScreen").Animator().Play("Inapp izlazi 0");
                        if (SoundManager.soundOn)
                            GameObject.Find("soundDailyOut").GetComponent<AudioSource>().Play();

                        int coinsAmount = 20;

                        if (releasedOn.transform.parent.name.Contains("2"))
                        {
                            coinsAmount = 40;
                        }

                        if (releasedOn.transform.parent.name.Contains("3"))
                        {
                            coinsAmount = 60;
                        }
                        if (releasedOn.transform.parent.name.Contains("4"))
                        {
                            coinsAmount = 80;
                        }
                        if (releasedOn.transform.parent.name.Contains("5"))
                        {
                            coinsAmount = 100;
                        }

                        CoinManager.AddCoins(coinsAmount);
                        AnalyticsManager.CollectedDaily(coinsAmount / 20);
                    }
                }

                if (releasedOn.name == "ButtonPause" && !endOfGame && !tutorijalActive)
                {

                    GameObject.Find("Interfejs Gameplay_pauza").transform.FindChild("ButtonRestart").GetComponent<Collider>().enabled = true;
                    GameObject.Find("Interfejs Gameplay_pauza").transform.FindChild("ButtonMenu").GetComponent<Collider>().enabled = true;
                    if (SoundManager.soundOn)
                        GameObject.Find("soundClick").GetComponent<AudioSource>().Play();

                    if (!paused)
                    {
                        //kreni pauzu
                        if (LoadWorld == 1 && LoadLevel <= 6 && startStars == 1)
                        {
                        }
                        else
                        {
                            ZenvirixCMS.Instance.StartCMSAction("Pause");
                            LevelSelectionScript.onPauseExit = true;
                        }
                        paused = true;
                        potezDozvoljen = false;
                        pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].normalizedTime = 0;
                        pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].speed = 1;
                        pauzaHolder.GetComponent<Animation>().Play("Izlazi Pauza gameplay");

                    }
                    else
                    {
                        LevelSelectionScript.onPauseExit = false;
                        potezDozvoljen = true;
                        paused = false;
                        pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].normalizedTime = 1;
                        pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].speed = -1;
                        pauzaHolder.GetComponent<Animation>().Play("Izlazi Pauza gameplay");
                    }
                }


                if (releasedOn.name == "ButtonCancel")
                {
                    if (SoundManager.soundOn)
                        GameObject.Find("soundClick").GetComponent<AudioSource>().Play();

                    paused = false;
                    LevelSelectionScript.onPauseExit = false;
                    pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].normalizedTime = 1;
                    pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].speed = -1;
                    pauzaHolder.GetComponent<Animation>().Play("Izlazi Pauza gameplay");
                }

                if (releasedOn.name == "EndButton")
                {
                    if (SoundManager.soundOn)
                        GameObject.Find("soundEndGame").GetComponent<AudioSource>().Play();

                    if (SoundManager.soundOn)
                        GameObject.Find("soundClick").GetComponent<AudioSource>().Play();

                    GameObject.Find("ContinueButton").GetComponent<Collider>().enabled = false;
                    GameObject.Find("EndButton").GetComponent<Collider>().enabled = false;

                    paused = false;
                    GameObject.Find("holder za animaciju").GetComponent<Animation>().Play("Kasiraj malog");
                    GameObject.Find("maska druga").Animator().Play("Maska fail dolazi");
                    Invoke("HideEndContinue", 1f);
                    GameObject.Find("Interfejs Gameplay_Kraj fail").transform.FindChild("ButtonRestart").GetComponent<Collider>().enabled = true;
                    GameObject.Find("Interfejs Gameplay_Kraj fail").transform.FindChild("ButtonMenu").GetComponent<Collider>().enabled = true;

                    GameObject.Find("LifeManager").SendMessage("ReduceLife");
                    GameObject.Find("srce iznenadi").GetComponent<ParticleSystem>().Play();
                    GameObject.Find("srce iznenadi2").GetComponent<ParticleSystem>().Play();
                    GameObject.Find("Kasica prasica").GetComponent<Animation>().Play();
                }

                if (releasedOn.name == "ContinueButton" && brojLopticaKojeSeKrecu.Count == 0)
                {
                    if (CoinManager.ReduceCoins(100))
                    {
                        readyToFinish = false;
                        if (SoundManager.soundOn)
                            GameObject.Find("soundClick").GetComponent<AudioSource>().Play();

                        popuniTabluBezPoteza = 0;

                        GameObject.Find("ContinueButton").GetComponent<Collider>().enabled = false;
                        GameObject.Find("EndButton").GetComponent<Collider>().enabled = false;

                        if (SoundManager.musicOn)
                            GameObject.Find("musicGame" + whatMusic).GetComponent<AudioSource>().Play();

                        if (killedByLoop)
                        {
                            potezDozvoljen = true;
                            oneMove = true;
                            killedByLoop = false;
                        }

                        if (vagicaFail)
                        {
                            BalanceScale();
                            timeSoFar.text = string.Empty;

                            for (int i = 0; i < collectCandy.Length; i++)
                            {
                                timeSoFar.text += collectCandy[i].number + "<quad material=1 size=60" + " x=" + ColorNumbersX(collectCandy[i].boja, collectCandy[i].tip) +
                                    " y=" + ColorNumbersY(collectCandy[i].boja, collectCandy[i].tip) + " width=" +
                                    ColorNumbersWidth(collectCandy[i].boja, collectCandy[i].tip) + " height=" + ColorNumbersHeight(collectCandy[i].boja, collectCandy[i].tip) +
                                    " /> ";

                                if (collectCandy.Length > 4)
                                {
                                    if (i == 2)
                                        timeSoFar.text += "\n";
                                }
                                else
                                {
                                    if (collectCandy.Length >= 3)
                                    {
                                        if (i == 1)
                                            timeSoFar.text += "\n";
                                    }
                                }
                            }

                            timeSoFar.text += "\n";

                            for (int i = 0; i < collectCandy2.Length; i++)
                            {
                                timeSoFar.text += collectCandy2[i].number + "<quad material=1 size=60" + " x=" + ColorNumbersX(collectCandy2[i].boja, collectCandy2[i].tip) +
                                    " y=" + ColorNumbersY(collectCandy2[i].boja, collectCandy2[i].tip) + " width=" +
                                    ColorNumbersWidth(collectCandy2[i].boja, collectCandy2[i].tip) + " height=" + ColorNumbersHeight(collectCandy2[i].boja, collectCandy2[i].tip) +
                                    " /> ";

                                if (collectCandy2.Length > 4)
                                {
                                    if (i == 2)
                                        timeSoFar.text += "\n";
                                }
                                else
                                {
                                    if (collectCandy2.Length >= 3)
                                    {
                                        if (i == 1)
                                            timeSoFar.text += "\n";
                                    }
                                }
                            }

                            vagicaFail = false;

                            DodajUTeglu();

                        }

                        else if (IsTurnMission() && movesSoFar == 0)
                        {
                            movesSoFar += 5;
                            GameObject.Find("movesText").TextMesh().text = movesSoFar.ToString();
                            if (GameObject.Find("KaBOOM").transform.localScale != Vector3.zero)
                            {
                                GameObject.Find("KaBOOM").GetComponent<Animation>()["Kaboom"].normalizedTime = 1;
                                GameObject.Find("KaBOOM").GetComponent<Animation>()["Kaboom"].speed = -1;
                                GameObject.Find("KaBOOM").GetComponent<Animation>().Play("Kaboom");
                            }

                            if (GameObject.Find("FijUUUU").transform.localScale != Vector3.zero)
                            {
                                GameObject.Find("FijUUUU").GetComponent<Animation>()["Kaboom"].normalizedTime = 1;
                                GameObject.Find("FijUUUU").GetComponent<Animation>()["Kaboom"].speed = -1;
                                GameObject.Find("FijUUUU").GetComponent<Animation>().Play("Kaboom");
                            }
                        }

                        else if (IsTimeMission() && secondsSoFar == 0)
                        {
                            secondsSoFar += 15;
                            StartCoroutine("gameCountDown");
                            
                        }

                        else
                        {

                            bool restartiraj = false;
                            if (GameObject.Find("KaBOOM").transform.localScale != Vector3.zero)
                            {
                                restartiraj = true;
                                GameObject.Find("KaBOOM").GetComponent<Animation>()["Kaboom"].normalizedTime = 1;
                                GameObject.Find("KaBOOM").GetComponent<Animation>()["Kaboom"].speed = -1;
                                GameObject.Find("KaBOOM").GetComponent<Animation>().Play("Kaboom");
                            }

                            if (GameObject.Find("FijUUUU").transform.localScale != Vector3.zero)
                            {
                                restartiraj = true;
                                GameObject.Find("FijUUUU").GetComponent<Animation>()["Kaboom"].normalizedTime = 1;
                                GameObject.Find("FijUUUU").GetComponent<Animation>()["Kaboom"].speed = -1;
                                GameObject.Find("FijUUUU").GetComponent<Animation>().Play("Kaboom");
                            }
                            else if (LevelTypeContains(GameTypes.DigTime))
                            {
                                secondsSoFar = 15;
                                StartCoroutine("gameCountDown");
                            }

                            if (restartiraj)
                            {
                                PopuniTablu2();
                            }
                        }

                        paused = false;
                        endOfGame = false;
                        GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>()["izlazi win"].normalizedTime = 1;
                        GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>()["izlazi win"].speed = -1;
                        GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>().Play("izlazi win");
                        SetMissionText();
                    }
                    else
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                        inAppOut = true;
                        if (SoundManager.soundOn)
                            GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                    }


                }

                if (releasedOn.name == "RateButton")
                {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.Sweets.Mania.Space.Quest");
                    GameObject.Find("RateScreen").Animator().Play("Inapp izlazi 0");
                    PlayerPrefs.SetInt("Rate", 1);
                    PlayerPrefs.Save();
                    Invoke("ContinueLoading", 1.2f);
                }

                if (releasedOn.name == "ButtonMenu")
                {

                    releasedOn.transform.parent.FindChild("ButtonRestart").GetComponent<Collider>().enabled = false;
                    releasedOn.transform.parent.FindChild("ButtonMenu").GetComponent<Collider>().enabled = false;
                    if (releasedOn.transform.parent.FindChild("ButtonNext") != null)
                        releasedOn.transform.parent.FindChild("ButtonNext").GetComponent<Collider>().enabled = false;
                    if (releasedOn.transform.parent.FindChild("ButtonNextStar") != null)
                        releasedOn.transform.parent.FindChild("ButtonNextStar").GetComponent<Collider>().enabled = false;

                    startStars = -1;
                    NextLevel = false;

                    if (win)
                    {
                        if (SoundManager.soundOn)
                            GameObject.Find("soundClick").GetComponent<AudioSource>().Play();

                        if (LoadLevel == 20)
                        {
                            LevelSelectionScript.loadSvetUcitavanje = LoadWorld;
                            if (PlayerPrefs.GetInt("world" + LoadWorld + "UnlockedMoreStars") < 2)
                                PlayerPrefs.SetInt("world" + LoadWorld + "UnlockedMoreStars", 2);
                            PlayerPrefs.Save();
                            StartCoroutine("LoadingAnimacijaPojavljivanje", 1);
                            releasedOn.GetComponent<Collider>().enabled = false;
                        }
                        else
                        {
                            paused = false;
                            LevelSelectionScript.loadSvetUcitavanje = LoadWorld;
                            StartCoroutine("LoadingAnimacijaPojavljivanje", 1);
                            releasedOn.GetComponent<Collider>().enabled = false;
                        }
                    }
                    else
                    {
                        if (SoundManager.soundOn)
                            GameObject.Find("soundClick").GetComponent<AudioSource>().Play();

                        if (!endOfGame)
                        {
                            LevelSelectionScript.onPauseExit = true;
                            GameObject.Find("LifeManager").SendMessage("ReduceLife");
                            pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].normalizedTime = 1;
                            pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].speed = -1;
                            pauzaHolder.GetComponent<Animation>().Play("Izlazi Pauza gameplay");
                        }

                        paused = false;
                        LevelSelectionScript.loadSvetUcitavanje = LoadWorld;
                        StartCoroutine("LoadingAnimacijaPojavljivanje", 1);
                        releasedOn.GetComponent<Collider>().enabled = false;
                    }
                }
                if (releasedOn.name == "ButtonPlay")
                {
                    if (SoundManager.soundOn)
                        GameObject.Find("soundClick").GetComponent<AudioSource>().Play();

                    waitForNext = false;
                    firsClick = false;
                    GameObject.Find("Interfejs Mapa_0").GetComponent<Animation>()["izlazi win"].normalizedTime = 1;
                    GameObject.Find("Interfejs Mapa_0").GetComponent<Animation>()["izlazi win"].speed = -1;
                    GameObject.Find("Interfejs Mapa_0").GetComponent<Animation>().Play("izlazi win");
                }
                if (releasedOn.name == "ButtonRestart")
                {
                    firsClick = false;
                    LevelSelectionScript.onPauseExit = false;
                    releasedOn.transform.parent.FindChild("ButtonRestart").GetComponent<Collider>().enabled = false;
                    releasedOn.transform.parent.FindChild("ButtonMenu").GetComponent<Collider>().enabled = false;
                    if (releasedOn.transform.parent.FindChild("ButtonNext") != null)
                        releasedOn.transform.parent.FindChild("ButtonNext").GetComponent<Collider>().enabled = false;
                    if (releasedOn.transform.parent.FindChild("ButtonNextStar") != null)
                        releasedOn.transform.parent.FindChild("ButtonNextStar").GetComponent<Collider>().enabled = false;
                    if (SoundManager.soundOn)
                        GameObject.Find("soundClick").GetComponent<AudioSource>().Play();

                    if (win)
                    {
                        Camera.main.GetComponent<Vignetting>().enabled = false;
                        GameObject.Find("Bonus marker").GetComponent<Animation>()["Bonus marker izlazi"].speed = -1;
                        GameObject.Find("Bonus marker").GetComponent<Animation>()["Bonus marker izlazi"].normalizedTime = 1;
                        GameObject.Find("Bonus marker").GetComponent<Animation>().Play("Bonus marker izlazi");
						pauzaHolder.SpriteRenderer().enabled = true;
                        if (!restarting)
                        {
                            StartCoroutine("RestartBoard");
                        }
                        GameObject.Find("Interfejs Gameplay_Kraj win").GetComponent<Animation>()["izlazi win"].normalizedTime = 1;
                        GameObject.Find("Interfejs Gameplay_Kraj win").GetComponent<Animation>()["izlazi win"].speed = -1;
                        GameObject.Find("Interfejs Gameplay_Kraj win").GetComponent<Animation>().Play("izlazi win");
                        if (LoadWorld == 1 && LoadLevel <= 6 && startStars == 1)
                        {
                        }
                        else
                        {
                            ZenvirixCMS.Instance.StartCMSAction("Pause");
                            LevelSelectionScript.onPauseExit = true;
                        }

                    }
                    else if (!endOfGame && LifeManager.lifeLeft > 0)
                    {
                        if (!restarting)
                        {
                            if (LifeManager.lifeLeft != 1)
                            {
                                GameObject.Find("LifeManager").SendMessage("ReduceLife");
                                paused = false;
                                StartCoroutine("RestartBoard");
                                pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].normalizedTime = 1;
                                pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].speed = -1;
                                pauzaHolder.GetComponent<Animation>().Play("Izlazi Pauza gameplay");
                                GameObject.Find("padasrcenovo").GetComponent<Animation>().Play();
                                GameObject.Find("Srce otpada partikl").GetComponent<ParticleSystem>().Play();
                            }
                            else
                            {
                                GameObject.Find("padasrcenovo").GetComponent<Animation>().Play();
                                GameObject.Find("Srce otpada partikl").GetComponent<ParticleSystem>().Play();
                                GameObject.Find("LifeManager").SendMessage("ReduceLife");
                                paused = false;
                                pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].normalizedTime = 1;
                                pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].speed = -1;
                                pauzaHolder.GetComponent<Animation>().Play("Izlazi Pauza gameplay");

                                GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].normalizedTime = 0;
                                GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].speed = 1;
                                GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>().Play("izlazi win");
                                outOfLives = true;
                            }
                        }
                    }
                    else if (LifeManager.lifeLeft > 0)
                    {
                        ZenvirixCMS.Instance.StartCMSAction("Level");
                        LevelSelectionScript.onPauseExit = true;
                        pauzaHolder.SpriteRenderer().enabled = true;
                        if (!restarting)
                        {
                            StartCoroutine("RestartBoard");
                        }
                        if (SoundManager.musicOn)
                            GameObject.Find("musicGame" + whatMusic).GetComponent<AudioSource>().Play();

                        GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>()["izlazi win"].normalizedTime = 1;
                        GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>()["izlazi win"].speed = -1;
                        GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>().Play("izlazi win");
                        GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>().Play("izlazi win");
                        Invoke("MoveMalog", 0.6f);
                    }
                    else
                    {
                        if (endOfGame)
                        {
                            GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>()["izlazi win"].normalizedTime = 1;
                            GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>()["izlazi win"].speed = -1;
                            GameObject.Find("Interfejs Gameplay_Kraj fail").GetComponent<Animation>().Play("izlazi win");
                            Invoke("MoveMalog", 0.6f);
                        }
                        else
                        {

                            pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].normalizedTime = 1;
                            pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].speed = -1;
                            pauzaHolder.GetComponent<Animation>().Play("Izlazi Pauza gameplay");
                            paused = false;
                        }

                        GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].normalizedTime = 0;
                        GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>()["izlazi win"].speed = 1;
                        GameObject.Find("Interfejs Gameplay_time").GetComponent<Animation>().Play("izlazi win");
                        outOfLives = true;
                    }

                }
                if (releasedOn.name == "ButtonNextStar")
                {
                    if (SoundManager.soundOn)
                        GameObject.Find("soundClick").GetComponent<AudioSource>().Play();

                    releasedOn.transform.parent.FindChild("ButtonRestart").GetComponent<Collider>().enabled = false;
                    releasedOn.transform.parent.FindChild("ButtonMenu").GetComponent<Collider>().enabled = false;
                    if (releasedOn.transform.parent.FindChild("ButtonNext") != null)
                        releasedOn.transform.parent.FindChild("ButtonNext").GetComponent<Collider>().enabled = false;
                    if (releasedOn.transform.parent.FindChild("ButtonNextStar") != null)
                        releasedOn.transform.parent.FindChild("ButtonNextStar").GetComponent<Collider>().enabled = false;

                    paused = false;
                    LevelSelectionScript.onPauseExit = true;
                    startStars = -1;
                    potezDozvoljen = false;
                    if (SoundManager.soundOn)
                        GameObject.Find("soundIntroOdlazi").GetComponent<AudioSource>().Play();
                    GameObject.Find("Intro2(Clone)").Animator().Play("Intro Prelaz");

                    ZenvirixCMS.Instance.StartCMSAction("Level");
                    LevelSelectionScript.onPauseExit = true;
                }
                if (releasedOn.name == "ButtonNext")
                {
                    releasedOn.transform.parent.FindChild("ButtonRestart").GetComponent<Collider>().enabled = false;
                    releasedOn.transform.parent.FindChild("ButtonMenu").GetComponent<Collider>().enabled = false;
                    if (releasedOn.transform.parent.FindChild("ButtonNext") != null)
                        releasedOn.transform.parent.FindChild("ButtonNext").GetComponent<Collider>().enabled = false;
                    if (releasedOn.transform.parent.FindChild("ButtonNextStar") != null)
                        releasedOn.transform.parent.FindChild("ButtonNextStar").GetComponent<Collider>().enabled = false;
                    if (SoundManager.soundOn)
                        GameObject.Find("soundClick").GetComponent<AudioSource>().Play();

                    if (LoadLevel < 20)
                    {
                        LoadLevel++;
                        paused = false;
                        potezDozvoljen = false;
                        GameObject.Find("Intro2(Clone)").Animator().Play("Intro Prelaz");
                        if (SoundManager.soundOn)
                            GameObject.Find("soundIntroOdlazi").GetComponent<AudioSource>().Play();
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("world" + LoadWorld + "UnlockedMoreStars") < 2)
                        {
                            LevelSelectionScript.loadSvetUcitavanje = LoadWorld;
                            PlayerPrefs.SetInt("world" + LoadWorld + "UnlockedMoreStars", 2);
                            PlayerPrefs.Save();
                        }
                        StartCoroutine("LoadingAnimacijaPojavljivanje", 1);
                    }

                    if (LoadWorld == 1 && LoadLevel <= 6 && startStars == 1)
                    {

                    }
                    else
                    {
                        ZenvirixCMS.Instance.StartCMSAction("Level");
                        LevelSelectionScript.onPauseExit = true;
                    }
                    startStars = -1;

                }

                if (releasedOn.name == "ButtonMusic")
                {
                    SoundManager.musicOn = !SoundManager.musicOn;
                    if (SoundManager.soundOn)
                        GameObject.Find("soundSelotejp").GetComponent<AudioSource>().Play();

                    GameObject.Find("ButtonMusic").GetComponent<SpriteRenderer>().sprite = SoundManager.musicOn ? musicOnSprite : musicOffSprite;

                    if (!SoundManager.musicOn && !SoundManager.soundOn)
                        GameObject.Find("MALECKIp").GetComponent<Animator>().Play("Malecki kulira");

                    if (SoundManager.musicOn && !SoundManager.soundOn)
                        GameObject.Find("MALECKIp").GetComponent<Animator>().Play("Malecki peva");

                    if (SoundManager.musicOn)
                    {
                        MusicLooper();
                    }
                    else
                    {
                        GameObject.Find("musicGame1").GetComponent<AudioSource>().Stop();
                        GameObject.Find("musicGame2").GetComponent<AudioSource>().Stop();

                    }
                }

                if (releasedOn.name == "ButtonSound")
                {
                    SoundManager.soundOn = !SoundManager.soundOn;
                    if (SoundManager.soundOn)
                        GameObject.Find("soundSelotejp").GetComponent<AudioSource>().Play();
                    GameObject.Find("ButtonSound").GetComponent<SpriteRenderer>().sprite = SoundManager.soundOn ? soundOnSprite : soundOffSprite;

                    if (!SoundManager.musicOn && !SoundManager.soundOn)
                        GameObject.Find("MALECKIp").GetComponent<Animator>().Play("Malecki kulira");

                    if (!SoundManager.musicOn && SoundManager.soundOn)
                        GameObject.Find("MALECKIp").GetComponent<Animator>().Play("Malecki peva");

                }
            }
        }

        else if (Input.GetMouseButton(0) && clickedOn != null)
        {
            if (clickedOn.name == "Loptica(Clone)")
            {
                GameObject draggedOver = RaycastFunct(Input.mousePosition);

                if (draggedOver != null)
                {
                    if (draggedOver.name == "Loptica(Clone)")
                    {
                        if (draggedOver.name == clickedOn.name && draggedOver != clickedOn && !killSwitch)
                        {
                            draggedOver.SendMessage("MouseEnterClick");
                        }
                    }
                    else
                    {
                        clickedOn.SendMessage("MouseUpClick");
                    }

                }
                else
                {
                    clickedOn.SendMessage("MouseUpClick");
                }
            }

            if (killSwitchDrag)
            {
                float cameraPomeraj = ( startPomeraj +
                                       Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1)).x);
                cameraPomeraj = (cameraPomeraj - killSwitchStart) > (1.2f ) ? (killSwitchStart + 1.2f ) : ((cameraPomeraj - killSwitchStart) < 0 ? killSwitchStart : cameraPomeraj);
                GameObject.Find("KillOneButton").transform.position = new Vector3(cameraPomeraj, GameObject.Find("KillOneButton").transform.position.y, GameObject.Find("KillOneButton").transform.position.z);
            }
            if (makeSpecialDrag)
            {
                float cameraPomeraj = (startPomeraj +
                                       Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1)).x);
                cameraPomeraj = (cameraPomeraj - makeSpecialStart) > 1.2f ? makeSpecialStart + 1.2f : ((cameraPomeraj - makeSpecialStart) < 0 ? makeSpecialStart : cameraPomeraj);
                GameObject.Find("MakeButton").transform.position = new Vector3(cameraPomeraj, GameObject.Find("MakeButton").transform.position.y, GameObject.Find("MakeButton").transform.position.z);
            }
            if (shuffleDrag)
            {
                float cameraPomeraj = (startPomeraj +
                	Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1)).x);
                cameraPomeraj = (cameraPomeraj - shuffleStart) > 1.2f ? shuffleStart + 1.2f : ((cameraPomeraj - shuffleStart) < 0 ? shuffleStart : cameraPomeraj);
                GameObject.Find("ShuffleButton").transform.position = new Vector3(cameraPomeraj, GameObject.Find("ShuffleButton").transform.position.y, GameObject.Find("ShuffleButton").transform.position.z);
            }
        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!endOfGame)
            {
                if (!paused)
                {
                    ZenvirixCMS.Instance.StartCMSAction("Pause");
                    LevelSelectionScript.onPauseExit = true;
                    GameObject.Find("Interfejs Gameplay_pauza").transform.FindChild("ButtonRestart").GetComponent<Collider>().enabled = true;
                    GameObject.Find("Interfejs Gameplay_pauza").transform.FindChild("ButtonMenu").GetComponent<Collider>().enabled = true;

                    paused = true;
                    pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].normalizedTime = 0;
                    pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].speed = 1;
                    pauzaHolder.GetComponent<Animation>().Play("Izlazi Pauza gameplay");

                }
                else
                {

                    LevelSelectionScript.onPauseExit = false;
                    paused = false;
                    pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].normalizedTime = 1;
                    pauzaHolder.GetComponent<Animation>()["Izlazi Pauza gameplay"].speed = -1;
                    pauzaHolder.GetComponent<Animation>().Play("Izlazi Pauza gameplay");
                }
            }
            else if (animiranjeDoKraja)
            {
                if (win)
                {
                    GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonRestart").GetComponent<Collider>().enabled = false;
                    GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonMenu").GetComponent<Collider>().enabled = false;
                    if (GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonNext") != null)
                        GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonNext").GetComponent<Collider>().enabled = false;
                    if (GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonNextStar") != null)
                        GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonNextStar").GetComponent<Collider>().enabled = false;

                    startStars = -1;
                    NextLevel = false;

                    if (SoundManager.soundOn)
                        GameObject.Find("soundClick").GetComponent<AudioSource>().Play();

                    if (LoadLevel == 20)
                    {
                        LevelSelectionScript.loadSvetUcitavanje = LoadWorld;
                        if (PlayerPrefs.GetInt("world" + LoadWorld + "UnlockedMoreStars") < 2)
                            PlayerPrefs.SetInt("world" + LoadWorld + "UnlockedMoreStars", 2);

                        PlayerPrefs.Save();
                        StartCoroutine("LoadingAnimacijaPojavljivanje", 1);
                        GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonMenu").GetComponent<Collider>().enabled = false;
                    }
                    else
                    {
                        paused = false;
                        LevelSelectionScript.loadSvetUcitavanje = LoadWorld;
                        StartCoroutine("LoadingAnimacijaPojavljivanje", 1);
                        GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonMenu").GetComponent<Collider>().enabled = false;
                    }

                }
                else
                {
                    GameObject.Find("Interfejs Gameplay_Kraj fail").transform.FindChild("ButtonRestart").GetComponent<Collider>().enabled = false;
                    GameObject.Find("Interfejs Gameplay_Kraj fail").transform.FindChild("ButtonMenu").GetComponent<Collider>().enabled = false;
                    if (GameObject.Find("Interfejs Gameplay_Kraj fail").transform.FindChild("ButtonNext") != null)
                        GameObject.Find("Interfejs Gameplay_Kraj fail").transform.FindChild("ButtonNext").GetComponent<Collider>().enabled = false;
                    if (GameObject.Find("Interfejs Gameplay_Kraj fail").transform.FindChild("ButtonNextStar") != null)
                        GameObject.Find("Interfejs Gameplay_Kraj fail").transform.FindChild("ButtonNextStar").GetComponent<Collider>().enabled = false;

                    startStars = -1;
                    NextLevel = false;

                    if (SoundManager.soundOn)
                        GameObject.Find("soundClick").GetComponent<AudioSource>().Play();

                    paused = false;
                    LevelSelectionScript.loadSvetUcitavanje = LoadWorld;
                    StartCoroutine("LoadingAnimacijaPojavljivanje", 1);
                    GameObject.Find("Interfejs Gameplay_Kraj fail").transform.FindChild("ButtonMenu").GetComponent<Collider>().enabled = false;
                }



            }

        }

        if (brojRazlBoja > 8 || brojRazlBoja < 1)
            brojRazlBoja = 6;

        if (potrebanBrZaLanac < 3)
            potrebanBrZaLanac = 3;



        if (!oneMove && !skipOnce)
        {
            if (brojLopticaKojeSeKrecu.Count == 0)
            {
                if (proveriRupe)
                {
                    if (killBomb)
                    {
                        NadjiBombe();
                    }
                    else
                    {

                        if (popuniTabluBezPoteza < 20)
                        {
                            PopuniTablu2();
                        }
                        else
                        {
                            killedByLoop = true;
                            AnimiranjeKrajaFail();

                        }
                    }
                }
            }
        }

        if (brojLopticaKojeSeKrecu.Count == 0 && proveriLance)
        {
            PronadjiLance();

        }

        if (brojLopticaKojeSeKrecu.Count == 0 && proveriLanceSmall)
        {

            skipOnce = false;
            PronadjiLanceSmall(objectToCheck1, objectToCheck2);
        }

        if (brojLopticaKojeSeKrecu.Count == 0 && !proveriLanceSmall && !proveriRupe && !proveriLance && checkForMoves)
        {
            checkForAvaiableMoves();

        }

        if (brojLopticaKojeSeKrecu.Count == 0 && !proveriLanceSmall && !proveriRupe && !proveriLance && !checkForMoves)
        {
            if (aktivneBombe != 0)
            {
                if (!killBomb)
                {
                    if (previousBomb == 0)
                    {
                        previousBomb = aktivneBombe;
                        _reapeatB = 0;
                    }
                    if (previousBomb == aktivneBombe)
                    {

                        _reapeatB++;

                    }
                    else
                    {
                        _reapeatB = 0;
                        previousBomb = aktivneBombe;
                    }

                    if (_reapeatB == 90)
                    {
                        killBomb = true;
                        NadjiBombe();
                    }
                }
                if (!killBomb)
                {
                    if (previousBomb == 0)
                    {
                        previousBomb = aktivneBombe;
                        _reapeatB = 0;
                    }
                    if (previousBomb == aktivneBombe)
                    {

                        _reapeatB++;

                    }
                    else
                    {
                        _reapeatB = 0;
                        previousBomb = aktivneBombe;
                    }

                    if (_reapeatB == 90)
                    {
                        killBomb = true;
                        NadjiBombe();
                    }
                }
                if (!killBomb)
                {
                    if (previousBomb == 0)
                    {
                        previousBomb = aktivneBombe;
                        _reapeatB = 0;
                    }
                    if (previousBomb == aktivneBombe)
                    {

                        _reapeatB++;

                    }
                    else
                    {
                        _reapeatB = 0;
                        previousBomb = aktivneBombe;
                    }

                    if (_reapeatB == 90)
                    {
                        killBomb = true;
                        NadjiBombe();
                    }
                }
            }
            else
            {

                if (!endOfGame)
                {
                    if (!paused)
                    {

                        if (tutorijalOnThisLevel && movesSoFar == 0)
                        {

                            ProveriPobedu();

                        }
                        else if (ProveriPobedu() && ((score >= levelScoreCap) && (LevelTypeContains(GameTypes.PointsTurns) || LevelTypeContains(GameTypes.PointsTime)) && !tutorijalOnThisLevel))
                        { // ovo kod poena
                        }
                        else if (ProveriPobedu() && bringDownNumber <= 0 && (LevelTypeContains(GameTypes.BringDownTurns) || LevelTypeContains(GameTypes.BringDownTime)) && !restarting)
                        { // ovo kod dovedi do dna
                            ProveriPobedu();
                        }
                        else
                        {

                            if (movesSoFar == 0 && IsTurnMission())
                            {
                                if (IsDigMission())
                                {

                                    if (CheckFirstRow() && !restarting)
                                    {

                                        currentDigLevel--;

                                        StartCoroutine("AnimDrill");


                                        timeSoFar.text = (digLevel - currentDigLevel) + "/" + digLevel;
                                        if (currentDigLevel == 0)
                                        {
                                            ProveriPobedu();
                                        }
                                        else
                                        {
                                            MoveTableUp();
                                            potezDozvoljen = false;
                                            animatingMovement = true;
                                        }
                                    }
                                    else
                                    {

                                        AnimiranjeKrajaFail();


                                    }
                                }
                                else
                                {
                                    AnimiranjeKrajaFail();
                                }
                            }
                            else
                            {
                                if (!CheckBalance())
                                {
                                    vagicaFail = true;
                                    AnimiranjeKrajaFail();
                                }
                                else
                                {


                                    if (IsDigMission() && CheckFirstRow() && !restarting)
                                    {


                                        currentDigLevel--;
                                        StartCoroutine("AnimDrill");

                                        timeSoFar.text = (digLevel - currentDigLevel) + "/" + digLevel;
                                        if (currentDigLevel == 0)
                                        {
                                            ProveriPobedu();
                                        }
                                        else
                                        {
                                            MoveTableUp();
                                            potezDozvoljen = false;
                                            animatingMovement = true;
                                        }
                                    }

                                    if (EndOfMoveRocket != null && !rocketEndMove && !animatingMovement)
                                    {
                                        EndOfMoveRocket(null, null);
                                    }

                                    if (!rocketEndMove)
                                    {
                                        rocketEndMove = true;
                                        if (rocketRate != 0)
                                        {

                                            Invoke("EndOfmoveRocket", 0.3f);
                                            checkForMoves = false;
                                            proveriLance = false;
                                            readyToFall = false;
                                        }
                                        else
                                        {
                                            potezDozvoljen = true;
                                        }
                                    }
                                    else
                                    {
                                        potezDozvoljen = true;
                                    }
                                }
                            }
                        }

                        if (!endOfGame)
                        {
                            if (pointsInTurn > 2000)
                            {
                                if (SoundManager.soundOn)
                                {
                                    soundMarvellous.PlayOneShot(soundMarvellous.clip);
                                }
                                comboSpriteRenderer.sprite = comboSprites[3];
                                comboSpriteRenderer.GetComponent<Animator>().Play("Game tekst iskace");
                                GameObject.Find("TOP pamfleti holder").transform.position = new Vector3(-11.30231f, 21.22584f, 4);
                                GameObject.Find("Top pamfleti").GetComponent<Animation>().Play();
                                maleckiAlien.Play("Malecki se smeje");
                            }
                            else if (pointsInTurn > 1000)
                            {
                                if (SoundManager.soundOn)
                                {
                                    soundTerrific.PlayOneShot(soundTerrific.clip);
                                }
                                comboSpriteRenderer.sprite = comboSprites[2];
                                comboSpriteRenderer.GetComponent<Animator>().Play("Game tekst iskace");
                                maleckiAlien.Play("Malecki se smeje");

                            }
                            else if (pointsInTurn > 450)
                            {
                                if (SoundManager.soundOn)
                                {
                                    soundExcellent.PlayOneShot(soundExcellent.clip);
                                }
                                comboSpriteRenderer.sprite = comboSprites[1];
                                comboSpriteRenderer.GetComponent<Animator>().Play("Game tekst iskace");
                                maleckiAlien.Play("Malecki se smeje");

                            }
                            else if (pointsInTurn > 200)
                            {
                                if (SoundManager.soundOn)
                                {
                                    soundSweet.PlayOneShot(soundSweet.clip);
                                }
                                comboSpriteRenderer.sprite = comboSprites[0];
                                comboSpriteRenderer.GetComponent<Animator>().Play("Game tekst iskace");
                                maleckiAlien.Play("Malecki se smeje");

                            }
                        }
                    }

                    comboMultiplier = 1;

                }

                if (foundContagious || IsDigMission())
                {
                    foundContagious = false;
                    for (int i = 0; i < brojKolona; i++)
                    {
                        for (int j = 0; j < brojVrsta; j++)
                        {
                            if (glavnaMatrica[i, j] != null && !glavnaMatrica[i, j].markedForDestroy)
                                if (glavnaMatrica[i, j].tipLoptice.GemType == GemTypeEnum.Contagious)
                                {
                                    foundContagious = true;
                                    break;
                                }
                        }
                    }
                }

                if (!destroyedContagious && foundContagious && !onlyOnce)
                {
                    onlyOnce = true;
                    InicirajNovu();
                }
                pointsInTurn = 0;
            }

        }



        if (brojLopticaKojeSeKrecu.Count != 0)
        {
            if (!shuffling)
            {
                if (previousLoptice == 0)
                {
                    previousLoptice = brojLopticaKojeSeKrecu.Count;
                    _reapeat = 0;
                }
                if (previousLoptice == brojLopticaKojeSeKrecu.Count)
                {

                    _reapeat++;

                }
                else
                {
                    _reapeat = 0;
                    previousLoptice = brojLopticaKojeSeKrecu.Count;
                }

                if (_reapeat == 90)
                {
                    CheckLopticeKojeSeKrecu();
                }

            }
        }
        else
        {
            _reapeat = previousLoptice = brojLopticaKojeSeKrecu.Count;
        }
    }
}
