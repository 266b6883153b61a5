using UnityEngine;

public class TutorialKeys : MonoBehaviour {

	SpriteRenderer sr;
	int timer;

	private int closeTimer;

	public Sprite[] sprites;

	// Use this for initialization
	void Start () {
		sr = GetComponent<SpriteRenderer>();

		gameObject.SetActive(false);
	}
	
	void FixedUpdate () {
		
		int secs = timer/30;
		// A new sprite every 30 ticks, cycling through 8; sprites needs at least 8 entries.
		sr.sprite = sprites[secs%8];

		timer++;

		// remove the transition once we're started
		if (timer == 10) {
			GameController.instance.transition.remove();
		}

		// yeet ourself when we're all done
		if (closeTimer > 0) {

			// Fades over 10 ticks, then hides.
			float op = 1-(closeTimer/10.0f);

			if (op <= 0) {
				gameObject.SetActive(false);
			} else {
				sr.color = new Color(1,1,1,op);
				closeTimer++;
			}
		}
	}

	public void deactivate() {
		// Repeat calls don't restart the fade.
		if (closeTimer == 0) {
			closeTimer = 1;
		}
	}
}
