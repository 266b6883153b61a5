/*
 * Rebuilds the game scene's progress from the saved game and runs the pause-to-level-select flow
 * each frame. Awake stores itself as the static instance and reads PlayerPrefs, so saved values
 * count only when the scene loads again. The static fields keep their values after the object is
 * gone.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

	public static GameController instance;

	public static int currentLevelIndex;
	public static int totalGemsCollected;
	public static float currentWidth;
	public static float currentHeight;

	public UIController ui;
	public TransitionController transition;

	public Level[] levels;
	public LevelParameters[] levelParameters;

	// 0 no doghouse, 1 locked, 2 unlocked
	public int[] checkpoints;

	public int totalGems;
	public int lastCheckPointLevel;
	public int hasSeenTutorial;
	public int singleLifeCompleteIsOn;
	public int openLevelSelectTimer;

	void Awake () {
		instance = this;

		totalGems = PlayerPrefs.GetInt("total gems");
		lastCheckPointLevel = PlayerPrefs.GetInt("last cp");
		hasSeenTutorial = PlayerPrefs.GetInt("seen tutorial");

		// A missing key counts as 1 here, not as the 0 that GetInt would give.
		if(!PlayerPrefs.HasKey("singleLifeCompleteIsOn")){
			singleLifeCompleteIsOn = 1;
		}
		else{
			singleLifeCompleteIsOn = PlayerPrefs.GetInt("singleLifeCompleteIsOn");
		}

		checkpoints = new int[levels.Length];
		totalGemsCollected = 0;
		// Level 0 is always 2, a saved unlock gives 2, a locked pad gives 1, and anything else
		// gives 0. With five levels, level 2 unlocked and a pad on level 4, this gives {2, 0, 2,
		// 0, 1}.
		for (int i = 0; i < levels.Length; i++) {
			if (i == 0 || PlayerPrefs.GetInt("doghouse unlocked" + i) == 1) {
				checkpoints[i] = 2;
			} else if (levels[i].dogHousePad) {
				checkpoints[i] = 1;
			}
			// Summed over every level, so saves of 4 and 5 give 9.
			totalGemsCollected += PlayerPrefs.GetInt("gems collected" + i);
		}

		// Play resumes at the saved checkpoint until a Level trigger changes the index.
		currentLevelIndex = lastCheckPointLevel;

		currentHeight = GlobalSettings.cameraZoomNormalSize * 2;
		// Store widens the dark background by screenRatio itself
		currentWidth = currentHeight;
	}

	void Start () {
		ui.gemCount.setValue(totalGems);
	}

	void Update () {
		ui.customUpdate();

		if (ui.cogButton.isPressed()) {
			ui.pauseMenu.open();
		}

		// the restart of the pause menu: the level select opens once the menu has slid away
		if (openLevelSelectTimer > 0) {
			// While it is above zero, the level select waits for the pause menu to be inactive,
			// then opens once and the timer is cleared.
			openLevelSelectTimer++;
			if (!ui.pauseMenu.gameObject.activeInHierarchy) {
				openLevelSelectTimer = 0;
				ui.levelSelect.activate();
			}
		}
	}

	public static Level getCurrentLevel () {
		return instance.levels[currentLevelIndex];
	}

	public int getTotalGemsInLevel (int i) {
		return levelParameters[i].gems;
	}

	public void pauseGame () {
		Time.timeScale = 0;
	}

	public void unpauseGame () {
		Time.timeScale = 1;
	}
}
