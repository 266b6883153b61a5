/*
 * Computes the view size in world units when woken: height 106 × 2 = 212; on a 1280 × 720 screen
 * width is about 377 and ratioCoef (400/212)/1.78 ≈ 1.06.
 */
using UnityEngine;

public class GlobalSettings : MonoBehaviour {

	public static GlobalSettings instance;

	// in TextComponent's character order
	public Sprite[] characterSprites;

	public static float cameraZoomNormalSize = 106;
	public static float screenRatio;
	public static float screenHeightInPixels;
	public static float screenWidthInPixels;
	public static float ratioCoef;

	void Awake () {
		instance = this;
		computeCameraSettings();
	}

	public static void computeCameraSettings () {
		screenRatio = (float)Screen.width / Screen.height;
		screenHeightInPixels = cameraZoomNormalSize * 2;
		screenWidthInPixels = screenHeightInPixels * screenRatio;

		// the title is laid out on 400 x 212
		ratioCoef = (400f / 212f) / screenRatio;
	}
}
