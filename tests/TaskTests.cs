/*
 * Plays whole level tasks through clicks, trigger enters and exits, and timed waits, then checks
 * the progress bars, objective text, cameras and GameComplete screen. The waits bracket the
 * controllers' timings, so a shorter wait or an early exit leaves a task unfinished. FillTrolley
 * is the shared setup for both wheat store tests.
 */
using UnityEngine;

public class TaskTests : Play
{
	static GamePlayController Game => Script<GamePlayController>("GameController");

	[Fact]
	public void PloughingWithTheBladeDownOnTheSoilCompletesTheLevel()
	{
		StartLevel(1);
		// Entering the attacher before the tractor is selected shows no attach button; the button
		// appears only after vehicle 2 is chosen.
		Run("enter TractorAttacher HullMachine", "wait 0.1");
		Assert.False(Active("HullAttachBtn"));

		Run("click GameController SelectingVehicle 2", "wait 0.1");
		Assert.True(Active("HullAttachBtn"));
		Run("click HullMachine HullAttachBtnClick", "wait 0.1");
		Assert.Equal("Now Plow Your Field", Text("ObjectiveText"));
		Assert.True(Active("Arrow16"));
		Assert.True(Active("MapPoint5"));
		Assert.True(Active("HullUpDownBtn"));

		// Driving does not plough until the blade is lowered and the cultivator is on Soil, so the
		// bar stays 0 both times.
		Run("speed Tractor 10", "wait 3");
		Assert.Equal(0, Obj("HullStatusBar").transform.localScale.x);
		Run("wait 1", "click HullMachine HullUpDownClick", "wait 1", "wait 3");
		Assert.Equal(0, Obj("HullStatusBar").transform.localScale.x);

		// One second on soil gives 0.5, so two seconds fill the bar. Leaving the soil keeps the
		// progress, and 1.2 more seconds finish the level.
		Run("enter Cultivator Soil", "wait 1");
		Assert.Equal(0.5f, Obj("HullStatusBar").transform.localScale.x, 1);
		Run("exit Cultivator Soil", "wait 2");
		Assert.Equal(0.5f, Obj("HullStatusBar").transform.localScale.x, 1);

		Run("enter Cultivator Soil", "wait 1.2");
		Assert.Equal("Congratulations . . . Level Upgraded ", Text("ObjectiveText"));
		Run("wait 2");
		Assert.True(Active("GameComplete"));
	}

	[Fact]
	public void SprayingTheLevelsCropsCompletesItAndDetachingLetsTheSprayerGo()
	{
		StartLevel(13);
		Run("click GameController SelectingVehicle 2", "enter TractorAttacher SprayMachine", "wait 1");
		Assert.True(Active("SprayBtn"));
		Run("click SprayMachine SprayAttachBtnClick", "click SprayMachine SprayShowerClick", "wait 0.1");
		Assert.Equal("Go and Spray Chemicals on Your Crops for Pest Control", Text("ObjectiveText"));
		Assert.True(Active("MapPoint22"));
		Assert.True(Active("SprayShower"));
		Assert.True(Active("SprayStatus"));

		// Spraying two of the three crops gives 2/3 on the bar. The third crop completes the level
		// after just over two seconds.
		Run("enter SprayMachine Crop0", "enter SprayMachine Crop1", "wait 2");
		Assert.Equal(2, Script<SprayMachineController>("SprayMachine").cropSprayCount);
		Assert.Equal(2f / 3, Obj("SprayStatusBar").transform.localScale.x, 3);
		Assert.Equal("Sprayed", Script<Renderer>("Crop1Leaf3").material.name);
		Assert.False(Active("GameComplete"));

		Run("enter SprayMachine Crop2", "wait 2.1");
		Assert.True(Active("GameComplete"));

		// Clicking attach again detaches the sprayer: the shower stops, map point 13 returns and
		// the sprayer goes back under Machines.
		Run("click SprayMachine SprayAttachBtnClick");
		Assert.False(Active("SprayShower"));
		Assert.True(Active("MapPoint13"));
		Assert.Same(Obj("Machines").transform, Obj("SprayMachine").transform.parent);
	}

	/// <summary>
	/// The trolley fills nothing until PipeClick. Leaving the pipe stops the particles and keeps
	/// CurrentWheat at 0, and 16 seconds under the pipe then fill it to 100.
	/// </summary>
	static void FillTrolley()
	{
		StartLevel(0);
		Run("click GameController SelectingVehicle 0", "enter Pipe TralliBody", "wait 2");
		Assert.False(Active("TralliWheatStatus"));
		Run("exit Pipe TralliBody", "click Threshor PipeClick", "enter Pipe TralliBody", "exit Pipe TralliBody", "wait 1");
		Assert.False(Active("PipeParticle"));
		Assert.Equal(0, Script<PipeController>("Pipe").CurrentWheat);
		Run("enter Pipe TralliBody", "wait 16");
	}

	[Fact]
	public void ThePipeFillsTheTrolleyAndShowsTheWheatStore()
	{
		FillTrolley();
		Assert.Equal(100, Script<PipeController>("Pipe").CurrentWheat);
		Assert.Equal(1, Obj("TralliWheatStatus").transform.localScale.x);
		Assert.Equal(1, Obj("TralliWheat").transform.localScale.y);
		Assert.False(Active("PipeParticle"));
		Assert.True(Active("WheatStorePlace"));
		Assert.Equal("Store Your Wheat Trolly in Wheat Store House ", Text("ObjectiveText"));
		Assert.True(Active("Arrow9"));
		Assert.True(Active("MapPoint8"));
	}

	[Fact]
	public void ParkingAtTheStoreAndUnloadingCompletesTheLevel()
	{
		FillTrolley();
		// Parking for 5.2 seconds switches to the store camera and snaps the trolley to
		// StoreTralliPos. Unloading halves the wheat after 7 seconds and empties it after 14.
		Run("enter WheatStorePlace TractorTralli", "wait 5.2");
		Assert.True(Active("StoreCamera"));
		Assert.False(Active("MainCamera"));
		Assert.False(Active("DriveControlls"));
		Assert.Equal(Obj("StoreTralliPos").transform.position, Obj("Tralli").transform.position);

		Run("click WheatStorePlace UnloadWheat", "wait 7");
		Assert.True(Active("WheatParticle"));
		Assert.Equal(0.5f, Obj("TralliWheatStatus").transform.localScale.x, 1);
		Run("wait 7");
		Assert.Equal(0, Script<PipeController>("Pipe").CurrentWheat);
		Assert.Equal("Congratulations . . . Level Upgraded ", Text("ObjectiveText"));
		Run("wait 4");
		Assert.True(Active("GameComplete"));
	}

	[Fact]
	public void ParkingAtTheMarketCompletesTheLevelAndLeavingEarlyStartsTheWaitOver()
	{
		StartLevel(7);
		Run("enter Market TractorTralli", "wait 3");
		Assert.True(Active("MarketParking"));
		// Leaving the market and coming back restarts the parking wait, so 3 seconds after
		// re-entry is too early and 5.2 seconds is enough.
		Run("exit Market TractorTralli", "enter Market TractorTralli", "wait 3");
		Assert.False(Active("SellingCamera"));

		Run("wait 2.2");
		Assert.True(Active("SellingCamera"));
		Assert.True(Active("SellMan"));
		Assert.False(Active("TractorTralliMan"));
		Assert.Equal(Obj("MarketTractorTralliPos").transform.position, Obj("TractorTralli").transform.position);
		Run("wait 4.6");
		Assert.True(Active("GameComplete"));
	}

	[Fact]
	public void FuelDrainsNormallyAndHeavilyUntilItRunsOut()
	{
		StartLevel(1);
		FuelConsumption fuel = Script<FuelConsumption>("Tractor");
		// Normal driving drains 0.1 in 9.9 seconds and heavy use drains 0.6, six times as much. A
		// stopped tractor drains nothing, and the threshor, never selected, stays at 100.
		Run("click GameController SelectingVehicle 2", "wait 9.9");
		Assert.Equal(99.9f, fuel.Fuel, 3);
		Run("click Tractor StartHeavyComsumption", "wait 9.9");
		Assert.Equal(99.3f, fuel.Fuel, 3);
		Run("click Tractor StopHeavyComsumption", "click GameController StoppingVehicle", "wait 10");
		Assert.Equal(99.3f, fuel.Fuel, 3);
		Assert.Equal(100, Script<FuelConsumption>("Threshor").Fuel);

		// With 0.01 fuel left, one second of driving shows 0, opens OutOfFuel and freezes time.
		fuel.Fuel = 0.01f;
		Run("click GameController SelectingVehicle 2", "wait 1");
		Assert.Equal("0", Text("TractorFuel"));
		Assert.True(Active("OutOfFuel"));
		Assert.True(Time.timeScale < 0.001f);
	}

	[Fact]
	public void TheAnimalWalksToAPointAndThenPicksAnother()
	{
		StartLevel(0);
		NavMeshAgent agent = Script<NavMeshAgent>("Cow");
		Run("wait 1");
		Assert.NotEqual(0, Obj("Cow").transform.position.z);
		// Frames step until the cow arrives, at most 1000 of them so the loop ends. A new
		// destination then appears within one second.
		for (int frame = 0; frame < 1000 && agent.remainingDistance > 0; frame++)
			Engine.Frame();
		Assert.Equal(0, agent.remainingDistance);
		Run("wait 1");
		Assert.True(agent.remainingDistance > 0);
	}
}
