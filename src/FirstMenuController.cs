using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows one page of the first menu at a time and goes back through the pages opened before. The
/// main page is shown first; its buttons open the level, profile and settings pages.
/// </summary>
public class FirstMenuController:MonoBehaviour
{
	public Transform mainPage;
	public Transform levelPage;
	public Transform profilePage;
	public Transform settingsPage;
	public Button start_btn;
	public Button profile_btn;
	public Button settings_btn;
	public GUIText playerText;
	private Transform currentPage;
	private Stack<Transform> prevPages=new Stack<Transform>();
	static FirstMenuController _main;
	public static FirstMenuController INSTANCE {
		get { return _main; }
	}

	void Awake ()
	{
		_main=this;
	}

	void Start ()
	{
		currentPage=mainPage;
		AddEventToButtons();
		SetStatsPlayer();
	}

	void AddEventToButtons ()
	{
		this.start_btn.OnClick+=new Button.OnClickEvent(() => LoadPage(levelPage));
		this.profile_btn.OnClick+=new Button.OnClickEvent(() => LoadPage(profilePage));
		this.settings_btn.OnClick+=new Button.OnClickEvent(() => LoadPage(settingsPage));
	}

	public void LoadPage (Transform page)
	{
		currentPage.gameObject.SetActive(false);
		prevPages.Push(currentPage);
		currentPage=page;
		currentPage.gameObject.SetActive(true);
	}

	public void LoadPrevPage ()
	{
		if(prevPages.Count>0) {
			currentPage.gameObject.SetActive(false);
			currentPage=prevPages.Pop();
			currentPage.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The selected player's name and total score, or nothing when no player is selected.
	/// </summary>
	public void SetStatsPlayer ()
	{
		Player player=Singleton<ProfileManager>.INSTANCE.GetSelectedPlayer();
		if(player==null) {
			playerText.text=string.Empty;
		} else {
			playerText.text=player.name+" - ﻞﮐ ﺯﺎﯿﺘﻣﺍ : "+Singleton<HighScoreManager>.INSTANCE.GetSumLevelsScore();
		}
	}
}
