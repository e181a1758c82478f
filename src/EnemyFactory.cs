using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns a human every spawnTime seconds, at times a civilian, at a free spawn point picked in
/// random order. The point stays taken until the human is gone.
/// </summary>
public class EnemyFactory:MonoBehaviour
{
	public Human enemyPrefab;
	public Human civilianPrefab;
	public SpawnPoint[] spawnPoints;
	public float spawnTime=2f;
	public float civilianChance=0.25f;

	public IEnumerator SpawnHumanOperation ()
	{
		while(true) {
			SpawnPoint point=GetFreeSpawnPoint();
			if(point!=null)
				SpawnHuman(point);
			yield return new WaitForSeconds(spawnTime);
		}
	}

	/// <summary>
	/// Null when every point is taken.
	/// </summary>
	SpawnPoint GetFreeSpawnPoint ()
	{
		SpawnPoint[] points=(SpawnPoint[])spawnPoints.Clone();
		UtilArray.ShuffleArray(points);
		foreach(SpawnPoint point in points) {
			if(!point.havaEnemySpawned)
				return point;
		}
		return null;
	}

	void SpawnHuman (SpawnPoint point)
	{
		Human prefab=Random.value<civilianChance ? civilianPrefab : enemyPrefab;
		Human human=(Human)Instantiate(prefab,point.position,Quaternion.identity);
		human.transform.localScale=new Vector3(point.scaleEnemy,point.scaleEnemy,1);
		human.GetComponent<SpriteRenderer>().sortingLayerName=point.sortingLayer;
		human.movementType=point.enemyType;
		human.distanceType=point.distanceType;
		human.spawnPoint=point;
		point.havaEnemySpawned=true;
	}
}
