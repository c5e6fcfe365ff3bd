/*
 * Reads three lifetime counters from PlayerPrefs and writes them into three UI text fields on
 * Refresh; this class only reads the counters.
 */
using UnityEngine;
using UnityEngine.UI;

public class scoresController : MonoBehaviour {
	[SerializeField] private Text gamesPlayedText;
	[SerializeField] private Text gamesWonText;
	[SerializeField] private Text pointsEarnedText;

	/// <summary>
	/// Public so other code can write the counters shown here.
	/// </summary>
	public static string KeyGamesPlayed = "TOTAL_GAMES_PLAYED_KEY";
	public static string KeyGamesWon = "TOTAL_GAMES_WON_KEY";
	public static string KeyTotalPoints = "TOTAL_POINTS_EARNED_KEY";

	public void Refresh() {
		// Each counter starts at 0 and stays 0 when its key is absent, so a fresh install shows
		// 0/0/0.
		int played = 0;
		int won = 0;
		int points = 0;

		if (PlayerPrefs.HasKey(KeyGamesPlayed)) {
			played = PlayerPrefs.GetInt(KeyGamesPlayed);
		}

		if (PlayerPrefs.HasKey(KeyGamesWon)) {
			won = PlayerPrefs.GetInt(KeyGamesWon);
		}

		if (PlayerPrefs.HasKey(KeyTotalPoints)) {
			points = PlayerPrefs.GetInt(KeyTotalPoints);
		}

		gamesPlayedText.text = played.ToString();
		gamesWonText.text = won.ToString();
		pointsEarnedText.text = points.ToString();
	}
}
