/*
 * Pausing and resuming change Time.timeScale and the cursor together, and the private paused flag
 * decides both what Escape does in Update and whether OnGUI draws the two buttons.
 */
using UnityEngine;

/// <summary>
/// Escape pauses the round and shows the buttons to resume or go to the menu; Escape again resumes.
/// </summary>
public class PauseMenu:MonoBehaviour
{
	public Texture2D resume_btn;
	public Texture2D menu_btn;
	private bool paused;
	private GUIStyle buttonStyle=new GUIStyle();

	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(paused) {
				Resume();
			} else {
				Pause();
			}
		}
	}

	void Pause ()
	{
		paused=true;
		Time.timeScale=0;
		Screen.showCursor=true;
	}

	void Resume ()
	{
		paused=false;
		Time.timeScale=1;
		Screen.showCursor=false;
	}

	void MenuButtonPressed ()
	{
		// Disabling this component stops its Update and OnGUI, so Escape and the buttons do
		// nothing while the menu loads.
		this.enabled=false;
		// Pause left timeScale at 0. It is a static engine setting, so it is reset here before
		// loading the menu.
		Time.timeScale=1;
		LoadingManager.LoadLevel("FirstMenu",true);
	}

	void OnGUI ()
	{
		if(paused) {
			// Both buttons are centred horizontally, resume ending 10 pixels above mid-height and
			// menu starting 10 below; a 200-pixel-wide texture on the 1280-wide screen starts at x
			// 540.
			if(GUI.Button(new Rect(Screen.width/2-resume_btn.width/2,Screen.height/2-resume_btn.height-10,resume_btn.width,resume_btn.height),resume_btn,buttonStyle)) {
				Resume();
			}
			if(GUI.Button(new Rect(Screen.width/2-menu_btn.width/2,Screen.height/2+10,menu_btn.width,menu_btn.height),menu_btn,buttonStyle)) {
				MenuButtonPressed();
			}
		}
	}
}
