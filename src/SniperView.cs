/*
 * Shows the sniper scope overlay and its camera. EnterAiming and QuitAiming set the static
 * aimState to AimingIn or AimingOut, and OnGUI slides the scope texture up from below or back down
 * before settling in Aimed or NotAiming. While Aimed, the scope camera is enabled and drawn into a
 * centred rect. Update sways this object when the mouse is still and KeepBread isn't Keeping.
 * Start sizes everything from the screen and from the scope texture picked for the selected
 * weapon.
 */
using UnityEngine;

public class SniperView : MonoBehaviour
{

    public Camera scopeCam;
    Texture ScopeTex;
    public static AimState aimState;
    public AudioClip zoomSound;
    Rect rScopeCam = new Rect(0f, 0f, 535f, 535f);
    Rect rScope;
    Rect currentRScope;
    Rect rScopeUnderScene;
    int screenHeight;
    int screenWidth;
    public CameraController mainCamera;
    Vector3 oldMousePosition;
    // Use this for initialization
    void Start()
    {
        if (Singleton<GameManager>.INSTANCE.selectedWeapon == "shaher")
        {
            ScopeTex = Resources.Load<Texture>("scope_shaher");
        }
        else if (Singleton<GameManager>.INSTANCE.selectedWeapon == "sayad")
        {
            ScopeTex = Resources.Load<Texture>("scope_sayad");
        }
        aimState = AimState.NotAiming;
        screenHeight = Screen.height;
        screenWidth = Screen.width;
        rScope = calculateScalePosition(ScopeTex.width, ScopeTex.height);
        // The hidden rect is the scope rect moved down by its own height; the slide starts and
        // ends there.
        rScopeUnderScene = rScope;
        rScopeUnderScene.y = rScope.y + rScope.height;
        currentRScope = rScopeUnderScene;
        // The scope camera's viewport is the scope rect divided by 1.47 in width and 1.34 in
        // height, then centred on the screen.
        rScopeCam = new Rect(0, 0, rScope.width / 1.47f, rScope.height / 1.34f);
        rScopeCam.x = (screenWidth - rScopeCam.width) / 2;
        rScopeCam.y = (screenHeight - rScopeCam.height) / 2;
    }

    void OnGUI()
    {
        GUI.depth = 1;
        if (aimState == AimState.Aimed)
        {
            GUI.DrawTexture(rScope, ScopeTex);
            scopeCam.pixelRect = rScopeCam;
        }
        else if (aimState == AimState.AimingIn)
        {
            if (currentRScope.y > rScope.y)
            {
                // Moves 20 pixels per OnGUI call, and Unity can make more than one call a frame; a
                // 1080-high rect takes 54 steps before the state becomes Aimed.
                currentRScope.y -= 20;
                GUI.DrawTexture(currentRScope, ScopeTex);
            }
            else
            {
                aimState = AimState.Aimed;
                currentRScope = rScope;
            }
        }
        else if (aimState == AimState.AimingOut)
        {
            // Slides until it passes the hidden position by up to 20 pixels, then snaps to it as
            // NotAiming.
            if (currentRScope.y <= rScopeUnderScene.y)
            {
                currentRScope.y += 20;
                GUI.DrawTexture(currentRScope, ScopeTex);
            }
            else
            {
                aimState = AimState.NotAiming;
                currentRScope = rScopeUnderScene;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (aimState == AimState.Aimed)
        {
            scopeCam.enabled = true;
            // Sway applies only while the mouse hasn't moved since the last frame; the random x/y
            // offset is at most deltaTime units long.
            if (!(KeepBread.state == KeepBreadState.Keeping)
                && (Vector3.Distance(Input.mousePosition, oldMousePosition) == 0))
            {
                Vector3 sway = Random.insideUnitSphere * Time.deltaTime;
                transform.position += new Vector3(sway.x, sway.y);
            }
        }
        else
        {
            scopeCam.enabled = false;
        }
        // Recorded every frame, aimed or not, so the stillness test compares consecutive frames.
        oldMousePosition = Input.mousePosition;
    }

    private Rect calculateScalePosition(int textureWidth, int textureHeight)
    {
        int targetHeight, targetWidth;
        // Float ratios: 1920x1080 gives 1.78. A 1024x512 texture gives 2, which is greater, so
        // the rect is 1920 wide and 960 high.
        float screenRes = (float)screenWidth / screenHeight;
		float textureRes = (float)textureWidth / textureHeight;
		if (textureRes <= screenRes)
		{
			targetHeight = screenHeight;
			targetWidth = (int)(screenHeight * textureRes);
		}
		else
		{
			targetWidth = screenWidth;
			targetHeight = (int)(targetWidth / textureRes);
		}

		// Centres the rect using integer halves: with a 1920 screen and a 1440 target, x is 960 -
		// 720 = 240.
		float xPos = ((screenWidth / 2) - (targetWidth / 2));
		return new Rect(xPos, 0, targetWidth, targetHeight);
    }

    public void QuitAiming()
    {
        if (zoomSound != null)
        {
            AudioSource.PlayClipAtPoint(zoomSound, transform.position);
        }
        aimState = AimState.AimingOut;
        mainCamera.enableBlur(false);
    }

    public void EnterAiming()
    {
        if (zoomSound != null)
        {
            AudioSource.PlayClipAtPoint(zoomSound, transform.position);
        }
        aimState = AimState.AimingIn;
        mainCamera.enableBlur(true);
    }
}
