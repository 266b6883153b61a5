using UnityEngine;

public class Level : MonoBehaviour {

	public DogHousePad dogHousePad;

	// the dog enters the level
	void OnTriggerEnter2D (Collider2D other) {
		GameController.currentLevelIndex = System.Array.IndexOf(GameController.instance.levels, this);
	}
}
