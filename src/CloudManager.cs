using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Puts the clouds in the sky and moves them across it; a cloud that leaves on the right comes back
/// in on the left.
/// </summary>
public class CloudManager:MonoBehaviour
{
	public SpriteRenderer cloudPrefab;
	public int cloudCount=4;
	public float speed=0.5f;
	public float minX=-10f;
	public float maxX=10f;
	public float minY=2.5f;
	public float maxY=4.5f;
	private List<Transform> clouds=new List<Transform>();

	public void InitialCreateClouds ()
	{
		for(int i=0;i<cloudCount;i++) {
			Vector3 position=new Vector3(Random.Range(minX,maxX),Random.Range(minY,maxY));
			SpriteRenderer cloud=(SpriteRenderer)Instantiate(cloudPrefab,position,Quaternion.identity);
			cloud.transform.parent=transform;
			clouds.Add(cloud.transform);
		}
	}

	public IEnumerator ManageClouds ()
	{
		while(true) {
			foreach(Transform cloud in clouds) {
				Vector3 position=cloud.position;
				position.x+=speed*Time.deltaTime;
				if(position.x>maxX)
					position.x=minX;
				cloud.position=position;
			}
			yield return 0;
		}
	}
}
