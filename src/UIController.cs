/*
 * Scales the UI root so it keeps a constant size on screen. During a level the scale is the
 * camera's orthographic size divided by GlobalSettings.cameraZoomNormalSize, and without a
 * GameController instance it uses TitleScreen.titleUIScale instead.
 */
using UnityEngine;

public class UIController : MonoBehaviour {

	public UIDog uiDog;

	public PauseMenu pauseMenu;

	public SimpleButton cogButton;

	public GameObject gemCounter;
	public TextComponent gemCount;

	public LevelSelect levelSelect;

	public Checkpoint checkpoint;

	public Store store;

	public ExtraButtons extraButtons;

	public Tutorial tutorial;
	public TutorialKeys tutorialKeys;

	public GameObject darkBackground;

	// Use this for initialization
	void Start () {
	}
	
	public void customUpdate () {

		if (GameController.instance != null) {

			float zoom = Camera.main.orthographicSize;

			Vector3 tScale = transform.localScale;
			// For example, an orthographic size twice the normal size gives a scale of 2.
			tScale.x = zoom/GlobalSettings.cameraZoomNormalSize;
			tScale.y = zoom/GlobalSettings.cameraZoomNormalSize;
			transform.localScale = tScale;

		} else {
			Vector3 tScale = transform.localScale;
			tScale.x = TitleScreen.titleUIScale;
			tScale.y = TitleScreen.titleUIScale;
			transform.localScale = tScale;
		}
	}
}
