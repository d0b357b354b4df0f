using UnityEngine;

public class SoundManager : MonoBehaviour
{
	// Both settings are kept in PlayerPrefs, so they hold in every scene and after a restart.
	public static bool soundOn
	{
		get { return !PlayerPrefs.HasKey("soundOn") || PlayerPrefs.GetInt("soundOn") == 1; }
		set { PlayerPrefs.SetInt("soundOn", value ? 1 : 0); PlayerPrefs.Save(); }
	}

	public static bool musicOn
	{
		get { return !PlayerPrefs.HasKey("musicOn") || PlayerPrefs.GetInt("musicOn") == 1; }
		set { PlayerPrefs.SetInt("musicOn", value ? 1 : 0); PlayerPrefs.Save(); }
	}

	void Awake()
	{
		name = "SoundManager";
		DontDestroyOnLoad(gameObject);
	}
}
