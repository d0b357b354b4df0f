using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
	// The language code is the name of the flag picked on the start screen. Each language's texts are the table
	// Resources/Languages/<code without "_">.txt, one "field=text" a line ("\n" in a text is a line break).
	// Each flag's language has its table; "_alien" has none and shows the default texts in its own font.
	const string defaultLanguage = "_en";
	public static string chosenLanguage = defaultLanguage;

	// Languages whose letters the regular font lacks (fallBackFont), and those written in CJK script (koreanFont).
	public static List<string> badLanguages = new List<string> { "_ru" };
	public static List<string> badLanguages2 = new List<string> { "_jp", "_kr", "_cn" };

	public Font fallBackFont;
	public Font koreanFont;
	public Font ludFont;
	public Font regularFont;

	public static string facebookLoginText, facebookLogOut, facebookText, buyCoinsText, fortumoText, removeAdsText, restoreText,
		freeCoinsText, severText, flocalText, progresText, dailyRewardText, skipText, fullHpText;
	public static string outOfLivesText, nextLifeText, pausedText, restartText, menuText, nextText, levelPassedText, levelFailedText,
		continueText, endGameText, tutorialText, killPowerText, doYouLikeText, rateText, getLifeText, notHvalaText, watchVideoText,
		watchVideoLongText, ScoreInlineText;
	public static string scoreText, saveText, collectText, clearText, balanceText, digText, andText, passText, inSecondsText, inMovesText,
		pointsInSecondsText, pointsInMovesText, digTimeText, digTurnsText, rocketTimeText, rocketTurnsText, aliensSecondsText, aliensMovesText;
	public static string outOfMovesText, outOfTimeText, continueLongMovesText, continueLongTimeText, continueLongRocketText,
		continueLongBombText, balanceDieText, balanceDieLongText, loopText;
	public static string swipeLRText, swipe4Text, swipeLText, swipe5Text, swipeUDText, combine2Text, destroyJText, collectStuffText,
		stopRocketText, balanceTutorialText, digTutText, matchSameCText, matchSpecialText, GJKeepText, GJComText, GJJellyText;
	public static string moreAppsText, lockedPlanetText, moreStarsText, buyText, myCakeText, commingSoonText, notCakeText, cherryCakeText;

	void Awake()
	{
		name = "LanguageManager";
		DontDestroyOnLoad(gameObject);
		if (PlayerPrefs.HasKey("choosenLanguage"))
		{
			chosenLanguage = PlayerPrefs.GetString("choosenLanguage");
		}
		RefreshTexts();
	}

	public static void RefreshTexts()
	{
		LoadTable(defaultLanguage);
		if (chosenLanguage != defaultLanguage)
		{
			LoadTable(chosenLanguage);
		}
	}

	static void LoadTable(string language)
	{
		TextAsset table = Resources.Load("Languages/" + language.TrimStart('_')) as TextAsset;
		if (table == null)
		{
			return;
		}
		foreach (string line in table.text.Split('\n'))
		{
			int equals = line.IndexOf('=');
			if (equals <= 0)
			{
				continue;
			}
			FieldInfo field = typeof(LanguageManager).GetField(line.Substring(0, equals).Trim(), BindingFlags.Public | BindingFlags.Static);
			if (field != null && field.FieldType == typeof(string) && !field.IsLiteral && field.Name != "chosenLanguage")
			{
				field.SetValue(null, line.Substring(equals + 1).TrimEnd('\r').Replace("\\n", "\n"));
			}
		}
	}
}
