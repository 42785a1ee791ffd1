using UnityEngine;

public class MenuHandler : MonoBehaviour {

	public static bool isNextChapterCalled;

	// Adds to the same saved coins that ScoreScript pays a win into.
	public void IncreaseTotalCoins(int coins)
	{
		PlayerPrefs.SetInt("EarnedCoins", PlayerPrefs.GetInt("EarnedCoins", 0) + coins);
	}
}
