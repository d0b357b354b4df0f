using System;
using UnityEngine;

public class NotificationManager : MonoBehaviour
{
	// True while the daily reward screen is up.
	public static bool dailyOut;

	public static DateTime serverNow { get { return DateTime.Now; } }

	// A player who logs in at start is checked by ServerManager.LoginFinished, under the Facebook id.
	void Start()
	{
		if (!PlayerPrefs.HasKey("autoLogin") && PlayerPrefs.HasKey("LastDailyRewards" + ServerManager.userID))
		{
			ChecklNotificationDailyRewards();
		}
	}

	// The daily reward is due 24 hours after the last one (the first one 24 hours after the language was chosen
	// or the player registered). Rewards on following days (the next one within 48 hours) count up the day, 1 to 5,
	// which picks the panel "Day1".."Day5" of the daily screen and so the coins its collectDaily gives.
	void ChecklNotificationDailyRewards()
	{
		string key = "LastDailyRewards" + ServerManager.userID;
		DateTime last;
		if (!DateTime.TryParse(PlayerPrefs.GetString(key), out last))
		{
			return;
		}
		double hours = (serverNow - last).TotalHours;
		if (hours < 24)
		{
			return;
		}
		int day = 1;
		if (hours < 48 && PlayerPrefs.HasKey("DailyRewardsDay"))
		{
			day = Math.Min(PlayerPrefs.GetInt("DailyRewardsDay") + 1, 5);
		}
		PlayerPrefs.SetInt("DailyRewardsDay", day);
		PlayerPrefs.SetString(key, serverNow.ToString());
		PlayerPrefs.Save();

		GameObject dailyScreen = GameObject.Find("DailyScreen");
		for (int i = 1; i <= 5; i++)
		{
			dailyScreen.transform.FindChild("Day" + i).gameObject.SetActive(i == day);
		}
		dailyScreen.Animator().Play("Inapp izlazi");
		dailyOut = true;
		SendNotification(LanguageManager.dailyRewardText, 24 * 60 * 60 + 60);
	}

	// Stands for a local notification of the device, shown after the given delay.
	public void SendNotification(string text, int delaySeconds)
	{
		Debug.Log("Notification in " + delaySeconds + " s: " + text);
	}
}
