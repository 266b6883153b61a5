/*
 * Shows an ad on restart unless the saved AdsRemoved string is exactly true.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour {

	public static AdsManager instance;

	void Awake () {
		instance = this;
	}

	public void RestartPressed () {
		if (PlayerPrefs.GetString("AdsRemoved") != "true") {
			GameServices.ShowAd();
		}
	}
}
