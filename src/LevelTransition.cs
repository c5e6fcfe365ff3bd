/*
 * Each public method stores a difficulty in GameController's static field and then loads the scene
 * named Level.
 */
using UnityEngine;

public class LevelTransition : MonoBehaviour {
	public void Easy() { 
		GameController.difficulty = GameController.Difficulty.Easy;
		LoadLevel ();
	}

	public void Medium() {
		GameController.difficulty = GameController.Difficulty.Medium;
		LoadLevel ();
		
	}

	public void Hard() {
		GameController.difficulty = GameController.Difficulty.Hard;
		LoadLevel ();
	}

	/// <summary>
	/// All three methods share this, so the difficulty must be set before it runs.
	/// </summary>
	void LoadLevel() {
		Application.LoadLevel ("Level");
	}
}
