// The scene table: the objects of each scene that carry the game's scripts, and the inspector references that the
// scripts cannot run without. No other part of a scene is written; the engine stand-in makes blank placeholders.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		foreach (string name in new[] { "LanguageManager", "LifeManager", "AnalyticsManager", "SoundManager", "Intro 1" }) Host.madeByCode.Add(name);
		// The map's "Levels" purchase hides the panels of these buttons only if the scene has them; it has none.
		for (int i = 1; i <= 10; i++) Host.madeByCode.Add(i == 1 ? "UnlockLevels" : "UnlockLevels" + i);
		Host.Scene("Intro", () =>
		{
			// The language picker's flags (layer 11), each named by its language code.
			foreach (string code in new[] { "_en", "_ru", "_jp", "_kr", "_cn", "_alien" })
			{
				GameObject flag = Host.Create(code, typeof(SpriteRenderer));
				flag.layer = 11;
				flag.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "flag" + code };
			}
			StartScreenScript start = Host.Create("Main Camera", typeof(Camera), typeof(StartScreenScript)).GetComponent<StartScreenScript>();
			start.introUno = Curtain("introUno");
			start.soundManager = Host.Prefab("SoundManager", typeof(SoundManager));
			start.fbLoginDugme = Host.Create("ButtonFBLogin");
			Host.Child(Host.Create("Options holder"), "Options");
			Host.Create("webplayerCamera", typeof(webplayerCamera));
		});
		Host.Scene("MAPA scena", () =>
		{
			LevelSelectionScript map = Host.Create("Main Camera", typeof(Camera), typeof(LevelSelectionScript)).GetComponent<LevelSelectionScript>();
			map.introUno = Curtain("introUno");
			Host.Child(Host.Create("Mapa leteci tanjir2"), "Mapa leteci tanjirBobby");
			// Worlds 2-10 start tinted grey (locked); only a white world opens.
			for (int n = 2; n <= 10; n++)
			{
				GameObject world = Host.Create("Mapa Svetovi_" + n, typeof(SpriteRenderer));
				world.GetComponent<SpriteRenderer>().color = new Color(0.3f, 0.3f, 0.3f);
				Host.Child(world, "Mapa zakljucana planeta");
			}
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
