/*
 * Title-screen settings panel for the music and sound-effect toggles, purchase restore,
 * cross-promotion and clearing save data. Each toggle writes both SoundManager and PlayerPrefs,
 * then updateButtons swaps which of its on/off button pair is visible. open() disables the title
 * screen's buttons, darkens the background and sets Time.timeScale to 0; close() undoes all three.
 */
using UnityEngine;

public class Settings : MonoBehaviour {
	
	public SimpleButton musicOnButton;
	public SimpleButton musicOffButton;
	public SimpleButton sfxOnButton;
	public SimpleButton sfxOffButton;
	public SimpleButton restoreButton;
	public SimpleButton ralnozoButton;
	public SimpleButton clearDataButton;
	public SimpleButton closeButton;
	
	public ClearData clearData;
	public TitleScreen titleScreen;
	
	private int openTimer;
	
	void Start (){
		updateButtons();
	}
	
	/// <summary>
	/// A flag of 1 shows the on button and any other value shows the off button, so pressing
	/// whichever button is visible flips the setting.
	/// </summary>
	public void updateButtons(){
		
		if(SoundManager.instance.musicEnabled == 1){
			musicOnButton.gameObject.SetActive(true);
			musicOffButton.gameObject.SetActive(false);
		}
		else{
			musicOnButton.gameObject.SetActive(false);
			musicOffButton.gameObject.SetActive(true);
		}
		
		if(SoundManager.instance.sfxEnabled == 1){
			sfxOnButton.gameObject.SetActive(true);
			sfxOffButton.gameObject.SetActive(false);
		}
		else{
			sfxOnButton.gameObject.SetActive(false);
			sfxOffButton.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Update runs once per rendered frame even with Time.timeScale at 0, so the scale animation
	/// (1.08 down to 1 over openTimer 2 to 6) and the button polling still work while the panel is
	/// open.
	/// </summary>
	void Update () {
		if(openTimer > 0){
			openTimer++;
			Vector3 newTemp = transform.localScale;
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
		
		if(musicOnButton.isPressed()){
			// Turning music off fades out the current track; turning it back on saves the flag and
			// then restarts the title music.
			SoundManager.instance.fadeOutMusic();
			SoundManager.instance.musicEnabled = 0;
			updateButtons();
			
			PlayerPrefs.SetInt("music enabled", 0);
			PlayerPrefs.Save();
		}
		
		if(musicOffButton.isPressed()){
			SoundManager.instance.musicEnabled = 1;
			updateButtons();
			
			PlayerPrefs.SetInt("music enabled", 1);
			PlayerPrefs.Save();
			
			SoundManager.instance.playMusic(SoundManager.instance.musicTitleAudioClip, 0.95f);
		}
		
		if(sfxOnButton.isPressed()){
			SoundManager.instance.sfxEnabled = 0;
			updateButtons();
			
			PlayerPrefs.SetInt("sfx enabled", 0);
			PlayerPrefs.Save();
		}
		
		if(sfxOffButton.isPressed()){
			SoundManager.instance.sfxEnabled = 1;
			updateButtons();
			
			PlayerPrefs.SetInt("sfx enabled", 1);
			PlayerPrefs.Save();
		}
		
		if(ralnozoButton.isPressed()){
			CrossPromotion.instance.OpenMoreRalnozo();
		}
		
		if(restoreButton.isPressed()){
			GameServices.RestoreInApp();
		}
		
		// clearData.open hides this panel until the confirmation closes.
		if(clearDataButton.isPressed()){
			clearData.open();
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			close();
		}
	}
	
	public void open(){
		if(openTimer == 0){
			openTimer = 1;		
			gameObject.SetActive(true);
			
			titleScreen.darkenBackground.SetActive(true);
			titleScreen.playButton.setClickable(false);
			titleScreen.cog.setClickable(false);
			titleScreen.playButton.setClickable(false);
			
			Vector3 newTemp = transform.localScale;
			newTemp.x = 1.1f;
			newTemp.y = 1.1f;
			transform.localScale = newTemp;
			
			Time.timeScale = 0;
			
			GameServices.TrackScreenView("Settings");
		}
	}
	
	public void close(){
		
		titleScreen.playButton.setClickable(true);
		titleScreen.cog.setClickable(true);
		titleScreen.playButton.setClickable(true);
		titleScreen.darkenBackground.SetActive(false);
		gameObject.SetActive(false);
		
		Time.timeScale = 1;
	}
	
	public bool isOpen(){
		return gameObject.activeInHierarchy;
	}
	
	/// <summary>
	/// Sets clickability on all eight buttons of this panel at once.
	/// </summary>
	public void setButtonsClickable(bool clickable){
		musicOnButton.setClickable(clickable);
		sfxOnButton.setClickable(clickable);
		musicOffButton.setClickable(clickable);
		sfxOffButton.setClickable(clickable);
		restoreButton.setClickable(clickable);
		clearDataButton.setClickable(clickable);
		closeButton.setClickable(clickable);
		ralnozoButton.setClickable(clickable);
	}
}
