/*
 * Runs the level-selection page. Each time the page is shown it destroys the overlays it spawned
 * last time and has GameManager recompute the lock flags. It then marks locked levels with a lock
 * sprite and the required score, and shows the best score on unlocked ones. Picking a level
 * highlights its text and image buttons and writes its name into GameManager.selectedLevel, which
 * the weapon page later loads as a scene. The three levels are hard-coded by the names Iraq, Syria
 * and Qaza.
 */
using UnityEngine;

public class SelectLevelPage: MonoBehaviour
{
	public Button back_btn;
	public Button iraq_btn;
	public Button iraq_image_btn;
	public Button syria_btn;
	public Button syria_image_btn;
	public Button qaza_btn;
	public Button qaza_image_btn;
	public Button selectWeapon;
	public Transform weaponSelectPage;
	public GUIText statsText;
	public SpriteRenderer lockSprite;
	/// <summary>
	/// Holds the selected level's text button, or null. Its collider stays off while it is
	/// selected, so it cannot be clicked again.
	/// </summary>
	private Button currentLevel;
	/// <summary>
	/// Spawned lock sprites and text overlays are tracked here so the next OnEnable can destroy
	/// them instead of stacking duplicates.
	/// </summary>
	private System.Collections.Generic.List<SpriteRenderer> lockImageList=new System.Collections.Generic.List<SpriteRenderer>();
	private System.Collections.Generic.List<GUIText> guiTextList=new System.Collections.Generic.List<GUIText>();

	/// <summary>
	/// Handlers are subscribed once here and not in OnEnable, because OnEnable runs on every
	/// re-show and would add them again.
	/// </summary>
	void Start ()
	{
		AddEventToButtons();
	}

	void OnEnable ()
	{
		// Old overlays are removed first. GameManager then recomputes the locks before
		// checkLevelLocking reads them, and Iraq is selected afterwards as the default choice.
		DeleteAddedInstance();
		Singleton<GameManager>.INSTANCE.UnlockLevelsByScore();
		checkLevelLocking();
		IraqButtonPressed();
		this.selectWeapon.deselectedButton();
		this.back_btn.deselectedButton();
	}

	void AddEventToButtons ()
	{
		this.back_btn.OnClick+=new Button.OnClickEvent(this.BackButtonPressed);
		this.selectWeapon.OnClick+=new Button.OnClickEvent(this.SelectWeaponButtonPressed);
		this.iraq_btn.OnClick+=new Button.OnClickEvent(this.IraqButtonPressed);
		this.syria_btn.OnClick+=new Button.OnClickEvent(this.SyriaButtonPressed);
		this.qaza_btn.OnClick+=new Button.OnClickEvent(this.QazaButtonPressed);
	}

	void checkLevelLocking ()
	{
		foreach(Level level in Singleton<GameManager>.INSTANCE.levelList) {
			if(level.isLock) {
				lockLevel(level.name);
			} else {
				UnlockLevel(level.name);
			}
		}
	}

	void QazaButtonPressed ()
	{
		selectLevel(qaza_btn);
	}

	void SyriaButtonPressed ()
	{
		selectLevel(syria_btn);
	}

	void IraqButtonPressed ()
	{
		selectLevel(iraq_btn);
	}

	void SelectWeaponButtonPressed ()
	{
		FirstMenuController.INSTANCE.LoadPage(weaponSelectPage);
	}

	void BackButtonPressed ()
	{
		FirstMenuController.INSTANCE.LoadPrevPage();
	}

	/// <summary>
	/// Deselects the previous choice first so only one level stays highlighted, then maps the
	/// button to its image partner and level name. A button other than the three leaves
	/// selectedLevel unchanged.
	/// </summary>
	void selectLevel (Button button)
	{
		if(this.currentLevel!=null) {
			deselectLevel(this.currentLevel);
		}
		this.currentLevel=button;
		this.currentLevel.enableCollider=false;
		this.currentLevel.selectedButton();
		if(this.currentLevel==iraq_btn) {
			iraq_image_btn.selectedButton();
			Singleton<GameManager>.INSTANCE.selectedLevel="Iraq";
		} else if(this.currentLevel==qaza_btn) {
			qaza_image_btn.selectedButton();
			Singleton<GameManager>.INSTANCE.selectedLevel="Qaza";
		} else if(this.currentLevel==syria_btn) {
			syria_image_btn.selectedButton();
			Singleton<GameManager>.INSTANCE.selectedLevel="Syria";
		}
	}

	/// <summary>
	/// Makes the button clickable again, restores its normal look and clears currentLevel so the
	/// next selection starts fresh.
	/// </summary>
	void deselectLevel (Button button)
	{
		button.enableCollider=true;
		button.deselectedButton();
		if(this.currentLevel==iraq_btn) {
			iraq_image_btn.deselectedButton();
		} else if(this.currentLevel==syria_btn) {
			syria_image_btn.deselectedButton();
		} else if(this.currentLevel==qaza_btn) {
			qaza_image_btn.deselectedButton();
		}
		this.currentLevel=null;
	}

	void lockLevel (string name)
	{
		Button button=getImageButton(name);
		disableButton(name);
		// The lock sprite sits 0.1 world units to the left of the image button. It draws one
		// sorting step above the button and is parented to the page.
		Vector3 position=button.transform.position;
		position.x-=0.1f;
		if(button!=null) {
			ShowRequirementScore(name);
			SpriteRenderer lockImg=(SpriteRenderer)Object.Instantiate(this.lockSprite,position,Quaternion.identity);
			lockImageList.Add(lockImg);
			lockImg.transform.parent=transform;
			lockImg.sortingOrder=button.spriteRenderer.sortingOrder+1;
		}
	}

	void UnlockLevel (string levelName)
	{
		enableButton(levelName);
		ShowLevelRecord(levelName);
	}

	void ShowRequirementScore (string levelName)
	{
		Button button=getImageButton(levelName);
		Vector3 position=button.transform.position;
		GUIText guiText=(GUIText)Object.Instantiate(this.statsText);
		guiTextList.Add(guiText);
		guiText.transform.parent=transform;
		// GUIText is placed in viewport space (0 to 1), so the button's world position is
		// converted rather than copied.
		guiText.transform.position=Camera.main.WorldToViewportPoint(position);
		guiText.text=Singleton<GameManager>.INSTANCE.GetRequirementLevel(levelName)+" : ﻡﺯﻻ ﺯﺎﯿﺘﻣﺍ";
		guiText.enabled=true;
	}

	void ShowLevelRecord (string levelName)
	{
		Button button=getImageButton(levelName);
		Vector3 position=button.transform.position;
		GUIText guiText=(GUIText)Object.Instantiate(this.statsText);
		guiTextList.Add(guiText);
		guiText.transform.parent=transform;
		guiText.transform.position=Camera.main.WorldToViewportPoint(position);
		guiText.text=Singleton<HighScoreManager>.INSTANCE.GetScoreByLevel(levelName)+" : ﺩﺭﻮﮐﺭ";
		guiText.enabled=true;
	}

	/// <summary>
	/// Maps a level name to its image button; any other name gives null.
	/// </summary>
	Button getImageButton (string name)
	{
		if(name=="Iraq") {
			return iraq_image_btn;
		} else if(name=="Syria") {
			return syria_image_btn;
		} else if(name=="Qaza") {
			return qaza_image_btn;
		}
		return null;
	}

	void DeleteAddedInstance ()
	{
		foreach(GUIText guiText in guiTextList) {
			Destroy(guiText.gameObject);
		}
		foreach(SpriteRenderer lockImg in lockImageList) {
			Destroy(lockImg.gameObject);
		}
		guiTextList.Clear();
		lockImageList.Clear();
		if(this.currentLevel!=null) {
			deselectLevel(currentLevel);
		}
	}

	/// <summary>
	/// Locking turns off the colliders of both the text and image buttons so neither can be
	/// clicked, and resets their look.
	/// </summary>
	void disableButton (string name)
	{
		if(name=="Iraq") {
			iraq_image_btn.enableCollider=false;
			iraq_btn.enableCollider=false;
			iraq_image_btn.deselectedButton();
			iraq_btn.deselectedButton();
		} else if(name=="Syria") {
			syria_image_btn.enableCollider=false;
			syria_btn.enableCollider=false;
			syria_btn.deselectedButton();
			syria_image_btn.deselectedButton();
		} else if(name=="Qaza") {
			qaza_image_btn.enableCollider=false;
			qaza_btn.enableCollider=false;
			qaza_btn.deselectedButton();
			qaza_image_btn.deselectedButton();
		}
	}

	/// <summary>
	/// Re-enables only the text button's collider and leaves the image button's collider as it was.
	/// </summary>
	void enableButton (string name)
	{
		if(name=="Iraq") {
			iraq_btn.enableCollider=true;
			iraq_image_btn.deselectedButton();
			iraq_btn.deselectedButton();
		} else if(name=="Syria") {
			syria_btn.enableCollider=true;
			syria_btn.deselectedButton();
			syria_image_btn.deselectedButton();
		} else if(name=="Qaza") {
			qaza_btn.enableCollider=true;
			qaza_btn.deselectedButton();
			qaza_image_btn.deselectedButton();
		}
	}
}
