/*
 * Plays a looping swipe demonstration in which the sprite slides up, right, down and left in turn
 * while a line trails behind it and then fades. FixedUpdate counts ticks in timer and starts each
 * swipe at a fixed tick through startSwipe, which resets swipeTimer, the opacities and lineLength.
 * FixedUpdate then uses swipeTimer to move, grow, shrink and fade the sprite and the line. The
 * object hides itself on Start once the tutorial has been seen.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	private enum DIRECTION {
		UP, RIGHT, DOWN, LEFT
	};

	SpriteRenderer sr;

	SpriteRenderer lineMidSr;
	SpriteRenderer lineEndSr;

	public GameObject line;
	public GameObject lineEnd;
	public GameObject lineMid;

	Vector3 startPos;

	private float lineLength = 1.0f;

	int timer;

	int swipeTimer;

	float opacity;
	float lineOpacity;
	DIRECTION direction;

	// Use this for initialization
	void Start () {
		sr = GetComponent<SpriteRenderer>();

		lineMidSr = lineMid.GetComponent<SpriteRenderer>();
		lineEndSr = lineEnd.GetComponent<SpriteRenderer>();

		setOpacity(0);
		setLineOpacity(0);

		startPos = transform.localPosition;

		if (GameController.instance.hasSeenTutorial == 1) {
			gameObject.SetActive(false);
		}
	}
	
	void FixedUpdate () {
		
		timer++;

		// Tick 59 shows the sprite and line and clears the transition, and the swipes start at
		// ticks 60, 150, 240 and 330.
		if (timer == 59) {
			setOpacity(1);
			setLineOpacity(1);
			GameController.instance.transition.remove();
		}
		if (timer == 60) {
			startSwipe(DIRECTION.UP, new Vector2(0,0));
		}
		if (timer == 30*5) {
			startSwipe(DIRECTION.RIGHT, new Vector2(-50,-50));
		}
		if (timer == 30*8) {
			startSwipe(DIRECTION.DOWN, new Vector2(-50,50));
		}
		if (timer == 30*11) {
			startSwipe(DIRECTION.LEFT, new Vector2(50,50));
		}
		// Tick 430 restores the start position and sets timer back to 1, so the cycle repeats and
		// fades in again at tick 59.
		if (timer == 430) {
			
			transform.localPosition = startPos;

			timer = 1;
		}

		// moving
		if (swipeTimer > 0) {
			
			// moving from 1-24
			if (swipeTimer < 25) {

				if (direction == DIRECTION.UP) {
					transform.Translate(new Vector2(0,5));
				}
				if (direction == DIRECTION.RIGHT) {
					transform.Translate(new Vector2(5,0));
				}
				if (direction == DIRECTION.DOWN) {
					transform.Translate(new Vector2(0,-5));
				}
				if (direction == DIRECTION.LEFT) {
					transform.Translate(new Vector2(-5,0));
				}

				// Combined with the shrink below, lineLength grows to 86 after 17 ticks, falls by
				// 4 per tick to 58 while movement continues, then falls by 9 per tick until it is
				// clamped at 1.
				lineLength += 5;
			}

			swipeTimer++;

			// finish downstroke on 50
			if (swipeTimer == 50) {
				swipeTimer = 0;
			}
		}

		// fade out line
		if (swipeTimer >= 18) {

			// From swipeTimer 18 the line loses 0.08 alpha per tick and reaches 0 after 13 ticks,
			// while the sprite starts fading at 35 and is gone after 5 ticks.
			lineOpacity -= 0.08f;

			if (lineOpacity < 0) {
				lineOpacity = 0;
			}

			setLineOpacity(lineOpacity);
		}

		// fade component
		if (swipeTimer >= 35) {

			opacity -= 0.2f;

			if (opacity < 0) {
				opacity = 0;
			}

			setOpacity(opacity);
		}

		// lift up line
		if (swipeTimer == 0 || swipeTimer > 18) {

			lineLength -= 9;

			if (lineLength < 1) {
				lineLength = 1;
			}
		}



		// changing line length
		Vector3 tempLineVector = lineMid.transform.localScale;
		// lineMid stretches along local y and lineEnd sits at -lineLength, so the line trails
		// behind the swipe once startSwipe has rotated it.
		tempLineVector.y = lineLength;
		tempLineVector.x = 1;
		lineMid.transform.localScale = tempLineVector;

		// moving end of line
		lineEnd.transform.localPosition = new Vector3(lineEnd.transform.localPosition.x, -lineLength, lineEnd.transform.localPosition.z);
	}

	void startSwipe(DIRECTION dir, Vector2 offset) {

		transform.Translate(offset);
		swipeTimer = 1;
		direction = dir;
		setOpacity(1);
		setLineOpacity(1);

		lineLength = 1;

		// rotate line
		if (dir == DIRECTION.UP) {
			Quaternion rotation = Quaternion.Euler(new Vector3 (0, 0, 0));
			line.transform.rotation = rotation;
		}
		if (dir == DIRECTION.RIGHT) {
			Quaternion rotation = Quaternion.Euler(new Vector3 (0, 0, -90));
			line.transform.rotation = rotation;
		}
		if (dir == DIRECTION.DOWN) {
			Quaternion rotation = Quaternion.Euler(new Vector3 (0, 0, 180));
			line.transform.rotation = rotation;
		}
		if (dir == DIRECTION.LEFT) {
			Quaternion rotation = Quaternion.Euler(new Vector3 (0, 0, 90));
			line.transform.rotation = rotation;
		}
	}

	void setOpacity(float op) {
		opacity = op;

		// distinguish using alpha colors
		sr.color = new Color(1,1,1,op);
	}

	void setLineOpacity(float op) {
		lineOpacity = op;

		// distinguish using alpha colors
		lineMidSr.color = new Color(1,1,1,op);
		lineEndSr.color = new Color(1,1,1,op);
	}

	public void deactivate() {
		gameObject.SetActive(false);
	}

}
