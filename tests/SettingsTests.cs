// Settings and navigation.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : GameTest
{
	[Fact]
	public void ChoicesChangeTheGameAndTheLabelsLanguage()
	{
		Start();
		Run("click buttonSetting", "wait 0.5");
		Assert.Equal("Settings", Scene);
		Assert.Contains("Difficulty", Show());
		// A black label marks the selected difficulty; once Advanced is chosen, Beginner's toggle
		// goes off and its label turns white.
		Assert.Equal(Color.black, GameObject.Find("buttonBeginner").GetComponentInChildren<Text>().color);
		Run("click buttonAdvanced", "click buttonLab", "click buttonFrench", "click optionRelaxMode", "wait 0.5");
		// The chosen buttons are read back as indices: Advanced and Lab give 2, French gives
		// language 1, and the change also flags a new game.
		Assert.Equal(2, UISettings.selectionLevel);
		Assert.Equal(2, UISettings.selectionRoom);
		Assert.Equal(1, UISettings.defaultLanguage);
		Assert.True(UISettings.relaxMode);
		Assert.True(UISettings.startNewGame);
		Assert.False(Find<Toggle>("buttonBeginner").isOn);
		Assert.Equal(Color.white, GameObject.Find("buttonBeginner").GetComponentInChildren<Text>().color);
		// Labels switch to French at once, including the scene title.
		Assert.Contains("Difficulté", Show());
		Assert.Contains("Réglages", Show());
	}

	[Fact]
	public void TabsLoadTheirScenesAndTheNextStartReadsTheSavedChoices()
	{
		Start();
		Run("click buttonSetting", "wait 0.5", "click buttonTemple", "click buttonIntermediate", "wait 0.1", "click buttonAbout", "wait 0.5");
		Assert.Equal("About", Scene);
		Run("click buttonScores", "wait 0.5");
		Assert.Equal("Scores", Scene);
		Run("click buttonGame", "wait 0.5");
		// Choosing the second room (Temple) loads "Game 2", so the room choice decides which game
		// scene the Game tab opens.
		Assert.Equal("Game 2", Scene);

		Restart();
		// Zeroing the statics makes the next Start take level and room from the saved preferences
		// and not from memory.
		UISettings.selectionRoom = UISettings.selectionLevel = 0;
		Start();
		Assert.Equal("Game 2", Scene);
		Assert.Equal(1, UISettings.selectionLevel);
	}

	[Fact]
	public void ArabicAlignsRightAndArabicAndHindiSwapTheFont()
	{
		Start();
		Run("click buttonSetting", "wait 0.5", "click buttonArabic", "wait 0.5");
		Assert.Equal("Arabic", Find<Text>("Title").font.name);
		Assert.Contains("الصعوبة", Show());
		Run("click buttonGame", "wait 0.5");
		// Arabic right-aligns the instructions; after Hindi they return to UpperLeft, so only
		// Arabic changes the alignment.
		Assert.Equal(TextAnchor.MiddleRight, Find<Text>("InstructionsText").alignment);
		Run("click buttonSetting", "wait 0.5", "click buttonHindi", "wait 0.5");
		Assert.Equal("Hindi", Find<Text>("Title").font.name);
		Run("click buttonGame", "wait 0.5");
		Assert.Equal(TextAnchor.UpperLeft, Find<Text>("InstructionsText").alignment);
	}

	[Fact]
	public void SlidersDragVolumesAndPassthrough()
	{
		Start();
		// Drag values are slider fractions from 0 to 1.
		Run("click buttonSetting", "wait 0.5", "drag slideMusicVolume 0.25", "drag slideSoundsVolume 0.75", "drag slidePassthrough 0.8", "wait 0.1");
		// The third argument is the number of decimal places compared.
		Assert.Equal(0.25f, UISettings.volumeBG, 3);
		Assert.Equal(0.75f, UISettings.volumeFX, 3);
		Assert.Equal(0.8f, UISettings.passthrough, 3);
		// The camera's background alpha is 1 minus passthrough: 1 - 0.8 = 0.2.
		Assert.Equal(0.2f, Camera.main.backgroundColor.a, 3);
	}
}
