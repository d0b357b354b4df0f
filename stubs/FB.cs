// Stand-in for the Facebook SDK for Unity (the static FB class of the 6.x SDK, global namespace): a sign-in
// stand-in. Login always succeeds as the user named by the environment variable GAME_FB_USER
// ("id;first;last;location", default "1000;Test;Player;Serbia"); graph calls answer for that user, the friend and
// request lists are empty, there is no profile picture, and feed posts and app requests are only logged.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FBResult
{
	public string Error;
	public Dictionary<string, object> ResultDictionary;
	public Texture2D Texture;
}

public static class FB
{
	static bool loggedIn;
	static string[] user;

	public static bool IsLoggedIn { get { return loggedIn; } }
	public static string UserId { get { return loggedIn ? User[0] : ""; } }

	static string[] User
	{
		get
		{
			if (user == null)
			{
				string setting = Environment.GetEnvironmentVariable("GAME_FB_USER");
				user = (string.IsNullOrEmpty(setting) ? "1000;Test;Player;Serbia" : setting).Split(';');
				if (user.Length < 4) Array.Resize(ref user, 4);
			}
			return user;
		}
	}

	public static void Init(Action onInitComplete)
	{
		Debug.Log("FB: Init");
		if (onInitComplete != null) onInitComplete();
	}

	public static void Login(string scope, Action<FBResult> callback)
	{
		loggedIn = true;
		Debug.Log("FB: logged in as " + User[0] + " (" + User[1] + " " + User[2] + ")");
		callback(new FBResult());
	}

	public static void Logout()
	{
		loggedIn = false;
		Debug.Log("FB: logged out");
	}

	// Graph API: "/me" (the user's profile), "/me/friends", "/me/apprequests" (empty lists), "/{id}/picture" (none).
	public static void API(string query, Action<FBResult> callback)
	{
		Debug.Log("FB: API " + query);
		FBResult result = new FBResult();
		string path = query.Split('?')[0];
		if (!loggedIn)
		{
			result.Error = "Not logged in";
		}
		else if (path == "/me")
		{
			result.ResultDictionary = new Dictionary<string, object>();
			result.ResultDictionary["id"] = User[0];
			result.ResultDictionary["first_name"] = User[1];
			result.ResultDictionary["last_name"] = User[2];
			if (!string.IsNullOrEmpty(User[3]))
			{
				Dictionary<string, object> location = new Dictionary<string, object>();
				location["name"] = User[3];
				result.ResultDictionary["location"] = location;
			}
		}
		else if (path == "/me/friends" || path == "/me/apprequests")
		{
			result.ResultDictionary = new Dictionary<string, object>();
			result.ResultDictionary["data"] = new List<object>();
		}
		else
		{
			result.Error = "No such data in the stand-in: " + path;
		}
		callback(result);
	}

	public static void Feed(string link, string linkName, string linkCaption, string linkDescription, string picture, Action<FBResult> callback)
	{
		Debug.Log("FB: feed post \"" + linkName + "\" (" + link + ")" + (loggedIn ? "" : ": not logged in"));
		callback(new FBResult { Error = loggedIn ? null : "Not logged in" });
	}

	public static void AppRequest(string message, string title, Action<FBResult> callback)
	{
		Debug.Log("FB: app request \"" + title + "\": " + message + (loggedIn ? "" : ": not logged in"));
		callback(new FBResult { Error = loggedIn ? null : "Not logged in" });
	}
}
