/*
 * Popup for choosing the checkpoint to restart from. It walks GameController's checkpoints array,
 * where entries of 0 are skipped, entries above 0 count as checkpoints, and only entries equal to
 * 2 enable the go button. updateGraph shows the selected checkpoint's number and its collected
 * versus available gems across its level range. Go saves the choice and fades into the Game scene.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour {
	
	public SimpleButton goButton;
	public SimpleButton rightButton;
	public SimpleButton leftButton;
	public SimpleButton closeButton;
	
	public GameObject gem;
	public TextComponent number1;
	public TextComponent number2;
	public Sprite[] whiteNumbers;
	public Sprite[] greyNumbers;
	
	public Sprite upActiveSprite;
	public Sprite upGreySprite;
	
	public GameObject symbol;
	public Sprite[] symbolSprites;
	
	public TextComponent levelNumber;
	private float levelNumberUpPos;
	private float symbolUpPos;
	
	/// <summary>
	/// An index into GameController.instance.checkpoints, not a display number.
	/// </summary>
	private int levelSelected;
	
	private int openTimer;
			
	void Start (){
		transform.localPosition = new Vector3(0, 0, 0);
		levelNumberUpPos = levelNumber.transform.localPosition.y;
		gameObject.SetActive(false);
	}
	
	public void activate(){
		if(openTimer == 0){
			openTimer = 1;		
			gameObject.SetActive(true);
			
			Vector3 newScale = transform.localScale;
			newScale.x = 1.1f;
			newScale.y = 1.1f;
			transform.localScale = newScale;
			
			levelSelected = GameController.instance.lastCheckPointLevel;			
			updateGraph();
			
			SoundManager.instance.playSound(SoundManager.instance.menuOpenAudioClip, 0.8f, false);
			
			GameServices.TrackScreenView("Level Select");
		}
	}
	
	public void deactivate(){
		gameObject.SetActive(false);
	}
	
	////show/hide/grey out stuff
	void updateGraph(){
		if(GameController.instance.checkpoints[levelSelected] == 2){
			goButton.spriteUp = upActiveSprite;
			goButton.setClickable(true);
		}
		else{
			goButton.spriteUp = upGreySprite;
			goButton.setClickable(false);
		}
				
		int displayNumber = getCheckpointDisplayNumber(levelSelected);
		levelNumber.setValue(displayNumber);
		
		// The helpers count from 0, so display number 3 covers the third nonzero entry up to the
		// level just before the fourth.
		int levelStart = getFirstLevelForCheckpoint(displayNumber - 1);
		int levelEnd = getLastLevelForCheckpoint(displayNumber - 1);
		
		int outOfGems = 0;
		int collectedGems = 0;
		for(int i=levelStart; i<=levelEnd; i++){
			outOfGems += GameController.instance.getTotalGemsInLevel(i);
			collectedGems += (PlayerPrefs.GetInt("gems collected"+i));
		}
		
		number1.setValue(collectedGems);
		number2.setValue(outOfGems);

		// Moves the gem icon further left when the collected count has two or more digits.
		if(collectedGems < 10){
			gem.transform.localPosition = new Vector3(-20, gem.transform.localPosition.y, gem.transform.localPosition.z);
		}else{
			gem.transform.localPosition = new Vector3(-27, gem.transform.localPosition.y, gem.transform.localPosition.z);
		}
	}
	
	void Update () {
			
		if(openTimer > 0){
			Vector3 newScale = transform.localScale;
			// Scale is computed before the increment, so openTimer 1 gives 1.1, then 1.08, and so
			// on down to 1 at openTimer 6, where the animation stops.
			newScale.x = (1 + ((6-openTimer) / 50f));
			newScale.y = (1 + ((6-openTimer) / 50f));
			
			openTimer++;
			
			if(newScale.x <= 1){
				openTimer = 0;
				
				newScale.x = 1;
				newScale.y = 1;
			}
			transform.localScale = newScale;
		}
		
		if(closeButton.isPressed()){
			deactivate();
			GameController.instance.unpauseGame();
		}
		
		if(goButton.isPressed()){
			if(GameController.instance.singleLifeCompleteIsOn == 1){
				PlayerPrefs.SetInt("singleLifeCompleteIsOn", 0);
				PlayerPrefs.Save();
			}

			
			GameController.instance.lastCheckPointLevel = levelSelected;
			PlayerPrefs.SetInt("last cp", levelSelected);
			PlayerPrefs.Save();
			GameController.instance.transition.fadeIn("Game", true, 0.08f);
		}
		
		if(rightButton.isPressed()){	
			// This return leaves Update for the frame, so the checks below, including Escape, wait
			// for the next frame.
			if(isLast(levelSelected)){
				return;
			}
			
			// isLast being false means a later entry equals 2, so the loop stops on a nonzero
			// entry, though that entry may be one that greys out go.
			if(levelSelected < GameController.instance.checkpoints.Length - 1){				
				do{
					levelSelected++;
				}while(GameController.instance.checkpoints[levelSelected] == 0);
				
				updateGraph();
			}
		}
		
		if(leftButton.isPressed()){
			if(isFirst(levelSelected)){
				return;
			}
			
			if(levelSelected > 0){				
				do{
					levelSelected--;
				}while(GameController.instance.checkpoints[levelSelected] == 0 && levelSelected > 0);
				
				updateGraph();
			}
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			deactivate();
			GameController.instance.unpauseGame();
		}
	}
	
	public static int getCheckpointDisplayNumber(int level){
		// Returns 1 plus the number of nonzero entries before level; with checkpoints
		// {2,0,0,1,0,2}, level 5 gives 3.
		int i = 1;
		for(int j=0;j<level;j++){
			if(GameController.instance.checkpoints[j] > 0){
				i++;
			}
		}
		return i;
	}
	
	/// <summary>
	/// Returns the index of nonzero entry number cp, counting from 0: with {2,0,0,1,0,2}, cp 1
	/// returns 3. If fewer than cp+1 nonzero entries exist, it returns the array length, so cp 3
	/// returns 6.
	/// </summary>
	public static int getFirstLevelForCheckpoint(int cp){
		int found = 0;
		int i = 0;
		while(found <= cp){
			if(GameController.instance.checkpoints[i] > 0){
				found++;
			}
			i++;
			if(i > GameController.instance.checkpoints.Length - 1){
				return found > cp ? i-1 : i;
			}
		}
		return i-1;
	}
	
	public static int getLastLevelForCheckpoint(int cp){
		// For the last checkpoint the next first level is the array length, so the range runs to
		// the final index; with the example array, cp 2 ends at 5.
		int firstLevelOfNext = getFirstLevelForCheckpoint(cp+1);
		return firstLevelOfNext - 1;
	}
	
	private bool isLast(int level){
		for(int i=level+1;i<GameController.instance.checkpoints.Length;i++){
			if(GameController.instance.checkpoints[i] == 2){
				return false;
			}
		}
		
		return true;
	}
	
	private bool isFirst(int level){
		for(int i=level-1;i>=0;i--){
			if(GameController.instance.checkpoints[i] == 2){
				return false;
			}
		}
		
		return true;
	}
	
}
