/*
 * One test per player job, driven through GameTest's start, tap, escape and touch. Each test
 * checks the log, PlayerPrefs, the objects shown and Time.timeScale. Values are written to
 * PlayerPrefs and the scene is then reloaded, because the scripts read the saved game only when a
 * scene loads.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// One test a job, driven as a player would: taps, the back key, frames passing.
public class JobTests : GameTest {

	[Fact]
	public void splashStartsTheServicesAndReachesTheTitleByItselfOrSoonerOnATap () {
		// The service lines are written within start's first two frames.
		start("RalnozoIntro");
		Assert.Contains("Game Center: local player signed in", logged());
		Assert.Contains("Billing: no products served", logged());
		// With start's 2 frames, the splash is still up at frame 252 and gone by frame 402.
		Program.wait(250);
		Assert.Equal("RalnozoIntro", Application.loadedLevelName);
		Program.wait(150);
		Assert.Equal("TitleScreen", Application.loadedLevelName);

		// The second start destroys every object and loads the splash again, so the tap lands on a
		// new intro.
		start("RalnozoIntro");
		Program.tap("intro");
		Program.wait(80);
		Assert.Equal("TitleScreen", Application.loadedLevelName);
	}

	[Fact]
	public void playIsIgnoredDuringTheTitleAnimationThenLoadsTheGameThroughTheLoadingAnimation () {
		start("TitleScreen");
		Assert.True(SoundManager.instance.musicSource.isPlaying);
		// Taken while the title is up, so the check after the load is made on this same object.
		GameObject loadingAnim = Object.FindObjectOfType<TransitionController>().loadingAnim;
		// Only start's 2 frames have passed, so this tap comes during the title animation.
		Program.tap("playButton");
		Program.wait(100);
		Assert.Equal("TitleScreen", Application.loadedLevelName);
		Program.tap("playButton");
		Program.wait(80);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.True(loadingAnim.activeSelf);
	}

	[Fact]
	public void signInButtonSignsInThenOut () {
		start("TitleScreen");
		Program.wait(100);
		// The stub's sign-in flag is static and start leaves it alone, so it is set to a known
		// state here.
		GameServices.ForceSignOut();
		// The tap's own 7 frames are enough for the toggle.
		Program.tap("googlePlusButton");
		Assert.True(GameServices.IsPlayerSignedIn());
		Program.tap("googlePlusButton");
		Assert.False(GameServices.IsPlayerSignedIn());
	}

	[Fact]
	public void backKeyClosesTheSettingsAndOtherwiseQuits () {
		start("TitleScreen");
		Program.tap("cog");
		Assert.True(shown("settings"));
		// The first back key only closes the settings.
		Program.escape();
		Assert.False(shown("settings"));
		Assert.False(PlayerLoop.quit);
		// The stub's exit dialog answers yes, and that ends the player loop.
		Program.escape();
		Assert.Contains("Exit dialog: yes", logged());
		Assert.True(PlayerLoop.quit);
	}

	[Fact]
	public void settingsSaveMusicAndSoundShowTheirButtonsAndAreObeyed () {
		start("TitleScreen");
		Program.tap("cog");
		Program.tap("musicOnButton");
		Program.wait(30);
		// HasKey is checked as well because GetInt also gives 0 for a missing key.
		Assert.True(PlayerPrefs.HasKey("music enabled") && PlayerPrefs.GetInt("music enabled") == 0);
		Assert.True(shown("musicOffButton") && !shown("musicOnButton"));
		Assert.False(SoundManager.instance.musicSource.isPlaying);
		Program.tap("musicOffButton");
		Assert.Equal(1, PlayerPrefs.GetInt("music enabled"));
		Assert.True(shown("musicOnButton") && !shown("musicOffButton"));
		Assert.True(SoundManager.instance.musicSource.isPlaying);

		Program.tap("sfxOnButton");
		Assert.Equal(0, PlayerPrefs.GetInt("sfx enabled"));
		Assert.True(shown("sfxOffButton") && !shown("sfxOnButton"));
		// The tap that turns the sound back on makes no click; the close tap after it makes
		// exactly one.
		int clicks = Regex.Matches(logged(), "Audio: buttonClick").Count;
		Program.tap("sfxOffButton");
		Assert.Equal(clicks, Regex.Matches(logged(), "Audio: buttonClick").Count);
		Assert.Equal(1, PlayerPrefs.GetInt("sfx enabled"));
		Program.tap("closeButton");
		Assert.Equal(clicks + 1, Regex.Matches(logged(), "Audio: buttonClick").Count);
		Assert.False(shown("settings"));
	}

	[Fact]
	public void clearDataWipesTheSavedGameButKeepsAdsRemovedAndTurnsTheSoundBackOn () {
		start("TitleScreen");
		// Both values are set just before clearing: the gems must go and the ads flag must stay.
		PlayerPrefs.SetString("AdsRemoved", "true");
		PlayerPrefs.SetInt("total gems", 50);
		Program.tap("cog");
		Program.tap("musicOnButton");
		Program.tap("sfxOnButton");
		Program.tap("clearDataButton");
		Program.tap("noButton");
		Assert.True(shown("settings") && !shown("clearData"));
		Assert.Equal(50, PlayerPrefs.GetInt("total gems"));

		Program.tap("clearDataButton");
		// Music and sound were turned off above, so the asserts show the clear turning them back
		// on.
		Program.tap("yesButton");
		Assert.True(shown("settings") && !shown("clearData"));
		Assert.False(PlayerPrefs.HasKey("total gems"));
		Assert.Equal("true", PlayerPrefs.GetString("AdsRemoved"));
		Assert.True(SoundManager.instance.musicEnabled == 1 && SoundManager.instance.sfxEnabled == 1);
		Assert.True(shown("musicOnButton") && shown("sfxOnButton"));
		Assert.True(SoundManager.instance.musicSource.isPlaying);
	}

	[Fact]
	public void pauseMenuContinuesRestartsToTheLevelSelectAndExits () {
		playGame();
		Program.tap("cogButton");
		Program.wait(30);
		// Opening the pause menu stops game time.
		Assert.Equal(0, Time.timeScale);
		Program.tap("continueButton");
		Program.wait(30);
		Assert.Equal(1, Time.timeScale);
		Assert.False(shown("pauseMenu"));

		Program.tap("cogButton");
		Program.wait(30);
		// The level select is not there on the same frame, only after the pause menu has slid
		// away.
		Program.tap("restartButton");
		Assert.False(shown("levelSelect"));
		Program.wait(30);
		Assert.True(shown("levelSelect"));
		// Time stays stopped while the level select is open, and its close button starts it again.
		Assert.Equal(0, Time.timeScale);
		Program.tap("closeButton");
		Assert.Equal(1, Time.timeScale);

		Program.tap("cogButton");
		Program.wait(30);
		Program.tap("exitButton");
		Program.wait(80);
		Assert.Equal("TitleScreen", Application.loadedLevelName);
	}

	[Fact]
	public void levelSelectStepsOverTheCheckpointsShowsTheirGemsAndRestartsThere () {
		playGame();
		// Read by GameController.Awake on the reload below; the gem counts appear as 4 and 5 on
		// the first two checkpoints.
		PlayerPrefs.SetInt("doghouse unlocked4", 1);
		PlayerPrefs.SetInt("gems collected1", 4);
		PlayerPrefs.SetInt("gems collected3", 5);
		Application.LoadLevel("Game");
		Program.wait(60);
		LevelSelect levelSelect = GameController.instance.ui.levelSelect;
		openLevelSelect();
		Assert.Equal(1, levelSelect.levelNumber.getValue());
		Assert.Equal(4, levelSelect.number1.getValue());
		Assert.Equal(18, levelSelect.number2.getValue());
		Program.tap("leftButton");
		// Left does nothing at the first checkpoint.
		Assert.Equal(1, levelSelect.levelNumber.getValue());
		Program.tap("rightButton");
		Assert.Equal(2, levelSelect.levelNumber.getValue());
		Assert.Equal(5, levelSelect.number1.getValue());
		Assert.Equal(17, levelSelect.number2.getValue());
		// The second checkpoint is locked, so its go button shows the grey sprite.
		Assert.Same(levelSelect.upGreySprite, levelSelect.goButton.spriteUp);
		Program.tap("rightButton");
		// Two more taps reach only 3, so stepping stops at the last checkpoint.
		Program.tap("rightButton");
		Assert.Equal(3, levelSelect.levelNumber.getValue());
		Assert.Equal(9, levelSelect.number2.getValue());

		Program.tap("goButton");
		Program.wait(60);
		// Going from the third checkpoint saves level 4 as the checkpoint, and the scene reload
		// builds a new level select.
		Assert.Equal(4, PlayerPrefs.GetInt("last cp"));
		Assert.NotSame(levelSelect, GameController.instance.ui.levelSelect);
		Assert.Equal(4, GameController.currentLevelIndex);
		Assert.Single(Regex.Matches(logged(), "Ads: shown"));

		PlayerPrefs.SetString("AdsRemoved", "true");
		restart();
		// With ads removed, a restart shows no second ad.
		Assert.Single(Regex.Matches(logged(), "Ads: shown"));
	}

	[Fact]
	public void checkpointOpensAtALockedDoghouseAndPaysToUnlockItForGood () {
		playGame();
		// 40 gems are short of doghouse 4's 60, so paying sends the player to the store.
		PlayerPrefs.SetInt("total gems", 40);
		Application.LoadLevel("Game");
		Program.wait(60);
		// Touching a level sets the current level, which the doghouse's checkpoint then shows.
		Program.touch("level4");
		Program.touch("doghouse4");
		Assert.True(shown("checkpoint"));
		Assert.Equal(60, GameController.instance.ui.checkpoint.gemCost.getValue());
		// The stub never has a video ad, so only the grey button shows.
		Assert.True(shown("watchAdGreyButton") && !shown("watchAdButton"));
		Program.tap("payButton");
		Assert.True(shown("store") && !shown("checkpoint"));
		Program.tap("closeButton");
		// The first close shuts the store and the second shuts the checkpoint.
		Program.tap("closeButton");
		Assert.False(shown("checkpoint"));

		Program.touch("level2");
		Program.touch("doghouse2");
		Program.tap("payButton");
		Assert.False(shown("checkpoint") || shown("store"));
		// Doghouse 2 takes 30 of the 40 gems.
		Assert.Equal(10, GameController.instance.totalGems);
		Assert.Equal(10, GameController.instance.ui.gemCount.getValue());
		Assert.Equal(10, PlayerPrefs.GetInt("total gems"));
		// Once unlocked, the doghouse no longer opens the checkpoint.
		Program.touch("doghouse2");
		Assert.False(shown("checkpoint"));

		Application.LoadLevel("Game");
		Program.wait(2);
		// After the reload, only doghouse 2's unlock was saved; doghouse 4 is still locked.
		Assert.Equal(new int[] {2, 0, 2, 0, 1}, GameController.instance.checkpoints);
	}

	[Fact]
	public void storeGreysItsTiersWithoutPricesAndAnswersUnpaidWithThem () {
		playGame();
		Program.touch("level2");
		Program.touch("doghouse2");
		Program.tap("payButton");
		Assert.Equal(0, Time.timeScale);
		// A fresh save has no gems, so paying opens the store. With no prices fetched, its tiers
		// are grey and tapping them buys nothing.
		Assert.True(shown("greyButton1") && shown("greyButton3"));
		Program.tap("tier1Button");
		Assert.DoesNotContain("not bought", logged());
		Program.tap("closeButton");
		Assert.True(shown("checkpoint") && !shown("store"));
		Assert.Equal(1, Time.timeScale);

		// Store.tierPrices is static and cleared by start; the reload lets the store read the
		// prices.
		Store.tierPrices["com.ralnozo.sillysausage.buygems1"] = "$0.99";
		Store.tierPrices["com.ralnozo.sillysausage.buygems2"] = "$1.99";
		Store.tierPrices["com.ralnozo.sillysausage.buygems3"] = "$4.99";
		Application.LoadLevel("Game");
		Program.wait(60);
		Program.touch("level2");
		Program.touch("doghouse2");
		Program.tap("payButton");
		Assert.False(shown("greyButton1") || shown("greyButton3"));
		Assert.Equal("$4.99", GameController.instance.ui.store.button3Price.getStringValue());
		Assert.Equal("600", GameController.instance.ui.store.button3Quantity.getStringValue());
		Program.tap("tier3Button");
		Assert.Contains("com.ralnozo.sillysausage.buygems3 not bought", logged());
		// The billing stub answers unpaid, so the gem count stays at 0.
		Assert.Equal(0, GameController.instance.totalGems);
	}

	[Fact]
	public void extraButtonsShowOnTheRestartOverlayAndFadeWithIt () {
		playGame();
		Assert.False(shown("extraButtons"));
		restart();
		Assert.False(shown("extraButtons"));
		// The extra buttons appear on a restart only once the tutorial has been seen.
		PlayerPrefs.SetInt("seen tutorial", 1);
		restart();
		Assert.True(shown("extraButtons"));
		Program.touch("level2");
		Program.tap("shareButton");
		// The shared text names the doghouse of the level touched just before.
		Assert.Contains("Share: I've reached doghouse 2 at Silly Sausage!", logged());
		Program.tap("cogButton");
		Program.wait(30);
		// They go with the overlay when the pause menu opens.
		Assert.False(shown("extraButtons"));
	}

	[Fact]
	public void tutorialRemovesTheOverlayForANewPlayerAndTutorialKeysFadesOut () {
		playGame();
		Assert.True(shown("tutorial"));
		Program.wait(80);
		// A new player gets the tutorial, and the transition overlay is gone within 80 frames.
		Assert.False(shown("transition"));

		PlayerPrefs.SetInt("seen tutorial", 1);
		restart();
		Program.wait(80);
		Assert.False(shown("tutorial"));
		Assert.True(shown("transition"));
		// Turning the tutorial keys on removes the transition within 40 frames.
		GameController.instance.ui.tutorialKeys.gameObject.SetActive(true);
		Program.wait(40);
		Assert.False(shown("transition"));
		GameController.instance.ui.tutorialKeys.deactivate();
		Program.wait(5);
		// Deactivate fades the keys out, taking between 5 and 15 frames.
		Assert.True(shown("tutorialKeys"));
		Program.wait(10);
		Assert.False(shown("tutorialKeys"));
	}

	[Fact]
	public void endingShowsTheGemsPercentageReportsTheAchievementsAndReturnsToTheTitle () {
		start("RalnozoIntro");
		// Loading Game first lets GameController.Awake add these 293 gems into the static total,
		// which the ending reads.
		PlayerPrefs.SetInt("gems collected0", 100);
		PlayerPrefs.SetInt("gems collected2", 193);
		Application.LoadLevel("Game");
		Program.wait(2);
		Application.LoadLevel("Ending");
		Program.wait(450);
		Assert.Contains("GEMS COLLECTED: 50%", logged());
		Assert.Equal(50, Object.FindObjectOfType<Ending>().percent.getValue());
		Assert.Contains("unlocked SINGLE_LIFE_COMPLETION", logged());
		Assert.Contains("unlocked COMPLETE_THE_GAME", logged());
		// The ending clears the saved single-life flag after reporting that achievement.
		Assert.Equal(0, PlayerPrefs.GetInt("singleLifeCompleteIsOn"));
		Program.tap("tap");
		Program.wait(80);
		Assert.Equal("TitleScreen", Application.loadedLevelName);
	}
}
