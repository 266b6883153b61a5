/*
 * Slides a three-part panel across the screen. Start stretches the torso to the screen width and
 * places the face and butt past each end. open brings the panel in from the left and pauses game
 * time, and close carries it on to the right and then hides it. Update moves the panel 30 units a
 * frame during both slides and sets isOpen while it rests at x 0.
 */
using UnityEngine;

public class UIDog : MonoBehaviour {

	public GameObject butt;
	public GameObject torso;
	public GameObject face;

	int openTimer;
	int closeTimer;
	bool easing;

	public bool isOpen;

	// Use this for initialization
	void Start () {

		transform.localPosition = new Vector3 (0, transform.localPosition.y, transform.localPosition.z);

		// middle scales
		Vector3 tEndScale = torso.transform.localScale;
		tEndScale.x = GlobalSettings.screenWidthInPixels * 1;
		torso.transform.localScale = tEndScale;

		// positions
		face.transform.localPosition = new Vector3 (GlobalSettings.screenWidthInPixels * 1/2 + 102.5f, face.transform.localPosition.y, face.transform.localPosition.z);
		butt.transform.localPosition = new Vector3 (-GlobalSettings.screenWidthInPixels * 1/2 - 102.5f, face.transform.localPosition.y, face.transform.localPosition.z);

	}

	public void open () {
		if (openTimer == 0) {

			easing = easing;

			openTimer = 1;
			closeTimer = 0;

			gameObject.SetActive(true);

			// Starting at -500, the panel passes 0 after 17 frames (reaching 10) and is then
			// clamped to 0.
			transform.localPosition = new Vector3 (-500, transform.localPosition.y, transform.localPosition.z);

			Time.timeScale = 0;

			// play sound effect if audible
			if (face.activeInHierarchy == true) {
				SoundManager.instance.playSound(SoundManager.instance.transitionAudioClip, 0.4f);
			}
		}
	}

	public void close () {
		if (closeTimer == 0) {

			closeTimer = 1;
			openTimer = 0;

			transform.localPosition = new Vector3 (0, transform.localPosition.y, transform.localPosition.z);

			// Game time stays paused while the level select is opening.
			if (GameController.instance == null || GameController.instance.openLevelSelectTimer == 0) {
				Time.timeScale = 1;
			}
		}
	}

	/// <summary>
	/// Update drives the slide rather than FixedUpdate because FixedUpdate stops running while
	/// Time.timeScale is 0.
	/// </summary>
	void Update () {

		if (openTimer > 0) {

			openTimer++;


			transform.Translate(new Vector2(30,0));


			if (transform.localPosition.x > 0) {
				transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
				openTimer = 0;

				isOpen = true;
			}

		} else if (closeTimer > 0) {

			isOpen = false;

			closeTimer++;

			transform.Translate(new Vector2(30,0));

			// Starting from 0, the panel passes 580 after 20 frames, at x 600.
			if (transform.localPosition.x > 580) {
				closeTimer = 0;

				gameObject.SetActive(false);
			}
		}
	}

	public void setVisible(bool v) {
		butt.SetActive(v);
		torso.SetActive(v);
		face.SetActive(v);
	}

}
