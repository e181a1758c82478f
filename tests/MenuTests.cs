/*
 * Drives the menu scenes through scripted input and checks what is active, drawn and saved. Each
 * test reaches the main page through Game.ToMenu, except the first, which starts from Game.Start
 * to cover the loading screen and the splash. Game.Run takes one command string per step: a wait
 * in seconds, a key, a click on a named object, typed text or a slider value. Assertions read
 * scene state with Game.Active and Game.Find, drawn text with Host.Screen, and saved profiles
 * through ProfileManager and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartShowsTheLoadingScreenThenTheMenuAfterAKeyAndTheSplashOnlyOnce()
	{
		Game.Start();
		Game.Run("wait 1.5");
		// After 1.5 seconds the loading screen still shows its prompt and the menu UI is not
		// active, so nothing advances until a key is pressed.
		Assert.Contains("ﺪﯿﻫﺩ ﺭﺎﺸﻓ ﺍﺭ ﺪﯿﻠﮐ ﮏﯾ ﯼﺯﺎﺑ ﻉﻭﺮﺷ ﯼﺍﺮﺑ", Host.Screen());
		Assert.False(Game.Active("UI"));
		Game.Run("key Space", "wait 0.5");
		// Half a second after the key the level loader is gone, but the splash still covers the
		// main page; three more seconds let the splash finish.
		Assert.Null(Game.Find<LevelLoader>());
		Assert.True(Game.Active("splash"));
		Assert.False(Game.Active("MainPage"));
		Game.Run("wait 3");
		Assert.True(Game.Active("MainPage"));
		Assert.False(Game.Active("splash"));

		// Loading FirstMenu a second time goes straight to the main page, so the splash is shown
		// only once per run.
		LoadingManager.LoadLevel("FirstMenu", true);
		Game.Run("wait 1", "key Space", "wait 0.2");
		Assert.True(Game.Active("MainPage"));
		// Engine.errors collects logged errors, so the whole flow must run without any.
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void EachPageOpensFromTheMainPageAndItsBackButtonReturns()
	{
		Game.ToMenu();
		// Each tuple pairs a main-page button with the page it opens, and every page's back button
		// must restore the main page.
		foreach (var (button, page) in new[] { ("start_btn", "LevelPage"), ("profile_btn", "ProfilePage"), ("settings_btn", "SettingsPage") }) {
			Game.Run("click " + button);
			Assert.True(Game.Active(page));
			Assert.False(Game.Active("MainPage"));
			Game.Run("click back_btn");
			Assert.True(Game.Active("MainPage"));
			Assert.False(Game.Active(page));
		}
		// Back from the weapon selection returns to the level page, not to the main page.
		Game.Run("click start_btn", "click selectWeapon", "click back_btn");
		Assert.True(Game.Active("LevelPage"));
	}

	[Fact]
	public void ProfilesAreAddedSelectedAndDeletedWithTheMenuFollowing()
	{
		Game.ToMenu();
		Game.AddPlayer("Ali");
		Game.AddPlayer("Reza");
		// Neither the first add, with nothing typed, nor adding aLI, which matches Ali except for
		// case, creates a profile.
		Game.Run("click profile_btn", "click add_btn", "type aLI", "click add_btn");
		Assert.Equal(new[] { "Ali", "Reza" }, ProfileManager.INSTANCE.GetAllPlayers().Select(p => p.name));
		// The label shows the selected profile, here the last one added.
		Assert.Contains("Reza - ", Game.Find<GUIText>().text);

		// After a restart the selection comes from the prefs; deleting it still selects another.
		Engine.Quit();
		// Passing the saved prefs path restarts the game with the stored profiles and selection.
		Game.ToMenu(prefs: PlayerPrefs.path);
		Game.Run("click profile_btn", "click delete_btn");
		Assert.Equal("Ali", Assert.Single(ProfileManager.INSTANCE.GetAllPlayers()).name);
		Assert.StartsWith("Ali - ", Game.Find<GUIText>().text);
		Game.Run("type Reza", "click add_btn");

		// Clicking a profile's name selects it.
		Game.Run("click Ali");
		Assert.StartsWith("Ali - ", Game.Find<GUIText>().text);
		Game.Run("click delete_btn");
		// Deleting the first profile compacts the numbered slots: Reza moves into user1name and
		// user2name is removed.
		Assert.Equal("Reza", PlayerPrefs.GetString("user1name", ""));
		Assert.False(PlayerPrefs.HasKey("user2name"));
		Assert.StartsWith("Reza - ", Game.Find<GUIText>().text);
		Game.Run("click delete_btn");
		// With no profiles left, the label is empty.
		Assert.Equal("", Game.Find<GUIText>().text);
	}

	[Fact]
	public void SixProfilesFillTheSlotsAndNamesAreCheckedWithoutCase()
	{
		Game.ToMenu();
		ProfileManager profiles = ProfileManager.INSTANCE;
		// Empty and null names are both rejected.
		Assert.False(profiles.IsUserNamePerfect(""));
		Assert.False(profiles.IsUserNamePerfect(null));
		for (int i = 1; i <= 6; i++) {
			Assert.True(profiles.IsEmptyNewPlace());
			profiles.AddPlayer("P" + i);
		}
		// Six profiles fill every slot, so there is no room for a seventh, and adding P7 from the
		// page leaves the count at six.
		Assert.False(profiles.IsEmptyNewPlace());
		// The name check ignores case, so p3 clashes with P3.
		Assert.False(profiles.IsUserNamePerfect("p3"));
		Assert.True(profiles.IsUserNamePerfect("P7"));
		Game.Run("click profile_btn", "type P7", "click add_btn");
		Assert.Equal(6, profiles.GetPlayersCount());

		// Index 3 is P3, so indices are one-based; the remaining profiles keep their order, and P2
		// stays at index 2.
		profiles.DeletePlayer(profiles.GetPlayerObjectByIndex(3));
		Assert.Equal(new[] { "P1", "P2", "P4", "P5", "P6" }, profiles.GetAllPlayers().Select(p => p.name));
		Assert.Equal(2, profiles.GetPlayerIndex(profiles.GetPlayerObjectByName("P2")));
	}

	static string[] Labels()
	{
		// Returns the text of each enabled statsText label on an active object, in Engine.Objects
		// order, giving one entry per level.
		return Engine.Objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<GUIText>())
			.Where(t => t != null && t.enabled && t.name == "statsText").Select(t => t.text).ToArray();
	}

	[Fact]
	public void LevelsLockByThePreviousLevelsBestAndOneIsSelectedAtATime()
	{
		Game.ToMenu();
		Game.AddPlayer("Ali");
		Game.Run("click start_btn");
		Assert.Equal(new[] { "0 : ﺩﺭﻮﮐﺭ", "6000 : ﻡﺯﻻ ﺯﺎﯿﺘﻣﺍ", "10000 : ﻡﺯﻻ ﺯﺎﯿﺘﻣﺍ" }, Labels());
		// Only the first level starts unlocked, so clicking syria_btn leaves Iraq selected.
		Game.Run("click syria_btn");
		Assert.Equal("Iraq", GameManager.INSTANCE.selectedLevel);

		// A best of 6000 in Iraq unlocks the second level; reopening the page rebuilds the labels
		// and leaves a single active lock.
		HighScoreManager.INSTANCE.SaveNewScore(6000, "Iraq");
		Game.Run("click back_btn", "click start_btn");
		Assert.Equal(new[] { "6000 : ﺩﺭﻮﮐﺭ", "0 : ﺩﺭﻮﮐﺭ", "10000 : ﻡﺯﻻ ﺯﺎﯿﺘﻣﺍ" }, Labels());
		Assert.Single(Engine.Objects, go => go.name == "lock" && go.activeInHierarchy);
		Game.Run("click syria_btn");
		Assert.Equal("Syria", GameManager.INSTANCE.selectedLevel);
		// Selecting a level swaps its button to the _selected sprite and puts the plain sprite
		// back on the others.
		Assert.Equal("syria_btn_selected", Game.Find<SelectLevelPage>().syria_btn.spriteRenderer.sprite.name);
		Assert.Equal("iraq_btn", Game.Find<SelectLevelPage>().iraq_btn.spriteRenderer.sprite.name);
	}

	[Fact]
	public void LevelsUnlockOnlyWhenThePreviousBestReachesTheRequirement()
	{
		Game.ToMenu();
		Game.AddPlayer("Ali");
		GameManager levels = GameManager.INSTANCE;
		// 5999 is one short of the 6000 needed, so levels two and three stay locked; 6000 in Iraq
		// plus 10000 in Syria unlocks both.
		HighScoreManager.INSTANCE.SaveNewScore(5999, "Iraq");
		levels.UnlockLevelsByScore();
		Assert.Equal(new[] { false, true, true }, levels.levelList.Select(l => l.isLock));
		HighScoreManager.INSTANCE.SaveNewScore(6000, "Iraq");
		HighScoreManager.INSTANCE.SaveNewScore(10000, "Syria");
		levels.UnlockLevelsByScore();
		Assert.Equal(new[] { false, false, false }, levels.levelList.Select(l => l.isLock));
		// With three levels, index 2 has no next level, so NextLevelUnlocked is false and
		// GetNextLevel returns null.
		Assert.True(levels.NextLevelUnlocked(1));
		Assert.False(levels.NextLevelUnlocked(2));
		Assert.Null(levels.GetNextLevel(2));
		// An unknown level name gives a requirement of 0 and an index of -1.
		Assert.Equal(0, levels.GetRequirementLevel("Kabul"));
		Assert.Equal(-1, levels.getIndexLevel("Kabul"));
	}

	[Fact]
	public void TheChosenWeaponAndLevelStartThroughTheLoadingScreen()
	{
		Game.ToMenu();
		Game.Run("click start_btn", "click selectWeapon", "click sayad_btn");
		Assert.Equal("sayad", GameManager.INSTANCE.selectedWeapon);
		// Clicking shaher and then sayad leaves only sayad's image in its selected sprite.
		Game.Run("click shaher_btn", "click sayad_btn");
		Assert.Equal("shaher_image", Game.Find<SelectWeaponPage>().shaher_image.spriteRenderer.sprite.name);
		Assert.Equal("sayad_image_selected", Game.Find<SelectWeaponPage>().sayad_image.spriteRenderer.sprite.name);
		// Starting the level goes through the level loader, and the Iraq scene appears only after
		// a key.
		Game.Run("click start_btn", "wait 0.5");
		Assert.NotNull(Game.Find<LevelLoader>());
		Assert.False(Game.Active("Iraq"));
		Game.Run("key Space", "wait 0.1");
		Assert.True(Game.Active("Iraq"));
		Assert.Equal("Iraq", GameManager.INSTANCE.currentLevelName);
	}

	[Fact]
	public void TheSettingsSliderSetsTheVolume()
	{
		Game.ToMenu();
		// The slider value becomes AudioListener.volume and is printed on screen with two
		// decimals.
		Game.Run("click settings_btn", "slide 0.3");
		Assert.Equal(0.3f, AudioListener.volume, 3);
		Assert.Contains("(0.30)", Host.Screen());
	}
}
