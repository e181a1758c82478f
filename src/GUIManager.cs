/*
 * Counts down each frame from the time given to StartTimer, and while counting draws the seconds
 * left, rounded up, and Stats' score; reaching zero calls LevelManager.TimeFinished.
 */
using UnityEngine;

/// <summary>
/// The round's time left and score on screen. At zero the round ends, once.
/// </summary>
public class GUIManager:MonoBehaviour
{
	private float timeLeft;
	private bool timerRunning;
	private GUIStyle textGuiStyle;
	static GUIManager _main;
	public static GUIManager INSTANCE {
		get { return _main; }
	}

	void Awake ()
	{
		_main=this;
	}

	void Start ()
	{
		this.textGuiStyle=new GUIStyle();
		this.textGuiStyle.fontSize=20;
		// FontAssets.INSTANCE must already exist, as the Start scene leaves it, or this line
		// throws.
		this.textGuiStyle.font=FontAssets.INSTANCE.extenderFont;
		GUIStyleState textStyleState=new GUIStyleState();
		textStyleState.textColor=Color.yellow;
		this.textGuiStyle.normal=textStyleState;
	}

	public void StartTimer (float levelTime)
	{
		timeLeft=levelTime;
		timerRunning=true;
	}

	void Update ()
	{
		if(timerRunning) {
			timeLeft-=Time.deltaTime;
			if(timeLeft<=0) {
				// The timer is clamped and stopped before the call, so Update and OnGUI skip it
				// from then on.
				timeLeft=0;
				timerRunning=false;
				LevelManager.INSTANCE.TimeFinished();
			}
		}
	}

	void OnGUI ()
	{
		if(timerRunning) {
			GUI.Label(new Rect(20,20,200,30),"ﻥﺎﻣﺯ : "+System.Math.Ceiling(timeLeft),textGuiStyle);
			GUI.Label(new Rect(20,50,200,30),"ﺯﺎﯿﺘﻣﺍ : "+Stats.getScore(),textGuiStyle);
		}
	}
}
