/*
 * Wraps Facebook SDK (FB) calls and turns each result into a callback, where success means the
 * result's Error is null. Awake publishes the instance in activeObject, and Start initializes the
 * SDK. The login paths depend on a ServerManager on the same GameObject: they ask it to log in and
 * report the outcome back to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FacebookManager : MonoBehaviour
{
	public static FacebookManager activeObject;

	void Awake()
	{
		activeObject = this;
	}

	void Start()
	{
		FB.Init(OnInitComplete);
	}

	// A player who logged in before (autoLogin) is logged in again at start.
	void OnInitComplete()
	{
		// An earlier login leaves the autoLogin key, so a logged-out player is logged in again at
		// startup.
		if (PlayerPrefs.HasKey("autoLogin") && !FB.IsLoggedIn)
		{
			GetComponent<ServerManager>().Login("Pozvao autoLogin: " + Time.time);
		}
	}

	public bool IsUserLoggedIn()
	{
		return FB.IsLoggedIn;
	}

	public void CallFBLogin()
	{
		FB.Login("public_profile,user_friends", LoginCallback);
	}

	void LoginCallback(FBResult result)
	{
		// A result with no error whose FB state is still not logged in counts as a failure.
		GetComponent<ServerManager>().LoginFinished(result.Error == null && FB.IsLoggedIn);
	}

	public void GetUserInfo(Action<Dictionary<string, object>, bool> callback)
	{
		FB.API("/me?fields=id,first_name,last_name,location,hometown,birthday", delegate(FBResult result)
		{
			callback(result.ResultDictionary, result.Error == null);
		});
	}

	public void GetPicture(string id, Action<Texture2D, bool> callback)
	{
		FB.API("/" + id + "/picture?type=square", delegate(FBResult result)
		{
			// A reply without a texture fails even when Error is null.
			callback(result.Texture, result.Error == null && result.Texture != null);
		});
	}

	public void Share(string link, string name, string caption, string description, string picture, Action<bool> callback)
	{
		FB.Feed(link, name, caption, description, picture, delegate(FBResult result)
		{
			callback(result.Error == null);
		});
	}

	public void InviteFriends()
	{
		FB.AppRequest("Come and play with me!", "Invite friends", delegate(FBResult result)
		{
			Debug.Log(result.Error == null ? "Invitations sent" : "Invitations not sent: " + result.Error);
		});
	}

	public void GetAppRequests()
	{
		FB.API("/me/apprequests", delegate(FBResult result)
		{
			if (result.Error == null)
			{
				Debug.Log("App requests: " + ((List<object>)result.ResultDictionary["data"]).Count);
			}
		});
	}

	// Answers the ids of the player's friends who play the game, separated by commas.
	public void GetFriendsIDThatPlayTheGame(Action<string, bool> callback)
	{
		FB.API("/me/friends?fields=id", delegate(FBResult result)
		{
			if (result.Error != null)
			{
				// On an error the callback gets an empty string and false.
				callback(string.Empty, false);
				return;
			}
			List<string> ids = new List<string>();
			// Each entry of "data" is read as a dictionary, and its "id" value is turned into a
			// string.
			foreach (object friend in (List<object>)result.ResultDictionary["data"])
			{
				ids.Add(((Dictionary<string, object>)friend)["id"].ToString());
			}
			// Friends 12 and 34 give "12,34". No friends gives an empty string with true.
			callback(string.Join(",", ids.ToArray()), true);
		});
	}
}
