/*
 * Reports named game events through ZenvirixBinding.FlurryAnalyticsEvent, each as two parallel
 * arrays of parameter names and string values that must stay the same length and order. The
 * component only fixes its object's name and keeps it across scene loads. The static methods need
 * no instance.
 */
using UnityEngine;

public class AnalyticsManager : MonoBehaviour
{
	void Awake()
	{
		// The object's name is set here, whatever it was called before.
		name = "AnalyticsManager";
		DontDestroyOnLoad(gameObject);
	}

	public static void CollectedDaily(int day)
	{
		ZenvirixBinding.FlurryAnalyticsEvent("CollectedDaily", new string[] { "Day" }, new string[] { day.ToString() });
	}

	public static void KupioMoc(int world, int level, string power)
	{
		ZenvirixBinding.FlurryAnalyticsEvent("KupioMoc", new string[] { "World", "Level", "Power" }, new string[] { world.ToString(), level.ToString(), power });
	}

	public static void LevelFailed(int world, int level)
	{
		ZenvirixBinding.FlurryAnalyticsEvent("LevelFailed", new string[] { "World", "Level" }, new string[] { world.ToString(), level.ToString() });
	}

	public static void LevelPassed(int world, int level, int count, int score, int left, bool timeMission)
	{
		// The fifth parameter's name follows the mission kind: timeMission true with left 12 sends
		// SecondsLeft=12, false sends MovesLeft=12.
		ZenvirixBinding.FlurryAnalyticsEvent("LevelPassed", new string[] { "World", "Level", "Count", "Score", timeMission ? "SecondsLeft" : "MovesLeft" },
			new string[] { world.ToString(), level.ToString(), count.ToString(), score.ToString(), left.ToString() });
	}

	public static void NewStar(int world, int level, int stars)
	{
		ZenvirixBinding.FlurryAnalyticsEvent("NewStar", new string[] { "World", "Level", "Stars" }, new string[] { world.ToString(), level.ToString(), stars.ToString() });
	}

	public static void PlanetBuy(int world)
	{
		ZenvirixBinding.FlurryAnalyticsEvent("PlanetBuy", new string[] { "World" }, new string[] { world.ToString() });
	}
}
