[System.Serializable]
public class LevelParameters {

	// gems to pay for the level's doghouse
	public int cost;
	public int gems;
}
