/*
 * Holds the game state that lives across scenes: the chosen weapon and level, the splash flag, and
 * three levels with their unlock thresholds. Levels go into levelList only in Start, so a lookup
 * made before then finds null entries. UnlockLevelsByScore sets lock flags from the saved best
 * scores in HighScoreManager, and the index helpers let result screens find the level after the
 * current one.
 */
using UnityEngine;

public class GameManager:Singleton<GameManager>
{
	public string currentLevelName;
	public bool isGamePlaySplash;
	public string selectedWeapon="shaher";
	public string selectedLevel="Iraq";
	/// <summary>
	/// The order matters because each level is unlocked by the best score on the level before it.
	/// </summary>
	public Level[] levelList=new Level[3];
	Level iraqLevel=new Level("Iraq",0,false);
	Level syriaLevel=new Level("Syria",6000,true);
	Level qazaLevel=new Level("Qaza",10000,true);

	protected GameManager ()
	{
	}

	void Start ()
	{
		AddLevelsToList();
	}

	void AddLevelsToList ()
	{
		levelList[0]=iraqLevel;
		levelList[1]=syriaLevel;
		levelList[2]=qazaLevel;
	}

	public void UnlockLevelsByScore ()
	{
		// The first pass compares the first level with its own score against a threshold of 0, so
		// Iraq stays unlocked. Syria unlocks once Iraq's best is at least 6000, and Qaza once
		// Syria's best reaches 10000.
		Level prevLevel=levelList[0];
		foreach(Level level in levelList) {
			if(HighScoreManager.INSTANCE.GetScoreByLevel(prevLevel.name)>=level.minRequiredScore) {
				UnlockLevel(level);
			} else {
				LockLevel(level);
			}
			prevLevel=level;
		}
	}

	public Level GetNextLevel (int currentLevelIndex)
	{
		// An index of -1 from a failed name lookup returns the first level, and the last index
		// returns null.
		currentLevelIndex+=1;
		if(currentLevelIndex<levelList.Length)
			return levelList[currentLevelIndex];
		return null;
	}

	public bool NextLevelUnlocked (int currentLevelIndex)
	{
		string levelName=GetLevelName(currentLevelIndex);
		int currentLevelPoint=HighScoreManager.INSTANCE.GetScoreByLevel(levelName);
		int nextLevelIndex=currentLevelIndex+1;
		if(nextLevelIndex<levelList.Length) {
			Level nextLevel=levelList[nextLevelIndex];
			if(currentLevelPoint>=nextLevel.minRequiredScore) {
				return true;
			}
		}
		return false;
	}

	public int getIndexLevel (string levelName)
	{
		for(int i=0;i<levelList.Length;i++) {
			Level level=levelList[i];
			if(level.name==levelName) {
				return i;
			}
		}
		return -1;
	}

	public string GetLevelName (int indexLevel)
	{
		Level level=levelList[indexLevel];
		return level.name;
	}

	public void LockLevel (Level level)
	{
		level.isLock=true;
	}

	public void UnlockLevel (Level level)
	{
		level.isLock=false;
	}

	public bool isLevelLock (Level level)
	{
		return level.isLock;
	}

	public int GetRequirementLevel (string levelName)
	{
		for(int i=0;i<levelList.Length;i++) {
			Level level=levelList[i];
			if(level.name==levelName)
				return level.minRequiredScore;
		}
		return 0;
	}

	public int GetRequirementLevel (int indexLevel)
	{
		Level level=levelList[indexLevel];
		return level.minRequiredScore;
	}
}
