// Stand-in for GameServices, the game's bridge to its mobile SDKs (analytics, sign-in, achievements, sharing,
// ads, billing and the native exit dialog). There is no SDK here: each call writes a line to the log, sign-in
// and achievements are kept in memory, no video ad is ever there, and billing answers unpaid.
using System.Collections.Generic;
using UnityEngine;

public static class GameServices {

	public enum SocialServices {
		Generic
	}

	private static bool signedIn;
	private static List<string> achievements = new List<string>();

	public static void StartGoogleAnalytics (string trackingId) {
		Debug.Log("Analytics: started " + trackingId);
	}

	public static void TrackScreenView (string screen) {
		Debug.Log("Analytics: screen " + screen);
	}

	public static void TrackEvent (string category, string action, string label) {
		Debug.Log("Analytics: event " + category + " / " + action);
	}

	public static void GooglePlayServicesUserSignIn () {
		ForceSignIn();
	}

	public static void ForceSignIn () {
		signedIn = true;
		Debug.Log("Sign-in: signed in");
	}

	public static void ForceSignOut () {
		signedIn = false;
		Debug.Log("Sign-in: signed out");
	}

	public static bool IsPlayerSignedIn () {
		return signedIn;
	}

	public static void UnlockAchievement (string id) {
		achievements.Add(id);
		Debug.Log("Achievements: unlocked " + id);
	}

	public static void ShowAchievements () {
		Debug.Log("Achievements: " + string.Join(", ", achievements));
	}

	public static void SocialShareWithScreenshot (SocialServices service, string text) {
		Debug.Log("Share: " + text);
	}

	public static void LoadAd (string adUnitId) {
		Debug.Log("Ads: loading " + adUnitId);
	}

	public static void LoadVideoAd (string zoneId) {
		Debug.Log("Ads: loading video " + zoneId);
	}

	public static void ShowAd () {
		Debug.Log("Ads: shown");
	}

	public static bool IsVideoAdAvailable () {
		return false;
	}

	public static void ShowVideoAd () {
		Debug.Log("Ads: no video ad");
	}

	public static void FetchInAppProducts (string[] identifiers) {
		Debug.Log("Billing: no products served");
	}

	public static void PurchaseConsumableInApp (string identifier) {
		Debug.Log("Billing: " + identifier + " not bought");
	}

	public static void RemoveAdsInApp () {
		Debug.Log("Billing: remove ads not bought");
	}

	public static void RestoreInApp () {
		Debug.Log("Billing: nothing restored");
	}

	// the native dialog; its answer, yes, reaches the title screen as the dialog's message would
	public static void ShowExitConfirm () {
		Debug.Log("Exit dialog: yes");
		Object.FindObjectOfType<TitleScreen>().Quit("yes");
	}
}
