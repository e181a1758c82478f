/// <summary>
/// Four stages in order, with PreLoading as value zero and so the default of an unset field.
/// </summary>
public enum LoadingStatus
{
	PreLoading,
	Loading,
	Loaded,
	Started
}
