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
			StartScreenScript start = Host.Create("Main Camera", typeof(Camera), typeof(StartScreenScript)).GetComponent<StartScreenScript>();
			start.introUno = Curtain("introUno");
			start.soundManager = Host.Prefab("SoundManager", typeof(SoundManager));
			Host.Create("webplayerCamera", typeof(webplayerCamera));
		});
		Host.Scene("MAPA scena", () =>
		{
			LevelSelectionScript map = Host.Create("Main Camera", typeof(Camera), typeof(LevelSelectionScript)).GetComponent<LevelSelectionScript>();
			map.introUno = Curtain("introUno");
		});
		Host.Scene("GameScene", () =>
		{
			InGameManager game = Host.Create("Main Camera", typeof(Camera), typeof(InGameManager)).GetComponent<InGameManager>();
			game.lopticaObjekat = Host.Prefab("Loptica", typeof(GemScript), typeof(Collider));
			Host.Child(game.lopticaObjekat, "Sprite", typeof(SpriteRenderer), typeof(Animation));
			game.ScoreText = Host.Prefab("ScoreText", typeof(TextMesh), typeof(ScoreTextScript));
			game.intro2 = Curtain("Intro2");
			// The win screen's ButtonNextStar is reached both by name and as that (blank) panel's child.
			Host.Child(GameObject.Find("Interfejs Gameplay_Kraj win"), "ButtonNextStar");
		});
	}

	// The curtain between scenes; its clip "Intro Prelaz" calls funkOdlazi when it ends.
	static GameObject Curtain(string name)
	{
		GameObject curtain = Host.Prefab(name, typeof(IntroAnimationManager));
		Host.ClipEvent(curtain, "Intro Prelaz", 1, "funkOdlazi");
		return curtain;
	}
}
