/*
 * Runs the weapon-selection page. Each time it is shown it starts with the first weapon selected
 * and resets the other buttons. A pick writes "shaher" or "sayad" into GameManager.selectedWeapon,
 * and Start loads the scene named by GameManager.selectedLevel, which the level page set.
 */
using UnityEngine;

public class SelectWeaponPage : MonoBehaviour
{
	public Button back_btn;
	public Button start_btn;
	public Button shaher_btn;
	public Button sayad_btn;
	public Button shaher_image;
	public Button sayad_image;
	/// <summary>
	/// Holds the chosen weapon's text button. Its collider stays off while it is chosen, so a
	/// second click does nothing.
	/// </summary>
	private Button currentWeapon;

	void Start ()
	{
		AddEventToButtons();
	}

	void OnEnable ()
	{
		this.ShaherButtonPressed ();
		this.sayad_btn.deselectedButton ();
		this.sayad_image.deselectedButton ();
		this.back_btn.deselectedButton ();
	}

	void AddEventToButtons ()
	{
		this.back_btn.OnClick+=new Button.OnClickEvent (this.BackButtonPressed);
		this.start_btn.OnClick+=new Button.OnClickEvent (this.StartButtonPressed);
		this.shaher_btn.OnClick+=new Button.OnClickEvent (this.ShaherButtonPressed);
		this.sayad_btn.OnClick+=new Button.OnClickEvent (this.SayadButtonPressed);
	}

	void SayadButtonPressed ()
	{
		this.selectButton (this.sayad_btn);
	}

	void ShaherButtonPressed ()
	{
		this.selectButton (this.shaher_btn);
	}

	void BackButtonPressed ()
	{
		FirstMenuController.INSTANCE.LoadPrevPage();
	}

	void StartButtonPressed ()
	{
		LoadingManager.LoadLevel(Singleton<GameManager>.INSTANCE.selectedLevel,false);
	}

	/// <summary>
	/// Keeps only one weapon selected: the previous one is deselected and gets its collider back
	/// before the new one and its image are highlighted.
	/// </summary>
	public void selectButton (Button button)
	{
		if(this.currentWeapon!=null) {
			deselectButton(this.currentWeapon);
		}
		this.currentWeapon=button;
		this.currentWeapon.enableCollider=false;
		this.currentWeapon.selectedButton();
		if(this.currentWeapon==shaher_btn) {
			this.shaher_image.selectedButton();
			Singleton<GameManager>.INSTANCE.selectedWeapon="shaher";
		} else if(this.currentWeapon==sayad_btn) {
			this.sayad_image.selectedButton();
			Singleton<GameManager>.INSTANCE.selectedWeapon="sayad";
		}
	}

	public void deselectButton (Button button)
	{
		button.enableCollider=true;
		button.deselectedButton();
		if(button==shaher_btn) {
			shaher_image.deselectedButton();
		} else if(button==sayad_btn) {
			sayad_image.deselectedButton();
		}
	}
}
