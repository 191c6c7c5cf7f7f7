/*
 * Drives the gameplay scene through the level selection and checks what GamePlayController sets up
 * and how it reacts to clicked commands. It covers the field, arrow, map point, crops and player
 * spot at start, the vehicle switch per level, the reward and unlock on completion, and pause,
 * help and game over. Coins and lockFrom accumulate only within one test, since each test starts
 * from empty PlayerPrefs. Game and ActiveOf look objects up on every call, so they stay valid
 * after StartLevel reloads the scene.
 */
using EVP;
using UnityEngine;

public class LevelTests : Play
{
	static GamePlayController Game => Script<GamePlayController>("GameController");

	/// <summary>
	/// Builds the names prefix0 to prefix(count-1) and keeps the active ones. Comparing the result
	/// with a one-element array therefore proves that exactly one of the set is shown, for example
	/// only Arrow6 of Arrow0 to Arrow17.
	/// </summary>
	static string[] ActiveOf(string prefix, int count) =>
		Enumerable.Range(0, count).Select(i => prefix + i).Where(Active).ToArray();

	[Fact]
	public void LevelStartShowsOnlyThatLevelWithItsGuidanceCropsPlayerAndPlaces()
	{
		PlayerPrefs.SetString("UserName", "Ann");
		StartLevel(10);
		Assert.Equal(new[] { "Field10" }, ActiveOf("Field", Scenes.LevelCount));
		Assert.Equal("Go and Drive Tractor", Text("ObjectiveText"));
		Assert.Equal(new[] { "Arrow6" }, ActiveOf("Arrow", 18));
		Assert.Equal(new[] { "MapPoint3" }, ActiveOf("MapPoint", 23));
		Assert.All(Game.CropMaterials, m => Assert.Same(Game.RiceTexture, m.mainTexture));
		Assert.Equal("Ann", Obj("UserName").GetComponent<TextMesh>().text);
		Assert.Equal(Obj("PlayerPosition10").transform.position, Obj("Player").transform.position);
		Assert.False(Active("SellCityPlace"));

		// Level 7 switches the crops to the wheat texture, shows the wheat-bag pick place, hides
		// the animal one and moves SellCityPlace onto TransportPosition7.
		StartLevel(7);
		Assert.All(Game.CropMaterials, m => Assert.Same(Game.WheatTexture, m.mainTexture));
		Assert.True(Active("WheatBagsPickPlace"));
		Assert.False(Active("AnimalsPickPlace"));
		Assert.Equal(Obj("TransportPosition7").transform.position, Obj("SellCityPlace").transform.position);

		StartLevel(0);
		Assert.Equal(Obj("ThreshorPositionForWheat").transform.position, Obj("Threshor").transform.position);
		Assert.True(Active("ShadePositionForWheat"));
	}

	/// <summary>
	/// The columns are level, vehicle index, expected objective, the single active arrow and a map
	/// point to check. A map point of -1 skips that check, as for level 9.
	/// </summary>
	[Theory]
	[InlineData(0, 0, "Go to the Wheat Storage and take your trolly under Harvestor Pipe.", 8, 7)]
	[InlineData(1, 2, "Attach Blade with Tractor.", 5, 4)]
	[InlineData(2, 1, "Attach Cutter with Harvestor.", 0, 1)]
	[InlineData(3, 2, "Attach Drill Machine with Tractor.", 4, 9)]
	[InlineData(4, 0, "Go to the Animal Farm and Load Animals in Trolly.", 12, 11)]
	[InlineData(5, 2, "Attach Water Tank with Tractor.", 3, 12)]
	[InlineData(6, 0, "Find Hay Stock Area and Load Hay Stock in Trolly.", 11, 16)]
	[InlineData(7, 0, "Go to the Wheat Stock and Load Wheat Bags in Trolly.", 10, 18)]
	[InlineData(8, 0, "Drive your Trolly to Wheat House.", 9, 8)]
	[InlineData(9, 1, "Attach Cutter with Harvestor.", 0, -1)]
	[InlineData(13, 2, "Attach Chemical Spray Machine with Tractor.", 2, 13)]
	public void ChoosingAVehicleSwitchesToItAndGuidesToTheLevelsTask(int level, int vehicle, string objective, int arrow, int mapPoint)
	{
		StartLevel(level);
		Run("click GameController SelectingVehicle " + vehicle);
		VehicleController[] vehicles = Game.VehiclesController.vehicles;
		Assert.Same(vehicles[vehicle], Obj("Vehicles").GetComponent<VehicleStandardInput>().target);
		// Only the chosen vehicle of the three is enabled; vehicle 2, for example, gives false,
		// false, true.
		Assert.Equal(Enumerable.Range(0, 3).Select(i => i == vehicle), vehicles.Select(v => v.enabled));
		Assert.Same(vehicles[vehicle].gameObject, Game.SelectedVehicle);
		Assert.Equal(objective, Text("ObjectiveText"));
		Assert.Equal(new[] { "Arrow" + arrow }, ActiveOf("Arrow", 18));
		if (mapPoint >= 0)
			Assert.True(Active("MapPoint" + mapPoint));
		// HarvestMenu shows only from level 8 up with vehicle 1, so level 2 with vehicle 1 keeps
		// it hidden.
		Assert.Equal(level >= 8 && vehicle == 1, Active("HarvestMenu"));

		Run("click GameController StoppingVehicle");
		Assert.False(vehicles[vehicle].enabled);
	}

	[Fact]
	public void LevelCompleteRewardsUnlocksOnlyTheFurthestLevelAndLeadsOn()
	{
		// Completing level 9 pays 300 coins at once, but the screen appears only after one second.
		// Completion then freezes time and raises lockFrom to 10.
		StartLevel(9);
		Run("click GameController ShowGameComplete");
		Assert.Equal(300, PlayerPrefs.GetInt("TotalCoins"));
		Assert.False(Active("GameComplete"));
		Run("wait 1");
		Assert.True(Active("GameComplete"));
		Assert.Equal("Coins: 300", Text("CoinsText"));
		Assert.Equal(10, PlayerPrefs.GetInt("lockFrom"));
		Assert.True(Time.timeScale < 0.001f);

		// NextClick unfreezes time and moves on to level 10. RestartClick after that completion
		// stays on level 10 but still raises lockFrom to 11.
		Run("click GameController NextClick");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(10, Game.LevelNo);
		Run("click GameController ShowGameComplete", "wait 1", "click GameController RestartClick");
		Assert.Equal(11, PlayerPrefs.GetInt("lockFrom"));
		Assert.Equal(10, Game.LevelNo);
		Assert.False(Active("GameComplete"));

		// Max(3, 11) opens level 3 with lockFrom 11, and completing it leaves lockFrom at 11, so
		// completion never lowers it. This third completion brings the coins to 900, 300 each.
		StartLevel(3, lockFrom: 11);
		Run("click GameController ShowGameComplete", "wait 1");
		Assert.Equal(11, PlayerPrefs.GetInt("lockFrom"));
		Assert.Equal(900, PlayerPrefs.GetInt("TotalCoins"));

		// At level 13, lockFrom stays 13 and NextClick stays on level 13.
		StartLevel(13);
		Run("click GameController ShowGameComplete", "wait 1");
		Assert.Equal(13, PlayerPrefs.GetInt("lockFrom"));
		Run("click GameController NextClick");
		Assert.Equal(13, Game.LevelNo);

		Run("click GameController HomeClick");
		Assert.NotNull(Obj("LevelSelection"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PauseHoldsTheGameUntilResumed()
	{
		StartLevel(1);
		FuelConsumption fuel = Script<FuelConsumption>("Tractor");
		// Fuel is read after pausing. Five paused seconds leave it unchanged, while five running
		// seconds after resuming drain 0.05.
		Run("click GameController SelectingVehicle 2", "click GameController PausedClick");
		float held = fuel.Fuel;
		Run("wait 5");
		Assert.True(Active("Paused"));
		Assert.Equal(held, fuel.Fuel);

		Run("click GameController ResumedClick", "wait 5");
		Assert.False(Active("Paused"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(held - 0.05f, fuel.Fuel, 3);
	}

	[Fact]
	public void HelpDialogOpensAtStartAndToggles()
	{
		// Help opens with the level. The first click leaves isHelpShow true, the second closes the
		// menu and the third reopens it, with half-second waits between clicks.
		StartLevel(1);
		Assert.True(Active("HelpMenu"));
		Assert.True(Active("CloseBtn"));
		Assert.False(Active("HelpBtn"));
		Run("click Help HelpClick");
		Assert.True(Script<GPHelpController>("Help").isHelpShow);

		Run("wait 0.5", "click Help HelpClick", "wait 0.5");
		Assert.False(Active("HelpMenu"));
		Assert.True(Active("HelpBtn"));
		Assert.False(Active("CloseBtn"));

		Run("click Help HelpClick", "wait 0.5");
		Assert.True(Active("HelpMenu"));
		Assert.False(Active("HelpBtn"));

		Assert.True(Active("HelpingArt"));
		Run("click GameController yesClick");
		Assert.False(Active("HelpingArt"));
		Assert.True(Active("Manual"));
	}

	[Fact]
	public void GameOverShowsItsScreenAndUnlocksNothing()
	{
		StartLevel(1);
		// Game over keeps lockFrom at the 1 that StartLevel wrote, and no GameComplete screen
		// follows.
		Run("click GameController GameOver");
		Assert.True(Active("GameOver"));
		Run("wait 1");
		Assert.False(Active("GameComplete"));
		Assert.Equal(1, PlayerPrefs.GetInt("lockFrom"));
	}
}
