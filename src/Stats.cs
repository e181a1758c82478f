/*
 * Keeps static score and shot counters for the current level. resetStats clears them, and
 * LevelManager calls it from Start; the Add and get methods update and read them.
 */
using UnityEngine;

public class Stats : MonoBehaviour {

    public const int SCORE_FEET = 50;
    public const int SCORE_BODY = 100;
    public const int SCORE_HEAD = 200;
    public const int SCORE_CIVILIAN = -100;
    
    public Stats (){
		
	}
	
	private static int score;
	private static int numEnemyShoted;
	private static int numEnemyLived;
	private static int numCivilianShoted;
	private static double accuracy;
	private static int numAllShoted;
	private static int numValidShoted;
	// Use this for initialization
	void Start () {
	
	}
	
	public static void resetStats(){
		score = 0;
		numEnemyLived = 0;
		numEnemyShoted = 0;
		numCivilianShoted = 0;
		numValidShoted = 0;
		numAllShoted = 0;
	}
	
	public static void AddScore(ColliderEnemyType colliderType, HumanDistanceType distanceType){
        switch (colliderType)
        {
            case ColliderEnemyType.collider_feet:
                // Points scale by the distanceType's integer value, so a head hit at a value of 2
                // gives 400; other collider types add nothing.
                score += SCORE_FEET * (int)distanceType;
                break;
            case ColliderEnemyType.collider_body:
                score += SCORE_BODY * (int)distanceType;
                break;
            case ColliderEnemyType.collider_head:
                score += SCORE_HEAD * (int)distanceType;
                break;
        }
	}
	
	public static void RemoveScore(){
        // Deducts only while the score is positive, so 50 becomes -50 but 0 stays 0.
        if (score > 0)
        {
            score += SCORE_CIVILIAN;
        }
	}
	
	public static int getScore(){
		return score;
	}
	
	public static void AddEnemyDied(){
		numEnemyShoted++;
	}
	
	public static int getNumEnemyShoted(){
		return numEnemyShoted;
	}
	
	public static void AddEnemyLived(){
		numEnemyLived++;
	}
	
	public static int getNumEnemyLived(){
		return numEnemyLived;
	}
	
	public static double GetEnemyKilledPercentage(){
		// Integer arithmetic truncates: 2 killed and 1 lived gives 200 / 3 = 66, and no enemies
		// gives 0.
		int numTotalEnemies  = numEnemyLived+numEnemyShoted;
		if(numTotalEnemies == 0)
			return 0 ;
		else
			return numEnemyShoted * 100 / numTotalEnemies;
	}
	
	public static double getAccuracy(){
		// Returns a fraction, not a percent: 3 valid of 4 shots gives 0.75, and no shots gives 0.
		if(numAllShoted == 0)
			return 0 ;
		else
			return (double)numValidShoted / numAllShoted ;
	}
	
	public static void AddShoted(){
		numAllShoted++;
	}

	public static void AddValidShoted(){
		numValidShoted++;
	}
	
	public static void AddCivilShoted(){
		numCivilianShoted++;
	}
	
	public static int getNumCivilianShoted(){
		return numCivilianShoted;
	}
}
