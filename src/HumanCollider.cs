using UnityEngine;

/// <summary>
/// A hit zone of a human: a child named after head, body or feet, with its collider.
/// </summary>
public class HumanCollider:MonoBehaviour
{
	public ColliderEnemyType colliderType;

	public void Hit ()
	{
		transform.parent.GetComponent<Human>().Hit(colliderType);
	}
}
