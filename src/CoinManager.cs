using UnityEngine;

public class CoinManager
{
	// A new player starts with 300 coins, the amount ServerManager also gives after a reset.
	public static int coins
	{
		get { return PlayerPrefs.HasKey("coins") ? PlayerPrefs.GetInt("coins") : 300; }
		set { PlayerPrefs.SetInt("coins", value); PlayerPrefs.Save(); }
	}

	// Coins earned in the game: the server is told of the change.
	public static void AddCoins(int amount)
	{
		coins += amount;
		TellServer(amount);
	}

	// Coins from a purchase: the purchase itself is reported to the server by ServerManager.AddInApp.
	public static void AddCoinsNoServer(int amount)
	{
		coins += amount;
	}

	public static bool ReduceCoins(int amount)
	{
		if (coins < amount)
		{
			return false;
		}
		coins -= amount;
		TellServer(-amount);
		return true;
	}

	public static void SetCoins(int amount, bool toServer)
	{
		int change = amount - coins;
		coins = amount;
		if (toServer)
		{
			TellServer(change);
		}
	}

	public static void SetCoins(string amount)
	{
		SetCoins(int.Parse(amount), false);
	}

	static void TellServer(int change)
	{
		if (ServerManager.activeObject != null)
		{
			ServerManager.activeObject.AddCoins(change);
		}
	}
}
