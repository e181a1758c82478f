/// <summary>
/// Which hit zone of a human was struck, passed with the hit to Stats.AddScore.
/// </summary>
public enum ColliderEnemyType
{
	collider_feet,
	collider_body,
	collider_head
}
