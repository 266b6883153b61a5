/*
 * Drives a full-screen overlay for scene changes. fadeIn raises the overlay's opacity each frame
 * while a logo slides in from the left. Once the overlay is opaque, uiDog reports open and the
 * logo has reached x 0, the next scene loads, either directly or through an async coroutine when a
 * loading animation exists. In the new scene the overlay starts opaque and fades out, and remove
 * slides the logo off to the right. The static flags carry choices across scene loads.
 */
using UnityEngine;
using System.Collections;

public class TransitionController : MonoBehaviour
{
    public const string GAME = "Game";
    public const string TITLE = "TitleScreen";
    public const string ENDING = "Ending";

    /// <summary>
    /// Set by the title screen before it transitions. Start reads it and then clears it, so only
    /// the first scene started afterwards sees it.
    /// </summary>
    public static bool fromTitleScreen = true;

    private float opacity = 1f;

    /// <summary>
    /// Phase 1 fades in toward a scene load and phase 2 fades out; a new instance starts in phase 2
    /// with opacity 1.
    /// </summary>
    private int transitionPhase = 2;
    
    private SpriteRenderer spriteRenderer;

    private string nextScene;

    private AsyncOperation asyncOp;

    private bool hasCalledCoroutine = false;

    public GameObject loadingAnim;
    public Sprite[] loadingSprites;

    public GameObject logo;
    public UIDog uiDog;
    private int timer = 0;

    private int logoEnterTimer = 0;
    

    private int logoRemoveTimer = 0;

    private float extraButtonsOpacity = 1f;

    /// <summary>
    /// Static, so the controller in the next scene knows whether the previous transition used the
    /// logo and dog.
    /// </summary>
    public static bool useDog = false;
    
    private void Start()
    {
        
        spriteRenderer = renderer as SpriteRenderer;
        updateScale();
        if (!useDog)
        {
            logo.SetActive(false);
            uiDog.setVisible(false);
        }


        uiDog.close();
        logo.transform.localPosition = new Vector3(0f, logo.transform.localPosition.y, logo.transform.localPosition.z);

		if (GameController.instance)
		{
			if (GameController.instance.hasSeenTutorial == 0 || fromTitleScreen)
			{
				GameController.instance.ui.extraButtons.gameObject.SetActive(false);
			}
		}

        fromTitleScreen = false;
    }

    public void updateScale()
    {
        Vector3 theScale = transform.localScale;
        // Scales the overlay to the screen size in pixels divided by 50 on each axis.
        theScale.x = GlobalSettings.screenWidthInPixels / 50f;
        theScale.y = GlobalSettings.screenHeightInPixels / 50f;


        transform.localScale = theScale;

    }

	public float transitionSpeed = 0.08f;

    public void fadeIn(string scene = "Game", bool dog = true, float speed = 0.08f)
    {
		transitionSpeed = speed;
        useDog = dog;
        nextScene = scene;
        gameObject.SetActive(true);
        if (useDog)
        {
            logo.SetActive(true);
            uiDog.setVisible(true);
        }
        else
        {
            logo.SetActive(false);
            uiDog.setVisible(false);
        }
        transitionPhase = 1;
        // If the dog is already open, the enter timer starts at 20 so the logo moves on the next
        // frame; otherwise the logo waits about 20 frames for the dog.
        if (!uiDog.isOpen)
        {
            uiDog.open();
            logoEnterTimer = 1;
        }
        else
        {
            logoEnterTimer = 20;
        }
        logo.transform.localPosition = new Vector3(-500f, logo.transform.localPosition.y, logo.transform.localPosition.z);
        logoRemoveTimer = 0;
    }

    private void Update()
    {
        if (loadingAnim)
        {
            timer++;
            SpriteRenderer render = loadingAnim.renderer as SpriteRenderer;
            // Alternates between the first two loading sprites every 8 frames.
            render.sprite = loadingSprites[(timer / 8) % 2];
        }
        if (transitionPhase == 1)
        {
            opacity += transitionSpeed;
            // opacity is not clamped while it rises, so it can pass 1. The load waits until the
            // logo has also arrived, and only then is opacity clamped.
            if (opacity >= 1f && uiDog.isOpen)
            {
                if (logo.transform.localPosition.x >= 0f)
                {
                    opacity = 1f;
                    if (loadingAnim == null)
                    {
                        Resources.UnloadUnusedAssets();
                        System.GC.Collect();
                        if (GameController.instance != null && Application.loadedLevelName == GAME && nextScene == GAME)
                        {
                            AdsManager.instance.RestartPressed();
                        }

                        Application.LoadLevel(nextScene);

                    }
                    else
                    {
                        // The flag keeps the async load from starting more than once while Update
                        // keeps running.
                        if (!hasCalledCoroutine)
                        {
                            loadingAnim.SetActive(true);
                            StartCoroutine("LoadLevel");
                            hasCalledCoroutine = true;
                        }
                    }
                    
                }
            }
        }
        else if (transitionPhase == 2)
        {
            opacity -= transitionSpeed;
            if (opacity <= 0f)
            {
                opacity = 0f;
                // When the logo is in use, the overlay stays active so remove can slide the logo
                // away.
                if (!useDog)
                {
                    gameObject.SetActive(false);
                }
            }
        }
        spriteRenderer.color = new Color(0f, 255f, 255f, opacity);
        
        if (logoEnterTimer > 0)
        {
            logoEnterTimer++;
        }
        if (transitionPhase == 1 && logoEnterTimer > 20)
        {
            // Far left, the logo moves 30 units per frame. From -200 it eases in at -(x - 6) / 6.5
            // per frame, with a minimum of 0.5, so at -200 it moves about 31.7 and at -10 about
            // 2.5. It is clamped at x 0.
            if (logo.transform.localPosition.x < -200f)
            {
                logo.transform.Translate(new Vector2(30f, 0f));
            }
            else
            {
                float speed = -(logo.transform.localPosition.x - 6f) / 6.5f;
                if (speed< 0.5f)
                {
                    speed = 0.5f;
                }
                logo.transform.Translate(new Vector2(speed, 0f));
                if (logo.transform.localPosition.x > 0f)
                {
                    logo.transform.localPosition = new Vector3(0f, logo.transform.localPosition.y, logo.transform.localPosition.z);
                }
            }
        }
        if (logoRemoveTimer > 0)
        {
            logo.transform.Translate(new Vector2(30f, 0f));
            // Once the logo passes x 50, the extra buttons fade by 0.1 per frame and are hidden
            // after ten frames.
            if (logo.transform.localPosition.x > 50f && GameController.instance.ui.extraButtons.gameObject.activeInHierarchy)
            {
                extraButtonsOpacity -= 0.1f;
                GameController.instance.ui.extraButtons.setOpacity(extraButtonsOpacity);
                if (extraButtonsOpacity <= 0f)
                {
                    GameController.instance.ui.extraButtons.gameObject.SetActive(false);
                }
            }
            if (logo.transform.localPosition.x > 500f)
            {
                gameObject.SetActive(false);
                logo.SetActive(false);
                logoRemoveTimer = 0;
				if (GameController.instance.ui.extraButtons.gameObject.activeInHierarchy){
					GameController.instance.ui.extraButtons.gameObject.SetActive(false);
				}
            }
        }
        
    }
    public void remove()
    {

        // Calling remove again does not restart an exit that is already running.
        if (logoRemoveTimer == 0)
        {
            logoRemoveTimer = 1;
        }
    }

    IEnumerator LoadLevel()
    {
        asyncOp = Application.LoadLevelAsync(nextScene);
        yield return asyncOp;
    }
}
