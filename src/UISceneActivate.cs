/*
 * Keeps the last awakened instance in a static property so other code can switch its UI parent on.
 */
using UnityEngine;

public class UISceneActivate:MonoBehaviour
{
	public Transform uiParent;
	static UISceneActivate _main;
	public static UISceneActivate INSTANCE {
		get { return _main; }
	}

	void Awake ()
	{
		_main=this;
	}

	public void Activate ()
	{
		this.uiParent.gameObject.SetActive(true);
	}
}
