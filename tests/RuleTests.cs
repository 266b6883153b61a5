/*
 * Checks the level-select numbering and TextComponent layout on their own. The tests set the
 * checkpoint array by hand and place digits through the game scene's gem counter. Offsets are
 * local x positions of the digit objects made under the text.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, where a job's test does not take that path.
public class RuleTests : GameTest {

	[Fact]
	public void checkpointsAreNumberedOverGapsAndLockedOnes () {
		// The checkpoints are set directly, and the static helpers read them through
		// GameController.instance.
		GameController.instance = new GameObject("game").AddComponent<GameController>();
		GameController.instance.checkpoints = new int[] {2, 0, 0, 1, 0, 2, 0, 0};
		// Non-zero entries count as checkpoints, locked or not, so indexes 0, 3 and 5 show as 1, 2
		// and 3.
		Assert.Equal(1, LevelSelect.getCheckpointDisplayNumber(0));
		Assert.Equal(2, LevelSelect.getCheckpointDisplayNumber(3));
		Assert.Equal(3, LevelSelect.getCheckpointDisplayNumber(5));
		Assert.Equal(0, LevelSelect.getFirstLevelForCheckpoint(0));
		Assert.Equal(3, LevelSelect.getFirstLevelForCheckpoint(1));
		Assert.Equal(5, LevelSelect.getFirstLevelForCheckpoint(2));
		// A checkpoint ends before the next one starts: 3 - 1 = 2 and 5 - 1 = 4.
		Assert.Equal(2, LevelSelect.getLastLevelForCheckpoint(0));
		Assert.Equal(4, LevelSelect.getLastLevelForCheckpoint(1));
	}

	[Fact]
	public void numbersArePlacedDigitByDigitForEachAlignment () {
		start("Game");
		TextComponent text = GameController.instance.ui.gemCount;
		text.setValue(305);
		// Digits are made lowest first, 20 apart: centred puts the middle one at 0, LEFT puts the
		// top digit at 0, RIGHT puts the lowest digit at 0.
		Assert.Equal(new string[] {"number5 20", "number0 0", "number3 -20"}, digits(text));
		text.align = TextComponent.ALIGN.LEFT;
		text.setValue(305);
		Assert.Equal(new string[] {"number5 40", "number0 20", "number3 0"}, digits(text));
		text.align = TextComponent.ALIGN.RIGHT;
		text.setValue(305);
		Assert.Equal(new string[] {"number5 0", "number0 -20", "number3 -40"}, digits(text));
		// Zero still gets one digit.
		text.setValue(0);
		Assert.Equal(new string[] {"number0 0"}, digits(text));
	}

	[Fact]
	public void stringsSkipUnknownCharactersAndSpaceWordsApart () {
		start("Game");
		TextComponent text = GameController.instance.ui.gemCount;
		text.setStringValue("1.5 X£?");
		// Seven characters make five sprites, because the space and the unknown character make
		// none; the space still widens the total to 38.
		Assert.Equal(38, text.getTotalSize());
		Assert.Equal(new string[] {"character1 -16", "character36 -9", "character5 -6", "character33 8", "character38 15"}, digits(text));
		text.setVisible(false);
		// Hiding the text deactivates every digit object under it.
		Assert.DoesNotContain(PlayerLoop.objects, go => go.transform.parent == text.transform && go.activeSelf);
	}

	// each digit's sprite and place, in the order they were made
	private static string[] digits (TextComponent text) {
		List<string> found = new List<string>();
		foreach (GameObject go in PlayerLoop.objects) {
			// Adding 0f turns a negative zero into 0, so the centre digit reads "0".
			if (go.transform.parent == text.transform) found.Add(go.GetComponent<SpriteRenderer>().sprite.name + " " + (go.transform.localPosition.x + 0f));
		}
		return found.ToArray();
	}
}
