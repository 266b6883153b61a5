/*
 * Confirmation panel that, on yes, wipes every saved preference except a true ad-removal flag. It
 * then restores the default sound settings, restarts the title music and returns to the Settings
 * panel, which it hides while open.
 */
using UnityEngine;

public class ClearData : MonoBehaviour {
	
	public SimpleButton yesButton;
	public SimpleButton noButton;
	public GameObject overlay;
	
	public Settings settings;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void open(){
		gameObject.SetActive(true);
		settings.gameObject.SetActive(false);
	}
	
	public void close(){
		settings.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(noButton.isPressed()){
			close();
		}
		
		if(yesButton.isPressed()){
			clearSaveData();
			
			////music
			if(!PlayerPrefs.HasKey("music enabled")){
				SoundManager.instance.musicEnabled = 1;
			}
			else{
				SoundManager.instance.musicEnabled = PlayerPrefs.GetInt("music enabled");
			}
			
			////sound fx
			if(!PlayerPrefs.HasKey("sfx enabled")){
				SoundManager.instance.sfxEnabled = 1;
			}
			else{
				SoundManager.instance.sfxEnabled = PlayerPrefs.GetInt("sfx enabled");
			}
			
			SoundManager.instance.playMusic(SoundManager.instance.musicTitleAudioClip, 0.95f);
			settings.updateButtons();
			SoundManager.instance.playSound(SoundManager.instance.switchAudioClip, 1f, false);
			
			close();
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			close();
		}
	}
	
	public void clearSaveData(){
		//preserve ad state pre-wipe
		string pre = PlayerPrefs.GetString("AdsRemoved");
		
		// Every key is removed, so AdsRemoved is written back only when its old value was exactly
		// "true".
		PlayerPrefs.DeleteAll();
		
		//restore ad state
		if(pre == "true"){
			PlayerPrefs.SetString("AdsRemoved", "true");
			PlayerPrefs.Save();
		}
	}
}
