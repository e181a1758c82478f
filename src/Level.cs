/*
 * Data holder for one level: its name, the score that unlocks it, and its lock flag.
 */
using System;
public class Level
{
	public string name;
	public int minRequiredScore;
	public bool isLock;

	public Level (String name,int minRequiredScore,bool isLock)
	{
		this.name=name;
		this.minRequiredScore=minRequiredScore;
		this.isLock=isLock;
	}
}
