/*
 * Reads and writes best scores per player and per level in PlayerPrefs, keyed by the selected
 * profile's index from ProfileManager. It also sums those scores across GameManager's levels to
 * get a total. SaveNewScore writes only when the new score beats the stored one, and prefs are
 * flushed on quit.
 */
using UnityEngine;

public class HighScoreManager:Singleton<HighScoreManager>
{
	public const string PREFS_PLAYER_NAME="PlayerName";
	public const string PREFS_LEVEL_HIGHSCORE="HighScore_level_";
	const int LeaderboardLength=10;
	public int newScore;

	protected HighScoreManager ()
	{
	}

	public string getPlayerName ()
	{
		int playerIndex=Singleton<ProfileManager>.INSTANCE.GetPlayerIndex(Singleton<ProfileManager>.INSTANCE.GetSelectedPlayer());
		return PlayerPrefs.GetString("user"+playerIndex+"name",string.Empty);
	}

	public void SaveNewScore (int score,string levelName)
	{
		newScore=score;
		if(newScore>GetScoreByLevel(levelName))
			SaveScoreByLevel(newScore,levelName);
	}

	public void SaveScoreByLevel (int score,string level)
	{
		int playerIndex=Singleton<ProfileManager>.INSTANCE.GetPlayerIndex(Singleton<ProfileManager>.INSTANCE.GetSelectedPlayer());
		if(playerIndex!=-1) {
			// The key is built from user, the player index, the level name and score, so player 0
			// on Iraq gives "user0Iraqscore".
			PlayerPrefs.SetInt("user"+playerIndex+level+"score",score);
		} else {
			Debug.LogWarning("There is not any selected player.");
		}
	}

	public int GetScoreByLevel (string level)
	{
		int playerIndex=Singleton<ProfileManager>.INSTANCE.GetPlayerIndex(Singleton<ProfileManager>.INSTANCE.GetSelectedPlayer());
		// Uses the same key as SaveScoreByLevel but skips the -1 check, and returns 0 when nothing
		// is stored.
		return PlayerPrefs.GetInt("user"+playerIndex+level+"score",0);
	}

	public int GetSumLevelsScore ()
	{
		int sum=0;
		if(Singleton<GameManager>.INSTANCE!=null) {
			foreach(Level level in Singleton<GameManager>.INSTANCE.levelList) {
				sum+=GetScoreByLevel(level.name);
			}
		}
		return sum;
	}

	void OnApplicationQuit ()
	{
		PlayerPrefs.Save();
	}
}
