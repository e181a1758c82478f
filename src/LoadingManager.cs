/*
 * Starts a scene change through the Loading scene: LoadLevel stores the target in static fields,
 * which LevelLoader reads there. It then spawns a temporary object whose coroutine loads Loading
 * and removes itself.
 */
using UnityEngine;
using System.Collections;

public class LoadingManager : MonoBehaviour {
    public static string levelName;
    public static bool isUIScene;
    private static LoadingManager _instance;
    public static LoadingManager INSTANCE
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
            _instance = this;
    }

    public static void LoadLevel(string name, bool isUI)
    {
        levelName = name;
        isUIScene = isUI;
        GameObject loadingManagerObject = new GameObject("LoadingManager");
        LoadingManager loadingManager = loadingManagerObject.AddComponent<LoadingManager>();
        loadingManager.StartCoroutine(loadingManager.InnerLoad());
    }

    IEnumerator InnerLoad()
    {
        // Keeps this object alive through the scene change so its coroutine can finish and destroy
        // it.
        DontDestroyOnLoad(this.gameObject);
        Application.LoadLevel("Loading");
        yield return 0;
        Destroy(this.gameObject);
    }
}
