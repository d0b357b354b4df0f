// The scene table: the objects of each scene that carry the game's scripts, and the inspector references that the
// scripts cannot run without. No other part of a scene is written; the engine stand-in makes blank placeholders.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		foreach (string name in new[] { "LanguageManager", "LifeManager", "AnalyticsManager", "SoundManager", "Intro 1" }) Host.madeByCode.Add(name);
		Host.Scene("Intro", () =>
		{
			Host.Create("Main Camera", typeof(Camera));
			Host.Create("webplayerCamera", typeof(webplayerCamera));
		});
		Host.Scene("MAPA scena", () => Host.Create("Main Camera", typeof(Camera)));
		Host.Scene("GameScene", () => Host.Create("Main Camera", typeof(Camera)));
	}
}
