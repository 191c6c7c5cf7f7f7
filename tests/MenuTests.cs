/*
 * Loads the main menu and level selection scenes and checks what they read from and write to
 * PlayerPrefs: the sound state and user name at start, name entry, the sound toggle and the levels
 * that lockFrom opens. Repeated Engine.Begin calls on one temp file let a test see what survives
 * into the next start.
 */
using UnityEngine;

public class MenuTests : Play
{
	[Fact]
	public void MainMenuRestoresSoundAndAsksForANameOnlyUntilOneIsSaved()
	{
		Engine.Load("MainMenu");
		Assert.True(Active("EnterNameFullScreen"));
		Assert.False(Script<UnityEngine.UI.Text>("HelloNameText").enabled);
		Assert.Equal(1, AudioListener.volume);
		Assert.True(Active("SOn"));

		// GameSounds 1 means muted, so the menu starts at volume 0 with SOff shown. A saved name
		// hides both name prompts.
		PlayerPrefs.SetInt("GameSounds", 1);
		PlayerPrefs.SetString("UserName", "Ann");
		Engine.Load("MainMenu");
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Active("SOff"));
		Assert.False(Active("SOn"));
		Assert.False(Active("EnterNameFullScreen"));
		Assert.False(Active("NameField"));
		Assert.Equal("Hello  Ann", Text("HelloNameText"));
	}

	[Fact]
	public void EnteringANameGreetsAndSavesItAndAnEmptyOneAsksAgainOnTheNextStart()
	{
		// Deleting the temp file means the first start has no saved prefs. Reusing the same path
		// in Engine.Begin then carries the prefs into each later start.
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		Engine.Begin(prefs);
		Engine.Load("MainMenu");
		Run("type InputText Bob", "click MainMenu NameController");
		Assert.Equal("Hello  Bob", Text("HelloNameText"));
		Assert.False(Active("NameField"));

		Engine.Begin(prefs);
		Engine.Load("MainMenu");
		Assert.False(Active("EnterNameFullScreen"));
		// An empty full-screen name closes the screen and saves "", yet the next start asks again,
		// so an empty name counts as none.
		Run("click MainMenu showFullNameScreen", "type InputTextFullScreen", "click MainMenu FullScreenNameController");
		Assert.False(Active("EnterNameFullScreen"));
		Assert.Equal("", PlayerPrefs.GetString("UserName"));

		Engine.Begin(prefs);
		Engine.Load("MainMenu");
		Assert.True(Active("EnterNameFullScreen"));
		File.Delete(prefs);
	}

	[Fact]
	public void SettingsToggleTheSoundUnderBothKeys()
	{
		Engine.Load("MainMenu");
		// Sound off writes 1 to both Sound and GameSounds, and sound on writes 0, matching the
		// meaning of GameSounds above.
		Run("click MainMenu SettingClick", "toggle SoundToggle off");
		Assert.True(Active("Setting"));
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(1, PlayerPrefs.GetInt("GameSounds"));
		Assert.True(Active("SOff"));
		Assert.False(Active("SOn"));

		Run("toggle SoundToggle on", "click MainMenu BackClick");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(0, PlayerPrefs.GetInt("GameSounds"));
		Assert.True(Active("SOn"));
		Assert.False(Active("Setting"));
	}

	[Fact]
	public void PlayOpensTheLevelSelectionAndHomeGoesBack()
	{
		Engine.Load("MainMenu");
		Run("click MainMenu PlayClick");
		Assert.NotNull(Obj("LevelSelection"));
		Run("click LevelSelection HomeClick");
		Assert.NotNull(Obj("MainMenu"));
	}

	[Fact]
	public void LevelSelectionLocksFromLockFromAndStartsOnlyUnlockedLevels()
	{
		// With lockFrom 10, level 10 is open and level 11 is locked. Pressing 11 stays on the
		// selection and leaves LevelNo at 0.
		PlayerPrefs.SetInt("lockFrom", 10);
		Engine.Load("LevelSelection");
		Assert.Equal(Scenes.LevelCount, PlayerPrefs.GetInt("TotalLevels"));
		Assert.False(Active("Level10Lock"));
		Assert.True(Active("Level11Lock"));

		Run("click LevelSelection LevelBPressed 11");
		Assert.NotNull(Obj("LevelSelection"));
		Assert.Equal(0, PlayerPrefs.GetInt("LevelNo"));

		Run("click LevelSelection LevelBPressed 10");
		Assert.NotNull(Obj("GameController"));
		Assert.Equal(10, Script<GamePlayController>("GameController").LevelNo);
	}
}
