/*
 * Opens the checkpoint panel when the dog arrives while the current level's checkpoint value is 1;
 * unlock sets it to 2 and saves a flag.
 */
using UnityEngine;

public class DogHousePad : MonoBehaviour {

	// the dog reaches the doghouse of the current level
	void OnTriggerEnter2D (Collider2D other) {
		if (GameController.instance.checkpoints[GameController.currentLevelIndex] == 1) {
			GameController.instance.ui.checkpoint.open();
		}
	}

	public void unlock () {
		GameController.instance.checkpoints[GameController.currentLevelIndex] = 2;
		PlayerPrefs.SetInt("doghouse unlocked" + GameController.currentLevelIndex, 1);
		PlayerPrefs.Save();
	}
}
