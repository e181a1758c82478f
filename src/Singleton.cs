using UnityEngine;

/// <summary>
/// T.INSTANCE is the one object of T in the scene, or a new one on its own GameObject that is kept
/// across LoadLevel.
/// </summary>
public class Singleton<T>:MonoBehaviour where T:MonoBehaviour
{
	static T _instance;

	public static T INSTANCE {
		get {
			if(_instance==null) {
				_instance=(T)FindObjectOfType(typeof(T));
				if(_instance==null) {
					GameObject singleton=new GameObject(typeof(T).Name);
					_instance=singleton.AddComponent<T>();
					DontDestroyOnLoad(singleton);
				}
			}
			return _instance;
		}
	}
}
