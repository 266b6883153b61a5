using System;
using UnityEngine;

// Does Unity's part: registers the scenes, loads the splash and runs the player loop on typed commands.
public class Program {

	private static GameObject shownScene;

	public static void Main () {
		Scenes.register();
		Application.LoadLevel("RalnozoIntro");
		wait(1);
		string line;
		while (!PlayerLoop.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', 2);
			string argument = words.Length > 1 ? words[1].Trim() : "";
			if (words[0] == "wait") {
				wait(int.Parse(argument));
			} else if (words[0] == "tap") {
				tap(argument);
			} else if (words[0] == "key" && argument == "escape") {
				escape();
			} else if (words[0] == "touch") {
				touch(argument);
			} else if (words[0] == "load") {
				Application.LoadLevel(argument);
				wait(1);
			} else if (words[0] == "show") {
				show();
			} else if (words[0] == "quit") {
				break;
			} else if (words[0] != "") {
				Console.WriteLine("commands: wait N, tap NAME, key escape, touch NAME, load SCENE, show, quit");
			}
		}
		// the player writes the saved game when it closes
		PlayerPrefs.Save();
	}

	public static void wait (int frames) {
		for (int i = 0; i < frames && !PlayerLoop.quit; i++) {
			PlayerLoop.Frame();
			// a scene's first object is new each time it loads
			if (PlayerLoop.objects.Count > 0 && !ReferenceEquals(PlayerLoop.objects[0], shownScene)) {
				shownScene = PlayerLoop.objects[0];
				Console.WriteLine("Scene: " + Application.loadedLevelName);
			}
		}
	}

	// the active object of that name; "parent/child" where a name stands twice
	public static GameObject find (string name) {
		string[] path = name.Split('/');
		foreach (GameObject go in PlayerLoop.objects) {
			Transform parent = go.transform.parent;
			if (go.name == path[path.Length - 1] && go.activeInHierarchy && (path.Length == 1 || parent != null && parent.gameObject.name == path[0])) return go;
		}
		Console.WriteLine("no active object " + name);
		return null;
	}

	// a finger on the middle of the object's collider (or on the object) for a few frames, then lifted
	public static void tap (string name) {
		GameObject go = find(name);
		if (go == null) return;
		BoxCollider2D box = go.GetComponent<BoxCollider2D>();
		Vector3 middle = go.transform.position;
		if (box != null) middle = middle + Vector3.Scale(go.transform.lossyScale, box.center);
		Camera camera = Camera.main;
		float pixels = Screen.height / (camera.orthographicSize * 2);
		Input.mousePosition = new Vector3(Screen.width / 2f + (middle.x - camera.transform.position.x) * pixels, Screen.height / 2f + (middle.y - camera.transform.position.y) * pixels, 0);
		Input.mouseButtonDown = true;
		wait(5);
		Input.mouseButtonUp = true;
		wait(2);
	}

	public static void escape () {
		Input.keyDown = KeyCode.Escape;
		wait(1);
	}

	// the dog touches the object, as the physics engine tells it
	public static void touch (string name) {
		GameObject touched = find(name);
		if (touched != null) touched.SendMessage("OnTriggerEnter2D", null);
		wait(1);
	}

	public static void show () {
		foreach (GameObject go in PlayerLoop.objects) {
			if (!go.activeInHierarchy || go.name.StartsWith("digit")) continue;
			string line = go.name + " " + go.transform.position;
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			if (sprite != null && sprite.sprite != null) line += " sprite " + sprite.sprite.name;
			TextComponent text = go.GetComponent<TextComponent>();
			if (text != null) line += " text " + (text.getStringValue() != "" ? text.getStringValue() : text.getValue().ToString());
			Console.WriteLine(line);
		}
	}
}
