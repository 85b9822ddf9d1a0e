// The start: the engine stand-in loads the scenes that the scene files would hold, built from the
// game's own classes, and plays as a player and the physics would, from the splash to a finished
// bus level. After each step it prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Every object made through Panel is listed here, across all scenes, and Show reports the ones
// that are on; objects made only with Obj never appear in the report.
var screens = new List<GameObject>();

// Parents the object first and then sets its own active flag. Whether it counts as on in Show also
// depends on every parent being active.
GameObject Obj(string name, GameObject parent = null, bool active = true)
{
    var go = new GameObject(name);
    if (parent != null) go.transform.SetParent(parent.transform);
    go.SetActive(active);
    return go;
}

// A panel or dialog that Show reports while it is on.
GameObject Panel(string name, GameObject parent, bool active = false)
{
    var go = Obj(name, parent, active);
    screens.Add(go);
    return go;
}

void Show(string step)
{
    // The s test drops panels from scenes that were switched away. SwitchTo destroys those
    // objects, and a destroyed Unity object tests false.
    string on = string.Join(", ", screens.Where(s => s && s.activeInHierarchy).Select(s => s.name));
    // Missing keys read as 0 coins and 1 unlocked level, the same default for UnLocked that
    // SelectionUI and UIHandler use.
    Console.WriteLine($"== {step}: scene {SceneManager.GetActiveScene().name}; on: {on}; coins {PlayerPrefs.GetInt("TotalCoinsEarned")}; levels unlocked {PlayerPrefs.GetInt("UnLocked", 1)}");
}

// Each build delegate runs inside EngineHost.Build, so every field wired below is set before any
// script's Awake or OnEnable runs; the delegate runs only when its scene is switched to.
EngineHost.AddScene(0, "Splash", () =>
{
    Obj("Splash").AddComponent<splashscnee>();
    Obj("AdsManager").AddComponent<AdsManager>().packageName = "com.example.busgame";
    Obj("InAppPurchaseManager").AddComponent<InAppPurchaseManager>();
    Obj("LeaderBoardHandler").AddComponent<LeaderBoardHandler>();
});

EngineHost.AddScene(1, "MainMenuScene", () =>
{
    var canvas = Obj("MenuCanvas");
    var menu = canvas.AddComponent<MainMenueUI>();
    menu.Env = Obj("Env");
    menu.Buses = Obj("Buses");
    menu.RemoveAds = Panel("RemoveAdsButton", canvas);
    menu.mainmenu = Panel("MainMenu", canvas, true);
    menu.mainmenuCamera = Obj("MainMenuCamera");
    menu.BusSelection = Panel("VehicleSelection", canvas);
    menu.BusSelectionCamera = Obj("VehicleCamera", null, false);
    menu.LevelSeletion = Panel("LevelSelection", canvas);
    menu.levelCamera = Obj("LevelCamera", null, false);
    menu.LoadingScreen = Panel("LoadingScreen", canvas);
    // With no UnLocked key, CheckLevels reads 1, so only button 0 (Level1) passes i < 1 and stays
    // interactable, and the other 13 are turned off.
    canvas.AddComponent<SelectionUI>().LevelButtons = Enumerable.Range(1, 14)
        .Select(i => Obj("Level" + i, menu.LevelSeletion).AddComponent<Button>()).ToArray();

    var vehicles = menu.BusSelection.AddComponent<TaxSelectionUI>();
    vehicles.Taxies = new[] { Obj("Bus1", menu.Buses, false), Obj("Bus2", menu.Buses, false), Obj("Bus3", menu.Buses, false) };
    vehicles.TaxiInfo = new[] { Obj("Info1", menu.BusSelection, false), Obj("Info2", menu.BusSelection, false), Obj("Info3", menu.BusSelection, false) };
    vehicles.LoadingScreen = menu.LoadingScreen;
    vehicles.GunPlay = Obj("Play", menu.BusSelection);
    vehicles.Buy = Obj("Buy", menu.BusSelection, false);
    vehicles.Buy2 = Obj("Buy2", menu.BusSelection, false);
    vehicles.EarnedCoinsText = Obj("Coins", menu.BusSelection).AddComponent<Text>();

    var sound = canvas.AddComponent<SoundSettings>();
    sound.SoundSettingDialogue = Panel("SoundSettingDialogue", canvas);
    sound.OnButton = Obj("SoundOn", canvas);
    sound.OffButton = Obj("SoundOff", canvas);
    sound.AudioLisner = Obj("Music").AddComponent<AudioSource>();
    canvas.AddComponent<CoinsMoney>().CoinsText = Obj("Coins", menu.mainmenu).AddComponent<Text>();

    var loading = menu.LoadingScreen.AddComponent<LoadingManager>();
    loading.LevelName = "GamePlay";
    loading.loadingSlider = Obj("Progress", menu.LoadingScreen).AddComponent<Slider>();
    loading.loadingText = Obj("ProgressText", menu.LoadingScreen).AddComponent<Text>();
    loading.PleaseWaitText = Obj("PleaseWait", menu.LoadingScreen);
    loading.PlayButton = Panel("LoadingPlayButton", menu.LoadingScreen);
});

// Declared outside the build delegate so the steps below can reach the level's objects; they stay
// null until scene 2 is built.
GameObject bus = null, passenger = null, dropOff = null;
EngineHost.AddScene(2, "GamePlay", () =>
{
    var game = Obj("GamePlay").AddComponent<GamePlayScript>();
    var ui = Obj("GameCanvas");
    game.players = Obj("Players");
    bus = Obj("Bus", game.players, false);
    bus.tag = "Player";
    // The BoxCollider is what bus.GetComponent<Collider>() returns in the trigger steps below,
    // since BoxCollider derives from Collider.
    bus.AddComponent<Rigidbody>();
    bus.AddComponent<BoxCollider>();
    game.levels = Obj("Levels");
    var level = Obj("Level1", game.levels, false);
    game.spwanPoints = Obj("SpawnPoints");
    Obj("Spawn1", game.spwanPoints).transform.position = new Vector3(0, 0, -20);
    game.mainCamera = Obj("MainCamera").AddComponent<RCC_Camera>();
    game.TimeText = Obj("Time", ui).AddComponent<Text>();
    game.ObjectiveText = Obj("Objective", ui).AddComponent<Text>();
    game.TotalCoinsText = Obj("Coins", ui).AddComponent<Text>();
    game.LevelFailDialogue = Panel("LevelFailDialogue", ui);
    game.LevelCompleteDialogue = Panel("LevelCompleteDialogue", ui);
    game.RateUs = Panel("RateUs", ui);
    game.ObjectiveDialogue = Panel("ObjectiveDialogue", ui);
    game.GamePlayControls = Panel("GamePlayControls", ui, true);
    game.PauseDialogue = Panel("PauseDialogue", ui);
    game.SettingDialogue = Panel("SettingDialogue", ui);
    game.RewardedVideoDialog = Panel("RewardedVideoDialog", ui);
    game.spinnerImage = Obj("Spinner", game.RewardedVideoDialog).AddComponent<Image>();
    game.mapCamera = Obj("MapCamera", null, false);
    game.mainTexture = new Material();
    game.busTextures = new[] { new Texture(), new Texture(), new Texture() };
    game.MyEnv = Obj("Environment", null, false);

    var manager = Obj("Passengers", level).AddComponent<PassengerManager>();
    manager.DummyPerson = new[] { Obj("Seat1", bus, false) };
    passenger = Obj("Passenger", level);
    passenger.transform.position = new Vector3(0, 0, 10);
    passenger.AddComponent<DestroyPassenger>();
    passenger.AddComponent<BoxCollider>();
    passenger.AddComponent<Animation>();
    // Disabled so the engine never calls its Update, which reads target.position while target is
    // unset.
    passenger.AddComponent<UnityStandardAssets.Utility.AutoMoveAndRotate>().enabled = false;

    var stop = Obj("BusStop", level).AddComponent<ParkingScript>();
    stop.ParkingImage = Obj("StopFill", stop.gameObject).AddComponent<Image>();
    stop.NextPoint = Obj("NextPoint", level);

    var drop = Obj("DropOff", level).AddComponent<DropPassengers>();
    dropOff = drop.gameObject;
    drop.ParkingImage = Obj("DropFill", dropOff).AddComponent<Image>();
    drop.animatedCam = Obj("DoorCamera", null, false);
    drop.animatedCam.AddComponent<Camera>();
    drop.animatedCam.AddComponent<Animator>();
    drop.player = bus;
    drop.animatedBus = bus;
    bus.AddComponent<Animation>();
    drop.parkingFBX = Obj("DropMarker", dropOff);
    drop.DestinationPoints = new[] { Obj("Home", level) };
    drop.DestinationPoints[0].transform.position = new Vector3(5, 0, 60);
    drop.doorSound = Obj("DoorSound", dropOff).AddComponent<AudioSource>();
    drop.gameplay = game;
    drop.passengerManager = manager;
});

// LoadScene switches at once, so the Splash objects exist and have awoken before the first report;
// their Start runs only on the first frame.
EngineHost.LoadScene(0);
Show("Start");
// Run(0.5f) is 25 frames of 0.02 s: t takes 0, 0.02 up to 0.48, and the 1e-4 margin keeps float
// drift from adding a 26th.
EngineHost.Run(0.5f);
Show("Splash done");
MainMenueUI._mainmenuUi.PlayButtonClick();
// One frame lets scripts that were just turned on run Start and Update before the report.
EngineHost.Frame();
Show("Play pressed");
UnityEngine.Object.FindObjectOfType<TaxSelectionUI>().NextButtonOnClick();
EngineHost.Frame();
Show("Next on the vehicle");
// Sets GameConstants.currentLevelNumber to 1 and LevelNo to 0 and turns on the loading screen;
// Run(0.2f) then gives it 10 frames.
SelectionUI.obj.LevelButtonOnClick(1);
EngineHost.Run(0.2f);
Show("Level 1 chosen");
UnityEngine.Object.FindObjectOfType<LoadingManager>().PlayButtonOnClick();
// If the click starts an async load, its progress reaches 0.9 on the third of these 5 frames, and
// the switch happens there once activation is allowed.
EngineHost.Run(0.1f);
Show("Play on the loading screen");
// Runs 105 more frames of 0.02 s; the game clock advances only by deltaTime scaled by
// Time.timeScale, so it stands still while the scale is 0.
EngineHost.Run(2.1f);
Show("Two seconds into the level");
GamePlayScript.GP.HideObjective();
EngineHost.Frame();
Show("Objective closed");
// Physics is not simulated, so the host sends the trigger message itself, with the bus's
// BoxCollider as the other collider; by Call's rule for SendMessage, an exception in the receiver
// reaches this line instead of the log.
passenger.SendMessage("OnTriggerStay", bus.GetComponent<Collider>());
EngineHost.Frame();
Show("Passenger boarded");
dropOff.SendMessage("OnTriggerEnter", bus.GetComponent<Collider>());
// Sending OnTriggerEnter once and then OnTriggerStay on 60 frames (1.2 s) imitates the bus
// entering and staying inside the drop-off; a frame after each stay lets timers and coroutines
// advance.
for (int i = 0; i < 60; i++)
{
    dropOff.SendMessage("OnTriggerStay", bus.GetComponent<Collider>());
    EngineHost.Frame();
}
// Runs 350 more frames with no further trigger messages.
EngineHost.Run(7f);
Show("Bus held in the drop-off");
