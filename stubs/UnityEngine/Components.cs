// Stand-in for the Unity engine's assets and built-in components (sprites, audio, renderers, 2D colliders,
// camera), with only the members that the game's scripts call. Nothing is drawn and no sound is heard: an
// AudioSource writes what it plays to the log.
using System;

namespace UnityEngine {

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public int sortingLayerID;
		public int sortingOrder;
	}

	public class Collider2D : Component {
		public virtual bool OverlapPoint (Vector2 point) {
			return false;
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 center;
		public Vector2 size;

		public override bool OverlapPoint (Vector2 point) {
			Vector3 scale = transform.lossyScale;
			Vector3 middle = transform.position + Vector3.Scale(scale, center);
			return Math.Abs(point.x - middle.x) <= Math.Abs(size.x * scale.x) / 2 && Math.Abs(point.y - middle.y) <= Math.Abs(size.y * scale.y) / 2;
		}
	}

	public class Camera : Component {
		public float orthographicSize = 5;

		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			float unit = orthographicSize * 2 / Screen.height;
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (position.x - Screen.width / 2f) * unit, eye.y + (position.y - Screen.height / 2f) * unit, position.z);
		}
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
			Debug.Log("Audio: " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop () {
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip oneShot, float volumeScale) {
			Debug.Log("Audio: " + oneShot.name);
		}
	}
}
