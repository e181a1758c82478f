/*
 * Drives the loading screen: Start shows a background slideshow and loads LoadingManager.levelName
 * additively, while OnGUI draws the load progress. After the load, any scene but "Stats" waits for
 * a key while a prompt blinks. Control then passes to the loaded UI scene or to
 * LevelManager.StartGame, and the parent object is destroyed. The status field orders these phases
 * and decides what OnGUI draws.
 */
using UnityEngine;
using System.Collections;

public class LevelLoader : MonoBehaviour {
	
	private AsyncOperation loadingOperation;
	public float slideShowTime = 5f;
	public Sprite[] uiImages;
	public Sprite[] tutorialImages;
	public SpriteRenderer backgroundSprite;
	public Texture2D progressBarEmpty;
	public Texture2D progressBarFull;
	public Transform parent;
	public LoadingStatus status;
	private GUIStyle textStyle;
	private GUIStyle percentageStyle;
	
	private bool loadingIsBlinker;
	private bool blinkerStarted;
	private static LevelLoader _instance;
	public static LevelLoader INSTANCE{
		get{
			return _instance;
		}
	}
	
	/// <summary>
	/// The first instance to wake stays in _instance; later ones leave it unchanged.
	/// </summary>
	void Awake(){
		if(_instance == null)
			_instance = this;
	}
	
	// Use this for initialization
	void Start () {
		status = LoadingStatus.PreLoading;
		SetGUIStyle();
		StartCoroutine(PlaySlideShowBackground());
		StartCoroutine(LoadLevel(LoadingManager.levelName));
	}

	private IEnumerator PlaySlideShowBackground(){
		Sprite[] imageList ;
		if(LoadingManager.isUIScene){
			imageList = uiImages;
		}else{
			imageList = tutorialImages;
		}
		// A single image is shown once with no timer; the loop below cycles through longer lists
		// every slideShowTime seconds, wrapping back to the first.
		if(imageList.Length <=1){
			backgroundSprite.sprite = imageList[0];
			yield return 0;
			yield break;
		}
		int spriteIndex = 0;
		while(true){
			if(spriteIndex >= imageList.Length){
				spriteIndex = 0;
			}
			backgroundSprite.sprite = imageList[spriteIndex];
			spriteIndex++;
			yield return new WaitForSeconds(slideShowTime);
		}
	}
	
	public IEnumerator LoadLevel(string name){
		
		loadingOperation = Application.LoadLevelAdditiveAsync(name);
		status = LoadingStatus.Loading;
		// Yielding on the AsyncOperation resumes when the load finishes; clearing it afterwards
		// removes the progress bar from OnGUI.
		yield return loadingOperation;
		loadingOperation = null;
		
		if(name != "Stats"){
			status = LoadingStatus.Loaded;
			
			if(!blinkerStarted){
				StartCoroutine(Blinker());
			}
			yield return StartCoroutine(WaitForPressAnyKey());
		}
		status = LoadingStatus.Started;
		
		// By now the loaded scene's objects have run Awake, so LevelManager.INSTANCE refers to the
		// new level's manager.
		if(LoadingManager.isUIScene){
			UISceneActivate.INSTANCE.Activate();
		}else{
			Singleton<GameManager>.INSTANCE.currentLevelName = name;
			LevelManager.INSTANCE.StartGame();
		}
		Destroy(parent.gameObject);
	}
	
	private IEnumerator WaitForPressAnyKey(){
		// anyKey also counts held mouse buttons; it is checked once per frame.
		while(!Input.anyKey){
			yield return 0;
		}
	}
	
	private void SetGUIStyle(){
		textStyle = new GUIStyle();
		textStyle.fontSize = 20;
		textStyle.font = FontAssets.INSTANCE.extenderFont;
		textStyle.alignment = TextAnchor.MiddleCenter;
		GUIStyleState state = new GUIStyleState();
		state.textColor = Color.yellow;
		textStyle.normal = state;
		
		percentageStyle = new GUIStyle();
		percentageStyle.fontSize=15;
		percentageStyle.alignment = TextAnchor.MiddleCenter;
		state = new GUIStyleState();
		state.textColor = Color.black;
		percentageStyle.normal = state;
	}
	
	void OnGUI(){
		if(status != LoadingStatus.Started){
			if(loadingOperation != null){
				GUI.DrawTexture(new Rect(Screen.width/2 - 100,Screen.height - 75,200,50),progressBarEmpty);
				GUI.DrawTexture(new Rect(Screen.width/2 - 100,Screen.height - 75,200*loadingOperation.progress,50),progressBarFull);
				GUI.skin.label.alignment = TextAnchor.MiddleCenter;
				// progress runs from 0 to 1, so 0.456 shows as 46%.
				GUI.Label(new Rect(Screen.width/2 - 50,Screen.height - 75,100,50),string.Format("{0:N0}%", loadingOperation.progress*100 ),percentageStyle);
			}
			if(status == LoadingStatus.Loaded && loadingIsBlinker){
				GUI.Label(new Rect(Screen.width/2,Screen.height - 75,100,50), "ﺪﯿﻫﺩ ﺭﺎﺸﻓ ﺍﺭ ﺪﯿﻠﮐ ﮏﯾ ﯼﺯﺎﺑ ﻉﻭﺮﺷ ﯼﺍﺮﺑ",textStyle);
			}
		}
	}
	
	/// <summary>
	/// Toggles loadingIsBlinker so the prompt shows for 1 second and hides for 0.5; it starts
	/// hidden.
	/// </summary>
	private IEnumerator Blinker(){
		this.blinkerStarted =true;
		while(blinkerStarted){
			if(loadingIsBlinker){
				yield return new WaitForSeconds(1f);
			}else{
				yield return new WaitForSeconds(0.5f);
			}
			this.loadingIsBlinker=!this.loadingIsBlinker;
		}
	}
}
