/*
 * Shows a popup that unlocks the current level's dog house pad, either by spending gems or by
 * watching a video ad. open() reads the gem cost from the current level's parameters, shows either
 * the live or the greyed ad button, and starts a short shrink-in that Update plays frame by frame.
 * Update polls the close, pay and ad buttons each frame. A successful payment deducts the gems,
 * saves the new total and unlocks the pad, while too few gems opens the store instead.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {
	
	public SimpleButton watchAdButton;
	public GameObject watchAdGreyButton;
	public SimpleButton payButton;
	public SimpleButton closeButton;
	public TextComponent gemCost;
	/// <summary>
	/// Rest height of the gem cost label, cached in Start so the label can drop 4 units while the
	/// pay button is held and return when it is released.
	/// </summary>
	private float gemCostPosY;
	
	private int cost;
	private int openTimer;
	
	void Start (){
		transform.localPosition = new Vector3(0, 16, 0);
		gameObject.SetActive(false);
		
		gemCostPosY = gemCost.transform.localPosition.y;
	}
	
	void Update () {
			
		if(openTimer > 0){
			openTimer++;
			Vector3 newTemp = transform.localScale;
			// openTimer is incremented before use, so frames 2 to 6 give scales 1.08, 1.06, 1.04,
			// 1.02 and then 1, where the animation stops and openTimer returns to 0.
			newTemp.x = (1 + ((6-openTimer) / 50f));
			newTemp.y = (1 + ((6-openTimer) / 50f));
			
			if(newTemp.x <= 1){
				openTimer = 0;
				
				newTemp.x = 1;
				newTemp.y = 1;
			}
			transform.localScale = newTemp;
		}
		
		if(closeButton.isPressed()){
			close();
		}
		
		if(payButton.isPressed()){
			if(GameController.instance.totalGems >= cost){
				GameController.instance.totalGems -= cost;
				GameController.instance.ui.gemCount.setValue(GameController.instance.totalGems);
				PlayerPrefs.SetInt("total gems", GameController.instance.totalGems);
				PlayerPrefs.Save();
				GameController.getCurrentLevel().dogHousePad.unlock();
				
				close();
				
				GameServices.TrackEvent("Unlock Checkpoint", "Paid Gems", "");
			}
			else{
				GameController.instance.ui.store.open();
			}
		}
		
		if(watchAdButton.isPressed()){
			close();
			GameServices.ShowVideoAd();
			SoundManager.instance.fadeOutMusic();
			
			GameServices.TrackEvent("Unlock Checkpoint", "Watched Ad", "");
		}
		
		if(payButton.isDown()){
			gemCost.transform.localPosition = new Vector3(gemCost.transform.localPosition.x, gemCostPosY-4f, gemCost.transform.localPosition.z);
		}else{
			gemCost.transform.localPosition = new Vector3(gemCost.transform.localPosition.x, gemCostPosY, gemCost.transform.localPosition.z);
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			close();
		}
	}
	
	public void open(){
		// A second call while the animation is still running is ignored.
		if(openTimer == 0){
			
			SoundManager.instance.playSound(SoundManager.instance.menuOpenAudioClip, 0.8f, false);
			
			openTimer = 1;		
			gameObject.SetActive(true);	
			
			Vector3 newTemp = transform.localScale;
			newTemp.x = 1.1f;
			newTemp.y = 1.1f;
			transform.localScale = newTemp;
			
			cost = GameController.instance.levelParameters[GameController.currentLevelIndex].cost;
			gemCost.setValue(cost);
			
			if(!GameServices.IsVideoAdAvailable()){
				watchAdGreyButton.SetActive(true);
				watchAdButton.gameObject.SetActive(false);
			}
			else{
				watchAdGreyButton.SetActive(false);
				watchAdButton.gameObject.SetActive(true);
			}
			
			GameServices.TrackScreenView("Checkpoint");
		}				
	}
	
	public void close(){
		gameObject.SetActive(false);	
	}
	
	public bool isOpen(){
		return gameObject.activeInHierarchy;	
	}
}
