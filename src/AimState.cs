/// <summary>
/// The scope's aim states; FireController fires only while Aimed and toggles aiming only from
/// NotAiming or Aimed.
/// </summary>
public enum AimState
{
	NotAiming,
	AimingIn,
	Aimed,
	AimingOut
}
