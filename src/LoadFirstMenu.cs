/*
 * Optionally wipes all PlayerPrefs, then loads the FirstMenu scene through LoadingManager after a
 * 0.01-second Invoke delay.
 */
using UnityEngine;

public class LoadFirstMenu : MonoBehaviour {
	public bool deleteAllPrefs;
	
	// Use this for initialization
	void Start () {
		if(deleteAllPrefs){
			PlayerPrefs.DeleteAll();
		}
		Invoke("LoadFirstMenuScene",0.01f);
	}
	
	private void LoadFirstMenuScene(){
		LoadingManager.LoadLevel("FirstMenu",true);
		
	}
}
