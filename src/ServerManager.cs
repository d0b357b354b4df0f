/*
 * Keeps a player's profile, coin balance, level stars and high scores in step between PlayerPrefs
 * and a web server, using GET requests whose XML replies have a first child carrying a status
 * attribute and, on "YES", a second child carrying data attributes. Login runs Login, then
 * LoginFinished, then isRegisterCoroutine. That leads to StartInfo, to a keep-progress choice, or
 * to Register, RegisterCallback and RegisterCoroutine, which ends in StartInfo or StartInfoLocal.
 * The steps share static state: userID, the profile strings, serverReady and syncInProgres.
 * Progress and coin changes that the server has not confirmed stay in the PlayerPrefs keys
 * "oldProgress" and "coinsToAdd" and are sent again later. Two coroutine variants also test
 * internet reachability with a 0.7 second timeout.
 */
using System;
using System.Xml.Linq;
using System.Net;
using System.Linq;
using System.Linq.Expressions;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Awake takes the FacebookManager from the same transform, and every profile request goes through
/// that component.
/// </summary>
public class ServerManager : MonoBehaviour
{
 
	public static bool connected;
	public static bool busy;
	/// <summary>
	/// Set in Awake to the instance that awoke last; CheckStarVadility queues its corrections
	/// through it.
	/// </summary>
	public static ServerManager activeObject;
	private FacebookManager fbManager;
	/// <summary>
	/// "-1" and the empty string set by LogOut both mean no user: AddCoins, AddInApp and
	/// SetProgress send nothing while userID holds either value.
	/// </summary>
	public static string userID = "-1";
	public static string firstName = "-1";
	public static string lastName = "-1";
	public static string country = "-1";
	public static string birthDay = "0000-00-00";
	public static string username = "-1";
	public static Texture2D userPic;

	/// <summary>
	/// Written only by RegisterCallback from the location or hometown entry; no shown code reads it
	/// back.
	/// </summary>
	Dictionary<string, object> locationData;
	string locationText;

	/// <summary>
	/// Server coin count stored by isRegisterCoroutine; it is applied only if KeepServerProgres is
	/// chosen.
	/// </summary>
	private int testCoins;
	/// <summary>
	/// True when local progress should overwrite the server; RegisterCoroutine reads it to pick
	/// StartInfoLocal over StartInfo, then resets it.
	/// </summary>
	private bool uploadFromLocal;
	/// <summary>
	/// Set once progress has been pulled from or pushed to the server, and cleared by LogOut;
	/// resume syncing and AddInApp only run while it is true.
	/// </summary>
	public static bool serverReady;



	void Awake() {
		fbManager = this.transform.GetComponent<FacebookManager>();
		activeObject = this;
	}

	/// <summary>
	/// Unity passes status false when the app resumes, so syncing happens on resume and is skipped
	/// during GameScene.
	/// </summary>
	void OnApplicationPause(bool status) {

		if (!status) {
			Debug.Log("OnApplicationPause");

			if (serverReady) {
				Debug.Log("sync levlsPayse");
				if(Application.loadedLevelName != "GameScene"){
					Debug.Log("sync levlscall");
					StartCoroutine ("SyncStars");
				}
			}



		}
	}
	private int coinsToAdd;
	/// <summary>
	/// Sends any pending "oldProgress" first, and waits one frame before flushing coins; that
	/// upload restarts SyncStars when the server accepts it. With nothing pending, it pulls server
	/// progress instead.
	/// </summary>
	IEnumerator SyncStars() {
		Debug.Log("sync levls");
		if(PlayerPrefs.HasKey("oldProgress")) {
			StartCoroutine ("UpdateOldProgressToServer");
			yield return null;
			AddCoins (0);

		} else {
			// Yielding on the started coroutine waits until StartInfo has rewritten PlayerPrefs
			// before the map reloads its stars.
			yield return StartCoroutine ("StartInfo");
			if(Application.loadedLevelName == "MAPA scena") {
				LoadMoreStars ();
			}
		}
	}

	/// <summary>
	/// Sends "LoadStars" to the main camera only on the map scene, so calls from other scenes do
	/// nothing.
	/// </summary>
	private void LoadMoreStars() {
		if(Application.loadedLevelName == "MAPA scena") {
			Debug.Log("sync LoadStars");
			Camera.main.SendMessage ("LoadStars");
		}
	}

	/// <summary>
	/// Clears the auto-login and registration flags and empties userID, so AddCoins, AddInApp and
	/// SetProgress stop sending until the next login.
	/// </summary>
	public void LogOut() {
		if (FB.IsLoggedIn) {
			Camera.main.transform.SendMessage("UpaliLogin");
			PlayerPrefs.DeleteKey("autoLogin");
			PlayerPrefs.DeleteKey ("registered");
			PlayerPrefs.Save ();
			serverReady = false;
			userID = string.Empty;
			FB.Logout();
		}

	}

	/// <summary>
	/// Requests the profile; registration continues in RegisterCallback.
	/// </summary>
	private void Register() {

		fbManager.GetUserInfo(RegisterCallback);

	}

	/// <summary>
	/// Resets the profile fields to placeholders, then fills them from the reply. Any exception
	/// inside the try keeps the placeholders that were set so far and still goes on to
	/// registration. Reading "id" sits outside the try, so a reply without it throws before
	/// registering.
	/// </summary>
	private void RegisterCallback(Dictionary<string, object> rezultati, bool uspeh) {
		if(uspeh) {
			firstName = "error";
			lastName = "error";
			birthDay = "0000-00-00";
			country = "World";

			userID = rezultati["id"].ToString 	();
			try {
				
				if(rezultati.ContainsKey("first_name")) firstName = rezultati["first_name"].ToString 	();
				if(rezultati.ContainsKey("last_name")) lastName = rezultati["last_name"].ToString 	();

				bool locationFound = false;
				// The location entry wins over hometown, and country takes that entry's "name";
				// with neither present, country stays "World".
				if(rezultati.ContainsKey("location") && rezultati["location"] != null) {
					locationFound = true;
					locationText = rezultati ["location"].ToString ();
					locationData = rezultati ["location"] as Dictionary<string, object>;
					country = (rezultati["location"] as Dictionary<string, object>)["name"].ToString 	();
				}

				if(!locationFound) {
					if(rezultati.ContainsKey("hometown") ) {
						if(rezultati["hometown"] != null) {
							locationText = rezultati ["hometown"].ToString ();
							locationData = rezultati ["hometown"] as Dictionary<string, object>;
							country = (rezultati["hometown"] as Dictionary<string, object>)["name"].ToString 	();
						}
						else {
							country = "World";
						}

					}
					else {
						country = "World";
					}
				}

				// Splits on '/' and reorders parts 0/1/2 as 2-0-1, so "a/b/c" becomes "c-a-b",
				// which matches the "0000-00-00" layout when the input is month/day/year.
				if (rezultati.ContainsKey("birthday") ) {
					if(rezultati["birthday"] != null) 
						birthDay = rezultati["birthday"].ToString().Split('/')[2] + "-" + rezultati["birthday"].ToString().Split('/')[0] + "-" + rezultati["birthday"].ToString().Split('/')[1];
					else birthDay = "0000-00-00";
				}
				else birthDay = "0000-00-00";
			}
			catch{ }

			StartCoroutine ("RegisterCoroutine");
		}
	}


	/// <summary>
	/// Counts AddCoinsCoroutine starts.
	/// </summary>
	public static int cnt;
	/// <summary>
	/// Raised by LoginFinished and lowered when a sync path ends, whether it succeeds or fails.
	/// </summary>
	public static bool syncInProgres;

	/// <summary>
	/// Chosen when local progress should win: the server record is reset, then the player registers
	/// again with uploadFromLocal set.
	/// </summary>
	public void KeepLocalProgres() {
		StartCoroutine ("deleteServerProgres");
	}


	/// <summary>
	/// The reset reply is not inspected; registration proceeds whether or not the request
	/// succeeded.
	/// </summary>
	IEnumerator deleteServerProgres() {
		yield return null;
		// The random "d" value, 0 to 555554 since Random.Range excludes its int maximum, makes
		// each request URL differ from the previous one.
		string url = "https://game-server.example/SweetMania/resetPlayer.php?fbId=" + userID + "&d=" + UnityEngine.Random.Range (0, 555555);
		WWW www = new WWW(url);
		yield return www;
		uploadFromLocal = true;
		Register ();
	}

	/// <summary>
	/// Chosen when server progress should win: coins come from the server, local stars and high
	/// scores for worlds 1 to 10 and levels 1 to 20 are deleted, and StartInfo refills them.
	/// </summary>
	public void KeepServerProgres() {
		CoinManager.SetCoins (testCoins, false);
		for (int i = 1; i <= 10; i++) {
			for (int j = 1; j <= 20; j++) {
				if(PlayerPrefs.HasKey("world" + i + "star" + j)) {
					PlayerPrefs.DeleteKey ("world" + i + "star" + j);
					PlayerPrefs.DeleteKey ("HighScoreW" + i + "L" + j);
				}
			}
		}
		Debug.Log("KeepServerProgres");
		StartCoroutine ("StartInfo");
	}

	/// <summary>
	/// Asks whether the user is already known to the server. "YES" loads the stored profile and
	/// coins. Any other status either wipes a previously registered device or marks local progress
	/// for upload, then registers.
	/// </summary>
	IEnumerator isRegisterCoroutine() {
		Debug.Log("izRegisterSTart");
		yield return null;
		string url = "https://game-server.example/SweetMania/isRegister.php?fbId=" + userID + "&d=" + UnityEngine.Random.Range (0, 555555);
		WWW www = new WWW(url);
		yield return www;
		if(string.IsNullOrEmpty(www.error)) {
			Debug.Log("registerOk");
			// TrimStart removes leading whitespace, which XElement.Parse would otherwise reject.
			XElement xmlNov = XElement.Parse (www.text.TrimStart());
			IEnumerable<XElement> xmls = xmlNov.Elements ();
			if(xmls.ElementAt	(0).Attribute ("status").Value == "YES") {
				Debug.Log("registerYEs");
				firstName = xmls.ElementAt	(1).Attribute ("firstName").Value;
				lastName = xmls.ElementAt	(1).Attribute ("lastName").Value;
				username = xmls.ElementAt	(1).Attribute ("username").Value;
				country = xmls.ElementAt	(1).Attribute ("country").Value;
				testCoins = int.Parse	(xmls.ElementAt	(1).Attribute ("coins").Value);
				birthDay = xmls.ElementAt	(1).Attribute ("birthday").Value;


				// Local stars exist but this device never registered, so the player is shown the
				// keep-progress choice instead of syncing. The choice continues in
				// KeepLocalProgres or KeepServerProgres.
				if(PlayerPrefs.HasKey ("world1star1") && !PlayerPrefs.HasKey ("registered")) {
					GameObject.Find ("keepProgres").Animator().Play("Inapp izlazi");
					Camera.main.transform.SendMessage("keepProgressOut");
				}
				else {
					Debug.Log("StartInfo11");
					StartCoroutine ("StartInfo");
					// Moves the daily-reward timestamp from the "-1" key used before login to a
					// key for this user.
					PlayerPrefs.DeleteKey ("LastDailyRewards-1");
					PlayerPrefs.SetString ("LastDailyRewards" + userID, NotificationManager.serverNow.ToString());


				}
				PlayerPrefs.SetInt ("registered", 1);


			}
			else {
				Debug.Log("registerNo");
				// A device that registered before but is unknown to the server loses all
				// PlayerPrefs. Coins reset to 300, and the language choice and daily reward key
				// are written back.
				if (PlayerPrefs.HasKey ("registered")) {
					Debug.Log (333333);
					PlayerPrefs.DeleteAll ();
					CoinManager.coins = 300;
					PlayerPrefs.DeleteKey ("LastDailyRewards-1");
					PlayerPrefs.SetString ("LastDailyRewards" + userID, NotificationManager.serverNow.ToString());
					PlayerPrefs.SetString ("choosenLanguage", LanguageManager.chosenLanguage);
					// 60 * (24 * 60 + 1) evaluates to 86460.
					GameObject.Find ("LifeManager").GetComponent<NotificationManager> ().SendNotification (LanguageManager.dailyRewardText, 60 * (24 * 60 + 1));





				}
				else {
					// A device that never registered keeps its local progress, and
					// RegisterCoroutine will upload it.
					uploadFromLocal = true;

				}
				PlayerPrefs.Save ();			
				Register ();
			}
		}
		else {
			// A network error ends the sync and hides the busy screen without registering.
			syncInProgres = false;
			GameObject.Find ("busyScreen").Animator().Play("Inapp izlazi 0", 0, 1);
			SystemMessaging.Show.RegularMessage("Strange Error!");
		}

	}


	/// <summary>
	/// Registers using the profile fields and the current coin balance, then adopts the profile and
	/// coins the server returns. Either failure path logs out.
	/// </summary>
	IEnumerator RegisterCoroutine()	{
		yield return null;
		// Only the name, username and country values are URL-escaped; birthDay and coins are
		// inserted as they are.
		string url = "https://game-server.example/SweetMania/register.php?fbId=" + userID + "&firstName=" + WWW.EscapeURL(firstName) + "&lastName=" + WWW.EscapeURL(lastName) + "&username=" + WWW.EscapeURL(username) +  "&country=" + WWW.EscapeURL(country) + "&birthday=" + birthDay + "&coins=" + CoinManager.coins +"&d=" + 	UnityEngine.Random.Range (0, 555555);
		WWW www = new WWW(url);
		yield return www;
		if(string.IsNullOrEmpty(www.error)) {
				XElement xmlNov = XElement.Parse (www.text.TrimStart());
				IEnumerable<XElement> xmls = xmlNov.Elements ();
				if(xmls.ElementAt (0).Attribute ("status").Value == "YES") {
					firstName = xmls.ElementAt (1).Attribute ("firstName").Value;
					lastName = xmls.ElementAt (1).Attribute ("lastName").Value;
					username = xmls.ElementAt (1).Attribute ("username").Value;
					country = xmls.ElementAt (1).Attribute ("country").Value;
					CoinManager.SetCoins(xmls.ElementAt (1).Attribute ("coins").Value);
					birthDay = xmls.ElementAt (1).Attribute ("birthday").Value;


					SystemMessaging.Show.RegularMessage("User Registered!");
					PlayerPrefs.SetInt ("registered", 1);
					PlayerPrefs.SetString ("LastDailyRewards" + userID, NotificationManager.serverNow.ToString());

					PlayerPrefs.Save ();
					// uploadFromLocal decides the direction of the first sync: pull with
					// StartInfo, or push with StartInfoLocal.
					if(!uploadFromLocal) {
						Debug.Log ("StartInfo");
						StartCoroutine ("StartInfo");
					} else {
						SystemMessaging.Show.RegularMessage("LocalProgres");
						Debug.Log("StartInfoLocal");
						uploadFromLocal = false;
						StartCoroutine("StartInfoLocal");
					}

				} else {
				GameObject.Find ("busyScreen").Animator().Play("Inapp izlazi 0", 0, 1);
					SystemMessaging.Show.RegularMessage("Cannot Register User");
					LogOut();
				}
		} else {
			GameObject.Find ("busyScreen").Animator().Play("Inapp izlazi 0", 0, 1);
			SystemMessaging.Show.RegularMessage("Problem Registering User");
			LogOut();
		}
	}

	/// <summary>
	/// Uploads every local level that has a star key in one request, then marks the server ready.
	/// The response is not inspected.
	/// </summary>
	IEnumerator StartInfoLocal()	{
		string[] values = new string[3];
		values [0] = "level=";
		values [1] = "star=";
		values [2] = "score=";
		for (int i = 1; i <= 10; i++) {
			for (int j = 1; j <= 20; j++) {
				if(PlayerPrefs.HasKey("world" + i + "star" + j)) {
					// Levels are numbered across worlds as 20 * (world - 1) + level, so world 3
					// level 5 is sent as 45.
					values [0] += (20 * (i - 1) + j) + ";";
					values [1] += (PlayerPrefs.GetInt ("world" + i + "star" + j)) + ";";
					values [2] += (PlayerPrefs.GetInt ("HighScoreW" + i + "L" + j)) + ";";
				}
			}
		}
		// Drops the trailing ';', so "level=1;2;" becomes "level=1;2". With no star keys, it
		// removes the '=' instead, giving "level".
		values [0] = values[0].Remove (values[0].Length - 1);
		values [1] = values[1].Remove (values[1].Length - 1);
		values [2] = values[2].Remove (values[2].Length - 1);
		string value = values[0] + "&" + values[1] + "&" + values[2];
		yield return null;
		string url = "https://game-server.example/SweetMania/setScoreAndProgress.php?fbId=" + userID + "&" + value+"&d="	+ 	UnityEngine.Random.Range	(0, 555555);
		WWW www = new WWW(url);
		yield return www;
		serverReady = true;
		syncInProgres = false;
		GameObject.Find ("busyScreen").Animator().Play("Inapp izlazi 0", 0, 1);
	}

	/// <summary>
	/// Pulls server progress into PlayerPrefs. If "oldProgress" is still pending, it uploads that
	/// and flushes coins instead of reading the reply. Whatever the outcome, the busy screen is
	/// hidden and syncInProgres is cleared at the end.
	/// </summary>
	IEnumerator StartInfo()	{
		yield return null;
		string url = "https://game-server.example/SweetMania/startInfo.php?fbId=" + userID+"&d="	+ 	UnityEngine.Random.Range	(0, 555555);
		WWW www = new WWW(url);
		yield return www;
		Debug.Log("dadada");
		if(string.IsNullOrEmpty(www.error)) {
			if(PlayerPrefs.HasKey("oldProgress")) {
				StartCoroutine ("UpdateOldProgressToServer");
				AddCoins (0);
			} else {
				Debug.Log("finito start");
				XElement xmlNov = XElement.Parse (www.text.TrimStart());
				IEnumerable<XElement> xmls = xmlNov.Elements ();

				// Clears local stars, high scores and unlock flags for worlds 1 to 10 before the
				// status is checked, so a reply that is not "YES" leaves them cleared.
				for(int i = 1; i <= 10; i++) {
					for(int j = 1; j <= 20; j++) {
						if(PlayerPrefs.HasKey("world" + i + "star" + j)) {
							PlayerPrefs.DeleteKey ("world" + i + "star" + j);
							PlayerPrefs.DeleteKey ("HighScoreW" + i + "L" + j);
						}
					}
					PlayerPrefs.DeleteKey("world" + i + "UnlockedMoreStars");
					PlayerPrefs.DeleteKey("world" + i + "Unlocked");
					PlayerPrefs.DeleteKey("SvetOtkljucan" + i);
				}

				if(xmls.ElementAt (0).Attribute ("status").Value == "YES"	)	{
					Debug.Log(xmls.ElementAt (0).Attribute ("status"));
					int world = 1;
					int counter = 0;
					Debug.Log(xmls.Count ());
					// Starts at 1 because element 0 is the status node.
					for(int i = 1; i < xmls.Count(); i++) {
						int stars = int.Parse	(xmls.ElementAt (i).Attribute ("stars").Value);
						int level = int.Parse	(xmls.ElementAt (i).Attribute ("level").Value);
						int score = int.Parse	(xmls.ElementAt (i).Attribute ("score").Value);
						// Counts consecutive starred rows in the current world. For example, rows
						// for levels 1 to 20 with stars bring counter to 20. The row for level 21
						// then falls into the next branch, which sets "world1UnlockedMoreStars",
						// restarts counter at 1 and moves to world 2. world advances by only one
						// per change, whatever the level jump.
						if(world == (level - 1) / 20 + 1 && stars > 0) {
							counter ++;
						} else if (counter >= 20) {
							PlayerPrefs.SetInt ("world" + world + "UnlockedMoreStars", 1);
							counter = stars > 0 ? 1 : 0;
							world ++;
						} else {
							counter = stars > 0 ? 1 : 0;
							world ++;
						}

						// The first level seen in a world sets that world's "Unlocked" value to 3
						// unless the key already exists.
						if(!PlayerPrefs.HasKey ("world" + ((level - 1) / 20 + 1) + "Unlocked") ) {
							PlayerPrefs.SetInt ("world" + ((level - 1) / 20 + 1) + "Unlocked", 3);
						}

						// Inverse of the level numbering: level 45 gives world (44 / 20) + 1 = 3
						// and level (44 % 20) + 1 = 5.
						PlayerPrefs.SetInt ("world" + ((level - 1) / 20 + 1) + "star" + ((level - 1) % 20 + 1), stars);
						PlayerPrefs.SetInt ("HighScoreW" + ((level - 1) / 20 + 1) + "L" + ((level - 1) % 20 + 1), score);


					}
					// Tutorial flags for world 1 levels 1 to 6 are removed when those levels have
					// no star key, so their tutorials show again.
					if(!PlayerPrefs.HasKey("world1star1")) PlayerPrefs.DeleteKey ("tutorijalNivo1");
					if(!PlayerPrefs.HasKey("world1star2")) PlayerPrefs.DeleteKey ("tutorijalNivo2");
					if(!PlayerPrefs.HasKey("world1star3")) PlayerPrefs.DeleteKey ("tutorijalNivo3");
					if(!PlayerPrefs.HasKey("world1star4")) PlayerPrefs.DeleteKey ("tutorijalNivo4");
					if(!PlayerPrefs.HasKey("world1star5")) PlayerPrefs.DeleteKey ("tutorijalNivo5");
					if(!PlayerPrefs.HasKey("world1star6")) PlayerPrefs.DeleteKey ("tutorijalNivo6");


					if(xmls.Count() == 0 && PlayerPrefs.HasKey("world"+1+"star"+1)) {
						StartCoroutine ("UpdateProgressToServer");
					}

					// Repeats the counter check for the last world, which no following row closes.
					if(counter >= 20) {
						PlayerPrefs.SetInt ("world" + world + "UnlockedMoreStars", 1);
						counter = 0;
						world ++;
					} 


					serverReady = true;
					// Runs before LoadMoreStars so the map displays the corrected stars.
					CheckStarVadility	();
					LoadMoreStars	();
					GameObject.Find ("busyScreen").Animator().Play("Inapp izlazi 0", 0, 1);
					AddCoins(0);
				}
			}



		} else {
			Debug.Log(www.error);
		}
		GameObject.Find ("busyScreen").Animator().Play("Inapp izlazi 0", 0, 1);
		syncInProgres = false;
	}

	/// <summary>
	/// Fills gaps around every starred level. A missing next level is created with 0 stars so it
	/// can be played, and an earlier level with 0 or fewer stars is raised to 1 with score 1000.
	/// Each change is queued to the server through SetProgress.
	/// </summary>
	private void CheckStarVadility() {
		for(int i = 1; i <= 10; i++) {
			for(int j = 1; j <= 20; j++) {
				if(PlayerPrefs.GetInt ("world" + i + "star" + j) > 0) {
					if(!PlayerPrefs.HasKey ("world" + i + "star" + (j + 1)) && j + 1 <= 20) {
						PlayerPrefs.SetInt ("world" + i + "star" + (j + 1), 0);
						// Also sets the tutorial flag named after the starred level when it is one
						// of world 1 levels 1 to 6.
						if(i == 1 && j <= 6) {
							PlayerPrefs.SetInt ("tutorijalNivo" + j, 1);
						}
						activeObject.SetProgress(i, j + 1, 0, 0);
					}
					if (PlayerPrefs.HasKey("world" + i + "star" + (j - 1)) && PlayerPrefs.GetInt ("world" + i + "star" + (j - 1)) <= 0) {
						PlayerPrefs.SetInt ("world" + i + "star" + (j - 1), 1);
						activeObject.SetProgress(i, j - 1, 1, 1000);
					}
				}
			}
		}
	}

	/// <summary>
	/// Sends the accumulated "oldProgress" string. On "YES" the key is removed and SyncStars runs
	/// again, now taking its pull branch; otherwise the same string is stored again for a later
	/// try.
	/// </summary>
	IEnumerator UpdateOldProgressToServer() {
		string value = PlayerPrefs.GetString ("oldProgress");
		string url = "https://game-server.example/SweetMania/setScoreAndProgress.php?fbId=" + userID + "&" + value+"&d="	+ 	UnityEngine.Random.Range	(0, 555555);
		yield return null;
		WWW www = new WWW(url);
		yield return www;

		if(string.IsNullOrEmpty(www.error)) {
			Debug.Log("ok");
			XElement xmlNov = XElement.Parse (www.text.TrimStart());
			IEnumerable<XElement> xmls = xmlNov.Elements ();
			if(xmls.ElementAt (0).Attribute ("status").Value == "YES")	{
				PlayerPrefs.DeleteKey("oldProgress");
				PlayerPrefs.Save();
				Debug.Log("ok1");
				serverReady = true;

				StartCoroutine ("SyncStars");
			} else {
				PlayerPrefs.SetString ("oldProgress", value);
				Debug.Log("nok");
				PlayerPrefs.Save();
			}
		} else {
			Debug.Log("oerrrk");
			PlayerPrefs.SetString ("oldProgress", value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Builds the same level/star/score query as StartInfoLocal. It clears syncInProgres in both
	/// outcomes but hides the busy screen only on success.
	/// </summary>
	IEnumerator UpdateProgressToServer() {
		string[] values = new string[3];
		values [0] = "level=";
		values [1] = "star=";
		values [2] = "score=";
		for(int i = 1; i <= 10; i++) {
			for(int j = 1; j <= 20; j++) {
				if(PlayerPrefs.HasKey("world" + i + "star" + j)) {
					values [0] += (20 * (i - 1) + j) + ";";
					values [1] += (PlayerPrefs.GetInt ("world" + i + "star" + j)) + ";";
					values [2] += (PlayerPrefs.GetInt ("HighScoreW" + i + "L" + j)) + ";";
				}
			}
		}
		values [0] = values[0].Remove (values[0].Length - 1);
		values [1] = values[1].Remove (values[1].Length - 1);
		values [2] = values[2].Remove (values[2].Length - 1);
		string value = values[0] + "&" + values[1] + "&" + values[2];
		string url = "https://game-server.example/SweetMania/setScoreAndProgress.php?fbId=" + userID + "&" + value+"&d="	+ 	UnityEngine.Random.Range	(0, 555555);
		yield return null;
		WWW www = new WWW(url);
		yield return www;

		if(string.IsNullOrEmpty(www.error)) {
			syncInProgres = false;
			GameObject.Find ("busyScreen").Animator().Play("Inapp izlazi 0", 0, 1);
		} else {
		syncInProgres = false;
	}
	}
	/// <summary>
	/// The profile request and the StartInfo and AddCoins calls start together; the latter do not
	/// wait for UserInfoCallback.
	/// </summary>
	public void GetInfo() {
		Debug.Log ("infooo");
		fbManager.GetUserInfo(UserInfoCallback);
		StartCoroutine ("StartInfo");
		AddCoins(0);
	}

	/// <summary>
	/// Adds the pending "coinsToAdd" amount to value; for example, 50 pending plus AddCoins(20)
	/// sends 70. AddCoins(0) only flushes what is pending.
	/// </summary>
	public void AddCoins(int value) {
		if( userID != string.Empty && userID != "-1") {
			coinsToAdd = PlayerPrefs.GetInt ("coinsToAdd");
			StartCoroutine("AddCoinsCoroutine", coinsToAdd + value);
		}
	}

	static public string rez;

	/// <summary>
	/// On "YES" the pending amount is cleared and the server's balance replaces the local one if
	/// they differ. Any other outcome stores the whole amount sent as pending, so it is retried on
	/// the next AddCoins.
	/// </summary>
	IEnumerator AddCoinsCoroutine(int value) {
		cnt ++;
		yield return null;
		string url = "https://game-server.example/SweetMania/addCoins.php?fbId=" + userID + "&coins=" + value +"&d="	+ 	UnityEngine.Random.Range	(0, 555555);
		rez = url;
		WWW www = new WWW(url);
		yield return www;
		if(string.IsNullOrEmpty(www.error)) {
			rez = www.text;
			rez = rez.TrimStart();
			XElement xmlNov = XElement.Parse (rez);
			IEnumerable<XElement> xmls = xmlNov.Elements ();
			if(xmls.ElementAt	(0).Attribute ("status").Value == "YES")	{
				rez = xmls.ElementAt (1).ToString();
				Debug.Log(xmls.ElementAt (1).Attribute ("coins").Value);
				PlayerPrefs.DeleteKey("coinsToAdd");
				
				if(int.Parse(xmls.ElementAt (1).Attribute ("coins").Value) != CoinManager.coins) {
					CoinManager.SetCoins	(int.Parse(xmls.ElementAt (1).Attribute ("coins").Value), false);
				}
			}
			else {
				PlayerPrefs.SetInt("coinsToAdd", value);
				PlayerPrefs.Save();
			}
		} else {
			PlayerPrefs.SetInt("coinsToAdd", value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Packs the arguments into one '|'-joined string because StartCoroutine by name takes a single
	/// parameter; AddInAppCoroutine splits it back into four parts.
	/// </summary>
	public void AddInApp(string nameInApp, int coins, float money, string platform) {
		if( userID != string.Empty && userID != "-1" && serverReady) {
			StartCoroutine("AddInAppCoroutine", nameInApp + "|" + coins + "|" + money + "|" + platform);
		}
	}



	/// <summary>
	/// Same as the float overload, but money arrives as text.
	/// </summary>
	public void AddInApp(string nameInApp, int coins, string money, string platform) {
		if( userID != string.Empty && userID != "-1" && serverReady) {
			StartCoroutine("AddInAppCoroutine", nameInApp + "|" + coins + "|" + money + "|" + platform);
		}
	}


	/// <summary>
	/// Only the money part is URL-escaped. On "YES" it flushes pending coins and adopts the server
	/// balance; a failure is not retried.
	/// </summary>
	IEnumerator AddInAppCoroutine(string value) {
		yield return null;
		string[] values = value.Split('|');
		string url = "https://game-server.example/SweetMania/addInApp.php?fbId=" + userID + "&nameInApp=" + values [0] + "&coins=" + values [1] + "&money=" + WWW.EscapeURL(values [2]) + "&platform=" + values [3]+"&d="	+ 	UnityEngine.Random.Range	(0, 555555);
		WWW www = new WWW(url);
		yield return www;
		if(string.IsNullOrEmpty(www.error)) {
			XElement xmlNov = XElement.Parse (www.text.TrimStart());
			IEnumerable<XElement> xmls = xmlNov.Elements ();
			if(xmls.ElementAt	(0).Attribute ("status").Value == "YES")	{
				rez = xmls.ElementAt (1).ToString();
				Debug.Log(xmls.ElementAt (1).Attribute ("coins").Value);
				AddCoins(0);
				
				if(int.Parse(xmls.ElementAt (1).Attribute ("coins").Value) != CoinManager.coins) {
					CoinManager.SetCoins	(int.Parse(xmls.ElementAt (1).Attribute ("coins").Value), false);
				}
			}

		}
	}

	/// <summary>
	/// Appends one level result to the pending "oldProgress" string and saves it before sending, so
	/// it survives a failed request or a quit. For example, pending
	/// "level=3&amp;star=2&amp;score=500" plus world 1 level 4 with 3 stars and score 900 becomes
	/// "level=3;4&amp;star=2;3&amp;score=500;900".
	/// </summary>
	public void SetProgress (int world, int level, int stars, int score) {
		if( userID != string.Empty && userID != "-1") {
			string[] values = new string[3];
			values [0] = "level=";
			values [1] = "star=";
			values [2] = "score=";
			string value;
			if(PlayerPrefs.HasKey("oldProgress")) {
				values = PlayerPrefs.GetString ("oldProgress").Split('&');
				value = values [0] + ";" + ((world - 1) * 20 + level) + "&" + values [1] + ";" + stars + "&" + values [2] + ";" + score;
			} else {
				value = values [0] + ((world - 1) * 20 + level) + "&" + values [1] + stars + "&" + values [2] + score;
			}

			PlayerPrefs.SetString ("oldProgress", value);
			PlayerPrefs.Save ();
			StartCoroutine("SetProgressCoroutine", value);
		}
	}

	/// <summary>
	/// Sends the whole accumulated string. A "YES" reply removes the pending key, and any other
	/// outcome keeps it for the next SetProgress or sync.
	/// </summary>
	IEnumerator SetProgressCoroutine(string value) {
		yield return null;
		string url = "https://game-server.example/SweetMania/setScoreAndProgress.php?fbId=" + userID + "&" + value+"&d="	+ 	UnityEngine.Random.Range	(0, 555555);
		WWW www = new WWW(url);
		yield return www;

		if(string.IsNullOrEmpty(www.error)) {
			XElement xmlNov = XElement.Parse (www.text.TrimStart());
			IEnumerable<XElement> xmls = xmlNov.Elements ();
			if(xmls.ElementAt (0).Attribute ("status").Value == "YES")	{
				PlayerPrefs.DeleteKey("oldProgress");
			} else {
				PlayerPrefs.SetString ("oldProgress", value);
				PlayerPrefs.Save();
			}
		} else {
			PlayerPrefs.SetString ("oldProgress", value);
			PlayerPrefs.Save();
		}
	}


	public void GetRequests() {
		fbManager.GetAppRequests();
	}

	public void FriendIDsPlaying() {
		fbManager.GetFriendsIDThatPlayTheGame(FriendsPlayingCallback);
	}

	public void InviteFriends() {
		fbManager.InviteFriends ();
	}

	private void FriendsPlayingCallback(string rezultati, bool uspeh) {
	}


	/// <summary>
	/// The picture for "me" arrives in pictureSetter, which shows it on the "polje" object and
	/// enables that object's renderer.
	/// </summary>
	public void GetUserPicture() {
		fbManager.GetPicture ("me", pictureSetter);
	}

	public void pictureSetter(Texture2D slika, bool uspeh) {
		if (uspeh) {
			userPic = slika;
			GameObject.Find ("polje").GetComponent<Renderer> ().material.mainTexture = userPic;
			GameObject.Find ("polje").GetComponent<Renderer> ().enabled = true;
		}
	}

	/// <summary>
	/// Same parsing as RegisterCallback, but it does not keep the location data and does not
	/// register.
	/// </summary>
	void  UserInfoCallback(Dictionary<string, object> rezultati, bool uspeh) {
		if(uspeh) {
			firstName = "error";
			lastName = "error";
			birthDay = "0000-00-00";
			country = "World";

			userID = rezultati["id"].ToString 	();
			try {

				if(rezultati.ContainsKey("first_name")) firstName = rezultati["first_name"].ToString 	();
				if(rezultati.ContainsKey("last_name")) lastName = rezultati["last_name"].ToString 	();
				bool locationFound = false;
				if(rezultati.ContainsKey("location") && rezultati["location"] != null) {
					locationFound = true;
					country = (rezultati["location"] as Dictionary<string, object>)["name"].ToString 	();
				}

				if(!locationFound) {
					if(rezultati.ContainsKey("hometown") ) {
						if(rezultati["hometown"] != null)
							country = (rezultati["hometown"] as Dictionary<string, object>)["name"].ToString 	();
						else
							country = "World";

					}
					else {
						country = "World";
					}
				}




				if (rezultati.ContainsKey("birthday") ) {
					if(rezultati["birthday"] != null) 
						birthDay = rezultati["birthday"].ToString().Split('/')[2] + "-" + rezultati["birthday"].ToString().Split('/')[0] + "-" + rezultati["birthday"].ToString().Split('/')[1];
					else birthDay = "0000-00-00";
				}
				else birthDay = "0000-00-00";
			}
			catch{ }
		}
	}


	public bool loginInPRogress;

	/// <summary>
	/// Resets the login guard set by Login. On success it saves the auto-login flag and FbId, then
	/// starts the registration check. On failure a saved FbId is restored as userID when auto-login
	/// was on.
	/// </summary>
	public void LoginFinished(bool uspeh) {
		loginInPRogress = false;
		if(uspeh) {
			syncInProgres = true;
			userID = FB.UserId;
			SystemMessaging.Show.RegularMessage("Login successful!");
			PlayerPrefs.SetInt("autoLogin", 1);
			PlayerPrefs.SetString("FbId", userID);
			// The autoLogin key was just set, so only an existing daily-reward entry for this user
			// decides whether daily rewards are checked.
			if(PlayerPrefs.HasKey("LastDailyRewards" + userID) && PlayerPrefs.HasKey("autoLogin")) {
				Debug.Log("Maybe Daily??????????");
				transform.parent.gameObject.SendMessage("ChecklNotificationDailyRewards");

			}
			PlayerPrefs.Save();
			if(GameObject.Find ("ButtonFBLogin") != null) {
				GameObject.Find ("ButtonFBLogin").SetActive (false);
			}
			StartCoroutine ("isRegisterCoroutine");
		}
		else {
			if(PlayerPrefs.HasKey("autoLogin")) {
				userID = PlayerPrefs.GetString("FbId");
			}
			GameObject.Find ("busyScreen").Animator().Play("Inapp izlazi 0", 0, 1);
			SystemMessaging.Show.RegularMessage("Login error!");
		}
	}

	/// <summary>
	/// Posts a store link, title, caption, description and image link, and reports the result
	/// through ShareFinished.
	/// </summary>
	public void Share() {
		fbManager.Share ("https://play.google.com/store/apps/details?id=com.Sweets.Mania.Space.Quest", "Sweets", "Match 3 Game", "☺Prepare to be astonished by the most fantastic matching experience ever! A totally new match 3 game adventure featuring juicy candy elements to combine and eliminate, exciting boosters and missions, amazing blast effects and incredibly tasty graphics! ◆Sweets Mania Matching Game◆ is simply one of the most interesting puzzle games you've ever played. Download this deliciously addictive time killer free for Android™ and find out what makes it so special! Caution – you may become hopelessly hooked if you have a sweet tooth!☺☺Similar to “jewel quest” and other gem matching games this brain teaser is a total hit with juicy shining candies and outstanding sound effects. Join your alien friends in their adventure through space and you'll find yourself totally addicted to this crazy candy saga in no time! Get this awesome candy game free, swap the elements to match three in a row and activate amazing blast effects. This challenging match 3 puzzle game will lead you through an infinite number of levels and missions, boosters and special powers and will keep you busy and engaged for hours.☺HOW TO PLAY ◆Sweets Mania Matching Game◆:", "https://lh3.ggpht.com/FN03lYrAVHHDAfCntVx3nvD8WlYNlWSjrwJpao0bL58LmI5tWK13OMxN8zw2HXxMA3R7=w300-rw", ShareFinished);
	}

	void ShareFinished(bool uspeh) {
		Debug.Log("poziv share");
		if(uspeh) {
			SystemMessaging.Show.RegularMessage("Post Submited");
		}  else {
			SystemMessaging.Show.RegularMessage("Error Submitting Post");
		}
	}

	/// <summary>
	/// loginInPRogress ignores repeated taps until LoginFinished runs; busy is raised alongside it.
	/// </summary>
	public void Login(string ko) {
		Debug.Log(loginInPRogress + ko);
		if(loginInPRogress) {
			return;
		}
		loginInPRogress = true;
		Debug.Log(ko);
		Debug.Log ("started fbLG");
		fbManager.CallFBLogin ();
		GameObject.Find ("busyScreen").Animator().Play("Inapp izlazi", 0, 1);
		busy = true;

	}
	public delegate void OnFinishedExpired(bool status, bool first);
	/// <summary>
	/// Waits until the test request finishes or 0.7 seconds pass. The callback gets true when the
	/// request ended without error or when the timeout fired first, so a slow connection counts as
	/// connected.
	/// </summary>
	public IEnumerator CheckForInternetConnectionAsync(OnFinishedExpired callback) {

		slowConnection = false;
		wwwAsyncTest = new WWW ("https://www.google.com/");
		StartCoroutine("yieldWWW");
		stopYield = true;
		Debug.Log (33343);
		Invoke ("StopYield", 0.7f);
		// Both yieldWWW and StopYield clear stopYield, so whichever finishes first ends this loop.
		while(stopYield) {
			yield return null;
			yield return null;
		}
		Debug.Log (333);
		// Cancels the pending timeout so a later check is not cut short by it.
		CancelInvoke ("StopYield");
		if(string.IsNullOrEmpty(wwwAsyncTest.error) || slowConnection) {
			callback(true, false);
		} else {
			callback(false, false);
		}
	}


	/// <summary>
	/// Shared by both CheckForInternetConnectionAsync variants, so two checks running at once use
	/// the same request and flags.
	/// </summary>
	WWW wwwAsyncTest;
	bool stopYield;
	bool slowConnection;
	IEnumerator yieldWWW() {
		yield return wwwAsyncTest;
		stopYield = false;
		Debug.Log (2255552);
	}

	/// <summary>
	/// Timeout path: it stops the waiting coroutine by name, which requires it to have been started
	/// by name, and records the timeout as a slow connection.
	/// </summary>
	void StopYield() {
		stopYield = false;
		StopCoroutine ("yieldWWW");
		slowConnection = true;
	}

	/// <summary>
	/// Blocks the caller until the page stream opens; any exception counts as no connection.
	/// </summary>
	public static bool CheckForInternetConnection() {
		try {
		using (var client = new WebClient ())
		using (var stream = client.OpenRead ("http://www.google.com")) {
			return true;
		}
		} catch {
			return false;
		}
	}

	/// <summary>
	/// Checks connectivity and then calls the named Android method through
	/// checkForConnectionAndCallAndroidFinished.
	/// </summary>
	public void checkForConnectionAndCallAndroid(string function, int cvrRate) {
		CallbackAndString cas = new CallbackAndString(checkForConnectionAndCallAndroidFinished, function, cvrRate);
		this.StartCoroutine(CheckForInternetConnectionAsync(cas));
		return;
	}

	public void checkForConnectionAndCallAndroid(string function) {
		CallbackAndString cas = new CallbackAndString(checkForConnectionAndCallAndroidFinished, function);
		this.StartCoroutine(CheckForInternetConnectionAsync(cas));
		return;
	}

	public void checkForConnectionAndCallAndroidFinished(bool status, CallbackAndString cas) {
		if(status) {


			// The integer is passed along only when casInteger is not -44231; otherwise the
			// one-argument CallMethod is used.
			if (cas.casInteger != -44231) {
				AndroidExtension.CallMethod (cas.casString, cas.casInteger);

			}
			else AndroidExtension.CallMethod (cas.casString);	

		} else {
			SystemMessaging.Show.RegularMessage("No Connection!");
		}
	}

	/// <summary>
	/// Same timeout logic as the delegate variant, but it uses its own helper and timeout methods
	/// and passes the CallbackAndString to its callback.
	/// </summary>
	public IEnumerator CheckForInternetConnectionAsync(CallbackAndString cas) {

		slowConnection = false;
		wwwAsyncTest = new WWW ("https://www.google.com/");
		StartCoroutine("yieldWWWfunk");
		stopYield = true;
		Debug.Log (33343);
		Invoke ("StopYieldfunk", 0.7f);
		while(stopYield) {
			yield return null;
			yield return null;
		}
		Debug.Log (333);
		CancelInvoke ("StopYieldfunk");
		if(string.IsNullOrEmpty(wwwAsyncTest.error) || slowConnection) {
			cas.callback(true, cas);
		} else {
			cas.callback(false, cas);
		}
	}

	IEnumerator yieldWWWfunk() {
		yield return wwwAsyncTest;
		stopYield = false;
		Debug.Log (2255552);
	}

	void StopYieldfunk() {
		stopYield = false;
		StopCoroutine ("yieldWWWfunk");
		slowConnection = true;
	}
}
