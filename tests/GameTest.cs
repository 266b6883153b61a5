using System;
using Object = UnityEngine.Object;
using System.IO;
using UnityEngine;
using Xunit;

// Engine state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a scene of the example from a fresh saved game, kept in a folder of its own, with the log caught.
public class GameTest {

	private static StringWriter log;

	static GameTest () {
		// Set before any scene runs, so the saved game lands under the temp folder from the first
		// test on.
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "SillySausageTests"));
		Scenes.register();
	}

	protected static void start (string scene) {
		foreach (GameObject go in PlayerLoop.objects.ToArray()) Object.Destroy(go);
		// Statics and saves outlive a scene, so each is reset here, or one test's state would
		// reach the next.
		PlayerPrefs.DeleteAll();
		PlayerLoop.quit = false;
		Time.timeScale = 1;
		TransitionController.fromTitleScreen = true;
		TransitionController.useDog = false;
		Store.tierPrices.Clear();
		log = new StringWriter();
		// logged() reads only what reaches the console after this.
		Console.SetOut(log);
		Application.LoadLevel(scene);
		Program.wait(2);
	}

	// from the title, as a player comes to the game
	protected static void playGame () {
		start("TitleScreen");
		Program.wait(100);
		Program.tap("playButton");
		Program.wait(80);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	protected static void openLevelSelect () {
		Program.tap("cogButton");
		Program.wait(30);
		Program.tap("restartButton");
		Program.wait(30);
	}

	// the game restarts from the level select, on its overlay
	protected static void restart () {
		openLevelSelect();
		Program.tap("goButton");
		Program.wait(60);
	}

	protected static string logged () {
		return log.ToString();
	}

	protected static bool shown (string name) {
		return Program.find(name) != null;
	}
}
