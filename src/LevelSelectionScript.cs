/*
 * Applies the reward for a finished in-app purchase on the level selection screen, keyed by the
 * identifier string passed to AnimInApp. Coin packs report the sale through
 * ServerManager.activeObject.AddInApp with the identifier, coin amount, price and a store label.
 * They then play a particle burst on the scene object "coins partikli" and credit the coins
 * locally with CoinManager.AddCoinsNoServer. Some packs and the "RemoveAds" id store a RemoveAds
 * flag in PlayerPrefs, and "Levels" writes unlock and star keys for worlds 2 to 10 and updates
 * scene objects. Identifiers are compared exactly and case-sensitively and all differ, so at most
 * one branch runs and an unknown id changes nothing.
 */
using UnityEngine;



    public partial class LevelSelectionScript : MonoBehaviour
    {
       
        

        private bool inAppOut;
       
        private Rigidbody glavaZaAnimiranje;
        private GameObject levelInformationHolder;
        public Sprite selectedIndicator;
        public Sprite notSelectedIndicator;
        private GameObject worldsHolder, selectedWorld;
        private int numberOfWorld;
        private int numberOfLevel;
        private Animator anim;
        private bool userScrolControl = true;
        private GameObject leteciTanjir;
        public Sprite[] starsSprites;
        private float rightEdge = -9f, leftEdge = 1f;
        private bool InsideWorld;
        public GameObject introUno;
        private float previousX, forceX;
		private bool infoOZivotima;
		private bool moveWithForce;
        private bool isClicked;
        private float aspectRatio;
        private int currentWorld;
        private GameObject  SpaceHolder;
        private GameObject NivoiHolder;
        private bool levelInfoOut;
        /// <summary>
        /// These public fields have initializers, so the 0.04 second defaults hold only until a
        /// value serialized in the Inspector replaces them.
        /// </summary>
        public float pauzaIzmedjuLoadingaEnter=0.04f;
        public float pauzaIzmedjuLoadingaExit=0.04f;
         /// <summary>
         /// Static, so one value is shared by every instance of the script and stays across scene
         /// loads while the app runs; it starts at -1.
         /// </summary>
         public static  int loadSvetUcitavanje=-1;
        public int animiranjeOtkljucavanja = -1;
        private bool LoadingActive;
        public GameObject loadingStuff;
        public Sprite[] tipoviIgara;
        public int totalStars;
        public int totalStars1;
        public int totalStars2;
        public int totalStars3;
        public int totalStars4;
        public int totalStars5;
        public int totalStars6;
        public int totalStars7;
        public int totalStars8;
        public int totalStars9;
        public int totalStars10;
        public int[] starsWorld1;
        public int[] starsWorld2;
        public int[] starsWorld3;
        public int[] starsWorld4;
        public int[] starsWorld5;
        public int[] starsWorld6;
        public int[] starsWorld7;
        public int[] starsWorld8;
        public int[] starsWorld9;
        public int[] starsWorld10;
        private string oldPrev;
        private bool skipDeactive2;
        private bool skipDeactive3;
        private bool skipDeactive4;
        private bool skipDeactive5;
        private bool skipDeactive6;
        private bool skipDeactive7;
        private bool skipDeactive8;
        private bool skipDeactive9;
        private bool skipDeactive10;
        private bool kupovinaSrca;
		/// <summary>
		/// Set to true by the "Levels" branch of AnimInApp, next to the Unlocked key that branch
		/// saves in PlayerPrefs.
		/// </summary>
		private bool sveDozvoljeno;
		private bool Dozvoljeno2;
		private bool Dozvoljeno3;
		private bool Dozvoljeno4;
		private bool Dozvoljeno5;
		private bool Dozvoljeno6;
		private bool Dozvoljeno7;
		private bool Dozvoljeno8;
		private bool Dozvoljeno9;
		private bool Dozvoljeno10;


		/// <summary>
		/// AnimInApp does not go through these references: it finds map objects by the scene names
		/// "Mapa Svetovi_N" with GameObject.Find.
		/// </summary>
		public GameObject MapaSvetovi_1;
		public GameObject MapaSvetovi_2;
		public GameObject MapaSvetovi_3;
		public GameObject MapaSvetovi_4;
		public GameObject MapaSvetovi_5;
		public GameObject MapaSvetovi_6;
		public GameObject MapaSvetovi_7;
		public GameObject MapaSvetovi_8;
		public GameObject MapaSvetovi_9;
		public GameObject MapaSvetovi_10;

		public static bool onPauseExit;

		public static bool aktivanNastavi;


        private bool nastavi1;
        private bool nastavi2;
        private System.Collections.Generic.List<int> toUnlock;
        private GameObject clickedOn;
        private Vector3 scaleSave;
        private float startX;
       

        /// <summary>
        /// Every branch that touches the scene uses GameObject.Find, which returns only active
        /// objects. Outside the guarded lookups in "Levels", the result is used with no null check,
        /// so the named objects must be active when this runs. In coin branches the sale is
        /// reported first, then particles are emitted, then coins are credited.
        /// </summary>
        void AnimInApp(string what)
        {
            // Store label for the plain and "sweet" packs. The other store groups further down
            // pass their own literal labels instead of this variable.
            string analitika = "Android";

            if (what == "RemoveAds")
            {
                // The flag is written and saved before the scene lookups, so it is already stored
                // if finding smallBack2 or ButtonRestore fails.
                PlayerPrefs.SetInt("RemoveAds", 1);
                PlayerPrefs.Save();
                GameObject.Find("smallBack2").SetActive(false);
                GameObject.Find("ButtonRestore").SetActive(false);
            }

            // Each coin branch has the same shape. For example, "sweetsmall" reports 600 coins at
            // 1.99, emits 5 particles and credits 600 coins.
            if (what == "sweetsmall")
            {
                ServerManager.activeObject.AddInApp(what, 600, 1.99f, analitika);
                GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
                CoinManager.AddCoinsNoServer(600);
            }

            if (what == "sweetmedium")
            {
                ServerManager.activeObject.AddInApp(what, 1800, 4.99f, analitika);
                GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
                CoinManager.AddCoinsNoServer(1800);
            }

            // "sweetlarge" gives the same 4200 coins at 9.99 as "large", but it also saves
            // RemoveAds as 1. The mega, giga and tera packs below do the same.
            if (what == "sweetlarge")
            {
                ServerManager.activeObject.AddInApp(what, 4200, 9.99f, analitika);
                GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
                CoinManager.AddCoinsNoServer(4200);
                PlayerPrefs.SetInt("RemoveAds", 1);
                PlayerPrefs.Save();
            }

            // The particle count is set per branch and does not depend on the amount: this pack
            // gives 8500 coins but emits 5 particles.
            if (what == "sweetmega")
            {
                ServerManager.activeObject.AddInApp(what, 8500, 19.99f, analitika);
                GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
                CoinManager.AddCoinsNoServer(8500);
                PlayerPrefs.SetInt("RemoveAds", 1);
                PlayerPrefs.Save();
            }
            
            if (what == "sweetgiga")
            {
                ServerManager.activeObject.AddInApp(what, 23000, 49.99f, analitika);
                GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
                CoinManager.AddCoinsNoServer(23000);
                PlayerPrefs.SetInt("RemoveAds", 1);
                PlayerPrefs.Save();

            }
           
            if (what == "sweettera")
            {
                ServerManager.activeObject.AddInApp(what, 46500, 99.99f, analitika);
                GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
                CoinManager.AddCoinsNoServer(46500);
                PlayerPrefs.SetInt("RemoveAds", 1);
                PlayerPrefs.Save();

            }

            // Unlocks all worlds at once. Everything is written to PlayerPrefs first, and the
            // scene objects are changed after that.
            if (what == "Levels")
            {
                // The same key is written again further down, just before the closing Save.
                PlayerPrefs.SetInt("Unlocked", 1);

                // Writes 3 to the unlock key of each world from 10 down to 2. No key for world 1
                // is written here.
                PlayerPrefs.SetInt("world10Unlocked", 3);
				PlayerPrefs.SetInt("world9Unlocked", 3);
				PlayerPrefs.SetInt("world8Unlocked", 3);
				PlayerPrefs.SetInt("world7Unlocked", 3);
				PlayerPrefs.SetInt("world6Unlocked", 3);
				PlayerPrefs.SetInt("world5Unlocked", 3);
				PlayerPrefs.SetInt("world4Unlocked", 3);
				PlayerPrefs.SetInt("world3Unlocked", 3);
				PlayerPrefs.SetInt("world2Unlocked", 3);
                
                // Each first-star key is set to 0 only when it is missing, so star results already
                // earned in a world are kept. Each write is saved at once.
                if (!PlayerPrefs.HasKey("world2star1"))
                {
                    PlayerPrefs.SetInt("world2star1", 0);
                    PlayerPrefs.Save();
                }
                if (!PlayerPrefs.HasKey("world3star1"))
                {
                    PlayerPrefs.SetInt("world3star1", 0);
                    PlayerPrefs.Save();
                }
                if (!PlayerPrefs.HasKey("world4star1"))
                {
                    PlayerPrefs.SetInt("world4star1", 0);
                    PlayerPrefs.Save();
                }
                if (!PlayerPrefs.HasKey("world5star1"))
                {
                    PlayerPrefs.SetInt("world5star1", 0);
                    PlayerPrefs.Save();
                }
                if (!PlayerPrefs.HasKey("world6star1"))
                {
                    PlayerPrefs.SetInt("world6star1", 0);
                    PlayerPrefs.Save();
                }
                    if (!PlayerPrefs.HasKey("world7star1"))
                {
                    PlayerPrefs.SetInt("world7star1", 0);
                    PlayerPrefs.Save();
                }
                    if (!PlayerPrefs.HasKey("world8star1"))
                {
                    PlayerPrefs.SetInt("world8star1", 0);
                    PlayerPrefs.Save();
                }
                    if (!PlayerPrefs.HasKey("world9star1"))
                {
                    PlayerPrefs.SetInt("world9star1", 0);
                    PlayerPrefs.Save();
                }
                    if (!PlayerPrefs.HasKey("world10star1"))
                {
                    PlayerPrefs.SetInt("world10star1", 0);
                    PlayerPrefs.Save();
                }
                
                // The in-memory flag is set only after every PlayerPrefs write above has run.
                sveDozvoljeno = true;
                PlayerPrefs.SetInt("Unlocked", 1);

                PlayerPrefs.Save();
                // These lookups are null-checked because Find returns null for an object that is
                // inactive or absent, such as a button whose parent is already hidden. A found
                // button has its parent deactivated, not the button alone.
                if(GameObject.Find("UnlockLevels2")!=null)
                GameObject.Find("UnlockLevels2").transform.parent.gameObject.SetActive(false);

                if (GameObject.Find("UnlockLevels") != null)
                    GameObject.Find("UnlockLevels").transform.parent.gameObject.SetActive(false);
               
                if (GameObject.Find("UnlockLevels3") != null)
                    GameObject.Find("UnlockLevels3").transform.parent.gameObject.SetActive(false);
               
                if (GameObject.Find("UnlockLevels4") != null)
			   GameObject.Find("UnlockLevels4").transform.parent.gameObject.SetActive(false);

                if (GameObject.Find("UnlockLevels5") != null)
                    GameObject.Find("UnlockLevels5").transform.parent.gameObject.SetActive(false);

                if (GameObject.Find("UnlockLevels6") != null)
			    GameObject.Find("UnlockLevels6").transform.parent.gameObject.SetActive(false);

                if (GameObject.Find("UnlockLevels7") != null)
			   GameObject.Find("UnlockLevels7").transform.parent.gameObject.SetActive(false);

                if (GameObject.Find("UnlockLevels8") != null)
			    GameObject.Find("UnlockLevels8").transform.parent.gameObject.SetActive(false);

                if (GameObject.Find("UnlockLevels9") != null)
			    GameObject.Find("UnlockLevels9").transform.parent.gameObject.SetActive(false);

                if (GameObject.Find("UnlockLevels10") != null)
			    GameObject.Find("UnlockLevels10").transform.parent.gameObject.SetActive(false);
                
                // Sets the child "Mapa zakljucana planeta" to unit scale under map objects 3
                // through 10. These lookups have no null check, so each map object must be active.
                // FindChild looks the child up by name under that transform only.
                GameObject.Find("Mapa Svetovi_3").transform.FindChild("Mapa zakljucana planeta").localScale = Vector3.one;
				GameObject.Find("Mapa Svetovi_4").transform.FindChild("Mapa zakljucana planeta").localScale = Vector3.one;
				GameObject.Find("Mapa Svetovi_5").transform.FindChild("Mapa zakljucana planeta").localScale = Vector3.one;
				GameObject.Find("Mapa Svetovi_6").transform.FindChild("Mapa zakljucana planeta").localScale = Vector3.one;
				GameObject.Find("Mapa Svetovi_7").transform.FindChild("Mapa zakljucana planeta").localScale = Vector3.one;
				GameObject.Find("Mapa Svetovi_8").transform.FindChild("Mapa zakljucana planeta").localScale = Vector3.one;
				GameObject.Find("Mapa Svetovi_9").transform.FindChild("Mapa zakljucana planeta").localScale = Vector3.one;
				GameObject.Find("Mapa Svetovi_10").transform.FindChild("Mapa zakljucana planeta").localScale = Vector3.one;
			}

            // These three ids report with a literal label. All three emit 5 particles, and none of
            // them sets RemoveAds, not even the large one.
            if (what == "SweetsMania.Small")
            {
                ServerManager.activeObject.AddInApp(what, 600, 1.99f, "Android");
                GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
                CoinManager.AddCoinsNoServer(600);
            }

            if (what == "SweetsMania.Medium")
            {
                ServerManager.activeObject.AddInApp(what, 1800, 4.99f, "Android");
                GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
                CoinManager.AddCoinsNoServer(1800);
            }
            if (what == "SweetsMania.Large")
            {
                ServerManager.activeObject.AddInApp(what, 4200, 9.99f, "Android");
                GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
                CoinManager.AddCoinsNoServer(4200);
            }
            // The plain tiers use the local label with 5, 10 and 20 particles for 600, 1800 and
            // 4200 coins.
            if (what == "small")
            {
                ServerManager.activeObject.AddInApp(what, 600, 1.99f, analitika);
                GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
                CoinManager.AddCoinsNoServer(600);
            }
            
            if (what == "medium")
            {
                ServerManager.activeObject.AddInApp(what, 1800, 4.99f, analitika);
                GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(10);
                CoinManager.AddCoinsNoServer(1800);
            }
            
            if (what == "large")
            {
                ServerManager.activeObject.AddInApp(what, 4200, 9.99f, analitika);
                GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(20);
                CoinManager.AddCoinsNoServer(4200);
            }


            // The order of the branches has no effect because the ids are distinct. The matching
            // medium and large ids of this group come further down, after another group.
            if (what == "sweets.small")
            {
                ServerManager.activeObject.AddInApp(what, 600, 1.99f, "Yandex");
                GameObject.Find("coins partikli").GetComponent<ParticleSystem>().Emit(5);
                CoinManager.AddCoinsNoServer(600);
            }


            // The coin figure appears three times in each of these branches: in the id, in the
            // amount reported to AddInApp and in the local credit. All three are equal here.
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
            // Last store group. Like every small, medium and large tier above, it gives 600, 1800
            // or 4200 coins at 1.99, 4.99 or 9.99.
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

    }
