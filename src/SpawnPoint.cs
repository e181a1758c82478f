/*
 * Awake clears havaEnemySpawned and stores the object's startup world position in position, so
 * later transform moves don't change that field.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour {
	public bool havaEnemySpawned;
	public Vector3 position;
	public float scaleEnemy ;
	public HumanMovementType enemyType ;
	public string sortingLayer ;
	public HumanDistanceType distanceType;
	// Use this for initialization
	void Awake () 
	{
		havaEnemySpawned = false ;
		position =  transform.position ;
	}
	void Start () {
	
	}
}
