using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Profile page: a typed name is added as a new player, a player of the list is selected, and the
/// selected player is deleted.
/// </summary>
public class ProfilePage:MonoBehaviour
{
	public Button add_btn;
	public Button delete_btn;
	public Button back_btn;
	private string newPlayerName=string.Empty;
	private GUIStyle textGUIStyle;

	void Start ()
	{
		AddEventToButtons();
		setTextStyle();
	}

	void AddEventToButtons ()
	{
		add_btn.OnClick+=new Button.OnClickEvent(AddButtonPressed);
		delete_btn.OnClick+=new Button.OnClickEvent(DeleteButtonPressed);
		back_btn.OnClick+=new Button.OnClickEvent(BackButtonPressed);
	}

	/// <summary>
	/// Refused while the six slots are full, or when the name is empty or already taken.
	/// </summary>
	void AddButtonPressed ()
	{
		if(Singleton<ProfileManager>.INSTANCE.IsEmptyNewPlace() && Singleton<ProfileManager>.INSTANCE.IsUserNamePerfect(newPlayerName)) {
			Singleton<ProfileManager>.INSTANCE.AddPlayer(newPlayerName);
			newPlayerName=string.Empty;
		}
	}

	void DeleteButtonPressed ()
	{
		Player player=Singleton<ProfileManager>.INSTANCE.GetSelectedPlayer();
		if(player!=null)
			Singleton<ProfileManager>.INSTANCE.DeletePlayer(player);
	}

	void BackButtonPressed ()
	{
		FirstMenuController.INSTANCE.LoadPrevPage();
	}

	void setTextStyle ()
	{
		this.textGUIStyle=new GUIStyle();
		this.textGUIStyle.fontSize=20;
		this.textGUIStyle.font=FontAssets.INSTANCE.beirutFont;
		this.textGUIStyle.alignment=TextAnchor.MiddleCenter;
		GUIStyleState textStyleState=new GUIStyleState();
		textStyleState.textColor=Color.white;
		this.textGUIStyle.normal=textStyleState;
	}

	void OnGUI ()
	{
		GUI.Label(new Rect(440,100,200,30),"ﻦﮑﯾﺯﺎﺑ ﻡﺎﻧ",textGUIStyle);
		newPlayerName=GUI.TextField(new Rect(640,100,200,30),newPlayerName);
		Player selectedPlayer=Singleton<ProfileManager>.INSTANCE.GetSelectedPlayer();
		if(selectedPlayer!=null)
			GUI.Label(new Rect(540,150,200,30),"ﻩﺪﺷ ﺏﺎﺨﺘﻧﺍ : "+selectedPlayer.name,textGUIStyle);
		List<Player> players=Singleton<ProfileManager>.INSTANCE.GetAllPlayers();
		for(int i=0;i<players.Count;i++) {
			if(GUI.Button(new Rect(540,200+i*40,200,30),players[i].name))
				Singleton<ProfileManager>.INSTANCE.SetSelectedPlayer(players[i]);
		}
	}
}
