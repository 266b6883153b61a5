/*
 * Runs the title scene. Start sets the frame rate, UI scale and camera, loads the intro frames,
 * and starts the music and ads. FixedUpdate plays the 70-frame intro and then blinks a start
 * graphic, while keeping the layout fitted to the current screen. Update handles the play,
 * settings and sign-in buttons and the Escape key, and the play button is locked while the intro
 * is partway through.
 */
using UnityEngine;

public class TitleScreen : MonoBehaviour
{
    private const int nImages = 70;
    private Sprite[] sprites = new Sprite[nImages];
    private int runningTimer = 2;
    public SimpleButton cog;
	public SimpleButton googlePlusButton;
    public Settings settings;
    public GameObject darkenBackground;
    private int startTimer = 0;
    public TransitionController transition;
    public SimpleButton playButton;
    public SoundManager soundManager;
    public UIController ui;
    public GameObject startGraph;
    public static float titleUIScale = 1f;
    private void Start()
    {
        Application.targetFrameRate = 60;
        titleUIScale = 1f;
        // Shrinks the title UI on wider ratios, so a ratioCoef of 1.25 gives a scale of 0.8.
        if (GlobalSettings.ratioCoef > 1f)
        {
            titleUIScale /= GlobalSettings.ratioCoef;
        }
        Camera.main.orthographicSize = GlobalSettings.cameraZoomNormalSize;
        updateCogAndDarkBackground();
        SpriteRenderer backgroundSprite = darkenBackground.renderer as SpriteRenderer;
        backgroundSprite.color = new Color(0f, 0f, 0f, 0.75f);
        darkenBackground.SetActive(false);
        settings.gameObject.SetActive(false);
        string padding = string.Empty;
        for (int i = 0; i < nImages; i++)
        {
            // Pads one-digit frame numbers, so frame 7 loads intro_frames_07 and frame 42 loads
            // intro_frames_42.
            if (i < 10)
            {
                padding = "0";
            }
            else
            {
                padding = string.Empty;
            }
            sprites[i] = Resources.Load("title_screen_new/intro_frames_" + padding + i.ToString(), typeof(Sprite)) as Sprite;
        }

        SoundManager.instance.playMusic(SoundManager.instance.musicTitleAudioClip,0.95f);

		ui.customUpdate();

		GameServices.LoadAd("ca-app-pub-0000000000000000/0000000000");
		GameServices.LoadVideoAd("00000");
		GameServices.TrackScreenView("Title");
    }
    private void updateCogAndDarkBackground()
    {
        // cameraZoomNormalSize times screenRatio is half the view width. The cog therefore sits 16
        // units inside the right edge and the sign-in button 20 units inside the left.
        cog.transform.localPosition = new Vector3(GlobalSettings.cameraZoomNormalSize*GlobalSettings.screenRatio - 16f, 90f, cog.transform.localPosition.z);
        googlePlusButton.transform.localPosition = new Vector3(-GlobalSettings.cameraZoomNormalSize * GlobalSettings.screenRatio + 20, 91f, cog.transform.localPosition.z);
        Vector3 theScale = darkenBackground.transform.localScale;
        theScale.y = 4.24f;
        theScale.x =  GlobalSettings.cameraZoomNormalSize * GlobalSettings.screenRatio *2f / 50f;
        darkenBackground.transform.localScale = theScale;

        BoxCollider2D box = playButton.GetComponent<BoxCollider2D>();

        // diff is half of 400 minus the full view width, so a view 320 wide gives a diff of 40 and
        // a collider centre x of -70.
        float diff = (400f - GlobalSettings.cameraZoomNormalSize * GlobalSettings.screenRatio * 2f) / 2f;

        box.center = new Vector3(-diff - 30, -14f, 0f);
    }
    private void FixedUpdate()
    {
        // Recomputed every step so the layout follows changes in screen size.
        GlobalSettings.computeCameraSettings();
        updateCogAndDarkBackground();
        transition.updateScale();
        if (runningTimer > 0)
        {
            SpriteRenderer spriteRenderer = renderer as SpriteRenderer;
            // Each intro frame holds for two steps; the counter starts at 2 and stops at 140.
            // After that the start graphic blinks, shown for 20 steps out of every 40.
            spriteRenderer.sprite = sprites[runningTimer / 2];
            runningTimer++;
            if (runningTimer == 140)
            {
                runningTimer = 0;
            }
        }
        if (runningTimer == 0)
        {
            startGraph.SetActive(startTimer % 40 >= 20);
            startTimer++;
        }
        if (runningTimer == 50)
            SoundManager.instance.playSound(SoundManager.instance.titleStretchAudioClip, 0.3f, false);

        if (runningTimer == 114)
            SoundManager.instance.playSound(SoundManager.instance.titleAppearAudioClip, 0.5f, false);
    }
    private void Update()
    {
        // isDown fires on the press itself, not on release. Presses made while the counter is
        // between 1 and 99 are ignored.
        if (playButton.isDown())
        {
            if (runningTimer > 0 && runningTimer < 100)
            {
                return;
            }
            TransitionController.fromTitleScreen = true;
			transition.fadeIn(TransitionController.GAME, true, 0.08f); 
        }
        if (cog.isPressed())
        {
            if (!settings.isOpen())
            {
                settings.open();
            }
            else
            {
                settings.close();
            }
        }

		if (googlePlusButton.isPressed())
		{
            if (GameServices.IsPlayerSignedIn())
            {
                GameServices.ForceSignOut();
            }
            else
            {
                GameServices.ForceSignIn();
            }
		}

        // Escape asks to exit only when settings and its clear-data dialog are both closed.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!settings.isOpen() && !settings.clearData.gameObject.activeInHierarchy)
                GameServices.ShowExitConfirm();
        }
    }

    public void Quit(string msg)
    {
        // msg is not used.
        Application.Quit();
    }
}
