/*
 * Plays the two-part ending animation from sprite sequences loaded in Start, then shows the share
 * of gems collected and returns to the title screen on tap. FixedUpdate runs a fixed-step
 * timeline: a startup delay, the first sequence with two sound cues, a fade counter, then the
 * second sequence with a held frame, more sound cues and the percentage display. Start also
 * reports the single-life achievement when its flag is set, and clears the saved flag.
 */
using UnityEngine;

public class Ending : MonoBehaviour {
	
	public TransitionController transition;
	public SimpleButton tap;
	public GameObject percentageContainer;
	public TextComponent percent;
	
	private Sprite[] firstPartSprites = new Sprite[nImages1];
	private Sprite[] secondPartSprites = new Sprite[nImages2];
	
	private const int nImages1 = 94;
	private const int nImages2 = 59;
	
	private float fadingOpacity;
	private int runningTimer;
	private int pauseTimer;
	
	private float percentGems;
	
	private bool firstPart;
	private int startTimer;
	
	void Start (){
		firstPart = true;
		startTimer = 1;
		
		string padding;
		
		// Names are padded to four digits: i = 7 loads "ending/ending0007" and i = 42 loads
		// "ending/ending0042".
		for(int i=1;i<=nImages1;i++){
			padding = "00";
			if(i < 10){
				padding = "000";
			}else if(i >= 100){
				padding = "0";
			}
			firstPartSprites[i-1] = Resources.Load("ending/ending" + padding + i, typeof(Sprite)) as Sprite;
		}
		
		for(int i=1;i<=nImages2;i++){
			padding = "00";
			if(i < 10){
				padding = "000";
			}
			secondPartSprites[i-1] = Resources.Load("ending2/ending2" + padding + i, typeof(Sprite)) as Sprite;
		}
		
		// Example: 293 gems gives 293 / 586 * 100 = 50 percent; anything above 100 is capped.
		percentGems = ((float)GameController.totalGemsCollected / 586f) * 100f;
		if(percentGems > 100){
			percentGems = 100;
		}
		Debug.Log("GEMS COLLECTED: " + percentGems + "%");
		
		SoundManager.instance.fadeOutMusic();
		
		if(GameController.instance.singleLifeCompleteIsOn == 1){
			Debug.Log("REPORT ACHIEVEMENT: SINGLE LIFE COMPLETION");
			Achievements.report(Achievements.ACHIEVEMENTS.SINGLE_LIFE_COMPLETION);
			
			PlayerPrefs.SetInt("singleLifeCompleteIsOn", 0);
			PlayerPrefs.Save();
		}
		
		GameServices.TrackScreenView("Ending");
	}
	
	void FixedUpdate (){
		
		// startTimer runs from 1 to 50, which delays the animation by 49 fixed steps before
		// runningTimer starts at 1.
		if(startTimer > 0){
			startTimer++;
			
			if(startTimer == 50){
				startTimer = 0;
				runningTimer = 1;
			}
		}
		
		if(firstPart){
			if(runningTimer > 0){
				SpriteRenderer ren = renderer as SpriteRenderer;
				
				// Each sprite lasts two fixed steps, so runningTimer 180 shows frame 90; from 186
				// on, the index stays on the last frame, 93.
				int texId = runningTimer/2;
				if(texId >= nImages1-1){
					texId = nImages1-1;
				}
				ren.sprite = firstPartSprites[texId];
				
				runningTimer++;
				// Past 240 the opacity counter rises by 0.2 per step; once it exceeds 1, the
				// second part starts with runningTimer reset to 1.
				if(runningTimer > 240){
					fadingOpacity += 0.2f;
					if(fadingOpacity > 1){
						fadingOpacity = 1;
						firstPart = false;
						runningTimer = 1;
					}
				}
				
				if(runningTimer == 75){
					SoundManager.instance.playSound(SoundManager.instance.knifeHitAudioClip, 1, false);
				}
				
				if(runningTimer == 180){
					SoundManager.instance.playSound(SoundManager.instance.flipTileAudioClip, 1, false);
				}
			}
		}
		else{
			if(pauseTimer > 0){
				pauseTimer++;
				if(pauseTimer == 30){
					pauseTimer = 0;
				}
			}
			
			if(runningTimer > 0){
				SpriteRenderer ren = renderer as SpriteRenderer;
				
				int texId = runningTimer/2;
				if(texId >= nImages2-1){
					texId = nImages2-1;
				}
				
				ren.sprite = secondPartSprites[texId];
				
				// When runningTimer reaches 48, pauseTimer starts and freezes it, holding frame 24
				// until pauseTimer reaches 30 and resets to 0.
				if(pauseTimer == 0){
					runningTimer++;
				}
				
				if(runningTimer == 48 && pauseTimer == 0){
					pauseTimer = 1;
				}
			}
				
			// Taps are ignored until the percentage sequence has begun.
			if(tap.isDown() && runningTimer > 118){
				TransitionController.useDog = false;
				transition.fadeIn("TitleScreen", false, 0.08f);
			}
			
			if(runningTimer == 8){
				SoundManager.instance.playSound(SoundManager.instance.finishAudioClip, 1, false);
			}
			
			if(runningTimer == 118){
				SoundManager.instance.playSound(SoundManager.instance.gemsSpendAudioClip, 1, false);
			}
			
			if(runningTimer == 120){
				percentageContainer.SetActive(true);
				percent.setValue((int)percentGems);
				
				Debug.Log("REPORT ACHIEVEMENT: GAME COMPLETED");
				Achievements.report(Achievements.ACHIEVEMENTS.COMPLETE_THE_GAME);
			}
		}
	}
}
