/// <summary>
/// Stats multiplies a hit's score by this value, so a farther human is worth more.
/// </summary>
public enum HumanDistanceType
{
	Near=1,
	Middle=2,
	Far=3
}
