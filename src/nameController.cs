/*
 * Shows and stores the player's name through PlayerPrefs under one shared key.
 */
using UnityEngine;
using UnityEngine.UI;

public class nameController : MonoBehaviour {
	[SerializeField] private InputField input;

	public static string Key = "USER_NAME_KEY";

	public void Refresh() {
		if (PlayerPrefs.HasKey(Key)) {
			input.text = PlayerPrefs.GetString(Key);
		} else {
			// Placeholder while no name is stored under Key.
			input.text = "Guest";
		}
	}

	public void Save() {
		PlayerPrefs.SetString(Key, input.text);
	}

}
