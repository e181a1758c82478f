/*
 * Starts and ends a level: LevelLoader calls StartGame once the scene is loaded. StartGame shows
 * the level, runs the cloud and enemy-spawn coroutines on this object and starts the GUI timer.
 * TimeFinished stops those coroutines and loads the Stats scene.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	
	
	public CloudManager cloudManager;
	public EnemyFactory enemyFactory;
	public float levelTime;
	public Transform levelParent;
	public PauseMenu pauseMenu;

	private static LevelManager _main;
	public static LevelManager INSTANCE{
		get{
			return _main;
		}
	}

	void Awake(){
		// Unlike the other singletons here, each new instance replaces the last.
		_main = this;
	}

    
	
	// Use this for initialization
	void Start () {
		Stats.resetStats();
	}
	
	
	
	public void StartGame () {

		levelParent.gameObject.SetActive(true);
		cloudManager.InitialCreateClouds();
		StartCoroutine(cloudManager.ManageClouds());
		StartCoroutine(enemyFactory.SpawnHumanOperation());
		CreatePauseMenu();
		Screen.showCursor = false;
        EnableFireController();
		GUIManager.INSTANCE.StartTimer(levelTime);
	}

	public void TimeFinished(){
		StopAllCoroutines();
		LoadingManager.LoadLevel("Stats",true);
	}
	
	private void EnableFireController(){
		FireController fireController = GetComponent<FireController>();
		if(fireController != null)
			fireController.enabled = true;
	}
	
	private void CreatePauseMenu(){
		Instantiate(pauseMenu);
	}
}
