/*
 * Draws the end-of-round results screen with immediate-mode GUI. Start scales the backdrop to the
 * screen, saves the round score as a level best, and uploads the new total when it rose and a
 * connection exists. It also decides whether the next level is unlocked and fetches the online
 * rank. OnGUI then redraws every frame: up to three stars, round statistics from Stats, best and
 * total scores, the rank, and buttons for menu, replay and, when unlocked, the next level. Each
 * button disables this component before asking LoadingManager for a scene.
 */
using UnityEngine;

public class StatsPage: MonoBehaviour
{
	const float GUI_TEXT_WIDTH=200;
	const float GUI_TEXT_HEIGHT=20;
	public Texture tablet;
	public Texture2D replay_btn_n;
	public Texture2D replay_btn_h;
	public Texture2D menu_btn_n;
	public Texture2D menu_btn_h;
	public Texture2D nextLevel_btn_n;
	public Texture2D nextLevel_btn_h;
	public Texture2D onStarsGuiTexture;
	public Texture2D offStarsGuiTexture;
	private Rect rTablet;
	private int screenHeight;
	private int screenWidth;
	private Vector2 guiPosition;
	private GUIStyle replayButtonStyle;
	private GUIStyle menuButtonStyle;
	private GUIStyle nextLevelButtonStyle;
	private GUIStyle textGuiStyle;
	/// <summary>
	/// Set once in Start. It gates both the creation of nextLevelButtonStyle and the drawing of the
	/// next-level button, so the style is never used while it is null.
	/// </summary>
	private bool nextLevelUnlocked;
	private Level allLevel;
	/// <summary>
	/// The rank text from the web service, or the fallback text. It is fetched once and drawn every
	/// frame.
	/// </summary>
	private string playerRanking;

	void Start ()
	{
		Screen.showCursor=true;
		screenHeight=Screen.height;
		screenWidth=Screen.width;
		rTablet=calculateScalePosition(tablet.width,tablet.height);
		// The text block is centred on the backdrop by subtracting half of GUI_TEXT_WIDTH (200),
		// and it starts a third of the way down.
		guiPosition.x=(rTablet.x+((rTablet.width/2)-100));
		guiPosition.y=(rTablet.y+rTablet.height/3);
		// Saving runs before the next level's unlock check in setGuiStyle and before the rank request,
		// so both see this round's score.
		SetNewRecord();
		setGuiStyle();
		this.GetPlayerRanking();
	}

	void SetNewRecord ()
	{
		// The totals before and after saving differ only when the round beat this level's best.
		// For example, with bests of Iraq 4000 and Syria 0, a 5000 round gives 4000 then 5000 and
		// uploads 5000, while a 3000 round changes nothing.
		int preScore=Singleton<HighScoreManager>.INSTANCE.GetSumLevelsScore();
		Singleton<HighScoreManager>.INSTANCE.SaveNewScore(Stats.getScore(),Singleton<GameManager>.INSTANCE.currentLevelName);
		int newScore=Singleton<HighScoreManager>.INSTANCE.GetSumLevelsScore();
		if(Singleton<WebServiceManager>.INSTANCE.IsInternetConnection()) {
			if(newScore>preScore) {
				string name=Singleton<ProfileManager>.INSTANCE.GetSelectedPlayer().name;
				string uniqueId=Singleton<ProfileManager>.INSTANCE.GetSelectedPlayer().uniqeId;
				Singleton<WebServiceManager>.INSTANCE.UpdateScore(name,uniqueId,newScore);
			}
		}
	}

	void GetPlayerRanking ()
	{
		// With no selected player there is no rank to ask for, so the unknown text is shown.
		if(Singleton<WebServiceManager>.INSTANCE.IsInternetConnection() && Singleton<ProfileManager>.INSTANCE.GetSelectedPlayer()!=null) {
			string name=Singleton<ProfileManager>.INSTANCE.GetSelectedPlayer().name;
			string uniqueId=Singleton<ProfileManager>.INSTANCE.GetSelectedPlayer().uniqeId;
			this.playerRanking=Singleton<WebServiceManager>.INSTANCE.GetMyRank(name,uniqueId);
		} else {
			this.playerRanking="ﺺﺨﺸﻣﺎﻧ";
		}
	}

	void setGuiStyle ()
	{
		this.textGuiStyle=new GUIStyle();
		this.textGuiStyle.fontSize=20;
		this.textGuiStyle.font=FontAssets.INSTANCE.extenderFont;
		this.textGuiStyle.alignment=TextAnchor.MiddleCenter;
		GUIStyleState textStyleState=new GUIStyleState();
		textStyleState.textColor=Color.yellow;
		this.textGuiStyle.normal=textStyleState;
		this.replayButtonStyle=new GUIStyle();
		this.replayButtonStyle.normal.background=this.replay_btn_n;
		this.replayButtonStyle.hover.background=this.replay_btn_h;
		this.menuButtonStyle=new GUIStyle();
		this.menuButtonStyle.normal.background=this.menu_btn_n;
		this.menuButtonStyle.hover.background=this.menu_btn_h;
		this.nextLevelUnlocked=this.checkNextLevelUnlocked();
		if(this.nextLevelUnlocked) {
			this.nextLevelButtonStyle=new GUIStyle();
			this.nextLevelButtonStyle.normal.background=this.nextLevel_btn_n;
			this.nextLevelButtonStyle.hover.background=this.nextLevel_btn_h;
		}
	}

	void ReplayButtonPressed ()
	{
		// Disabling the component stops OnGUI, so the buttons are no longer drawn or clickable
		// while the scene loads.
		this.enabled=false;
		LoadingManager.LoadLevel(Singleton<GameManager>.INSTANCE.currentLevelName,false);
	}

	void MenuButtonPressed ()
	{
		this.enabled=false;
		LoadingManager.LoadLevel("FirstMenu",true);
	}

	void OnGUI ()
	{
		GUI.DrawTexture(rTablet,tablet);
		int starsCount=GetPlayerStars();
		// Fills the three star slots from left to right, lit for the earned count, so 2 stars draw
		// lit, lit, unlit.
		for(int i=0;i<3;i++)
		{
			if(starsCount>0) {
				GUI.DrawTexture(new Rect(guiPosition.x+(i*onStarsGuiTexture.width),guiPosition.y-offStarsGuiTexture.height*2,onStarsGuiTexture.width,onStarsGuiTexture.height),onStarsGuiTexture);
				starsCount--;
			} else {
				GUI.DrawTexture(new Rect(guiPosition.x+(i*offStarsGuiTexture.width),guiPosition.y-offStarsGuiTexture.height*2,offStarsGuiTexture.width,offStarsGuiTexture.height),offStarsGuiTexture);
			}
		}
		GUI.Label(new Rect(guiPosition.x,guiPosition.y,GUI_TEXT_WIDTH,GUI_TEXT_HEIGHT),"ﻩﺪﺷ ﻪﺘﺸﮐ ﻥﺎﻨﻤﺷﺩ : "+Stats.getNumEnemyShoted(),textGuiStyle);
		GUI.Label(new Rect(guiPosition.x,guiPosition.y+30,GUI_TEXT_WIDTH,GUI_TEXT_HEIGHT),"ﻩﺪﻧﺎﻣ ﻩﺪﻧﺯ ﻥﺎﻨﻤﺷﺩ : "+Stats.getNumEnemyLived(),textGuiStyle);
		GUI.Label(new Rect(guiPosition.x,guiPosition.y+60,GUI_TEXT_WIDTH,GUI_TEXT_HEIGHT),"ﻩﺪﺷ ﻪﺘﺸﮐ ﯼﺎﻫ ﯽﻣﺎﻈﻧﺮﯿﻏ : "+Stats.getNumCivilianShoted(),textGuiStyle);
		GUI.Label(new Rect(guiPosition.x,guiPosition.y+90,GUI_TEXT_WIDTH,GUI_TEXT_HEIGHT),"ﮏﯿﻠﺷ ﺖﻗﺩ : "+Stats.getAccuracy().ToString("P1"),textGuiStyle);
		GUI.Label(new Rect(guiPosition.x,guiPosition.y+120,GUI_TEXT_WIDTH,GUI_TEXT_HEIGHT),"ﻪﻠﺣﺮﻣ ﺯﺎﯿﺘﻣﺍ : "+Stats.getScore(),textGuiStyle);
		GUI.Label(new Rect(guiPosition.x,guiPosition.y+150,GUI_TEXT_WIDTH,GUI_TEXT_HEIGHT),"ﻪﻠﺣﺮﻣ ﻦﯾﺍ ﺩﺭﻮﮐﺭ : "+Singleton<HighScoreManager>.INSTANCE.GetScoreByLevel(Singleton<GameManager>.INSTANCE.currentLevelName),textGuiStyle);
		GUI.Label(new Rect(guiPosition.x,guiPosition.y+180,GUI_TEXT_WIDTH,GUI_TEXT_HEIGHT),"ﻞﮐ ﺯﺎﯿﺘﻣﺍ : "+Singleton<HighScoreManager>.INSTANCE.GetSumLevelsScore(),textGuiStyle);
		GUI.Label(new Rect(guiPosition.x,guiPosition.y+210,GUI_TEXT_WIDTH,GUI_TEXT_HEIGHT),"ﻦﯾﻼﻧﺁ ﻪﺒﺗﺭ : "+this.playerRanking,textGuiStyle);
		// The requirement line shows only while the next level is locked and exists; the last
		// level yields 0, which hides it.
		if(!this.nextLevelUnlocked) {
			int requirementNextLevel=this.GetRequirementNextLevel();
			if(requirementNextLevel!=0)
				GUI.Label(new Rect(guiPosition.x,guiPosition.y+240,GUI_TEXT_WIDTH,GUI_TEXT_HEIGHT),"ﯼﺪﻌﺑ ﻪﻠﺣﺮﻣ ﺏﺎﺼﻧ ﺪﺣ : "+requirementNextLevel,textGuiStyle);
		}
		// Buttons are drawn at two thirds of their texture size, so a 150-pixel texture becomes
		// 100 pixels.
		if(GUI.Button(new Rect(guiPosition.x-160,guiPosition.y+300,menu_btn_n.width/1.5f,menu_btn_h.height/1.5f),this.menu_btn_n,this.menuButtonStyle)) {
			this.MenuButtonPressed();
		}
		if(GUI.Button(new Rect(guiPosition.x,guiPosition.y+300,replay_btn_n.width/1.5f,replay_btn_n.height/1.5f),this.replay_btn_n,this.replayButtonStyle)) {
			this.ReplayButtonPressed();
		}
		if(this.nextLevelUnlocked) {
			if(GUI.Button(new Rect(guiPosition.x+170,guiPosition.y+300,nextLevel_btn_n.width/1.5f,nextLevel_btn_n.height/1.5f),this.nextLevel_btn_n,this.nextLevelButtonStyle)) {
				this.LoadNextLevel();
			}
		}
	}

	void LoadNextLevel ()
	{
		string currentLevelName=Singleton<GameManager>.INSTANCE.currentLevelName;
		int indexLevel=Singleton<GameManager>.INSTANCE.getIndexLevel(currentLevelName);
		// This runs only when nextLevelUnlocked is true, and NextLevelUnlocked is true only when
		// the next index exists, so nextLevel is not null here.
		Level nextLevel=Singleton<GameManager>.INSTANCE.GetNextLevel(indexLevel);
		this.enabled=false;
		LoadingManager.LoadLevel(nextLevel.name,false);
	}

	Rect calculateScalePosition (int textureWidth,int textureHeight)
	{
		int scaledWidth;
		int scaledHeight;
		float screenRatio=(float)screenWidth/screenHeight;
		float textureRatio=(float)textureWidth/textureHeight;
		// Fits the texture inside the screen while keeping its aspect ratio, top-aligned and
		// centred horizontally. A 1024 by 1024 texture on a 1280 by 720 screen becomes 720 by 720
		// at x = 280.
		if(textureRatio<=screenRatio) {
			scaledHeight=screenHeight;
			scaledWidth=(int)(screenHeight*textureRatio);
		} else {
			scaledWidth=screenWidth;
			scaledHeight=(int)(scaledWidth/textureRatio);
		}
		float posX=((screenWidth/2)-(scaledWidth/2));
		return new Rect(posX,0,scaledWidth,scaledHeight);
	}

	bool checkNextLevelUnlocked ()
	{
		string currentLevelName=Singleton<GameManager>.INSTANCE.currentLevelName;
		int indexLevel=Singleton<GameManager>.INSTANCE.getIndexLevel(currentLevelName);
		return Singleton<GameManager>.INSTANCE.NextLevelUnlocked(indexLevel);
	}

	int GetRequirementNextLevel ()
	{
		string currentLevelName=Singleton<GameManager>.INSTANCE.currentLevelName;
		int indexLevel=Singleton<GameManager>.INSTANCE.getIndexLevel(currentLevelName);
		Level nextLevel=Singleton<GameManager>.INSTANCE.GetNextLevel(indexLevel);
		if(nextLevel!=null)
			return nextLevel.minRequiredScore;
		return 0;
	}

	int GetPlayerStars ()
	{
		// Accuracy is multiplied by 100 to compare it with the percentage thresholds; OnGUI shows
		// the same value with P1 formatting.
		double accuracy=Stats.getAccuracy()*100;
		double killCurrentWave=Stats.GetEnemyKilledPercentage();
		int civilianShoted=Stats.getNumCivilianShoted();
		// Tiers are tested from best down and the first match wins. One civilian hit with 85%
		// accuracy and 50% killed fails the three-star tier and earns 2.
		if(civilianShoted<=0 && accuracy>=90 && killCurrentWave>=60)
			return 3;
		if(civilianShoted<=2 && accuracy>=80 && killCurrentWave>=40)
			return 2;
		if(civilianShoted<=5 && accuracy>=50 && killCurrentWave>=20)
			return 1;
		return 0;
	}
}
