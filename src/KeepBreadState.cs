/// <summary>
/// Three states, with Ready as value zero and so the default of an unset field.
/// </summary>
public enum KeepBreadState
{
	Ready,
	Keeping,
	Charging
}
