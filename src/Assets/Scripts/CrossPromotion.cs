/*
 * Publishes the last woken instance, whose OpenMoreRalnozo opens one fixed web address.
 */
using UnityEngine;

public class CrossPromotion : MonoBehaviour {

	public static CrossPromotion instance;

	void Awake () {
		instance = this;
	}

	public void OpenMoreRalnozo () {
		Application.OpenURL("http://www.games.example/mobile/");
	}
}
