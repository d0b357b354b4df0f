/*
 * Runs the game's start screen. On load it creates any missing shared manager objects, gives every
 * menu label the font and text of the chosen language, and restores the sound, music, ad and login
 * state. It then shows the language picker or a one-time Facebook prompt. Update drives one input
 * mode at a time: the scrolling language picker while languageActive is set, tap-to-skip while the
 * story intro plays, and the main menu's buttons, panels and Escape handling otherwise. Tapping
 * Play starts PustiPricu, whose fade coroutines count up the shared cekanje field before the map
 * scene loads, and AnimInApp credits coins for a purchase id.
 */
using UnityEngine;
using System.Collections;

public class StartScreenScript : MonoBehaviour
{
    /// <summary>
    /// Static, so it keeps its value across scene loads; Awake sets it to the name of the scene
    /// that is running when this screen starts.
    /// </summary>
    public static string previousLevel = null;
    /// <summary>
    /// True while the in-app coin store is shown. The handlers that open the store set it. Escape
    /// and every button that plays the store's closing clip clear it.
    /// </summary>
    bool inAppOut = false;
    /// <summary>
    /// True while the Facebook prompt is shown. Awake or closeLanguages sets it the first time the
    /// prompt opens in a run. Escape, the prompt's cancel button and a login tap clear it.
    /// </summary>
    bool faceOut = false;
    /// <summary>
    /// Prefab that Awake instantiates only when no object named "Intro 1" exists, so a later visit
    /// to this screen reuses the existing intro and plays its exit clip instead.
    /// </summary>
    public GameObject introUno;
    /// <summary>
    /// The on and off sprites for the sound and music buttons. Awake shows an off sprite when the
    /// stored state is off, and the toggle handlers pick the sprite that matches SoundManager after
    /// each tap.
    /// </summary>
    public Sprite soundOnSprite;
    public Sprite soundOffSprite;
    public Sprite musicOnSprite;
    public Sprite musicOffSprite;
    /// <summary>
    /// The object hit by the current press. A release counts as a tap only when its ray hits this
    /// same object, and AnimateButton restores this object's scale on release.
    /// </summary>
    GameObject clickedOn;
    /// <summary>
    /// The scale of the last pressed button before it shrank. One field serves every button, so
    /// each press and its release have to pair up on the same object.
    /// </summary>
    Vector3 scaleSave;
    /// <summary>
    /// Static, so the true value set when Play is tapped carries over into the next scene.
    /// </summary>
    public static bool stopJede = false;
    /// <summary>
    /// Screen pixels per world unit of this camera's view height. With a 1920 pixel tall screen and
    /// orthographic size 5 it is 1920 / 10 = 192. The picker divides drag distances by twice this
    /// value, so scroll speed does not depend on screen resolution.
    /// </summary>
    float aspectRatio;
    /// <summary>
    /// Prefab that Awake instantiates only when no object named "SoundManager" is in the scene.
    /// </summary>
    public GameObject soundManager;
    /// <summary>
    /// The story intro root. Awake hides it and PustiPricu shows it. Both story coroutines fade its
    /// children at indexes 1 through 7, so it needs SpriteRenderers at those eight-child positions.
    /// </summary>
    public GameObject introPrica;
    /// <summary>
    /// Selects the picker input mode in Update. It is set when the picker opens and cleared when a
    /// language is chosen or Escape is pressed.
    /// </summary>
    bool languageActive;
    /// <summary>
    /// The "Languages_19" object that Update spins while the picker list scrolls: it turns 12
    /// degrees for each world unit of scroll.
    /// </summary>
    GameObject planetaZaObrt;
    /// <summary>
    /// Login button object that UpaliLogin switches on.
    /// </summary>
    public GameObject fbLoginDugme;
    /// <summary>
    /// Whether the options menu is open. Each Options tap runs the menu clips in the direction that
    /// opposes this value and then flips it.
    /// </summary>
    bool optionsOut = false;
    /// <summary>
    /// Static, so it survives reloads of this scene. Once it is true, neither Awake nor
    /// closeLanguages opens the Facebook prompt again, which limits the automatic prompt to one per
    /// run.
    /// </summary>
    public static bool firstClose = false;
    /// <summary>
    /// True while the keep-progress choice is shown. keepProgressOut sets it, and the cancel,
    /// LocalProgres and cloudProgres taps clear it. While it is set, Escape on the main screen
    /// neither saves the quit time nor runs the exit action.
    /// </summary>
    bool keepProgresOut = false;
    /// <summary>
    /// Static guard so that only the first Awake of a run schedules StartInit; later loads of this
    /// scene skip it.
    /// </summary>
    public static bool firstThingStart = false;
    /// <summary>
    /// Credits a finished purchase by product id. A matching id reports the sale to ServerManager
    /// with its coin count, price and a store label, bursts the coin particles and adds the coins
    /// locally without another server call. Each id is compared in its own if, and since all ids
    /// differ, at most one block runs; an unknown id does nothing. For example "sweetmedium"
    /// reports 1800 coins at 4.99, emits 10 particles and adds 1800 coins.
    /// </summary>
    void AnimInApp(string what)
    {
        // The store label for the sweet* ids and the plain small, medium and large ids. The other
        // groups pass their own fixed labels inline.
        string platsformString = "Android";

        if (what == "sweetsmall")
        {
            ServerManager.activeObject.AddInApp(what, 600, 1.99f, platsformString);
            // The particle object is looked up by name on every purchase, so it must exist and be
            // active in the scene when AnimInApp runs. The burst is 5, 10 or 20 particles
            // depending on the block.
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
            CoinManager.AddCoinsNoServer(600);
        }
        if (what == "sweetmedium")
        {
            ServerManager.activeObject.AddInApp(what, 1800, 4.99f, platsformString);
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
            CoinManager.AddCoinsNoServer(1800);
        }
        if (what == "sweetlarge")
        {
            ServerManager.activeObject.AddInApp(what, 4200, 9.99f, platsformString);
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
            CoinManager.AddCoinsNoServer(4200);
            // The sweetlarge, sweetmega, sweetgiga and sweettera packs also store the RemoveAds
            // key. On later loads Awake checks that key with HasKey to hide the restore button and
            // its backing.
            PlayerPrefs.SetInt("RemoveAds", 1);
            PlayerPrefs.Save();
        }
        if (what == "sweetmega")
        {
            ServerManager.activeObject.AddInApp(what, 8500, 19.99f, platsformString);
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
            CoinManager.AddCoinsNoServer(8500);
            PlayerPrefs.SetInt("RemoveAds", 1);
            PlayerPrefs.Save();
        }
        if (what == "sweetgiga")
        {
            ServerManager.activeObject.AddInApp(what, 23000, 49.99f, platsformString);
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
            CoinManager.AddCoinsNoServer(23000);
            PlayerPrefs.SetInt("RemoveAds", 1);
            PlayerPrefs.Save();
        }
        if (what == "sweettera")
        {
            ServerManager.activeObject.AddInApp(what, 46500, 99.99f, platsformString);
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
            CoinManager.AddCoinsNoServer(46500);
            PlayerPrefs.SetInt("RemoveAds", 1);
            PlayerPrefs.Save();
        }
        // Stores the key and hides the backing and the restore button at once. GameObject.Find
        // returns only active objects, so this block needs both objects to still be active when
        // this id arrives.
        if (what == "RemoveAds")
        {
            PlayerPrefs.SetInt("RemoveAds", 1);
            PlayerPrefs.Save();
            GameObject.Find("smallBack2").SetActive(false);
            GameObject.Find("ButtonRestore").SetActive(false);
        }
        // Stores the Unlocked flag and hides the restore button. Nothing is reported to the server
        // and no coins are added.
        if (what == "Levels")
        {
            PlayerPrefs.SetInt("Unlocked", 1);
            PlayerPrefs.Save();
            GameObject.Find("ButtonRestore").SetActive(false);
        }


        // This group and the three groups after it each pass their own fixed store label. The coin
        // counts, prices and particle bursts match the small, medium and large tiers of the first
        // group.
        if (what == "SweetsMania.Small")
        {
            ServerManager.activeObject.AddInApp(what, 600, 1.99f, "WP8");
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
            CoinManager.AddCoinsNoServer(600);
        }
        if (what == "SweetsMania.Medium")
        {
            ServerManager.activeObject.AddInApp(what, 1800, 4.99f, "WP8");
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
            CoinManager.AddCoinsNoServer(1800);
        }
        if (what == "SweetsMania.Large")
        {
            ServerManager.activeObject.AddInApp(what, 4200, 9.99f, "WP8");
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
            CoinManager.AddCoinsNoServer(4200);
        }


        // These ids share their names with the buy buttons that Update forwards to the in-app
        // manager with 600, 1800 and 4200 coins. Here they differ from the sweet* tiers only by
        // id, and none of them stores RemoveAds.
        if (what == "small")
        {
            ServerManager.activeObject.AddInApp(what, 600, 1.99f, platsformString);
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
            CoinManager.AddCoinsNoServer(600);
        }
        if (what == "medium")
        {
            ServerManager.activeObject.AddInApp(what, 1800, 4.99f, platsformString);
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
            CoinManager.AddCoinsNoServer(1800);
        }
        if (what == "large")
        {
            ServerManager.activeObject.AddInApp(what, 4200, 9.99f, platsformString);
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
            CoinManager.AddCoinsNoServer(4200);
        }


        if (what == "Small600Coins")
        {
            ServerManager.activeObject.AddInApp(what, 600, 1.99f, "Amazon");
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
            CoinManager.AddCoinsNoServer(600);
        }
        if (what == "Medium1800Coins")
        {
            ServerManager.activeObject.AddInApp(what, 1800, 4.99f, "Amazon");
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
            CoinManager.AddCoinsNoServer(1800);
        }
        if (what == "Large4200Coins")
        {
            ServerManager.activeObject.AddInApp(what, 4200, 9.99f, "Amazon");
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
            CoinManager.AddCoinsNoServer(4200);
        }

        if (what == "sweets.small")
        {
            ServerManager.activeObject.AddInApp(what, 600, 1.99f, "Yandex");
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
            CoinManager.AddCoinsNoServer(600);
        }
        if (what == "sweets.medium")
        {
            ServerManager.activeObject.AddInApp(what, 1800, 4.99f, "Yandex");
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
            CoinManager.AddCoinsNoServer(1800);
        }
        if (what == "sweets.large")
        {
            ServerManager.activeObject.AddInApp(what, 4200, 9.99f, "Yandex");
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
            CoinManager.AddCoinsNoServer(4200);
        }

        if (what == "SamsungSmall")
        {
            ServerManager.activeObject.AddInApp(what, 600, 1.99f, "Samsung");
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
            CoinManager.AddCoinsNoServer(600);
        }
        if (what == "SamsungMedium")
        {
            ServerManager.activeObject.AddInApp(what, 1800, 4.99f, "Samsung");
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
            CoinManager.AddCoinsNoServer(1800);
        }
        if (what == "SamsungLarge")
        {
            ServerManager.activeObject.AddInApp(what, 4200, 9.99f, "Samsung");
            GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
            CoinManager.AddCoinsNoServer(4200);
        }
    }


    /// <summary>
    /// Shows the login button and gives its two labels the font and material of the logout label,
    /// so they match whatever font Awake or a language change applied there. It then sets the login
    /// text and resizes it. ButtonFBLogOutText is read without a null check, so it must be present
    /// whenever a login label is.
    /// </summary>
    void UpaliLogin()
    {
        fbLoginDugme.SetActive(true);
        if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").TextMesh().font = GameObject.Find("ButtonFBLogOutText").TextMesh().font; }
        if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").GetComponent<Renderer>().material = GameObject.Find("ButtonFBLogOutText").GetComponent<Renderer>().material; }
        if (GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").TextMesh().font = GameObject.Find("ButtonFBLogOutText").TextMesh().font; }
        if (GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").GetComponent<Renderer>().material = GameObject.Find("ButtonFBLogOutText").GetComponent<Renderer>().material; }
        if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").TextMesh().text = LanguageManager.facebookLoginText; }
        // The second argument is false only when the chosen language is "_jp". Every
        // AdjustFontSize call in this class uses the same rule.
        if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true); }

        if (GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").TextMesh().text = LanguageManager.facebookLoginText; }
        if (GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true); }
    }
    /// <summary>
    /// Sets up the screen before the first frame. The order matters: the language manager has to
    /// exist before fonts and texts are read from it, and ButtonFBLogOutText2 copies
    /// ButtonFBLogOutText only after that label has been styled and filled.
    /// </summary>
    void Awake()
    {
        // The CMS start action sits inside a catch-all, so an exception there is swallowed and
        // setup continues.
        try
        {
            ZenvirixCMS.Instance.StartCMSAction("Start");
        }
        catch
        {
        }
        Debug.Log("Verzija: 1.3 almst finl\n\n");
        // firstThingStart is static, so the two-second StartInit call is scheduled once per run
        // even if this scene loads several times.
        if (!firstThingStart)
        {
            Invoke("StartInit", 2.0f);
            firstThingStart = true;
        }



        // systemMemorySize is given in megabytes. Below 650, a master texture limit of 1 makes
        // Unity drop the top mipmap level, so a 1024 by 1024 texture is used at 512 by 512.
        if (SystemInfo.systemMemorySize < 650)
        {
            QualitySettings.masterTextureLimit = 1;
        }

        planetaZaObrt = GameObject.Find("Languages_19");
        // Screen.height is an int, but dividing by the float product gives a float. For example, a
        // 1280 pixel screen with orthographic size 6.4 gives 1280 / 12.8 = 100.
        aspectRatio = Screen.height / (GetComponent<Camera>().orthographicSize * 2.0f);
        // The list of language flags that Update scrolls and keeps between y −2 and 23.
        languageHolder = GameObject.Find("Jezici slajder");

        // Creates a language manager from Resources only when none is found by name, so a second
        // copy is not added. The font code below reads fields from this object.
        if (GameObject.Find("LanguageManager") == null)
        {
            Object.Instantiate(Resources.Load("LanguageManager") as GameObject);
        }

       
        // With a stored Login key, the sign-up button is moved to (15, 15, 15) rather than
        // deactivated. That keeps it active, so a later GameObject.Find for it still succeeds.
        if (PlayerPrefs.HasKey("Login"))
        {
            GameObject.Find("ButtonSignUp").transform.position = Vector3.one * 15.0f;
        }

        // LifeManager and AnalyticsManager use the same find-or-create pattern from Resources,
        // which adds a copy only when none is found by name.
        if (GameObject.Find("LifeManager") == null)
        {
            Object.Instantiate(Resources.Load("LifeManagerAndroid") as GameObject);
        }
        if (GameObject.Find("AnalyticsManager") == null)
        {
            Object.Instantiate(Resources.Load("AnalyticsManager") as GameObject);
        }
        // Picks one font for all menu labels. Languages in badLanguages get fallBackFont, those in
        // badLanguages2 get koreanFont, "_alien" gets ludFont and every other language gets
        // regularFont. The checks run in that order, so a language in both lists gets
        // fallBackFont. Each label also gets that font's material, because a TextMesh draws
        // through its renderer's material and a material from another font would show the wrong
        // glyph texture.
        if (GameObject.Find("LanguageManager") != null)
        {

            if (LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage))
            {
                GameObject.Find("lifeTimer").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("lifeTimer").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
                GameObject.Find("lifeTimer").TextMesh().text = GameObject.Find("lifeTimer").TextMesh().text;

                // Labels that may be missing from the scene are null-checked. Unchecked ones such
                // as lifeTimer, tapJoyFreeText, facebookText, dailyText and the three progress
                // labels must exist, or Find returns null and the exception ends the rest of
                // Awake.
                if (GameObject.Find("removeadsText") != null) { GameObject.Find("removeadsText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont; }
                if (GameObject.Find("removeadsText") != null) { GameObject.Find("removeadsText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material; }
                if (GameObject.Find("restoreText") != null) { GameObject.Find("restoreText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont; }
                if (GameObject.Find("restoreText") != null) { GameObject.Find("restoreText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material; }
                GameObject.Find("tapJoyFreeText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("tapJoyFreeText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                if (GameObject.Find("ButtonFBLogOutText") != null) { GameObject.Find("ButtonFBLogOutText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont; }
                if (GameObject.Find("ButtonFBLogOutText") != null) { GameObject.Find("ButtonFBLogOutText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material; }
                if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont; }
                if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material; }

                if (GameObject.Find("ButtonFBLoginText2") != null && GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont; }
                if (GameObject.Find("ButtonFBLoginText2") != null && GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material; }

                GameObject.Find("ButtonFBLoginText3").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("ButtonFBLoginText3").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("ButtonFBLoginText4").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("ButtonFBLoginText4").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("facebookText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("facebookText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
                GameObject.Find("dailyText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("dailyText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                GameObject.Find("serverProgresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("serverProgresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
                GameObject.Find("localProgresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("localProgresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
                GameObject.Find("progresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                GameObject.Find("progresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
                if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont; }
                if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material; }
                if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont; }
                if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material; }

            }
            else if (LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage))
            {
                // koreanFont branch. It covers the same labels in the same pattern as the fallback
                // branch above.
                GameObject.Find("lifeTimer").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("lifeTimer").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
                GameObject.Find("lifeTimer").TextMesh().text = GameObject.Find("lifeTimer").TextMesh().text;

                if (GameObject.Find("removeadsText") != null) { GameObject.Find("removeadsText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont; }
                if (GameObject.Find("removeadsText") != null) { GameObject.Find("removeadsText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material; }
                if (GameObject.Find("restoreText") != null) { GameObject.Find("restoreText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont; }
                if (GameObject.Find("restoreText") != null) { GameObject.Find("restoreText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material; }
                GameObject.Find("tapJoyFreeText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;

                GameObject.Find("tapJoyFreeText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                if (GameObject.Find("ButtonFBLogOutText") != null) { GameObject.Find("ButtonFBLogOutText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont; }
                if (GameObject.Find("ButtonFBLogOutText") != null) { GameObject.Find("ButtonFBLogOutText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material; }
                if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont; }
                if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material; }

                if (GameObject.Find("ButtonFBLoginText2") != null && GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont; }
                if (GameObject.Find("ButtonFBLoginText2") != null && GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material; }
                GameObject.Find("ButtonFBLoginText3").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("ButtonFBLoginText3").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
                GameObject.Find("ButtonFBLoginText4").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("ButtonFBLoginText4").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                GameObject.Find("facebookText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("facebookText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
                GameObject.Find("dailyText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("dailyText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
                GameObject.Find("serverProgresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("serverProgresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
                GameObject.Find("localProgresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("localProgresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
                GameObject.Find("progresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                GameObject.Find("progresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
                if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont; }
                if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material; }
                if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont; }
                if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material; }
            }
            else if (LanguageManager.chosenLanguage == "_alien")
            {

                // ludFont branch for "_alien". It covers the same labels as the other branches
                // apart from the life timer.
                if (GameObject.Find("removeadsText") != null) { GameObject.Find("removeadsText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont; }
                if (GameObject.Find("removeadsText") != null) { GameObject.Find("removeadsText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material; }
                if (GameObject.Find("restoreText") != null) { GameObject.Find("restoreText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont; }
                if (GameObject.Find("restoreText") != null) { GameObject.Find("restoreText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material; }
                GameObject.Find("tapJoyFreeText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;

                GameObject.Find("tapJoyFreeText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                if (GameObject.Find("ButtonFBLogOutText") != null) { GameObject.Find("ButtonFBLogOutText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont; }
                if (GameObject.Find("ButtonFBLogOutText") != null) { GameObject.Find("ButtonFBLogOutText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material; }
                if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont; }
                if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material; }

                if (GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont; }
                if (GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material; }
                GameObject.Find("ButtonFBLoginText3").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("ButtonFBLoginText3").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
                GameObject.Find("ButtonFBLoginText4").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("ButtonFBLoginText4").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                GameObject.Find("facebookText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("facebookText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
                GameObject.Find("dailyText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("dailyText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                GameObject.Find("serverProgresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("serverProgresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
                GameObject.Find("localProgresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("localProgresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
                GameObject.Find("progresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                GameObject.Find("progresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
                if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont; }
                if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material; }
                if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont; }
                if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material; }
            }
            else
            {
                // Branch for every language that is in neither list and is not "_alien".
                GameObject.Find("lifeTimer").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                GameObject.Find("lifeTimer").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;

                if (GameObject.Find("restoreText") != null) { GameObject.Find("restoreText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont; }
                if (GameObject.Find("removeadsText") != null) { GameObject.Find("removeadsText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont; }

                GameObject.Find("tapJoyFreeText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                GameObject.Find("tapJoyFreeText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;

                if (GameObject.Find("ButtonFBLogOutText") != null) { GameObject.Find("ButtonFBLogOutText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont; }
                if (GameObject.Find("ButtonFBLogOutText") != null) { GameObject.Find("ButtonFBLogOutText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material; }
                if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont; }
                if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material; }

                if (GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont; }
                if (GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material; }
                GameObject.Find("ButtonFBLoginText3").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                GameObject.Find("ButtonFBLoginText3").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
                GameObject.Find("ButtonFBLoginText4").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                GameObject.Find("ButtonFBLoginText4").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;

                GameObject.Find("facebookText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                GameObject.Find("facebookText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
                GameObject.Find("dailyText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                GameObject.Find("dailyText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;

                GameObject.Find("serverProgresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                GameObject.Find("serverProgresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
                GameObject.Find("localProgresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                GameObject.Find("localProgresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
                GameObject.Find("progresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                GameObject.Find("progresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;

                if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont; }
                if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material; }
                if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont; }
                if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material; }
            }
        }

        // With fonts in place, each label now gets its localized string from LanguageManager's
        // static texts and is resized. SendMessage("Awake") calls the Awake method of every script
        // on that label again, so any script that reads the text during Awake does so with the new
        // string.
        if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").TextMesh().text = LanguageManager.buyCoinsText; }
        if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true); }
        if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").SendMessage("Awake"); }
        if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").TextMesh().text = LanguageManager.fortumoText; }
        if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true); }
        if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").SendMessage("Awake"); }

        if (GameObject.Find("removeadsText") != null) { GameObject.Find("removeadsText").TextMesh().text = LanguageManager.removeAdsText; }
        // removeadsText, restoreText, progresText and facebookText pass true as the first
        // AdjustFontSize argument; the other labels pass false.
        if (GameObject.Find("removeadsText") != null) { GameObject.Find("removeadsText").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true); }
        if (GameObject.Find("restoreText") != null) { GameObject.Find("restoreText").TextMesh().text = LanguageManager.restoreText; }
        if (GameObject.Find("restoreText") != null) { GameObject.Find("restoreText").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true); }
        if (GameObject.Find("restoreText") != null) { GameObject.Find("restoreText").SendMessage("Awake"); }
        if (GameObject.Find("removeadsText") != null) { GameObject.Find("removeadsText").SendMessage("Awake"); }

        GameObject.Find("tapJoyFreeText").TextMesh().text = LanguageManager.freeCoinsText;
        GameObject.Find("tapJoyFreeText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);

        GameObject.Find("serverProgresText").TextMesh().text = LanguageManager.severText;
        GameObject.Find("serverProgresText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);
        GameObject.Find("localProgresText").TextMesh().text = LanguageManager.flocalText;
        GameObject.Find("localProgresText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);
        GameObject.Find("progresText").TextMesh().text = LanguageManager.progresText;
        GameObject.Find("progresText").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);


        // The three progress labels rerun Awake only after all three have their new text and size.
        GameObject.Find("serverProgresText").SendMessage("Awake");
        GameObject.Find("localProgresText").SendMessage("Awake");
        GameObject.Find("progresText").SendMessage("Awake");

        GameObject.Find("facebookText").TextMesh().text = LanguageManager.facebookText;
        GameObject.Find("facebookText").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);
        if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").TextMesh().text = LanguageManager.facebookLoginText; }
        if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true); }
        if (GameObject.Find("ButtonFBLogOutText") != null) { GameObject.Find("ButtonFBLogOutText").TextMesh().text = LanguageManager.facebookLogOut; }
        if (GameObject.Find("ButtonFBLogOutText") != null) { GameObject.Find("ButtonFBLogOutText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true); }

        if (GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").TextMesh().text = LanguageManager.facebookLoginText; }
        if (GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true); }
        GameObject.Find("ButtonFBLoginText3").TextMesh().text = LanguageManager.facebookLoginText;
        GameObject.Find("ButtonFBLoginText3").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);
        // The second logout label copies text, size, font and material from the first instead of
        // reading LanguageManager. These lines therefore have to run after ButtonFBLogOutText has
        // been styled and filled above.
        GameObject.Find("ButtonFBLogOutText2").TextMesh().text = GameObject.Find("ButtonFBLogOutText").TextMesh().text;
        GameObject.Find("ButtonFBLogOutText2").TextMesh().fontSize = GameObject.Find("ButtonFBLogOutText").TextMesh().fontSize;
        GameObject.Find("ButtonFBLogOutText2").TextMesh().font = GameObject.Find("ButtonFBLogOutText").TextMesh().font;
        GameObject.Find("ButtonFBLogOutText2").GetComponent<Renderer>().material = GameObject.Find("ButtonFBLogOutText").GetComponent<Renderer>().material;
        GameObject.Find("ButtonFBLoginText4").TextMesh().text = LanguageManager.facebookLoginText;
        GameObject.Find("ButtonFBLoginText4").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);
        GameObject.Find("dailyText").TextMesh().text = LanguageManager.dailyRewardText;
        GameObject.Find("dailyText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);
        // tapJoyFreeText reruns Awake last, after the Facebook and daily labels have been set.
        GameObject.Find("tapJoyFreeText").SendMessage("Awake");

        // Only the presence of the RemoveAds key is checked, not its value. Both lookups are
        // null-checked because the objects may be absent or already inactive.
        if (PlayerPrefs.HasKey("RemoveAds") && GameObject.Find("ButtonRestore") != null)
        {
            GameObject.Find("ButtonRestore").SetActive(false);
        }
        if (PlayerPrefs.HasKey("RemoveAds") && GameObject.Find("smallBack2") != null)
        {
            GameObject.Find("smallBack2").SetActive(false);
        }
        // BrodicPodize is started by name, which lets the Play handler stop it with
        // StopCoroutine("BrodicPodize"); that call stops only coroutines that were started by
        // name.
        StartCoroutine("BrodicPodize");
        PlayerPrefs.Save();
        // This rate also paces the story fades, which take one step every two frames.
        Application.targetFrameRate = 60;

        // sharedMaterial is the material asset shared by every renderer that uses it, not a
        // per-object copy. The overlay starts fully transparent black, so startAlphaBlack darkens
        // it from alpha 0.
        GameObject.Find("Quad").GetComponent<Renderer>().sharedMaterial.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        introPrica.SetActive(false);
        // Application.loadedLevelName is the scene running now, so previousLevel names this start
        // screen.
        previousLevel = Application.loadedLevelName;

        // A SoundManager object is created, if missing, before the sound and music flags are read
        // below.
        if (GameObject.Find("SoundManager") == null)
        {
            Object.Instantiate(soundManager);
        }
        // The off sprites follow the stored flags. With music off, the character plays "Malecki
        // kulira" when sound is also off, and the singing clip plays when sound is on. With music
        // on, the clip plays only if sound is on.
        if (!SoundManager.soundOn)
        {
            GameObject.Find("ButtonSound").GetComponent<SpriteRenderer>().sprite = soundOffSprite;
        }

        if (!SoundManager.musicOn)
        {
            GameObject.Find("ButtonMusic").GetComponent<SpriteRenderer>().sprite = musicOffSprite;
            if (!SoundManager.soundOn)
            {
                GameObject.Find("MALECKI2").GetComponent<Animator>().Play("Malecki kulira");
            }
            if (SoundManager.soundOn)
            {
                GameObject.Find("soundMaliPeva").GetComponent<AudioSource>().Play();
            }
        }
        else
        {

            if (SoundManager.soundOn)
            {
                GameObject.Find("soundMaliPeva").GetComponent<AudioSource>().Play();
            }
        }

        // The intro object is created only on the first visit. If it already exists, its "Intro
        // izlaz" clip plays instead, and the intro's leaving sound is stopped when sound is on.
        if (GameObject.Find("Intro 1") == null)
        {
            Object.Instantiate(introUno);
        }
        else
        {
            if (SoundManager.soundOn)
            {
                GameObject.Find("soundIntroOdlazi").GetComponent<AudioSource>().Stop();
            }

            GameObject.Find("Intro 1").Animator().Play("Intro izlaz");
        }

        // Intro music starts on every load of this screen while music is on.
        if (SoundManager.musicOn)
        {
            GameObject.Find("musicIntro").GetComponent<AudioSource>().Play();
        }

        // Anchors the two button groups to the bottom corners of the main camera's view: x is
        // ±aspect × orthographic size and y is −orthographic size. With size 5 on a 16:9 screen
        // this gives (−8.89, −5) and (8.89, −5); the right group also gets z 6.
        GameObject.Find("ButtonsBotomLeftHolder").transform.position = new Vector3(-Camera.main.aspect * Camera.main.orthographicSize, -Camera.main.orthographicSize, 0.0f);
        GameObject.Find("ButtonsBotomRightHolder").transform.position = new Vector3(Camera.main.aspect * Camera.main.orthographicSize, -Camera.main.orthographicSize, 6.0f);


        if (FB.IsLoggedIn)
        {
            GameObject.Find("ButtonFBLogin").SetActive(false);
        }
        // When no language is stored, the picker opens 1.7 seconds in and the Facebook prompt
        // waits for closeLanguages. Otherwise the language button takes its sprite from the stored
        // language's flag, and the prompt may open right away.
        if (!PlayerPrefs.HasKey("choosenLanguage"))
        {
            languageActive = true;
            Invoke("openLanguages", 1.7f);
        }
        else
        {

            // The sprite comes from the object whose name equals the stored language code. Each
            // flag object must therefore be named by its code, which is the same name Update
            // stores when a flag is chosen.
            GameObject.Find("ButtonLanguage").SpriteRenderer().sprite = GameObject.Find(PlayerPrefs.GetString("choosenLanguage")).SpriteRenderer().sprite;
            // The prompt opens only when no autoLogin key is stored and firstClose is still false.
            // firstClose is set either way, so later visits in the run skip the prompt.
            if (!PlayerPrefs.HasKey("autoLogin") && !firstClose)
            {
                GameObject.Find("FacebookScreen").Animator().Play("Inapp izlazi");
                faceOut = true;
            }
            firstClose = true;
        }


    }

    /// <summary>
    /// Plays the picker's legacy clip forward from its start, with speed 1 from normalized time 0.
    /// closeLanguages plays the same clip backward.
    /// </summary>
    void openLanguages()
    {
        GameObject.Find("Languages_0").GetComponent<Animation>()["Language ulazi"].speed = 1.0f;
        GameObject.Find("Languages_0").GetComponent<Animation>()["Language ulazi"].normalizedTime = 0.0f;
        GameObject.Find("Languages_0").GetComponent<Animation>().Play("Language ulazi");
    }

    /// <summary>
    /// Plays the same clip backward from its end, with speed −1 from normalized time 1, so the
    /// picker leaves along the path it came in. It then opens the Facebook prompt under the same
    /// once-per-run rule that Awake uses.
    /// </summary>
    void closeLanguages()
    {
        GameObject.Find("Languages_0").GetComponent<Animation>()["Language ulazi"].speed = -1.0f;
        GameObject.Find("Languages_0").GetComponent<Animation>()["Language ulazi"].normalizedTime = 1.0f;
        GameObject.Find("Languages_0").GetComponent<Animation>().Play("Language ulazi");

        if (!PlayerPrefs.HasKey("autoLogin") && !firstClose)
        {
            GameObject.Find("FacebookScreen").Animator().Play("Inapp izlazi");
            faceOut = true;
        }
        firstClose = true;
    }

    /// <summary>
    /// Marks the keep-progress choice as shown. The three handlers that close that choice clear the
    /// flag again, and until then Escape cannot quit from the main screen.
    /// </summary>
    void keepProgressOut()
    {
        keepProgresOut = true;
    }

    /// <summary>
    /// Called by the two-second Invoke from the first Awake of the run. It passes "StartInit" to
    /// AndroidExtension.CallMethod.
    /// </summary>
    void StartInit()
    {
        AndroidExtension.CallMethod("StartInit");
    }

    /// <summary>
    /// Starts a server login and tags the call with the current Time.time, so separate calls show
    /// up as different strings.
    /// </summary>
    void pozovi()
    {
        Debug.Log("Pozovi");
        ServerManager.activeObject.Login("Pozvao Pozovi: " + Time.time);
    }

    /// <summary>
    /// Skip path for the story, started when the player taps or presses Escape during it. It
    /// removes the story Animator if one is left, stops any slow sprite fades and starts the faster
    /// fades on the seven story sprites and the overlay. It then waits until cekanje reaches 7 and
    /// loads the map after 0.2 seconds. cekanje is not reset here: PustiPricu has already set it to
    /// 0, and skipping is possible only before the slow fades start.
    /// </summary>
    IEnumerator PustiPricu2()
    {
        if (introPrica.Animator() != null)
        {
            Destroy(introPrica.Animator());
        }
        // Children 1 to 7 of introPrica are the faded sprites; child 0 is left as it is.
        SpriteRenderer slicica1 = introPrica.transform.GetChild(1).gameObject.SpriteRenderer();
        SpriteRenderer slicica2 = introPrica.transform.GetChild(2).gameObject.SpriteRenderer();
        SpriteRenderer slicica3 = introPrica.transform.GetChild(3).gameObject.SpriteRenderer();
        SpriteRenderer slicica4 = introPrica.transform.GetChild(4).gameObject.SpriteRenderer();
        SpriteRenderer slicica5 = introPrica.transform.GetChild(5).gameObject.SpriteRenderer();
        SpriteRenderer slicica6 = introPrica.transform.GetChild(6).gameObject.SpriteRenderer();
        SpriteRenderer slicica7 = introPrica.transform.GetChild(7).gameObject.SpriteRenderer();

        // Stopping by name ends every coroutine of that name that this behaviour started by name.
        StopCoroutine("goToAlpha");
        StopCoroutine("goToAlpha");
        StopCoroutine("goToAlpha");
        StopCoroutine("goToAlpha");
        StopCoroutine("goToAlpha");
        StopCoroutine("goToAlpha");
        StopCoroutine("goToAlpha");


        StartCoroutine("goToAlpha2", slicica1);
        StartCoroutine("goToAlpha2", slicica2);
        StartCoroutine("goToAlpha2", slicica3);
        StartCoroutine("goToAlpha2", slicica4);
        StartCoroutine("goToAlpha2", slicica5);
        StartCoroutine("goToAlpha2", slicica6);
        StartCoroutine("goToAlpha2", slicica7);

        // The overlay fade runs alongside the seven sprite fades, and each fade adds 1 to cekanje
        // when it finishes.
        StartCoroutine("goToAlphaBlack2");

        // Eight fades each add 1, but the wait ends at 7, so loading can begin once seven fades
        // have finished. The count is checked every two frames.
        while (cekanje < 7)
        {
            yield return null;
            yield return null;
        }
        yield return new WaitForSeconds(0.2f);

        // Application.LoadLevel replaces the current scene, which ends this object and all its
        // coroutines.
        Application.LoadLevel("MAPA scena");
    }

    /// <summary>
    /// Darkens the overlay 0.65 seconds after Play. Alpha rises by 0.04 every two frames until it
    /// reaches 0.75. From 0 that takes 19 steps, ending near 0.76, which is about 38 frames or 0.63
    /// seconds at 60 frames per second. The skip path stops it by name.
    /// </summary>
    IEnumerator startAlphaBlack()
    {
        yield return new WaitForSeconds(0.65f);

        Renderer quad = GameObject.Find("Quad").GetComponent<Renderer>();
        while (quad.sharedMaterial.color.a < 0.75f)
        {
            quad.sharedMaterial.color = new Color(0.0f, 0.0f, 0.0f, quad.sharedMaterial.color.a + 0.04f);
            yield return null;
            yield return null;
        }
    }

    /// <summary>
    /// Fades one sprite by 0.06 every two frames and then adds 1 to cekanje. The loop runs while
    /// alpha is at least 0, so it ends at the first negative value: from 1.0 that takes 17 steps to
    /// about −0.02, roughly 34 frames. The colour is written as white, so any tint on the sprite is
    /// replaced.
    /// </summary>
    IEnumerator goToAlpha2(SpriteRenderer slicica)
    {
        // The first yield delays the fade by one frame after the start call.
        yield return null;

        while (slicica.color.a >= 0.0f)
        {
            slicica.color = new Color(1.0f, 1.0f, 1.0f, slicica.color.a - 0.06f);
            yield return null;
            yield return null;
        }
        cekanje++;
    }

    /// <summary>
    /// Fast fade of the overlay back toward transparent. Alpha drops by 0.06 every two frames from
    /// its current value, so from 0.76 it takes 13 steps to go below zero. It writes
    /// sharedMaterial, the same material that Awake and startAlphaBlack use.
    /// </summary>
    IEnumerator goToAlphaBlack2()
    {
        Renderer quad = GameObject.Find("Quad").GetComponent<Renderer>();


        yield return null;
        while (quad.sharedMaterial.color.a >= 0.0f)
        {
            quad.sharedMaterial.color = new Color(0.0f, 0.0f, 0.0f, quad.sharedMaterial.color.a - 0.06f);
            yield return null;
            yield return null;
        }
        cekanje++;
    }

    /// <summary>
    /// Slow overlay fade, dropping alpha by 0.03 every two frames, so from 0.76 it takes 26 steps
    /// to pass zero. Reading renderer.material gives this renderer its own material copy on first
    /// access, and this fade changes that copy rather than the shared asset.
    /// </summary>
    IEnumerator goToAlphaBlack()
    {
        Renderer quad = GameObject.Find("Quad").GetComponent<Renderer>();

        yield return null;
        while (quad.material.color.a >= 0.0f)
        {
            quad.material.color = new Color(0.0f, 0.0f, 0.0f, quad.material.color.a - 0.03f);
            yield return null;
            yield return null;
        }
        cekanje++;
    }

    /// <summary>
    /// Slow sprite fade used by PustiPricu. At 0.03 every two frames, a sprite starting at alpha 1
    /// needs 34 steps, about 68 frames or just over a second at 60 frames per second, before it
    /// adds 1 to cekanje.
    /// </summary>
    IEnumerator goToAlpha(SpriteRenderer slicica)
    {
        yield return null;
        while (slicica.color.a >= 0.0f)
        {
            slicica.color = new Color(1.0f, 1.0f, 1.0f, slicica.color.a - 0.03f);
            yield return null;
            yield return null;
        }
        cekanje++;
    }
    /// <summary>
    /// True during the first six seconds of the story, while Update lets a tap or Escape skip it.
    /// It goes false before the slow fades start.
    /// </summary>
    bool pricaAktivna = false;

    /// <summary>
    /// Plays the story after Play is tapped. It resets cekanje, waits one second, shows the story,
    /// gives the Skip label its language font and text, and lets the story run for six skippable
    /// seconds. After that it removes the story Animator, starts the slow fades on children 1 to 7
    /// and the overlay, and loads the map once cekanje reaches 7.
    /// </summary>
    IEnumerator PustiPricu()
    {
        pricaAktivna = true;
        // cekanje must be 0 before any fade starts, because both story coroutines wait for it to
        // reach 7.
        cekanje = 0;
        yield return new WaitForSeconds(1.0f);
        introPrica.SetActive(true);
        // Unlike Awake, these three checks are separate ifs, so a language in both lists ends up
        // with koreanFont. For a language that matches none of them, Skip keeps its current font.
        if (LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage))
        {
            GameObject.Find("Skip").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
            GameObject.Find("Skip").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
        }
        if (LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage))
        {
            GameObject.Find("Skip").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
            GameObject.Find("Skip").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
        }
        if (LanguageManager.chosenLanguage == "_alien")
        {
            GameObject.Find("Skip").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
            GameObject.Find("Skip").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
        }

        GameObject.Find("Skip").TextMesh().text = LanguageManager.skipText;
        yield return new WaitForSeconds(6.0f);
        // Skipping is switched off here, before the Animator is removed and the slow fades begin,
        // so PustiPricu2 cannot start while these fades run.
        pricaAktivna = false;
        yield return new WaitForSeconds(0.3f);
        // Removing the Animator leaves the story objects as they are, so only the fades change
        // them from here on.
        Destroy(introPrica.Animator());
        yield return new WaitForSeconds(0.4f);
        SpriteRenderer slicica1 = introPrica.transform.GetChild(1).gameObject.SpriteRenderer();
        SpriteRenderer slicica2 = introPrica.transform.GetChild(2).gameObject.SpriteRenderer();
        SpriteRenderer slicica3 = introPrica.transform.GetChild(3).gameObject.SpriteRenderer();
        SpriteRenderer slicica4 = introPrica.transform.GetChild(4).gameObject.SpriteRenderer();
        SpriteRenderer slicica5 = introPrica.transform.GetChild(5).gameObject.SpriteRenderer();
        SpriteRenderer slicica6 = introPrica.transform.GetChild(6).gameObject.SpriteRenderer();
        SpriteRenderer slicica7 = introPrica.transform.GetChild(7).gameObject.SpriteRenderer();

        StartCoroutine("goToAlpha", slicica1);
        StartCoroutine("goToAlpha", slicica2);
        StartCoroutine("goToAlpha", slicica3);
        StartCoroutine("goToAlpha", slicica4);
        StartCoroutine("goToAlpha", slicica5);
        StartCoroutine("goToAlpha", slicica6);
        StartCoroutine("goToAlpha", slicica7);

        StartCoroutine("goToAlphaBlack");
        while (cekanje < 7)
        {
            yield return null;
            yield return null;
        }
        yield return new WaitForSeconds(0.2f);

        Application.LoadLevel("MAPA scena");
    }

    /// <summary>
    /// Runs one input mode per frame: the language picker while languageActive is set, skip
    /// handling while pricaAktivna is set, and the main menu otherwise. In the picker and the menu,
    /// a press records and shrinks the object under it, and a release acts only when it hits that
    /// same object.
    /// </summary>
    void Update()
    {
        if (languageActive)
        {
            // Escape closes the picker without changing the language. The first time for a given
            // ServerManager.userID, it also stores the server time under "LastDailyRewards" plus
            // that id and schedules the daily-reward notification with 86460, which is the seconds
            // in a day plus sixty.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                languageActive = false;
                closeLanguages();
                if (!PlayerPrefs.HasKey("LastDailyRewards" + ServerManager.userID))
                {
                    PlayerPrefs.SetString("LastDailyRewards" + ServerManager.userID, NotificationManager.serverNow.ToString());
                    PlayerPrefs.Save();
                    GameObject.Find("LifeManager").GetComponent<NotificationManager>().SendNotification(LanguageManager.dailyRewardText, 24 * 60 * 60 + 60);
                }
            }
            // A press may become a tap, and startMov records that no drag has happened yet. Only
            // layer 11 objects count as picker buttons; any other hit is dropped, so the release
            // cannot select it.
            if (Input.GetMouseButtonDown(0))
            {
                startMov = true;
                clickedOn = RaycastFunct2(Input.mousePosition);
                if (clickedOn != null)
                {
                    if (clickedOn.layer != 11)
                    {
                        clickedOn = null;
                    }
                    else
                    {
                        AnimateButton(clickedOn, 1);
                    }
                }
                // Stores the press height in pixels; the drag threshold is measured from here.
                startY = Input.mousePosition.y;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                startY = 0.0f;
                GameObject b = RaycastFunct2(Input.mousePosition);

                if (clickedOn != null)
                {
                    AnimateButton(clickedOn, 2);
                }

                // A press that became a drag has cleared startMov, so the release selects nothing
                // even when it ends over the pressed flag.
                if (!startMov)
                {
                    b = null;
                }
                // Choosing a flag closes the picker, shows the flag on the language button and
                // stores the flag object's name as the language code in both PlayerPrefs and
                // LanguageManager. RefreshTexts runs before the fonts and texts below are set,
                // because those lines read LanguageManager's static strings.
                if (b != null && b == clickedOn)
                {
                    if (SoundManager.soundOn)
                    {
                        GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                    }
                    languageActive = false;
                    closeLanguages();
                    GameObject.Find("ButtonLanguage").SpriteRenderer().sprite = b.SpriteRenderer().sprite;

                    PlayerPrefs.SetString("choosenLanguage", clickedOn.name);
                    LanguageManager.chosenLanguage = clickedOn.name;
                    LanguageManager.RefreshTexts();
                    // First-time daily-reward scheduling per user id, the same as on the Escape
                    // path.
                    if (!PlayerPrefs.HasKey("LastDailyRewards" + ServerManager.userID))
                    {
                        PlayerPrefs.SetString("LastDailyRewards" + ServerManager.userID, NotificationManager.serverNow.ToString());
                        PlayerPrefs.Save();
                        GameObject.Find("LifeManager").GetComponent<NotificationManager>().SendNotification(LanguageManager.dailyRewardText, 24 * 60 * 60 + 60);
                    }

                    // The same four-way font choice as in Awake, checked in the same order and
                    // applied to this screen's labels.
                    if (LanguageManager.badLanguages.Contains(LanguageManager.chosenLanguage))
                    {
                        GameObject.Find("lifeTimer").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                        GameObject.Find("lifeTimer").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                        GameObject.Find("tapJoyFreeText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                        GameObject.Find("tapJoyFreeText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                        if (GameObject.Find("ButtonFBLogOutText") != null) { GameObject.Find("ButtonFBLogOutText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont; }
                        if (GameObject.Find("ButtonFBLogOutText") != null) { GameObject.Find("ButtonFBLogOutText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material; }
                        if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont; }
                        if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material; }

                        if (GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont; }
                        if (GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material; }

                        GameObject.Find("ButtonFBLoginText3").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                        GameObject.Find("ButtonFBLoginText3").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                        GameObject.Find("ButtonFBLoginText4").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                        GameObject.Find("ButtonFBLoginText4").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
                        GameObject.Find("facebookText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                        GameObject.Find("facebookText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
                        if (GameObject.Find("restoreText") != null)
                        {
                            GameObject.Find("restoreText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                            GameObject.Find("restoreText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
                        }
                        if (GameObject.Find("removeadsText") != null)
                        {
                            GameObject.Find("removeadsText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                            GameObject.Find("removeadsText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
                        }

                        GameObject.Find("dailyText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                        GameObject.Find("dailyText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
                        GameObject.Find("serverProgresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                        GameObject.Find("serverProgresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
                        GameObject.Find("localProgresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                        GameObject.Find("localProgresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;
                        GameObject.Find("progresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont;
                        GameObject.Find("progresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material;

                        if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont; }
                        if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material; }
                        if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont; }
                        if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().fallBackFont.material; }
                    }
                    else if (LanguageManager.badLanguages2.Contains(LanguageManager.chosenLanguage))
                    {
                        GameObject.Find("lifeTimer").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                        GameObject.Find("lifeTimer").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                        GameObject.Find("tapJoyFreeText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                        GameObject.Find("tapJoyFreeText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;

                        if (GameObject.Find("ButtonFBLogOutText") != null) { GameObject.Find("ButtonFBLogOutText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont; }
                        if (GameObject.Find("ButtonFBLogOutText") != null) { GameObject.Find("ButtonFBLogOutText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material; }
                        if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont; }
                        if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material; }

                        if (GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont; }
                        if (GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material; }
                        GameObject.Find("ButtonFBLoginText3").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                        GameObject.Find("ButtonFBLoginText3").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
                        GameObject.Find("ButtonFBLoginText4").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                        GameObject.Find("ButtonFBLoginText4").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
                        GameObject.Find("facebookText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                        GameObject.Find("facebookText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
                        if (GameObject.Find("restoreText") != null)
                        {
                            GameObject.Find("restoreText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                            GameObject.Find("restoreText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
                        }
                        if (GameObject.Find("removeadsText") != null)
                        {
                            GameObject.Find("removeadsText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                            GameObject.Find("removeadsText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
                        }
                        GameObject.Find("dailyText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                        GameObject.Find("dailyText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
                        GameObject.Find("serverProgresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                        GameObject.Find("serverProgresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
                        GameObject.Find("localProgresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                        GameObject.Find("localProgresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
                        GameObject.Find("progresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont;
                        GameObject.Find("progresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material;
                        if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont; }
                        if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material; }
                        if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont; }
                        if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().koreanFont.material; }
                    }
                    else if (LanguageManager.chosenLanguage == "_alien")
                    {
                        GameObject.Find("tapJoyFreeText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                        GameObject.Find("tapJoyFreeText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;

                        if (GameObject.Find("ButtonFBLogOutText") != null) { GameObject.Find("ButtonFBLogOutText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont; }
                        if (GameObject.Find("ButtonFBLogOutText") != null) { GameObject.Find("ButtonFBLogOutText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material; }
                        if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont; }
                        if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material; }

                        if (GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont; }
                        if (GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material; }
                        GameObject.Find("ButtonFBLoginText3").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                        GameObject.Find("ButtonFBLoginText3").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
                        GameObject.Find("ButtonFBLoginText4").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                        GameObject.Find("ButtonFBLoginText4").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
                        GameObject.Find("facebookText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                        GameObject.Find("facebookText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
                        if (GameObject.Find("restoreText") != null)
                        {
                            GameObject.Find("restoreText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                            GameObject.Find("restoreText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
                        }
                        if (GameObject.Find("removeadsText") != null)
                        {
                            GameObject.Find("removeadsText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                            GameObject.Find("removeadsText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
                        }
                        GameObject.Find("dailyText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                        GameObject.Find("dailyText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
                        GameObject.Find("serverProgresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                        GameObject.Find("serverProgresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
                        GameObject.Find("localProgresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                        GameObject.Find("localProgresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
                        GameObject.Find("progresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont;
                        GameObject.Find("progresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material;
                        if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont; }
                        if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material; }
                        if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont; }
                        if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().ludFont.material; }
                    }
                    else
                    {
                        GameObject.Find("lifeTimer").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                        GameObject.Find("lifeTimer").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
                        GameObject.Find("lifeTimer").TextMesh().text = GameObject.Find("lifeTimer").TextMesh().text;
                        GameObject.Find("tapJoyFreeText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;

                        GameObject.Find("tapJoyFreeText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;

                        if (GameObject.Find("ButtonFBLogOutText") != null) { GameObject.Find("ButtonFBLogOutText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont; }
                        if (GameObject.Find("ButtonFBLogOutText") != null) { GameObject.Find("ButtonFBLogOutText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material; }
                        if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont; }
                        if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material; }

                        if (GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont; }
                        if (GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material; }
                        GameObject.Find("ButtonFBLoginText3").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                        GameObject.Find("ButtonFBLoginText3").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
                        GameObject.Find("ButtonFBLoginText4").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                        GameObject.Find("ButtonFBLoginText4").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
                        GameObject.Find("facebookText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;

                        GameObject.Find("facebookText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
                        GameObject.Find("dailyText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                        GameObject.Find("dailyText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;

                        GameObject.Find("serverProgresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;

                        GameObject.Find("serverProgresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
                        GameObject.Find("localProgresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;

                        GameObject.Find("localProgresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
                        GameObject.Find("progresText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;

                        GameObject.Find("progresText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;

                        if (GameObject.Find("restoreText") != null)
                        {
                            GameObject.Find("restoreText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                            GameObject.Find("restoreText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
                        }
                        if (GameObject.Find("removeadsText") != null)
                        {
                            GameObject.Find("removeadsText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont;
                            GameObject.Find("removeadsText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material;
                        }
                        if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont; }
                        if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material; }
                        if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").TextMesh().font = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont; }
                        if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").GetComponent<Renderer>().material = GameObject.Find("LanguageManager").GetComponent<LanguageManager>().regularFont.material; }
                    }
                    // The restore and remove-ads labels have their character size reset before
                    // their text is set and resized, so every language change resizes from the
                    // same base size.
                    if (GameObject.Find("restoreText") != null) { GameObject.Find("restoreText").TextMesh().characterSize = 0.21f; }
                    if (GameObject.Find("restoreText") != null) { GameObject.Find("restoreText").TextMesh().text = LanguageManager.restoreText; }
                    if (GameObject.Find("restoreText") != null) { GameObject.Find("restoreText").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true); }
                    if (GameObject.Find("restoreText") != null) { GameObject.Find("restoreText").SendMessage("Awake"); }
                    if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").TextMesh().text = LanguageManager.buyCoinsText; }
                    if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true); }
                    if (GameObject.Find("fortumoBuyText") != null) { GameObject.Find("fortumoBuyText").SendMessage("Awake"); }
                    if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").TextMesh().text = LanguageManager.fortumoText; }
                    if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true); }
                    if (GameObject.Find("PayByMobiletext") != null) { GameObject.Find("PayByMobiletext").SendMessage("Awake"); }
                    if (GameObject.Find("removeadsText") != null) { GameObject.Find("removeadsText").TextMesh().characterSize = 0.2f; }
                    if (GameObject.Find("removeadsText") != null) { GameObject.Find("removeadsText").TextMesh().text = LanguageManager.removeAdsText; }
                    if (GameObject.Find("removeadsText") != null) { GameObject.Find("removeadsText").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true); }
                    if (GameObject.Find("removeadsText") != null) { GameObject.Find("removeadsText").SendMessage("Awake"); }
                    GameObject.Find("dailyText").TextMesh().text = LanguageManager.dailyRewardText;
                    GameObject.Find("dailyText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);

                    GameObject.Find("serverProgresText").TextMesh().text = LanguageManager.severText;
                    GameObject.Find("serverProgresText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);
                    GameObject.Find("localProgresText").TextMesh().text = LanguageManager.flocalText;
                    GameObject.Find("localProgresText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);
                    GameObject.Find("progresText").TextMesh().text = LanguageManager.progresText;
                    GameObject.Find("progresText").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);


                    GameObject.Find("serverProgresText").SendMessage("Awake");
                    GameObject.Find("localProgresText").SendMessage("Awake");
                    GameObject.Find("progresText").SendMessage("Awake");

                    GameObject.Find("tapJoyFreeText").TextMesh().text = LanguageManager.freeCoinsText;
                    GameObject.Find("tapJoyFreeText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);
                    GameObject.Find("facebookText").TextMesh().text = LanguageManager.facebookText;
                    GameObject.Find("facebookText").TextMesh().AdjustFontSize(true, LanguageManager.chosenLanguage == "_jp" ? false : true);
                    if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").TextMesh().text = LanguageManager.facebookLoginText; }
                    if (GameObject.Find("ButtonFBLoginText") != null) { GameObject.Find("ButtonFBLoginText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true); }
                    if (GameObject.Find("ButtonFBLogOutText") != null) { GameObject.Find("ButtonFBLogOutText").TextMesh().text = LanguageManager.facebookLogOut; }
                    if (GameObject.Find("ButtonFBLogOutText") != null) { GameObject.Find("ButtonFBLogOutText").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true); }

                    if (GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").TextMesh().text = LanguageManager.facebookLoginText; }
                    if (GameObject.Find("ButtonFBLoginText2") != null) { GameObject.Find("ButtonFBLoginText2").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true); }

                    GameObject.Find("ButtonFBLoginText3").TextMesh().text = LanguageManager.facebookLoginText;
                    GameObject.Find("ButtonFBLoginText3").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);

                    // As in Awake, the second logout label copies the first one, so these lines
                    // must follow the first label's update.
                    GameObject.Find("ButtonFBLogOutText2").TextMesh().text = GameObject.Find("ButtonFBLogOutText").TextMesh().text;
                    GameObject.Find("ButtonFBLogOutText2").TextMesh().fontSize = GameObject.Find("ButtonFBLogOutText").TextMesh().fontSize;
                    GameObject.Find("ButtonFBLogOutText2").TextMesh().font = GameObject.Find("ButtonFBLogOutText").TextMesh().font;
                    GameObject.Find("ButtonFBLogOutText2").GetComponent<Renderer>().material = GameObject.Find("ButtonFBLogOutText").GetComponent<Renderer>().material;
                    GameObject.Find("ButtonFBLoginText4").TextMesh().text = LanguageManager.facebookLoginText;
                    GameObject.Find("ButtonFBLoginText4").TextMesh().AdjustFontSize(false, LanguageManager.chosenLanguage == "_jp" ? false : true);
                    GameObject.Find("tapJoyFreeText").SendMessage("Awake");

                    // At the maximum of 5 lives, the timer shows the full-lives text in the new
                    // language.
                    if (LifeManager.lifeLeft == 5)
                    {
                        GameObject.Find("lifeTimer").TextMesh().text = LanguageManager.fullHpText;
                    }

                    // One Save writes the chosen language key together with any other pending
                    // PlayerPrefs changes.
                    PlayerPrefs.Save();
                }
            }
            else if (Input.GetMouseButton(0))
            {
                // Once the pointer is more than 40 pixels from the press, the gesture becomes a
                // drag. startMov is cleared, which cancels the tap, and startY restarts from the
                // current height.
                if (startMov)
                {
                    if (Mathf.Abs(startY - Input.mousePosition.y) > 40.0f)
                    {
                        startMov = false;
                        moving = true;
                        startY = Input.mousePosition.y;
                    }
                }
                else if (moving)
                {
                    // Scroll step in world units: the pixel change since the last frame divided by
                    // twice aspectRatio. With aspectRatio 100, moving the finger up 50 pixels
                    // gives startY − y = −50, so forceY = −50 / 200 = −0.25.
                    forceY = ((startY - Input.mousePosition.y) / (aspectRatio * 2.0f));
                    startY = Input.mousePosition.y;
                }

            }

            // forceY also carries momentum after release. Each frame the planet turns by forceY ×
            // 12 degrees, the list moves and forceY shrinks to 92 percent of its value. From 0.25
            // it drops below 0.01 after about 39 frames.
            if (forceY != 0.0f)
            {
                planetaZaObrt.transform.Rotate(0.0f, 0.0f, (forceY * 12.0f));
                // Limits: if the next step would take the list above y 23 or below y −2, the
                // motion is replaced by a push of 0.1 back inside and the drag ends. For example,
                // at y 22.9 with forceY −0.2, 22.9 + 0.2 = 23.1 is above 23, so forceY becomes
                // +0.1 and the list moves to 22.8.
                if (languageHolder.transform.position.y - forceY > 23.0f || languageHolder.transform.position.y - forceY < -2.0f)
                {
                    forceY = -Mathf.Sign(forceY) * 0.1f;
                    moving = false;
                }
                // The list moves by −forceY, so dragging up gives a negative forceY and moves the
                // list up with the finger.
                languageHolder.transform.Translate(0, -forceY, 0);
                forceY = forceY * 0.92f;
            }


        }
        else if (pricaAktivna)
        {
            // A release or Escape while the story is skippable stops the slow story and the
            // darkening and starts the fast path. pricaAktivna is cleared first, so only one skip
            // can start.
            if (Input.GetMouseButtonUp(0))
            {
                pricaAktivna = false;
                if (SoundManager.soundOn)
                {
                    GameObject.Find("soundIntroSlicice").GetComponent<AudioSource>().Stop();
                }
                StopCoroutine("PustiPricu");
                StopCoroutine("startAlphaBlack");
                StartCoroutine("PustiPricu2");
            }
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                pricaAktivna = false;
                if (SoundManager.soundOn)
                {
                    GameObject.Find("soundIntroSlicice").GetComponent<AudioSource>().Stop();
                }
                StopCoroutine("PustiPricu");
                StopCoroutine("startAlphaBlack");
                StartCoroutine("PustiPricu2");
            }
        }
        else
        {

            // Escape on the main screen closes the topmost panel in this order: heart purchase,
            // daily reward, coin store, Facebook prompt. Only when none of them is open and the
            // keep-progress choice is not shown does it save the quit time and run the exit
            // action.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (kupovinaSrca)
                {
                    // Closes the heart panel by playing its opening clip backward from the end,
                    // the same way the other closing paths do.
                    GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1.0f;
                    GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1.0f;
                    GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
                    kupovinaSrca = false;
                }
                else if (NotificationManager.dailyOut)
                {
                    GameObject.Find("DailyScreen").Animator().Play("Inapp izlazi 0");
                    NotificationManager.dailyOut = false;
                }
                else if (inAppOut)
                {
                    // "Inapp izlazi" plays when a panel opens and "Inapp izlazi 0" when it closes;
                    // each panel's flag is set or cleared to match.
                    GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                    inAppOut = false;
                }
                else if (faceOut)
                {
                    faceOut = false;
                    GameObject.Find("FacebookScreen").Animator().Play("Inapp izlazi 0");
                    if (SoundManager.soundOn)
                    {
                        GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                    }
                }
                else if (!keepProgresOut)
                {
                    Debug.Log("quit");

                    // Stores the local date and time of leaving as separate keys, plus
                    // LifeManager's countdown and lives. The Exit button writes the same keys.
                    PlayerPrefs.SetInt("dayM", System.DateTime.Now.Day);
                    PlayerPrefs.SetInt("yearM", System.DateTime.Now.Year);
                    PlayerPrefs.SetInt("hoursM", System.DateTime.Now.Hour);
                    PlayerPrefs.SetInt("minutesM", System.DateTime.Now.Minute);
                    PlayerPrefs.SetInt("monthM", System.DateTime.Now.Month);
                    PlayerPrefs.SetInt("secondsM", System.DateTime.Now.Second);
                    PlayerPrefs.SetFloat("count", LifeManager.startCount);
                    PlayerPrefs.Save();
                    PlayerPrefs.SetInt("LIVES", LifeManager.lifeLeft);
                    PlayerPrefs.Save();

                    ZenvirixCMS.Instance.StartCMSAction("Exit");

                }

            }


            // Logs the press position; the object under it, if any, shrinks until the release.
            if (Input.GetMouseButtonDown(0))
            {
                Debug.Log(Input.mousePosition.ToString());

                clickedOn = RaycastFunct(Input.mousePosition);
                if (clickedOn != null)
                {
                    AnimateButton(clickedOn, 1);
                }
            }
            // On release, the pressed button's scale is restored first. The handlers below then
            // run only when the release ray hits the same object as the press. Each handler
            // compares the name in its own if, and with distinct object names only one of them
            // runs per tap.
            if (Input.GetMouseButtonUp(0))
            {
                if (clickedOn != null)
                {
                    AnimateButton(clickedOn, 2);
                }

                GameObject b = RaycastFunct(Input.mousePosition);
                if (b == clickedOn && b != null)
                {
                    // With fewer than 5 lives, addLife opens the heart panel if the coins cover
                    // LifeManager.lifePrice and opens the coin store otherwise. At 5 lives it only
                    // plays the timer's animation.
                    if (b.name == "addLife")
                    {
                        if (LifeManager.lifeLeft < 5)
                        {
                            if (CoinManager.coins >= LifeManager.lifePrice)
                            {
                                GameObject.Find("Srce Kupovna").transform.localPosition = new Vector3(3.226477f, 0.105469f, -11);
                                if (SoundManager.soundOn)
                                {
                                    GameObject.Find("soundOutLifeBuy").GetComponent<AudioSource>().Play();
                                }
                                // Opens the panel by playing the clip forward from its start,
                                // after putting the panel's heart at a fixed local position.
                                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = 1.0f;
                                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 0.0f;
                                GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
                                kupovinaSrca = true;
                            }
                            else
                            {
                                // When the coins fall short, the coin store opens and logs the
                                // same analytics event as the free-coins button.
                                ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "TapJoy" });
                                GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                                inAppOut = true;
                                if (SoundManager.soundOn)
                                {
                                    GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                                }
                            }
                        }
                        else if (LifeManager.lifeLeft == 5)
                        {
                            GameObject.Find("lifeTimer").GetComponent<Animation>().Play();
                        }
                    }
                    // ReduceCoins reports whether the coins were taken. lifeLeft is read before
                    // AddLife, so a value of 4 means this purchase fills the last slot and the
                    // panel closes; otherwise the purchase clip plays and the panel stays open. If
                    // the coins fall short, the store opens and the panel closes.
                    if (b.name == "buyLife")
                    {
                        if (LifeManager.lifeLeft < 5)
                        {
                            if (CoinManager.ReduceCoins(LifeManager.lifePrice))
                            {
                                if (LifeManager.lifeLeft == 4)
                                {
                                    kupovinaSrca = false;
                                    GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1.0f;
                                    GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1.0f;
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
                                {
                                    GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                                }
                                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1.0f;
                                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1.0f;
                                GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
                                kupovinaSrca = false;
                            }
                        }
                    }
                    // The fistAppOpen key is written on the first press. The store opens only when
                    // ServerManager reports a connection; otherwise a "No Connection" message is
                    // shown.
                    if (b.name == "AddCoins")
                    {
                        if (!PlayerPrefs.HasKey("fistAppOpen"))
                        {
                            PlayerPrefs.SetInt("fistAppOpen", 1);
                            PlayerPrefs.Save();
                        }

                        if (ServerManager.CheckForInternetConnection())
                        {
                            ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "TapJoy" });
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi");
                            inAppOut = true;
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundInappIn").GetComponent<AudioSource>().Play();
                            }
                        }
                        else
                        {
                            SystemMessaging.Show.RegularMessage("No Connection");
                        }
                    }
                    // Several panels share the cancel button, and the parent's name tells them
                    // apart. A parent containing "FacebookScree" closes the prompt, one containing
                    // "keepProgres" closes that choice, and any other parent closes the coin
                    // store.
                    if (b.name == "cancel")
                    {
                        if (b.transform.parent.name.Contains("FacebookScree"))
                        {
                            faceOut = false;
                            GameObject.Find("FacebookScreen").Animator().Play("Inapp izlazi 0");
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                            }
                        }else if (b.transform.parent.name.Contains("keepProgres"))
                        {
                            keepProgresOut = false;
                            GameObject.Find("keepProgres").Animator().Play("Inapp izlazi 0");

                            // Cancelling the keep-progress choice keeps the server progress, the
                            // same result as cloudProgres.
                            ServerManager.activeObject.KeepServerProgres();
                        }
                        else
                        {
                            GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                            inAppOut = false;
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                            }
                        }
                    }
                    // LocalProgres and cloudProgres close the keep-progress choice and keep the
                    // local or the server progress. Clearing keepProgresOut lets Escape quit
                    // again.
                    if (b.name == "LocalProgres")
                    {
                        keepProgresOut = false;
                        GameObject.Find("keepProgres").Animator().Play("Inapp izlazi 0");

                        ServerManager.activeObject.KeepLocalProgres();
                    }
                    // This button only closes the coin store.
                    if (b.name == "fortumo")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                    }
                    // Builds a consumable payment request from the payment script's static service
                    // id, secret and product name, closes the store, and then hands the request to
                    // mp.MpUtils.MakePayment.
                    if (b.name == "fortumoAndroid")
                    {
                        mp.PaymentRequest paymentRequest = new mp.PaymentRequest();
                        paymentRequest.serviceId = FortumoAndroidScript.serviceId;
                        paymentRequest.appSecret = FortumoAndroidScript.appSecret;
                        paymentRequest.productName = FortumoAndroidScript.productName;
                        paymentRequest.displayString = "Coins";
                        paymentRequest.consumable = true;
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        mp.MpUtils.MakePayment(paymentRequest);
                    }
                    if (b.name == "cloudProgres")
                    {
                        keepProgresOut = false;
                        GameObject.Find("keepProgres").Animator().Play("Inapp izlazi 0");
                        ServerManager.activeObject.KeepServerProgres();
                    }
                    // Adds a life through LifeManager, then closes the confirm panel by playing
                    // its "CoinsbuY" clip backward from the end.
                    if (b.name == "ButtonConfirm")
                    {
                        GameObject.Find("LifeManager").SendMessage("AddLife");
                        GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].speed = -1.0f;
                        GameObject.Find("ConfirmScreen").GetComponent<Animation>()["CoinsbuY"].normalizedTime = 1.0f;
                        GameObject.Find("ConfirmScreen").GetComponent<Animation>().Play("CoinsbuY");
                    }


                    // Each free-coin button logs an analytics event naming its source, closes the
                    // store with its sound and then hands off: through ServerManager's connection
                    // check, through an Android call, or through TapjoyPlugin.ShowOffers.
                    if (b.name == "getJarCoins")
                    {
                        ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "GetJar" });

                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        if (SoundManager.soundOn)
                        {
                            GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                        }
                        ServerManager.activeObject.checkForConnectionAndCallAndroid("GetJar");
                    }
                    // Each coin-pack button closes the store and passes its coin amount to the
                    // in-app manager. The amounts match the packs that AnimInApp credits, for
                    // example 8500 for mega.
                    if (b.name == "small")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        OpenIABGoogleInappManager.activeObject.MakePurchase(600);
                    }
                    if (b.name == "medium")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        OpenIABGoogleInappManager.activeObject.MakePurchase(1800);
                    }
                    if (b.name == "large")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        OpenIABGoogleInappManager.activeObject.MakePurchase(4200);
                    }
                    if (b.name == "mega")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        OpenIABGoogleInappManager.activeObject.MakePurchase(8500);
                    }
                    if (b.name == "giga")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        OpenIABGoogleInappManager.activeObject.MakePurchase(23000);
                    }
                    if (b.name == "tera")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        OpenIABGoogleInappManager.activeObject.MakePurchase(46500);
                    }
                    if (b.name == "SponsorPayCoins")
                    {
                        ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "SponsorPay" });

                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        if (SoundManager.soundOn)
                        {
                            GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                        }
                        AndroidExtension.CallMethod("SponsorPay");
                    }
                    if (b.name == "tapJoyCoins")
                    {
                        ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "TapJoy" });

                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;

                        if (SoundManager.soundOn)
                        {
                            GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                        }
                        TapjoyPlugin.ShowOffers();
                    }
                    if (b.name == "freeCoinsCms")
                    {
                        ZenvirixBinding.FlurryAnalyticsEvent("OpenFreeCoins", new string[] { "Method" }, new string[] { "CmsWall" });

                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;

                        if (SoundManager.soundOn)
                        {
                            GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                        }

                        ServerManager.activeObject.checkForConnectionAndCallAndroid("GetZenvirixFreeCoins", 70);
                    }
                    // The daily amount comes from digits in the parent's name. They are checked
                    // from 2 to 5 and a later match overrides an earlier one, so a name containing
                    // 3 gives 60, one containing both 2 and 5 gives 100, and one with none of
                    // these digits gives 20. The analytics call receives tempDaily / 20, for
                    // example 60 / 20 = 3.
                    if (b.name == "collectDaily")
                    {
                        GameObject.Find("DailyScreen").Animator().Play("Inapp izlazi 0");
                        NotificationManager.dailyOut = false;
                        if (SoundManager.soundOn)
                        {
                            GameObject.Find("soundDailyOut").GetComponent<AudioSource>().Play();
                        }
                        int tempDaily = 20;
                        if (b.transform.parent.name.Contains("2"))
                        {
                            tempDaily = 40;
                        }
                        if (b.transform.parent.name.Contains("3"))
                        {
                            tempDaily = 60;
                        }
                        if (b.transform.parent.name.Contains("4"))
                        {
                            tempDaily = 80;
                        }
                        if (b.transform.parent.name.Contains("5"))
                        {
                            tempDaily = 100;
                        }
                        CoinManager.AddCoins(tempDaily);
                        AnalyticsManager.CollectedDaily(tempDaily / 20);
                    }
                    // Time.time counts seconds since the app started, not since this scene loaded,
                    // so the 1.2 second guard only blocks Play early in the first run. Play stops
                    // the menu sounds, the "animacija holder tanjir" animation and BrodicPodize,
                    // removes the MALECKIs Animator, and starts the darkening and the story.
                    if (b.name == "ButtonPlay" && Time.time > 1.2f)
                    {
                        stopJede = true;
                        GameObject.Find("soundBrodicPodize").GetComponent<AudioSource>().Stop();

                        GameObject.Find("soundMaliJede").GetComponent<AudioSource>().Stop();
                        GameObject.Find("musicIntro").GetComponent<AudioSource>().Stop();

                        if (SoundManager.soundOn)
                        {
                            GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                        }
                        GameObject.Find("Intro 1").Animator().Play("Intro Prelaz");

                        if (SoundManager.soundOn)
                        {
                            GameObject.Find("soundIntroPojavljuje").GetComponent<AudioSource>().Play();
                        }
                        if (SoundManager.soundOn)
                        {
                            GameObject.Find("soundIntroSlicice").GetComponent<AudioSource>().Play();
                        }
                        GameObject.Find("animacija holder tanjir").GetComponent<Animation>().Stop();
                        StopCoroutine("BrodicPodize");
                        GameObject.Find("MALECKIs").Animator().StopPlayback();
                        Destroy(GameObject.Find("MALECKIs").Animator());
                        GameObject.Find("soundMaliJede").GetComponent<AudioSource>().Stop();

                        StartCoroutine("startAlphaBlack");
                        StartCoroutine("PustiPricu");

                    }
                    // Opens the picker; Update switches to picker mode from the next frame.
                    if (b.name == "ButtonLanguage")
                    {
                        languageActive = true;
                        openLanguages();
                        if (SoundManager.soundOn)
                        {
                            GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                        }
                    }

                    // Restore and remove-ads both close the store and send a "Buy" request with
                    // the product name through the in-app binding. No result is handled here.
                    if (b.name == "ButtonRestore")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        if (SoundManager.soundOn)
                        {
                            GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                        }
                        ZenvirixBinding.sendInApp("Buy", "Restore");
                    }
                    // Both login buttons start a server login tagged with the button name and the
                    // time. If the Facebook prompt is open, it closes; ButtonFBLogin2 also closes
                    // it when faceOut is false.
                    if (b.name == "ButtonFBLogin" || b.name == "ButtonFBLogin2")
                    {
                        if (SoundManager.soundOn)
                        {
                            GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                        }
                        ServerManager.activeObject.Login("Pozvao " + b.name + ": " + Time.time);
                        if (faceOut)
                        {
                            faceOut = false;
                            GameObject.Find("FacebookScreen").Animator().Play("Inapp izlazi 0");
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                            }
                        }
                        else if (b.name == "ButtonFBLogin2")
                        {
                            faceOut = false;
                            GameObject.Find("FacebookScreen").Animator().Play("Inapp izlazi 0");
                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundInappOut").GetComponent<AudioSource>().Play();
                            }
                        }
                    }

                    // After ServerManager.LogOut, the logout button hides itself by playing
                    // "Options Logout" backward from the end.
                    if (b.name == "ButtonFBLogOut")
                    {
                        if (SoundManager.soundOn)
                        {
                            GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                        }
                        ServerManager.activeObject.LogOut();
                        GameObject.Find("ButtonFBLogOut").GetComponent<Animation>()["Options Logout"].speed = -1;
                        GameObject.Find("ButtonFBLogOut").GetComponent<Animation>()["Options Logout"].normalizedTime = 1;
                        GameObject.Find("ButtonFBLogOut").GetComponent<Animation>().Play("Options Logout");
                    }
                    if (b.name == "Buttonremoveads")
                    {
                        GameObject.Find("inAppScreen").Animator().Play("Inapp izlazi 0");
                        inAppOut = false;
                        if (SoundManager.soundOn)
                        {
                            GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                        }
                        ZenvirixBinding.sendInApp("Buy", "RemoveAds");
                    }
                    // Saves the same quit time, countdown and lives keys as the Escape path, then
                    // runs the exit action.
                    if (b.name == "ButtonExit")
                    {
                        if (SoundManager.soundOn)
                        {
                            GameObject.Find("soundClick").GetComponent<AudioSource>().Play();
                        }

                        PlayerPrefs.SetInt("dayM", System.DateTime.Now.Day);
                        PlayerPrefs.SetInt("yearM", System.DateTime.Now.Year);
                        PlayerPrefs.SetInt("hoursM", System.DateTime.Now.Hour);
                        PlayerPrefs.SetInt("minutesM", System.DateTime.Now.Minute);
                        PlayerPrefs.SetInt("monthM", System.DateTime.Now.Month);
                        PlayerPrefs.SetInt("secondsM", System.DateTime.Now.Second);
                        PlayerPrefs.SetFloat("count", LifeManager.startCount);
                        PlayerPrefs.Save();
                        PlayerPrefs.SetInt("LIVES", LifeManager.lifeLeft);
                        PlayerPrefs.Save();

                        ZenvirixCMS.Instance.StartCMSAction("Exit");
                    }
                    // The pressed clip plays, then the idle clip is queued with a speed set by
                    // optionsOut. The parent's clip, and the logout button's clip when the user is
                    // logged in, run forward to open or backward from the end to close. optionsOut
                    // flips last, so the next tap does the opposite.
                    if (b.name == "Options")
                    {
                        b.GetComponent<Animation>().Play("Options pretisnut");
                        // PlayQueued returns the state of the queued play, so the speed set below
                        // applies to that queued run.
                        AnimationState outInAnim = b.GetComponent<Animation>().PlayQueued("Options idle");


                        if (optionsOut)
                        {
                            outInAnim.speed = 1;
                            if (FacebookManager.activeObject.IsUserLoggedIn())
                            {
                                GameObject.Find("ButtonFBLogOut").GetComponent<Animation>()["Options Logout"].speed = -1;
                                GameObject.Find("ButtonFBLogOut").GetComponent<Animation>()["Options Logout"].normalizedTime = 1;
                                GameObject.Find("ButtonFBLogOut").GetComponent<Animation>().Play("Options Logout");
                            }
                            b.transform.parent.GetComponent<Animation>()["Options pretisnut sound"].speed = -1;
                            b.transform.parent.GetComponent<Animation>()["Options pretisnut sound"].normalizedTime = 1;
                            b.transform.parent.GetComponent<Animation>().Play("Options pretisnut sound");
                        }
                        else
                        {
                            outInAnim.speed = -1;
                            if (FacebookManager.activeObject.IsUserLoggedIn())
                            {
                                GameObject.Find("ButtonFBLogOut").GetComponent<Animation>()["Options Logout"].speed = 1;
                                GameObject.Find("ButtonFBLogOut").GetComponent<Animation>()["Options Logout"].normalizedTime = 0;
                                GameObject.Find("ButtonFBLogOut").GetComponent<Animation>().Play("Options Logout");
                            }
                            b.transform.parent.GetComponent<Animation>()["Options pretisnut sound"].speed = 1;
                            b.transform.parent.GetComponent<Animation>()["Options pretisnut sound"].normalizedTime = 0;
                            b.transform.parent.GetComponent<Animation>().Play("Options pretisnut sound");
                        }
                        optionsOut = !optionsOut;
                    }
                    // The click sound plays only if sound is now on. The character idles when both
                    // flags are off and sings, with its clip, when only sound is on; with music
                    // on, its state is left as it is.
                    if (b.name == "ButtonSound")
                    {
                        SoundManager.soundOn = !SoundManager.soundOn;

                        if (SoundManager.soundOn)
                        {
                            GameObject.Find("soundClickSoundOrMusic").GetComponent<AudioSource>().Play();
                        }


                        GameObject.Find("ButtonSound").GetComponent<SpriteRenderer>().sprite = SoundManager.soundOn ? soundOnSprite : soundOffSprite;
                        if (!SoundManager.musicOn && !SoundManager.soundOn)
                        {
                            GameObject.Find("MALECKI2").GetComponent<Animator>().Play("Malecki kulira");

                        }
                        if (!SoundManager.musicOn && SoundManager.soundOn)
                        {
                            GameObject.Find("MALECKI2").GetComponent<Animator>().Play("Malecki peva");

                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundMaliPeva").GetComponent<AudioSource>().Play();
                            }
                        }
                    }
                    // The click sound depends only on the sound flag, so it plays before music
                    // flips. The character idles when both flags are off and is set to singing
                    // when music is on and sound is off.
                    if (b.name == "ButtonMusic")
                    {

                        if (SoundManager.soundOn)
                        {
                            GameObject.Find("soundClickSoundOrMusic").GetComponent<AudioSource>().Play();
                        }

                        SoundManager.musicOn = !SoundManager.musicOn;
                        if (SoundManager.musicOn)
                        {
                            GameObject.Find("musicIntro").GetComponent<AudioSource>().Play();
                        }
                        else
                        {
                            GameObject.Find("musicIntro").GetComponent<AudioSource>().Stop();
                        }

                        GameObject.Find("ButtonMusic").GetComponent<SpriteRenderer>().sprite = SoundManager.musicOn ? musicOnSprite : musicOffSprite;

                        if (!SoundManager.musicOn && !SoundManager.soundOn)
                        {
                            GameObject.Find("MALECKI2").GetComponent<Animator>().Play("Malecki kulira");
                        }
                        if (SoundManager.musicOn && !SoundManager.soundOn)
                        {
                            GameObject.Find("MALECKI2").GetComponent<Animator>().Play("Malecki peva");

                            if (SoundManager.soundOn)
                            {
                                GameObject.Find("soundMaliPeva").GetComponent<AudioSource>().Play();
                            }
                        }
                    }
                }
            }
        }
    }



    /// <summary>
    /// Starts the "animacija holder tanjir" animation one second after Awake, then waits in
    /// five-second steps forever. That keeps the coroutine alive until the Play handler stops it by
    /// name or the scene ends.
    /// </summary>
    IEnumerator BrodicPodize()
    {
        yield return new WaitForSeconds(1.0f);
        GameObject.Find("animacija holder tanjir").GetComponent<Animation>().Play();
        while (true)
        {
            yield return new WaitForSeconds(5.0f);
        }
    }

    /// <summary>
    /// Press feedback. State 1 stores the current scale and shrinks the object to 80 percent, so
    /// (1, 1, 1) becomes (0.8, 0.8, 0.8); any other state restores the stored scale. The object
    /// named "Ivice za Windows" is never scaled.
    /// </summary>
    void AnimateButton(GameObject btn, int Onoff)
    {
        if (btn.name != "Ivice za Windows")
        {
            if (Onoff == 1)
            {

                scaleSave = btn.transform.localScale;
                btn.transform.localScale = scaleSave * 0.8f;
            }
            else
            {
                btn.transform.localScale = scaleSave;
            }
        }

    }

    /// <summary>
    /// Returns the main-menu object under a screen point, or null. Nothing is hit while the ad's
    /// animOut flag is set, and layer 12 objects block input. While the heart panel is open, a hit
    /// on anything other than buyLife, or no hit at all, closes the panel; a hit object is still
    /// returned, so the tap can act on it.
    /// </summary>
    GameObject RaycastFunct(Vector3 v)
    {
        if (NewPlayAdsAds.activeObject.animOut)
        {
            return null;
        }
        // Casts from the "Main Camera" object and reaches at most 500 units.
        Ray ray = GameObject.Find("Main Camera").GetComponent<Camera>().ScreenPointToRay(v + Vector3.forward * 10);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 500.0f))
        {
            // A layer 12 object stops the tap here, before the heart panel check, so the panel
            // stays open.
            if (hit.transform.gameObject.layer == 12)
            {
                return null;
            }
            if (kupovinaSrca && hit.transform.name != "buyLife")
            {

                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1.0f;
                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1.0f;
                GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
                kupovinaSrca = false;
            }
            return hit.transform.gameObject;
        }
        else
        {
            if (kupovinaSrca)
            {

                kupovinaSrca = false;
                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed = -1.0f;
                GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime = 1.0f;
                GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
            }
            return null;

        }
    }

    /// <summary>
    /// True from a picker press until the pointer moves 40 pixels; a release can select a flag only
    /// while it holds.
    /// </summary>
    bool startMov;

    /// <summary>
    /// Picker version of the raycast. It casts through "Cameralanguage" up to 500 units and returns
    /// whatever it hits, with no layer filter and no panel closing; Update applies the layer 11
    /// check itself.
    /// </summary>
    GameObject RaycastFunct2(Vector3 v)
    {
        if (NewPlayAdsAds.activeObject.animOut)
        {
            return null;
        }
        Ray ray = GameObject.Find("Cameralanguage").GetComponent<Camera>().ScreenPointToRay(v + Vector3.forward * 10);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 500.0f))
        {
            return hit.transform.gameObject;

        }
        else
        {

            return null;
        }
    }
    /// <summary>
    /// The flag list that Update scrolls between y −2 and 23.
    /// </summary>
    GameObject languageHolder;
    /// <summary>
    /// The number of fade coroutines finished in the current story. PustiPricu resets it, and both
    /// story coroutines wait for it to reach 7.
    /// </summary>
    int cekanje;
    string user;
    string mail;
    string whatToBe;
    /// <summary>
    /// The picker's scroll step in world units per frame, which also carries the momentum after
    /// release.
    /// </summary>
    float forceY = 0.0f;
    /// <summary>
    /// The last pointer height in pixels, used to measure the drag threshold and each frame's
    /// movement.
    /// </summary>
    float startY = 0.0f;
    /// <summary>
    /// Set when a press becomes a drag and cleared when the list hits a limit.
    /// </summary>
    bool moving = false;

    /// <summary>
    /// True while the heart purchase panel is open. Every closing path plays the panel clip
    /// backward and clears it.
    /// </summary>
    bool kupovinaSrca = false;
}
