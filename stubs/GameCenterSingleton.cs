// Stand-in for the iOS Game Center plug-in: there is no Game Center here, so Initialize only logs.
using UnityEngine;

public class GameCenterSingleton {

	public static GameCenterSingleton Instance = new GameCenterSingleton();

	public void Initialize () {
		Debug.Log("Game Center: local player signed in");
	}
}
