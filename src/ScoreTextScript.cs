using UnityEngine;

/// <summary>
/// Floating score of AddPoints: the popup rises for a second and then removes itself. The
/// prefab it was cloned from is left alone.
/// </summary>
public class ScoreTextScript : MonoBehaviour
{
	public float brzina = 1.5f;
	public float trajanje = 1f;

	float pocetak;
	Transform koren;

	void Start()
	{
		pocetak = Time.time;
		koren = transform;
		while (koren.parent != null)
			koren = koren.parent;
	}

	void Update()
	{
		if (!koren.name.EndsWith("(Clone)"))
			return;
		transform.Translate(0f, brzina * Time.deltaTime, 0f);
		if (Time.time - pocetak >= trajanje)
			Destroy(koren.gameObject);
	}
}
