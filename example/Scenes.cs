// The host's scenes, built in code from the game's classes as the editor's scenes would hold them.
// Art, fonts and sounds are named placeholders.
using UnityEngine;

/// <summary>
/// Register fills Engine.scenes with one builder per scene name; each builder creates that scene's
/// objects, and the helpers below set names, parents, positions and components the way the game's
/// classes expect them.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Each name serves both as a scene name and as Level's argument; Level lowers it for the
	/// background, so Iraq gives iraq_background.
	/// </summary>
	public static readonly string[] levels = { "Iraq", "Syria", "Qaza" };

	public static void Register()
	{
		// Host.Begin builds Start first; its FontAssets object is kept across loads, and
		// GUIManager and ProfilePage read their fonts from it in Start.
		Engine.scenes["Start"] = StartScene;
		Engine.scenes["Loading"] = Loading;
		Engine.scenes["FirstMenu"] = FirstMenu;
		Engine.scenes["Stats"] = Stats;
		// The foreach variable is fresh on each pass, so each lambda keeps its own level name
		// rather than the last one.
		foreach (string level in levels)
			Engine.scenes[level] = () => Level(level);
	}

	/// <summary>
	/// The parent is set before the position, and every object lies at z 0; pass active false for a
	/// holder whose children must stay hidden until it is activated.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component
	{
		return Make(name, parent, x, y).AddComponent<T>();
	}

	static Texture2D Texture(string name, int width, int height)
	{
		return new Texture2D(width, height) { name = name };
	}

	static Sprite Art(string name)
	{
		return new Sprite { name = name };
	}

	static SpriteRenderer Picture(string name, Transform parent, float x = 0, float y = 0)
	{
		SpriteRenderer renderer = Add<SpriteRenderer>(name, parent, x, y);
		renderer.sprite = Art(name);
		return renderer;
	}

	static BoxCollider2D Collider(GameObject go, float width, float height)
	{
		BoxCollider2D collider = go.AddComponent<BoxCollider2D>();
		collider.size = new Vector2(width, height);
		return collider;
	}

	/// <summary>A sprite button whose object is named after the page's field.</summary>
	static Button MakeButton(string name, Transform parent, float x, float y)
	{
		SpriteRenderer renderer = Picture(name, parent, x, y);
		// The collider is 2.4 by 0.8 units; Button.enableCollider looks up this Collider2D on the
		// same object, so it must be there.
		Collider(renderer.gameObject, 2.4f, 0.8f);
		Button button = renderer.gameObject.AddComponent<Button>();
		button.spriteRenderer = renderer;
		button.normalSprite = renderer.sprite;
		// The selected art is named with a suffix, e.g. start_btn_selected, and
		// Button.selectedButton swaps it in.
		button.selectedSprite = Art(name + "_selected");
		return button;
	}

	static Camera MainCamera(Transform parent = null)
	{
		Camera camera = Add<Camera>("Main Camera", parent, 0, 0);
		// Camera.main finds the camera by this tag, and both FireController and Host.Screen go
		// through Camera.main.
		camera.gameObject.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		return camera;
	}

	/// <summary>Prefabs and templates sit under an inactive holder; their copies are active.</summary>
	static Transform Prefabs()
	{
		return Make("Prefabs", null, 0, 0, false).transform;
	}

	static void StartScene()
	{
		Add<LoadFirstMenu>("LoadFirstMenu");
		FontAssets fonts = Add<FontAssets>("FontAssets");
		fonts.extenderFont = new Font { name = "extender" };
		fonts.beirutFont = new Font { name = "beirut" };
	}

	static void Loading()
	{
		Transform parent = Make("Loading").transform;
		MainCamera(parent);
		LevelLoader loader = Add<LevelLoader>("LevelLoader", parent);
		loader.uiImages = new[] { Art("loading_ui_1"), Art("loading_ui_2") };
		loader.tutorialImages = new[] { Art("tutorial_aim"), Art("tutorial_breath"), Art("tutorial_civilians") };
		loader.backgroundSprite = Add<SpriteRenderer>("Background", parent);
		loader.progressBarEmpty = Texture("progress_empty", 200, 50);
		loader.progressBarFull = Texture("progress_full", 200, 50);
		loader.parent = parent;
	}

	static void FirstMenu()
	{
		Camera camera = MainCamera();
		Transform prefabs = Prefabs();
		UISceneActivate activate = Add<UISceneActivate>("UISceneActivate");
		// The UI holder starts inactive, so the splash and menus beneath it neither run nor show
		// until it is activated; UISceneActivate gets it as uiParent.
		activate.uiParent = Make("UI", null, 0, 0, false).transform;
		SplashController splash = Picture("splash", activate.uiParent).gameObject.AddComponent<SplashController>();
		// SplashAnimation's Start looks up SplashController on its own object, so both must sit on
		// the splash.
		splash.gameObject.AddComponent<SplashAnimation>();
		splash.menu = Make("Menu", activate.uiParent, 0, 0, false).transform;

		// The controller sits on Menu, which starts inactive, so its Awake and its Start, which
		// binds the buttons, wait until Menu is activated.
		FirstMenuController menu = splash.menu.gameObject.AddComponent<FirstMenuController>();
		menu.playerText = Add<GUIText>("playerText", splash.menu, 0.5f, 0.95f);
		// Only MainPage is made active; FirstMenuController.LoadPage hides the current page and
		// shows the next, so the other pages start hidden.
		menu.mainPage = Make("MainPage", splash.menu).transform;
		menu.start_btn = MakeButton("start_btn", menu.mainPage, 0, 1.5f);
		menu.profile_btn = MakeButton("profile_btn", menu.mainPage, 0, 0);
		menu.settings_btn = MakeButton("settings_btn", menu.mainPage, 0, -1.5f);

		menu.levelPage = Make("LevelPage", splash.menu, 0, 0, false).transform;
		SelectLevelPage levels = menu.levelPage.gameObject.AddComponent<SelectLevelPage>();
		levels.iraq_btn = MakeButton("iraq_btn", menu.levelPage, -5, -1);
		levels.iraq_image_btn = MakeButton("iraq_image_btn", menu.levelPage, -5, 1.5f);
		levels.syria_btn = MakeButton("syria_btn", menu.levelPage, 0, -1);
		levels.syria_image_btn = MakeButton("syria_image_btn", menu.levelPage, 0, 1.5f);
		levels.qaza_btn = MakeButton("qaza_btn", menu.levelPage, 5, -1);
		levels.qaza_image_btn = MakeButton("qaza_image_btn", menu.levelPage, 5, 1.5f);
		levels.selectWeapon = MakeButton("selectWeapon", menu.levelPage, 5, -3.5f);
		levels.back_btn = MakeButton("back_btn", menu.levelPage, -5, -3.5f);
		// statsText and lock sit under the inactive Prefabs holder, so they stay off screen where
		// they are; Host.Screen lists only texts that are enabled on active objects.
		levels.statsText = Add<GUIText>("statsText", prefabs);
		levels.statsText.enabled = false;
		levels.lockSprite = Picture("lock", prefabs);

		// The weapon page is made beside LevelPage under Menu, not inside it, so hiding LevelPage
		// does not also hide it.
		levels.weaponSelectPage = Make("WeaponPage", splash.menu, 0, 0, false).transform;
		SelectWeaponPage weapons = levels.weaponSelectPage.gameObject.AddComponent<SelectWeaponPage>();
		weapons.shaher_btn = MakeButton("shaher_btn", levels.weaponSelectPage, -4, -1);
		weapons.shaher_image = MakeButton("shaher_image", levels.weaponSelectPage, -4, 1.5f);
		weapons.sayad_btn = MakeButton("sayad_btn", levels.weaponSelectPage, 4, -1);
		weapons.sayad_image = MakeButton("sayad_image", levels.weaponSelectPage, 4, 1.5f);
		weapons.start_btn = MakeButton("start_btn", levels.weaponSelectPage, 5, -3.5f);
		weapons.back_btn = MakeButton("back_btn", levels.weaponSelectPage, -5, -3.5f);

		menu.settingsPage = Make("SettingsPage", splash.menu, 0, 0, false).transform;
		menu.settingsPage.gameObject.AddComponent<SettingsPage>().back_btn = MakeButton("back_btn", menu.settingsPage, -5, -3.5f);

		menu.profilePage = Make("ProfilePage", splash.menu, 0, 0, false).transform;
		ProfilePage profiles = menu.profilePage.gameObject.AddComponent<ProfilePage>();
		profiles.add_btn = MakeButton("add_btn", menu.profilePage, 5, 3.5f);
		profiles.delete_btn = MakeButton("delete_btn", menu.profilePage, 5, -3.5f);
		profiles.back_btn = MakeButton("back_btn", menu.profilePage, -5, -3.5f);
	}

	/// <summary>A human's prefab: its sprite, and the hit zones head, body and feet as children.</summary>
	static Human HumanPrefab(string name, bool isCivilian, Transform prefabs)
	{
		// The Human sits on the sprite's object, and its hit zones are direct children, because
		// HumanCollider.Hit finds the Human through transform.parent.
		Human human = Picture(name, prefabs).gameObject.AddComponent<Human>();
		human.isCivilian = isCivilian;
		// Each zone spans its y plus or minus half its height: feet from -1.15 to -0.45, body from
		// -0.45 to 0.85 and head from 0.85 to 1.35, so they meet without overlapping.
		foreach (var (zone, type, y, width, height) in new[] {
			("head", ColliderEnemyType.collider_head, 1.1f, 0.5f, 0.5f),
			("body", ColliderEnemyType.collider_body, 0.2f, 0.8f, 1.3f),
			("feet", ColliderEnemyType.collider_feet, -0.8f, 0.6f, 0.7f) }) {
			GameObject hitZone = Make(zone, human.transform, 0, y);
			Collider(hitZone, width, height);
			// HumanCollider.Hit passes this type to Human.Hit, which for an enemy hands it, with
			// the distance type, to Stats.AddScore.
			hitZone.AddComponent<HumanCollider>().colliderType = type;
		}
		return human;
	}

	/// <summary>
	/// Every level gets the same layout; only its holder's name and its background art depend on
	/// name.
	/// </summary>
	static void Level(string name)
	{
		Transform prefabs = Prefabs();
		CameraController mainCamera = MainCamera().gameObject.AddComponent<CameraController>();
		// The blur starts disabled; CameraController.enableBlur switches it and finds it with
		// GetComponent, so it must be on the camera's object.
		mainCamera.gameObject.AddComponent<BlurEffect>().enabled = false;

		LevelManager manager = Add<LevelManager>("LevelManager");
		manager.levelTime = 60;
		// The level holder starts inactive; the background, clouds, enemy factory and spawn points
		// below it stay hidden until it is activated.
		manager.levelParent = Make(name, null, 0, 0, false).transform;
		Picture(name.ToLower() + "_background", manager.levelParent);
		manager.pauseMenu = Add<PauseMenu>("PauseMenu", prefabs);
		manager.pauseMenu.resume_btn = Texture("resume_btn", 200, 60);
		manager.pauseMenu.menu_btn = Texture("menu_btn", 200, 60);

		manager.cloudManager = Add<CloudManager>("Clouds", manager.levelParent);
		// The cloud template lies under the inactive Prefabs holder;
		// CloudManager.InitialCreateClouds instantiates copies and parents them to Clouds.
		manager.cloudManager.cloudPrefab = Picture("cloud", prefabs);

		manager.enemyFactory = Add<EnemyFactory>("EnemyFactory", manager.levelParent);
		manager.enemyFactory.enemyPrefab = HumanPrefab("enemy", false, prefabs);
		manager.enemyFactory.civilianPrefab = HumanPrefab("civilian", true, prefabs);
		// The fields are x, y, scale, distance and movement; farther rows sit higher and smaller,
		// e.g. Far humans at y 1.5 drawn at 0.35 scale.
		var points = new[] {
			(-5f, -3f, 1f, HumanDistanceType.Near, HumanMovementType.Standing),
			(3f, -3f, 1f, HumanDistanceType.Near, HumanMovementType.WalkingLeft),
			(-3f, -0.5f, 0.6f, HumanDistanceType.Middle, HumanMovementType.WalkingRight),
			(5f, -0.5f, 0.6f, HumanDistanceType.Middle, HumanMovementType.Standing),
			(-6f, 1.5f, 0.35f, HumanDistanceType.Far, HumanMovementType.Standing),
			(1f, 1.5f, 0.35f, HumanDistanceType.Far, HumanMovementType.WalkingLeft) };
		manager.enemyFactory.spawnPoints = new SpawnPoint[points.Length];
		for (int i = 0; i < points.Length; i++) {
			SpawnPoint point = Add<SpawnPoint>("SpawnPoint" + i, manager.levelParent, points[i].Item1, points[i].Item2);
			point.scaleEnemy = points[i].Item3;
			point.distanceType = points[i].Item4;
			point.enemyType = points[i].Item5;
			// The sorting layer takes the distance's name, e.g. Middle, and SpawnHuman copies it
			// to each spawned human's SpriteRenderer.
			point.sortingLayer = point.distanceType.ToString();
			manager.enemyFactory.spawnPoints[i] = point;
		}

		FireController fire = manager.gameObject.AddComponent<FireController>();
		// FireController starts disabled, so its Update reads no mouse input, and no shot is
		// counted, before the game is started.
		fire.enabled = false;
		// SniperView is a root object; FireController moves it to the mouse's world point, and
		// Fire tests for a hit zone at its position.
		fire.sniperView = Add<SniperView>("SniperView");
		fire.sniperView.mainCamera = mainCamera;
		fire.sniperView.zoomSound = new AudioClip { name = "zoom" };
		fire.sniperView.scopeCam = Add<Camera>("ScopeCamera", fire.sniperView.transform);
		fire.sniperView.scopeCam.orthographicSize = 1.5f;

		KeepBread bread = Add<KeepBread>("KeepBread");
		bread.progressBarEmpty = Texture("bread_empty", 100, 20);
		bread.progressBarFull = Texture("bread_full", 100, 20);
		bread.heartAudioSource = bread.gameObject.AddComponent<AudioSource>();
		// GUIManager's Start reads FontAssets.INSTANCE, which the Start scene keeps in place
		// across loads.
		Add<GUIManager>("GUIManager");
	}

	static void Stats()
	{
		UISceneActivate activate = Add<UISceneActivate>("UISceneActivate");
		activate.uiParent = Make("UI", null, 0, 0, false).transform;
		StatsPage page = Add<StatsPage>("StatsPage", activate.uiParent);
		page.tablet = Texture("tablet", 1024, 768);
		page.replay_btn_n = Texture("replay_btn_n", 150, 60);
		page.replay_btn_h = Texture("replay_btn_h", 150, 60);
		page.menu_btn_n = Texture("menu_btn_n", 150, 60);
		page.menu_btn_h = Texture("menu_btn_h", 150, 60);
		page.nextLevel_btn_n = Texture("nextLevel_btn_n", 150, 60);
		page.nextLevel_btn_h = Texture("nextLevel_btn_h", 150, 60);
		page.onStarsGuiTexture = Texture("star_on", 64, 64);
		page.offStarsGuiTexture = Texture("star_off", 64, 64);
	}
}

/// <summary>
/// The splash's animation: when its length has passed, it calls the animation event
/// SplashController.FinishAnimation, as Unity's animation would.
/// </summary>
public class SplashAnimation : MonoBehaviour
{
	public float length = 2.5f;

	void Start()
	{
		// Invoke calls SplashController's FinishAnimation by name after length seconds; this Start
		// runs only once the UI holder above the splash is active.
		GetComponent<SplashController>().Invoke("FinishAnimation", length);
	}
}
