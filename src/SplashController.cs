/*
 * Shows the splash once per run. If GameManager records that it already played, Start skips ahead,
 * turns on the menu and destroys the splash object.
 */
using UnityEngine;

public class SplashController:MonoBehaviour
{
	public Transform menu;
	static SplashController _main;
	public static SplashController INSTANCE {
		get { return _main; }
	}

	void Awake ()
	{
		_main=this;
	}

	void Start ()
	{
		if(Singleton<GameManager>.INSTANCE.isGamePlaySplash)
			FinishAnimation();
	}

	void FinishAnimation ()
	{
		Singleton<GameManager>.INSTANCE.isGamePlaySplash=true;
		this.menu.gameObject.SetActive(true);
		Destroy(gameObject);
	}
}
