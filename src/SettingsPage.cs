/*
 * Draws a settings panel with immediate-mode GUI that holds one volume slider bound to
 * AudioListener.volume. The text style is built once in Start, and the back button returns to the
 * previous menu page.
 */
using UnityEngine;

public class SettingsPage : MonoBehaviour
{
	public Button back_btn;

	private GUIStyle textGUIStyle;

	void Start ()
	{
		AddEventToButtons();
		setTextStyle();
	}

	void OnEnable ()
	{
		DeselectAllButtons();
	}

	void AddEventToButtons ()
	{
		back_btn.OnClick+=new Button.OnClickEvent(BackButtonPressed);
	}

	void BackButtonPressed ()
	{
		FirstMenuController.INSTANCE.LoadPrevPage();
	}

	void DeselectAllButtons ()
	{
		this.back_btn.deselectedButton();
	}

	void setTextStyle ()
	{
		this.textGUIStyle=new GUIStyle();
		this.textGUIStyle.fontSize=20;
		this.textGUIStyle.font=FontAssets.INSTANCE.beirutFont;
		this.textGUIStyle.fontStyle=FontStyle.Bold;
		this.textGUIStyle.alignment=TextAnchor.MiddleCenter;
		GUIStyleState textStyleState=new GUIStyleState();
		textStyleState.textColor=Color.white;
		this.textGUIStyle.normal=textStyleState;
	}

	void OnGUI ()
	{
		int tabletGuiWidth=380;
		int tabletGuiHeight=200;
		int screenWidth=Screen.width;
		int screenHeight=Screen.height;
		// The left edge is (width - 760) / 2 in integer math, so on a 1280 by 720 screen the group
		// starts at 260, 260.
		float posX=((screenWidth-tabletGuiWidth*2)/2);
		float posY=((screenHeight-tabletGuiHeight)/2);
		GUI.BeginGroup(new Rect(posX,posY,tabletGuiWidth,tabletGuiHeight));
		GUI.Box(new Rect(0,0,tabletGuiWidth,tabletGuiHeight/2),"ﺍﺪﺻ ﺕﺎﻤﯿﻈﻨﺗ",textGUIStyle);
		//VOLUME
		GUI.Label(new Rect(10,100,100,30),"ﺍﺪﺻ ﯼﺪﻨﻠﺑ",textGUIStyle);
		// The slider's return value is written back every frame, so dragging changes the global
		// volume between 0 and 1 at once.
		AudioListener.volume=GUI.HorizontalSlider(new Rect(120,105,200,30),AudioListener.volume,0F,1F);
		GUI.Label(new Rect(330,100,50,30),"("+AudioListener.volume.ToString("f2")+")",textGUIStyle);
		GUI.EndGroup();
	}
}
