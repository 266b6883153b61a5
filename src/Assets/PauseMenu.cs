/*
 * Pause menu that slides in from beyond the left screen edge and out past the right edge, with a
 * uiDog panel opened and closed alongside it. open() works as a toggle: it first closes the
 * checkpoint and level select popups, then either starts the slide-in or closes the menu. Update
 * handles the continue, restart and exit presses and moves the panel using openTimer and
 * closeTimer.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {
	
	public SimpleButton continueButton;
	public SimpleButton restartButton;
	public SimpleButton exitButton;
	
	private int openTimer;
	private int closeTimer;
	
	public bool isOpen;
	
	private SpriteRenderer sr;
	
	void Start (){
		float leftX = -GlobalSettings.cameraZoomNormalSize * GlobalSettings.screenRatio;
		transform.localPosition = new Vector3(leftX - 500, transform.localPosition.y, transform.localPosition.z);
		gameObject.SetActive(false);
	}
	
	public void open(){
		if(GameController.instance.ui.checkpoint.isOpen()){
			GameController.instance.ui.checkpoint.close();
		}
		
		GameController.instance.ui.levelSelect.deactivate();
			
		
		if(!isOpen){
			if(GameController.instance.ui.uiDog.isOpen){
				return;
			}
			
			gameObject.SetActive(true);	
			
			isOpen = true;
			openTimer = 1;
			closeTimer = 0;
			float leftX = -GlobalSettings.cameraZoomNormalSize * GlobalSettings.screenRatio;
			transform.localPosition = new Vector3(leftX - 500, transform.localPosition.y, transform.localPosition.z);
		
			GameController.instance.ui.uiDog.open();
			
			
			if(GameController.instance.transition.gameObject.activeInHierarchy){
				GameController.instance.transition.remove();
			}
		}
		else{
			close();
			GameController.instance.ui.uiDog.close();
		}
	}
	
	/// <summary>
	/// Passing false leaves uiDog as it is, which the exit path does before fading to the title
	/// screen. Calls made while the slide-out is already running are ignored.
	/// </summary>
	public void close(bool closeDog=true){
		if(closeTimer == 0){
			closeTimer = 1;
			openTimer = 0;
			
			if(closeDog){
				if(GameController.instance.ui.uiDog.isOpen){
					GameController.instance.ui.uiDog.close();
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(continueButton.isPressed()){
			close();
		}
		
		if(restartButton.isPressed()){
			GameController.instance.openLevelSelectTimer = 1;
			close();
		}
		
		if(exitButton.isPressed()){
			close(false);
			TransitionController.useDog = false;
			
			GameController.instance.transition.fadeIn("TitleScreen", false, 0.08f);
		}
		
		if(openTimer > 0){
			openTimer++;
			
			if(transform.localPosition.x < -200){
				transform.Translate(new Vector2(30, 0));
			}else{
				// The slide eases in: the step is about 31.7 at x = -200 and about 1.85 at x = -6,
				// never below 0.5, and passing 0 snaps the panel to 0.
				float toReduce = -((transform.localPosition.x - 6) / 6.5f);
				if(toReduce < 0.5f){
					toReduce = 0.5f;
				}
				transform.Translate(new Vector2(toReduce, 0));
			}
			
			if(transform.localPosition.x > 0){
				transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
				openTimer = 0;
				isOpen = true;
			}
		}
		
		if(closeTimer > 0){
			// isOpen turns false as soon as the slide-out starts, not when it ends.
			isOpen = false;
			
			closeTimer++;
			transform.Translate(new Vector2(30, 0));
			
			float rightX = GlobalSettings.cameraZoomNormalSize * GlobalSettings.screenRatio;
			
			if(transform.localPosition.x > rightX + 120){
				closeTimer = 0;
				isOpen = false;
				gameObject.SetActive(false);
			}
		}
	}
}
