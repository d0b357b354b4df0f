/*
 * Disables its own GameObject as soon as the component awakes.
 */
using UnityEngine;

public class webplayerCamera: MonoBehaviour
{
	private void Awake()
	{
		this.gameObject.SetActive(false);
	}
}
