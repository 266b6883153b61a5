/*
 * Plays a 115-frame intro animation, then fades to the title screen after a short hold or on any
 * tap. Start loads the frames, sets a 60 fps target, and starts platform sign-in, the in-app
 * product lookup and analytics.
 */
using UnityEngine;

public class RalnozoIntro : MonoBehaviour {
	public TransitionController transition;		
	
	private Sprite[] sprites = new Sprite[115];
	
	private int timer;
	private int pauseTimer;
	
	void Start (){
		Application.targetFrameRate = 60;
		
		string padding;
		
		for(int i=0;i<115;i++){
			padding = "";
			// Names are padded only below 10: i = 5 uses the suffix _05, while i = 42 and i = 114
			// are used as they are.
			if(i < 10){
				padding = "0";
			}
			sprites[i] = Resources.Load("ralnozo_intro/ralnozo_intro_" + padding + i, typeof(Sprite)) as Sprite;
		}
		
		//~~ GAMECENTER ~~
		if (GameCenterSingleton.Instance != null) {
			GameCenterSingleton.Instance.Initialize();
		}
		
		//~~ GPGS ~~
        GameServices.GooglePlayServicesUserSignIn();
		
		//~~ STORE ~~
		{
			string[] identifiers = new string[]{
			"com.ralnozo.sillysausage.removeads",
			"com.ralnozo.sillysausage.buygems1",
			"com.ralnozo.sillysausage.buygems2",
			"com.ralnozo.sillysausage.buygems3"};
			GameServices.FetchInAppProducts(identifiers);
		}

		//~~ GOOGLE ANALYTICS ~~
		GameServices.StartGoogleAnalytics("UA-XXXXXXX-X");
	}
	
	void FixedUpdate (){
		GlobalSettings.computeCameraSettings();
		
		SpriteRenderer ren = renderer as SpriteRenderer;
		
		// Each frame lasts two fixed steps, and the sound cues are keyed to the frame index.
		int index = timer/2;
		if(index == 62){
			SoundManager.instance.playSound(SoundManager.instance.dogStretchAudioClip, 0.1f, false);
		}
		if(index == 91){
			SoundManager.instance.playSound(SoundManager.instance.grabAudioClip, 0.3f, false);
		}
		if(index == 96){
			SoundManager.instance.playSound(SoundManager.instance.ralnozoSoundAudioClip, 1, false);
		}
		
		// Past frame 114 the last frame stays on screen and pauseTimer starts. It reaches 40 after
		// 38 further steps, which triggers the fade.
		if(index > 114){
			index = 114;
			if(pauseTimer == 0){
				pauseTimer = 1;
			}
		}
		ren.sprite = sprites[index];
		
		timer++;
		
		if(pauseTimer > 0){
			pauseTimer++;
			if(pauseTimer == 40){
				transition.updateScale();
				TransitionController.useDog = false;
				transition.fadeIn("TitleScreen", false, 0.2f);
			}
		}
		
		if(Input.GetMouseButtonDown(0)){
			transition.updateScale();
			TransitionController.useDog = false;
			transition.fadeIn("TitleScreen", false, 0.2f);
			return;
		}
	}
	
}
