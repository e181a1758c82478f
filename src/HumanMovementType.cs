/// <summary>
/// How a human moves each frame: it stands still, or moves sideways at its speed to the left or
/// right.
/// </summary>
public enum HumanMovementType
{
	Standing,
	WalkingLeft,
	WalkingRight
}
