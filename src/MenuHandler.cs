using UnityEngine;

public class MenuHandler : MonoBehaviour {

	public static bool isNextChapterCalled;

	// After a Next the menu goes straight on to the saved level; after a Home it stays.
	void Start()
	{
		if (isNextChapterCalled)
		{
			isNextChapterCalled = false;
			PlayLevel(PlayerPrefs.GetInt("SelectedLevel", 1));
		}
	}

	// What a level button calls.
	public void PlayLevel(int level)
	{
		PlayerPrefs.SetInt("SelectedLevel", level);
		Application.LoadLevel("GamePlayScene");
	}

	// Adds to the same saved coins that ScoreScript pays a win into.
	public void IncreaseTotalCoins(int coins)
	{
		PlayerPrefs.SetInt("EarnedCoins", PlayerPrefs.GetInt("EarnedCoins", 0) + coins);
	}
}
