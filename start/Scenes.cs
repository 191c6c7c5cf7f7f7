// The game's three scenes, built in code as Unity's scene files would hold them: the real scripts
// with every field they use wired, and blank placeholders for art (materials, textures, clips).
using EVP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Load after every list has been cleared, so each load of a scene
/// builds new objects and scripts, which Load then awakes and starts.
/// </summary>
public static class Scenes
{
	public const int LevelCount = 14;

	/// <summary>
	/// Must run before Engine.Load, which looks a scene up in Engine.Scenes by name.
	/// </summary>
	public static void Register()
	{
		Engine.Scenes["MainMenu"] = MainMenu;
		Engine.Scenes["LevelSelection"] = LevelSelection;
		Engine.Scenes["GamePlay"] = GamePlay;
	}

	/// <summary>
	/// A new GameObject adds itself to Engine.objects, so each object built here can be named in
	/// console commands; Engine.Find takes the first object with that name, so a repeated name
	/// hides the later ones.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject o = new GameObject(name) { tag = tag };
		// A null parent tests false and leaves the object at the root.
		if (parent)
			o.transform.parent = parent.transform;
		return o;
	}

	/// <summary>
	/// An inactive object and its children get no Awake, Start, updates or trigger messages until
	/// SetActive(true).
	/// </summary>
	static GameObject Hidden(string name)
	{
		GameObject o = Obj(name);
		o.SetActive(false);
		return o;
	}

	static GameObject Obj(string name, Vector3 position)
	{
		GameObject o = Obj(name);
		o.transform.position = position;
		return o;
	}

	/// <summary>
	/// The bare Collider is what the enter and exit commands look up; an object without one gives
	/// them null.
	/// </summary>
	static GameObject Trigger(string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject o = Obj(name, parent, tag);
		o.AddComponent<Collider>();
		return o;
	}

	static Text Label(string name, GameObject parent = null) => Obj(name, parent).AddComponent<Text>();

	/// <summary>
	/// The clip takes the object's name plus "Clip", and its length sets how long a Play counts as
	/// playing: 0.5 s is about 25 frames.
	/// </summary>
	static Animation Animated(GameObject o, float length)
	{
		Animation animation = o.AddComponent<Animation>();
		animation.clip = new AnimationClip { name = o.name + "Clip", length = length };
		return animation;
	}

	/// <summary>
	/// Each scene gets its own GameSounds object, since loading clears the last scene's objects.
	/// </summary>
	static SoundController Sounds()
	{
		SoundController sounds = Obj("GameSounds").AddComponent<SoundController>();
		sounds.ButtonAudioClip = new AudioClip { name = "ButtonClick" };
		return sounds;
	}

	static void MainMenu()
	{
		MainMenuUI menu = Obj("MainMenu").AddComponent<MainMenuUI>();
		menu.GameSounds = Sounds();
		menu.aListener = Obj("MainCamera").AddComponent<AudioListener>();
		menu.Setting = Obj("Setting");
		menu.soundToggle = Obj("SoundToggle", menu.Setting).AddComponent<Toggle>();
		// The handler drops the new value and calls SoundToggleClick with none; the toggle starts
		// on, so "toggle SoundToggle on" fires nothing until it has been turned off.
		menu.soundToggle.onValueChanged = on => menu.SoundToggleClick();
		menu.SOn = Obj("SOn", menu.Setting);
		menu.SOff = Obj("SOff", menu.Setting);
		menu.NameField = Obj("NameField");
		menu.InputText = Label("InputText", menu.NameField);
		menu.HelloNameText = Label("HelloNameText");
		menu.EnterNameFullScreen = Obj("EnterNameFullScreen");
		menu.InputTextFullScreen = Label("InputTextFullScreen", menu.EnterNameFullScreen);
		menu.loading = Obj("Loading");
	}

	static void LevelSelection()
	{
		SelectionUI selection = Obj("LevelSelection").AddComponent<SelectionUI>();
		selection.GameSounds = Sounds();
		selection.loading = Obj("Loading");
		selection.Levels = new GameObject[LevelCount];
		for (int i = 0; i < LevelCount; i++)
		{
			// Level i is named "Level" + i, with children "Level{i}Number", which shows i + 1, and
			// "Level{i}Lock": index 0 is Level0 and shows 1.
			selection.Levels[i] = Obj("Level" + i);
			Label("Level" + i + "Number", selection.Levels[i]).text = (i + 1).ToString();
			Obj("Level" + i + "Lock", selection.Levels[i]);
		}
	}

	static void GamePlay()
	{
		GamePlayController game = Obj("GameController").AddComponent<GamePlayController>();
		// SelectedCharacter sits on GameController's own object and holds Player.
		game.gameObject.AddComponent<SelectedCharacter>().SCharacter = Obj("Player");
		game.GameSounds = Sounds();
		game.TimerController = Obj("Timer").AddComponent<Timer>();
		game.ObjectiveText = Label("ObjectiveText");
		game.GameCompleteController = Obj("GameComplete");
		game.coinsText = Label("CoinsText", game.GameCompleteController);
		game.coinsText.text = "Coins: ";
		game.GameOverController = Obj("GameOver");
		game.PausedController = Obj("Paused");
		game.OutOfFuelController = Obj("OutOfFuel");
		game.loading = Obj("Loading");
		// The harvest menu, the harvest stat and the manual start inactive, while the other panels
		// start active.
		game.HarvestMenu = Hidden("HarvestMenu");
		game.HarvestStat = Hidden("HarvestStat");
		game.HelpingArt = Obj("HelpingArt");
		game.Manual = Hidden("Manual");
		game.BlackOut = Obj("BlackOut");
		game.UserNameText = Obj("UserName").AddComponent<TextMesh>();
		GameObject mainCamera = Obj("MainCamera");
		mainCamera.AddComponent<AudioListener>();
		GameObject driveControlls = Obj("DriveControlls");

		// Vehicles 0, 1 and 2 of the VehicleManager: trolley, harvester, tractor.
		game.TractorTralli = Vehicle("TractorTralli", "TractorTralli");
		game.Threshor = Vehicle("Threshor");
		game.Tractor = Vehicle("Tractor");
		game.Tralli = Obj("Tralli");
		// Tralli is a plain body, not a vehicle: it has no VehicleController and is outside the
		// manager's array.
		game.Tralli.AddComponent<Rigidbody>();
		game.Cutter = Obj("Cutter");
		GameObject vehicles = Obj("Vehicles");
		game.VehiclesController = vehicles.AddComponent<VehicleManager>();
		vehicles.AddComponent<VehicleStandardInput>();
		// The array's order is the index SelectVehicle takes; the manager enables that vehicle,
		// disables the other two and points VehicleStandardInput at it.
		game.VehiclesController.vehicles = new[] { game.TractorTralli, game.Threshor, game.Tractor }.Select(v => v.GetComponent<VehicleController>()).ToArray();
		game.ThreshorPositionForWheat = Obj("ThreshorPositionForWheat", new Vector3(40, 0, 10)).transform;
		game.CutterPositionForWheat = Obj("CutterPositionForWheat", new Vector3(40, 0, 14)).transform;
		game.ShadePositionForWheat = Obj("ShadePositionForWheat");

		game.truckAnimals = Obj("truckAnimals");
		game.AnimalsPickPlace = Obj("AnimalsPickPlace");
		game.truckAssets = Obj("truckAssets");
		game.AssetsPickPlace = Obj("AssetsPickPlace");
		game.truckWheatBags = Obj("truckWheatBags");
		game.WheatBagsPickPlace = Obj("WheatBagsPickPlace");
		// A child of Tralli, so it is inactive in the hierarchy whenever Tralli is.
		game.tralliParticle = Obj("tralliParticle", game.Tralli);
		game.SellCityPlace = Obj("SellCityPlace", new Vector3(-60, 0, 0));
		// A trigger, since StoringWheat is added to it below and gets its trigger messages.
		game.WheatStorePlace = Trigger("WheatStorePlace");

		// Arrow0 to Arrow17 and MapPoint0 to MapPoint22.
		game.Arrows = Enumerable.Range(0, 18).Select(i => Obj("Arrow" + i)).ToArray();
		game.MapPoints = Enumerable.Range(0, 23).Select(i => Obj("MapPoint" + i)).ToArray();
		game.WheatTexture = new Texture { name = "Wheat" };
		game.RiceTexture = new Texture { name = "Rice" };
		game.CropMaterials = new[] { new Material { name = "Crop" }, new Material { name = "CropEar" } };

		game.Levels = new LevelInfo[LevelCount];
		// Index i starts at (i, 0, -5) with the text "Level " + (i + 1): index 0 starts at (0, 0,
		// -5) as "Level 1".
		for (int i = 0; i < LevelCount; i++)
			game.Levels[i] = new LevelInfo
			{
				Field = Obj("Field" + i),
				GreenCrops = Obj("GreenCrops" + i),
				playerPosition = Obj("PlayerPosition" + i, new Vector3(i, 0, -5)).transform,
				LevelText = "Level " + (i + 1),
			};
		LevelInfo[] levels = game.Levels;
		// The flags choose each level's task by zero-based index, so levels[13] is "Level 14";
		// indexes 8 and 0 both set dropWheatStorageHouse, and index 8 also sets cultivateAndStore.
		levels[0].dropWheatStorageHouse = true;
		levels[1].doesHull = true;
		levels[1].MinHullTime = 20;
		levels[2].doesCultivates = true;
		levels[3].doesDrill = true;
		levels[4].animalsTransport = true;
		levels[5].doesWater = true;
		levels[6].assetsTransport = true;
		// Indexes 6 and 7 each get their own TransportPosition at x 60.
		levels[6].TransportPosition = Obj("TransportPosition6", new Vector3(60, 0, 6)).transform;
		levels[7].wheatTransport = true;
		levels[7].TransportPosition = Obj("TransportPosition7", new Vector3(60, 0, 7)).transform;
		levels[8].cultivateAndStore = true;
		levels[8].dropWheatStorageHouse = true;
		levels[9].cultivateAndStore = true;
		levels[10].doesHull = true;
		levels[10].MinHullTime = 40;
		levels[11].dropWheatStorageHouse = true;
		levels[12].wheatTransport = true;
		levels[13].doesSpray = true;
		levels[13].MinCropsToSpray = 3;

		GameObject machines = Obj("Machines");
		// A TAttacher-tagged trigger under Tractor with a 0.5 s clip, handed to the hull
		// controller as HullAttacher.
		GameObject attacher = Trigger("TractorAttacher", game.Tractor, "TAttacher");
		Animated(attacher, 0.5f);

		// The hull machine is a trigger with a Rigidbody under Machines; its controller gets the
		// game, the shared timer and the attacher.
		GameObject hull = Trigger("HullMachine", machines);
		hull.AddComponent<Rigidbody>();
		HullMachineController hullController = hull.AddComponent<HullMachineController>();
		hullController.HullMachine = hull;
		hullController.HullAttacher = attacher;
		hullController.HullConnector = Obj("HullConnector", game.Tractor);
		hullController.close = Obj("HullClose");
		hullController.open = Obj("HullOpen");
		hullController.Machines = machines;
		hullController.hullAttachBtn = Obj("HullAttachBtn");
		hullController.hullUpDownBtn = Obj("HullUpDownBtn");
		hullController.gController = game;
		hullController.statusBarControll = Obj("HullStatus");
		hullController.statusBar = Obj("HullStatusBar", hullController.statusBarControll);
		hullController.cultivatedImage = new Sprite { name = "Cultivated" };
		hullController.TimerController = game.TimerController;
		hullController.DestroyParticl = Obj("DestroyParticle", hull);
		// Cultivator is a child of the hull and Soil sits at the root tagged rawMaterial: "enter
		// Cultivator Soil" sets Cultivate.isCultivating on the next frame, and "exit" with the
		// same names clears it.
		Trigger("Cultivator", hull, "Cultivator").AddComponent<Cultivate>();
		Trigger("Soil", null, "rawMaterial");

		GameObject spray = Trigger("SprayMachine", machines);
		spray.AddComponent<Rigidbody>();
		SprayMachineController sprayController = spray.AddComponent<SprayMachineController>();
		sprayController.SprayMachine = spray;
		sprayController.SprayAttacher = Obj("SprayAttacher", game.Tractor);
		sprayController.SprayShower = Obj("SprayShower", spray);
		sprayController.Machines = machines;
		sprayController.sprayBtn = Obj("SprayBtn");
		sprayController.close = Obj("SprayClose");
		sprayController.open = Obj("SprayOpen");
		sprayController.sprayShowerBtn = Obj("SprayShowerBtn");
		sprayController.gController = game;
		sprayController.SprayMaterial = new Material { name = "Sprayed" };
		sprayController.statusControll = Obj("SprayStatus");
		sprayController.statusBar = Obj("SprayStatusBar", sprayController.statusControll);
		sprayController.statusBar.AddComponent<Image>();
		for (int i = 0; i < 4; i++)
		{
			// Four SprayCrop triggers, Crop0 to Crop3, go under level index 13's GreenCrops, each
			// with a plant of four leaf Renderers; they are inactive whenever GreenCrops13 is.
			GameObject plant = Obj("Crop" + i + "Plant", Trigger("Crop" + i, levels[13].GreenCrops, "SprayCrop"));
			for (int leaf = 0; leaf < 4; leaf++)
				Obj("Crop" + i + "Leaf" + leaf, plant).AddComponent<Renderer>();
		}

		// The pipe is a trigger under Threshor; CropCutter goes on Threshor itself, so "click
		// Threshor PipeClick" reaches it there.
		GameObject pipe = Trigger("Pipe", game.Threshor);
		PipeController pipeController = pipe.AddComponent<PipeController>();
		pipeController.cropCutterController = game.Threshor.AddComponent<CropCutter>();
		pipeController.totalWheat = 100;
		pipeController.Particlup = Obj("PipeParticle", pipe);
		pipeController.Anim = Obj("PipeAnim", pipe);
		pipeController.TralliWheatStatusBg = Obj("TralliWheatStatusBg");
		pipeController.TralliWheatStatus = Obj("TralliWheatStatus");
		pipeController.TralliWheat = Obj("TralliWheat", game.Tralli);
		pipeController.TralliWheat.AddComponent<Renderer>();
		Trigger("TralliBody", game.Tralli, "tralliBody");

		// The store shares the pipe controller's status bar, its background and the wheat in
		// Tralli, so both scripts act on the same objects.
		StoringWheat store = game.WheatStorePlace.AddComponent<StoringWheat>();
		store.pController = pipeController;
		store.TTralliPos = Obj("StoreTractorTralliPos", new Vector3(80, 0, 0)).transform;
		store.TralliPos = Obj("StoreTralliPos", new Vector3(80, 0, -6)).transform;
		store.parking = Obj("StoreParking");
		store.stopImageObj = Obj("StoreStopImage", store.parking);
		store.TralliBackSide = Obj("TralliBackSide", game.Tralli);
		Animated(store.TralliBackSide, 1);
		store.Shade = Obj("StoreShade");
		store.storeCamera = Obj("StoreCamera");
		// Store and market share the one main camera and the drive controls.
		store.MainCamera = mainCamera;
		store.UnloadButton = Obj("UnloadButton");
		store.WParticl = Obj("WheatParticle");
		Obj("WheatParticle0", store.WParticl).AddComponent<Renderer>();
		Obj("WheatParticle1", store.WParticl).AddComponent<Renderer>();
		store.TralliWheatStatus = pipeController.TralliWheatStatus;
		store.TralliWheatStatusBg = pipeController.TralliWheatStatusBg;
		store.TralliWheat = pipeController.TralliWheat;
		store.DriveControlls = driveControlls;

		SellingWheat market = Trigger("Market", null).AddComponent<SellingWheat>();
		market.gController = game;
		market.TTralliPos = Obj("MarketTractorTralliPos", new Vector3(-60, 0, 4)).transform;
		market.TralliPos = Obj("MarketTralliPos", new Vector3(-60, 0, -2)).transform;
		market.parking = Obj("MarketParking");
		market.stopImageObj = Obj("MarketStopImage", market.parking);
		market.Shade = Obj("MarketShade");
		market.sellingCamera = Obj("SellingCamera");
		market.MainCamera = mainCamera;
		// The market's unload button starts inactive, unlike the store's.
		market.UnloadButton = Hidden("MarketUnloadButton");
		market.DisSelectButton = Obj("DisSelectButton");
		market.DriveControlls = driveControlls;
		market.SellMan = Obj("SellMan");
		market.SellPeople = Obj("SellPeople");
		market.tractorTralliMan = Obj("TractorTralliMan", game.TractorTralli);

		GPHelpController help = Obj("Help").AddComponent<GPHelpController>();
		help.HelpMenu = Obj("HelpMenu");
		Animated(help.HelpMenu, 0.5f);
		help.HelpBtn = Obj("HelpBtn");
		help.CloseBtn = Obj("CloseBtn");

		GameObject cow = Obj("Cow");
		// The agent is added before the path finder; each frame the engine walks it straight
		// toward its destination at 3.5 units a second, which is 0.07 a frame.
		cow.AddComponent<NavMeshAgent>();
		cow.AddComponent<NavmeshPathFinding>().RandomPositions = new[] { Obj("CowPoint0", new Vector3(0, 0, 30)), Obj("CowPoint1", new Vector3(20, 0, 30)), Obj("CowPoint2", new Vector3(10, 0, 45)) };
	}

	static GameObject Vehicle(string name, string tag = "Untagged")
	{
		// Each vehicle is a trigger with an optional tag, a Rigidbody, a VehicleController and a
		// FuelConsumption holding Fuel 100 and a root label: "Threshor" gets the label
		// "ThreshorFuel".
		GameObject vehicle = Trigger(name, null, tag);
		vehicle.AddComponent<Rigidbody>();
		vehicle.AddComponent<VehicleController>();
		FuelConsumption fuel = vehicle.AddComponent<FuelConsumption>();
		fuel.FuelText = Label(name + "Fuel");
		fuel.Fuel = 100;
		return vehicle;
	}
}
