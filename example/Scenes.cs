/*
 * register hands PlayerLoop one builder per scene name; PlayerLoop.load runs it after destroying
 * the old objects and then calls Awake on every script, so every field set here is in place before
 * any script wakes. Each builder starts with common, so the camera is always the scene's first
 * object, which Program.wait relies on to notice a new scene. Every object comes from child, which
 * creates, parents, places and gives it a sprite named as itself; add, button, text, dog and
 * transition put scripts, colliders and sub-objects on top.
 */
using System.Reflection;
using UnityEngine;

// The four scenes, built as the editor lays them out: the objects that the scripts' fields name, wired to each
// other, with placeholder sprites and clips. World units: the camera shows 212 high, 377 wide.
public class Scenes {

	/// <summary>
	/// Only stores the builders; a scene is built when Application.LoadLevel names it and the next
	/// Frame ends.
	/// </summary>
	public static void register () {
		PlayerLoop.scenes["RalnozoIntro"] = intro;
		PlayerLoop.scenes["TitleScreen"] = title;
		PlayerLoop.scenes["Game"] = game;
		PlayerLoop.scenes["Ending"] = ending;
	}

	static void intro () {
		common();
		RalnozoIntro intro = add<RalnozoIntro>(null, "intro", 0, 0);
		intro.transition = transition(null, false);
	}

	static void title () {
		SoundManager soundManager = common();
		TitleScreen title = add<TitleScreen>(null, "title", 0, 0);
		title.soundManager = soundManager;
		title.ui = add<UIController>(null, "ui", 0, 0);
		// Here the transition's parts are children of the ui object, so they hide with it; the
		// other scenes put them at the root.
		title.transition = transition(title.ui.gameObject, true);
		title.cog = button(null, "cog", 0, 0);
		title.googlePlusButton = button(null, "googlePlusButton", 0, 0);
		title.playButton = button(null, "playButton", 0, -30);
		title.startGraph = child(null, "startGraph", 0, -60);
		title.darkenBackground = child(null, "darkenBackground", 0, 0);

		// The settings buttons are its children, so they count as active only while the settings
		// object is.
		Settings settings = title.settings = add<Settings>(null, "settings", 0, 0);
		settings.titleScreen = title;
		// On and off buttons share a position, so both lie under a tap at that point.
		settings.musicOnButton = button(settings.gameObject, "musicOnButton", -50, 50);
		settings.musicOffButton = button(settings.gameObject, "musicOffButton", -50, 50);
		settings.sfxOnButton = button(settings.gameObject, "sfxOnButton", 50, 50);
		settings.sfxOffButton = button(settings.gameObject, "sfxOffButton", 50, 50);
		settings.restoreButton = button(settings.gameObject, "restoreButton", -50, 0);
		settings.ralnozoButton = button(settings.gameObject, "ralnozoButton", 50, 0);
		settings.clearDataButton = button(settings.gameObject, "clearDataButton", -50, -50);
		settings.closeButton = button(settings.gameObject, "closeButton", 50, -50);

		// clearData is a root object, not a child of settings; though it starts inactive,
		// PlayerLoop.load still calls its Awake, since that loop does not check activity.
		ClearData clearData = settings.clearData = add<ClearData>(null, "clearData", 0, 0);
		clearData.settings = settings;
		clearData.overlay = child(clearData.gameObject, "overlay", 0, 0);
		clearData.yesButton = button(clearData.gameObject, "yesButton", -50, 10);
		clearData.noButton = button(clearData.gameObject, "noButton", 50, 10);
		clearData.gameObject.SetActive(false);
	}

	static void game () {
		common();
		// No field holds this one; its Awake sets AdsManager.instance.
		add<AdsManager>(null, "adsManager", 0, 0);
		GameController controller = add<GameController>(null, "game", 0, 0);
		UIController ui = controller.ui = add<UIController>(null, "ui", 0, 0);
		controller.transition = transition(null, false);

		// made-up levels: the doghouses of levels 2 and 4 cost 30 and 60 gems
		int[] costs = new int[] {0, 0, 30, 0, 60};
		int[] gems = new int[] {10, 8, 12, 5, 9};
		// Both arrays take the length of costs, so gems needs at least as many entries.
		controller.levels = new Level[costs.Length];
		controller.levelParameters = new LevelParameters[costs.Length];
		for (int i = 0; i < costs.Length; i++) {
			// Levels are 400 units apart, a little more than the 377-unit view, e.g. level 3 is at
			// x 1200.
			controller.levels[i] = add<Level>(null, "level" + i, 400 * i, 0);
			if (costs[i] > 0) {
				// A pad sits at local (200, 0), so level 2's doghouse is at world x 1000 and level
				// 4's at 1800; levels with no cost keep a null dogHousePad. Neither levels nor
				// pads get a collider: Program.touch sends OnTriggerEnter2D to them directly.
				controller.levels[i].dogHousePad = add<DogHousePad>(controller.levels[i].gameObject, "doghouse" + i, 200, 0);
			}
			controller.levelParameters[i] = new LevelParameters();
			controller.levelParameters[i].cost = costs[i];
			controller.levelParameters[i].gems = gems[i];
		}

		GameObject canvas = ui.gameObject;
		ui.uiDog = dog(canvas, "uiDog");
		ui.uiDog.gameObject.SetActive(false);
		ui.cogButton = button(canvas, "cogButton", 170, 90);
		ui.gemCounter = child(canvas, "gemCounter", -170, 90);
		// gemCount is placed in gemCounter, so it lands at world (-150, 90).
		ui.gemCount = text(ui.gemCounter, "gemCount", 20, 0);
		ui.darkBackground = child(canvas, "darkBackground", 0, 0);

		PauseMenu pauseMenu = ui.pauseMenu = add<PauseMenu>(canvas, "pauseMenu", 0, 0);
		pauseMenu.continueButton = button(pauseMenu.gameObject, "continueButton", 0, 40);
		pauseMenu.restartButton = button(pauseMenu.gameObject, "restartButton", 0, 0);
		pauseMenu.exitButton = button(pauseMenu.gameObject, "exitButton", 0, -40);

		LevelSelect levelSelect = ui.levelSelect = add<LevelSelect>(canvas, "levelSelect", 0, 0);
		GameObject panel = levelSelect.gameObject;
		levelSelect.goButton = button(panel, "goButton", 0, -50);
		levelSelect.leftButton = button(panel, "leftButton", -90, 0);
		levelSelect.rightButton = button(panel, "rightButton", 90, 0);
		levelSelect.closeButton = button(panel, "closeButton", 90, 60);
		// These load placeholder sprites named goActive and goGrey; the go button's own sprites
		// are goButtonUp and goButtonDown.
		levelSelect.upActiveSprite = sprite("goActive");
		levelSelect.upGreySprite = sprite("goGrey");
		levelSelect.levelNumber = text(panel, "levelNumber", 0, 40);
		levelSelect.gem = child(panel, "gem", -20, 0);
		levelSelect.number1 = text(panel, "number1", 0, 0);
		levelSelect.number2 = text(panel, "number2", 40, 0);

		Checkpoint checkpoint = ui.checkpoint = add<Checkpoint>(canvas, "checkpoint", 0, 0);
		panel = checkpoint.gameObject;
		checkpoint.payButton = button(panel, "payButton", -50, -30);
		checkpoint.gemCost = text(panel, "gemCost", -50, -30);
		checkpoint.watchAdButton = button(panel, "watchAdButton", 50, -30);
		// The grey ad button is a plain sprite with no collider or script, placed over the real
		// one and hidden at start.
		checkpoint.watchAdGreyButton = child(panel, "watchAdGreyButton", 50, -30);
		checkpoint.closeButton = button(panel, "closeButton", 90, 50);
		checkpoint.watchAdGreyButton.SetActive(false);

		Store store = ui.store = add<Store>(canvas, "store", 0, 0);
		panel = store.gameObject;
		store.closeButton = button(panel, "closeButton", 90, 60);
		store.tier1Button = button(panel, "tier1Button", -80, -10);
		store.tier2Button = button(panel, "tier2Button", 0, -10);
		store.tier3Button = button(panel, "tier3Button", 80, -10);
		store.greyButton1 = child(panel, "greyButton1", -80, -10);
		store.greyButton2 = child(panel, "greyButton2", 0, -10);
		store.greyButton3 = child(panel, "greyButton3", 80, -10);
		// Each inside object rides on its tier button, so button1Quantity ends at (-80, -2) and
		// button1Price at (-80, -18).
		store.button1Inside = child(store.tier1Button.gameObject, "button1Inside", 0, 0);
		store.button2Inside = child(store.tier2Button.gameObject, "button2Inside", 0, 0);
		store.button3Inside = child(store.tier3Button.gameObject, "button3Inside", 0, 0);
		store.button1Quantity = text(store.button1Inside, "button1Quantity", 0, 8);
		store.button2Quantity = text(store.button2Inside, "button2Quantity", 0, 8);
		store.button3Quantity = text(store.button3Inside, "button3Quantity", 0, 8);
		store.button1Price = text(store.button1Inside, "button1Price", 0, -8);
		store.button2Price = text(store.button2Inside, "button2Price", 0, -8);
		store.button3Price = text(store.button3Inside, "button3Price", 0, -8);
		store.greyButton1.SetActive(false);
		store.greyButton2.SetActive(false);
		store.greyButton3.SetActive(false);

		// Placed at (0, -80), so its four buttons sit on y -80 between x -120 and 120.
		ExtraButtons extraButtons = ui.extraButtons = add<ExtraButtons>(canvas, "extraButtons", 0, -80);
		extraButtons.achievementsButton = button(extraButtons.gameObject, "achievementsButton", -120, 0);
		extraButtons.shareButton = button(extraButtons.gameObject, "shareButton", -40, 0);
		extraButtons.removeAdsButton = button(extraButtons.gameObject, "removeAdsButton", 40, 0);
		extraButtons.ralnozoButton = button(extraButtons.gameObject, "ralnozoButton", 120, 0);

		Tutorial tutorial = ui.tutorial = add<Tutorial>(canvas, "tutorial", 0, -20);
		tutorial.line = child(tutorial.gameObject, "line", 0, 0);
		tutorial.lineMid = child(tutorial.line, "lineMid", 0, 0);
		tutorial.lineEnd = child(tutorial.line, "lineEnd", 0, 0);
		ui.tutorialKeys = add<TutorialKeys>(canvas, "tutorialKeys", 0, -20);
		ui.tutorialKeys.sprites = sprites("keys", 8);
	}

	static void ending () {
		common();
		Ending ending = add<Ending>(null, "ending", 0, 0);
		ending.transition = transition(null, false);
		ending.tap = button(null, "tap", 0, 0);
		// Widened to the whole 377 by 212 view, unlike the 60 by 36 of other buttons.
		ending.tap.GetComponent<BoxCollider2D>().size = new Vector2(377, 212);
		ending.percentageContainer = child(null, "percentageContainer", 0, -60);
		ending.percent = text(ending.percentageContainer, "percent", 0, 0);
		ending.percentageContainer.SetActive(false);
	}

	// what every scene holds: the camera, the sound manager, the global settings and the cross promotion
	static SoundManager common () {
		// Half-height 106 gives the 212-unit view; Camera.main finds this camera as the first
		// active one.
		child(null, "camera", 0, 0).AddComponent<Camera>().orthographicSize = 106;
		SoundManager soundManager = add<SoundManager>(null, "soundManager", 0, 0);
		// Fills each public AudioClip field with a clip named by the field less AudioClip, e.g.
		// buttonClickAudioClip gives buttonClick, which the audio log prints.
		foreach (FieldInfo field in typeof(SoundManager).GetFields()) {
			if (field.FieldType == typeof(AudioClip)) {
				AudioClip clip = new AudioClip();
				clip.name = field.Name.Replace("AudioClip", "");
				field.SetValue(soundManager, clip);
			}
		}
		add<GlobalSettings>(null, "globalSettings", 0, 0).characterSprites = sprites("character", 42);
		add<CrossPromotion>(null, "crossPromotion", 0, 0);
		return soundManager;
	}

	static TransitionController transition (GameObject parent, bool loading) {
		TransitionController transition = add<TransitionController>(parent, "transition", 0, 0);
		transition.logo = child(parent, "logo", 0, 40);
		transition.uiDog = dog(parent, "transitionDog");
		if (loading) {
			transition.loadingAnim = child(parent, "loadingAnim", 150, -80);
			transition.loadingSprites = sprites("loading", 2);
			transition.loadingAnim.SetActive(false);
		}
		return transition;
	}

	static UIDog dog (GameObject parent, string name) {
		UIDog dog = add<UIDog>(parent, name, 0, 0);
		dog.butt = child(dog.gameObject, "butt", 0, 0);
		dog.torso = child(dog.gameObject, "torso", 0, 0);
		dog.face = child(dog.gameObject, "face", 0, 0);
		return dog;
	}

	static SimpleButton button (GameObject parent, string name, float x, float y) {
		SimpleButton button = add<SimpleButton>(parent, name, x, y);
		// Sprites are named after the button, e.g. playButtonUp and playButtonDown.
		button.spriteUp = sprite(name + "Up");
		button.spriteDown = sprite(name + "Down");
		// The collider keeps a zero center, so Program.tap aims at the object's own position.
		button.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(60, 36);
		return button;
	}

	static TextComponent text (GameObject parent, string name, float x, float y) {
		TextComponent text = add<TextComponent>(parent, name, x, y);
		text.numberSprites = sprites("number", 10);
		// the prefab is an asset, not an object of the scene
		text.digitPrefab = child(null, "digit", 0, 0);
		// child has already registered the prefab with the player loop, so it is taken out to keep
		// it from updates, find and show.
		PlayerLoop.objects.Remove(text.digitPrefab);
		return text;
	}

	static T add<T> (GameObject parent, string name, float x, float y) where T : Component, new() {
		return child(parent, name, x, y).AddComponent<T>();
	}

	// an object with a sprite, placed in its parent
	static GameObject child (GameObject parent, string name, float x, float y) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, 0);
		// Every object, buttons and panels included, gets a sprite named as itself.
		go.AddComponent<SpriteRenderer>().sprite = sprite(name);
		return go;
	}

	static Sprite[] sprites (string name, int count) {
		Sprite[] all = new Sprite[count];
		for (int i = 0; i < count; i++) {
			all[i] = sprite(name + i);
		}
		return all;
	}

	static Sprite sprite (string name) {
		return Resources.Load(name, typeof(Sprite)) as Sprite;
	}
}
