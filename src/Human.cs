using UnityEngine;

/// <summary>
/// An enemy or a civilian at a spawn point. It moves as its movement type says and leaves after
/// lifeTime seconds; a hit scores or costs through Stats. Either way it frees its point and is gone.
/// </summary>
public class Human:MonoBehaviour
{
	public bool isCivilian;
	public float speed=0.5f;
	public float lifeTime=8f;
	public HumanMovementType movementType;
	public HumanDistanceType distanceType;
	public SpawnPoint spawnPoint;
	private float liveTime;

	void Update ()
	{
		if(movementType==HumanMovementType.WalkingLeft) {
			transform.position+=new Vector3(-speed*Time.deltaTime,0);
		} else if(movementType==HumanMovementType.WalkingRight) {
			transform.position+=new Vector3(speed*Time.deltaTime,0);
		}
		liveTime+=Time.deltaTime;
		if(liveTime>=lifeTime) {
			if(!isCivilian)
				Stats.AddEnemyLived();
			Remove();
		}
	}

	public void Hit (ColliderEnemyType colliderType)
	{
		if(isCivilian) {
			Stats.AddCivilShoted();
			Stats.RemoveScore();
		} else {
			Stats.AddValidShoted();
			Stats.AddScore(colliderType,distanceType);
			Stats.AddEnemyDied();
		}
		Remove();
	}

	void Remove ()
	{
		enabled=false;
		spawnPoint.havaEnemySpawned=false;
		Destroy(gameObject);
	}
}
