using UnityEngine;

/// <summary>
/// The fonts set in the start scene, kept across loads.
/// </summary>
public class FontAssets:MonoBehaviour
{
	public Font extenderFont;
	public Font beirutFont;
	static FontAssets _main;
	public static FontAssets INSTANCE {
		get { return _main; }
	}

	void Awake ()
	{
		_main=this;
		DontDestroyOnLoad(gameObject);
	}
}
