/*
 * Drives the bus game's scripts through EngineHost and checks their effects on active objects,
 * player prefs, time scale and the log. Game builds one gameplay scene around GamePlayScript with
 * every field it reads filled in. It can also play past the opening objective so the countdown
 * runs. The passenger, parking and drop-off tests build smaller scenes of their own. Time moves
 * only through EngineHost.Run and Frame, and contacts are sent as trigger and collision messages,
 * so each assertion rests on a stated number of seconds or stays.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class BusGameTests : EngineTest
{
    GamePlayScript g;
    GameObject bus;

    /// <summary>
    /// The level and player statics are set before the build because LevelStart checks their effect
    /// straight after it; with play false the test stops before the objective dialogue appears.
    /// </summary>
    void Game(int n = 1, bool play = true)
    {
        GameConstants.currentLevelNumber = n; GameConstants.currentPlayerNumber = 1;
        EngineHost.Build(() =>
        {
            g = With<GamePlayScript>();
            GameObject D() => Obj("d", null, false);
            g.players = Obj();
            bus = Obj("Bus", g.players, false, "Player"); bus.AddComponent<Rigidbody>();
            g.levels = Obj(); g.spwanPoints = Obj();
            // Fourteen inactive levels and fourteen spawn points, spawn point i at (i, 0, 0):
            // level 3 enables level child 2 and puts the bus at (3, 0, 0).
            for (int i = 1; i < 15; i++) { Obj("L", g.levels, false); Obj("S", g.spwanPoints).transform.position = new Vector3(i, 0, 0); }
            g.mainCamera = With<RCC_Camera>();
            g.TimeText = With<Text>(); g.ObjectiveText = With<Text>(); g.TotalCoinsText = With<Text>();
            g.LevelFailDialogue = D(); g.LevelCompleteDialogue = D(); g.RateUs = Obj();
            g.ObjectiveDialogue = D(); g.GamePlayControls = Obj(); g.PauseDialogue = D();
            g.SettingDialogue = D(); g.RewardedVideoDialog = D(); g.mapCamera = D(); g.MyEnv = D();
            g.spinnerImage = With<Image>(); g.spinnerImage.fillAmount = 0;
            // With SelectBus set to 1, LevelStart expects the shared material to take
            // busTextures[1].
            g.mainTexture = new Material(); g.busTextures = new[] { new Texture(), new Texture() };
            // RewardedVideoAddsTime relies on this 30 for its '00 : 27 ' reading and for the fail
            // 31 s later.
            g.rewardedTime = 30; With<LeaderBoardHandler>();
        });
        // After 2.1 s the objective dialogue is up with time stopped, as LevelStart shows;
        // HideObjective closes it and sets the time scale back to 1 so later runs move the
        // countdown.
        if (play) { EngineHost.Run(2.1f); g.HideObjective(); }
    }

    /// <summary>
    /// One frame follows each stay; StopFillsOnlyWhilePlayerStays shows 10 stays fill 0.2, so 50
    /// fill a stop and the default 51 goes one frame past full.
    /// </summary>
    static void Stay(Component c, GameObject o, int n = 51) { for (; n > 0; n--) { Touch(c, "OnTriggerStay", o); EngineHost.Frame(); } }

    /// <summary>
    /// With on false the collider and DestroyPassenger are off as well, so a stop must switch them
    /// on before the passenger can board.
    /// </summary>
    static DestroyPassenger Person(GameObject parent = null, bool on = true)
    {
        var p = Obj("P", parent);
        p.AddComponent<Animation>(); p.AddComponent<AutoMoveAndRotate>().enabled = false; p.AddComponent<BoxCollider>().enabled = on;
        var d = p.AddComponent<DestroyPassenger>(); d.enabled = on; return d;
    }

    static PassengerManager Seats(params GameObject[] s) { var pm = With<PassengerManager>(); pm.DummyPerson = s; return pm; }

    /// <summary>
    /// An inactive camera with an Animator, used as the door view that a full stop switches on and
    /// later off.
    /// </summary>
    static GameObject DoorCam() { var c = Obj("Cam", null, false); c.AddComponent<Camera>(); c.AddComponent<Animator>(); return c; }

    /// <summary>
    /// The state every fail path must reach: fail dialogue shown, players and controls hidden, time
    /// stopped.
    /// </summary>
    void Failed() => Assert.True(g.LevelFailDialogue.activeSelf && !g.players.activeSelf && !g.GamePlayControls.activeSelf && Time.timeScale == 0);

    static GameObject Car() => Obj("Car", tag: "Traffic");

    [Fact]
    public void LevelStart()
    {
        PlayerPrefs.SetInt("SoundOn", 1); PlayerPrefs.SetInt("SelectBus", 1);
        PlayerPrefs.SetInt("TotalCoinsEarned", 700); QualitySettings.SetQualityLevel(0);
        Game(3, false);
        // With SoundOn 1 the listener is paused, and quality level 0 becomes 2; the objective has
        // not shown yet, so the controls stay hidden.
        Assert.True(AudioListener.pause && QualitySettings.GetQualityLevel() == 2 && bus.activeSelf && g.MyEnv.activeSelf);
        Assert.True(g.levels.transform.GetChild(2).gameObject.activeSelf && !g.GamePlayControls.activeSelf);
        Assert.Equal(new Vector3(3, 0, 0), bus.transform.position);
        Assert.True(g.mainTexture.mainTexture == g.busTextures[1] && g.mainCamera.playerCar == bus.transform);
        Assert.Equal(GameConstants.ObjectiveStrings[2], g.ObjectiveText.text);
        Assert.Equal((100f, "700"), (g.currentLevelTime, g.TotalCoinsText.text));
        EngineHost.Run(2.1f);
        Assert.True(g.ObjectiveDialogue.activeSelf && Time.timeScale == 0);
        g.HideObjective();
        Assert.True(!g.ObjectiveDialogue.activeSelf && g.mapCamera.activeSelf && g.GamePlayControls.activeSelf && Time.timeScale == 1);
    }

    [Fact]
    public void CountdownRunsOutToFail()
    {
        Game();
        // With 61 s left the text reads '01 : 01 ' one second later, and with 1 s left it reads
        // '00 : 00 '.
        g.currentLevelTime = 61; EngineHost.Run(1);
        Assert.Equal("01 : 01 ", g.TimeText.text);
        g.currentLevelTime = 1; EngineHost.Run(1);
        Assert.Equal("00 : 00 ", g.TimeText.text);
        // Running out opens the rewarded-video offer first; left unanswered, it closes itself
        // within 3.5 s and the level fails.
        Assert.True(g.RewardedVideoDialog.activeSelf);
        EngineHost.Run(3.5f); Assert.False(g.RewardedVideoDialog.activeSelf);
        Failed();
    }

    [Fact]
    public void RewardedVideoAddsTime()
    {
        With<AdsManager>(); Game();
        g.currentLevelTime = 1; EngineHost.Run(1.5f);
        // While the offer waits the spinner fills; rewardedTimer shows the ad, closes the offer
        // and empties the spinner.
        Assert.True(g.RewardedVideoDialog.activeSelf && g.spinnerImage.fillAmount > 0);
        g.rewardedTimer(); EngineHost.Frame();
        Assert.Contains("Unity Ads: rewardedVideo shown", Log);
        Assert.True(!g.RewardedVideoDialog.activeSelf && g.spinnerImage.fillAmount == 0);
        EngineHost.Run(4.5f);
        Assert.True(g.TimeText.text == "00 : 27 " && !g.LevelFailDialogue.activeSelf);
        EngineHost.Run(31); Failed();
    }

    [Fact]
    public void PauseAndSettings()
    {
        With<AdsManager>(); Game();
        g.pause();
        Assert.True(g.PauseDialogue.activeSelf && !g.players.activeSelf && !g.GamePlayControls.activeSelf && Time.timeScale == 0);
        g.resume();
        Assert.True(!g.PauseDialogue.activeSelf && g.players.activeSelf && g.GamePlayControls.activeSelf && Time.timeScale == 1);
        g.pause();
        // Two pauses log only one interstitial ad.
        Assert.Single(Log, l => l.Contains("interstitial"));
        g.resume(); g.showSetting();
        Assert.True(g.SettingDialogue.activeSelf && !g.GamePlayControls.activeSelf && Time.timeScale == 0);
        g.hideSetting();
        Assert.True(!g.SettingDialogue.activeSelf && g.GamePlayControls.activeSelf && Time.timeScale == 1);
    }

    /// <summary>
    /// Completing adds 500 coins (100 to 600) and reports 600 as the score; level 1 with nothing
    /// stored unlocks 2, level 2 with 3 stored keeps 3, and the last level, 14, keeps 14.
    /// </summary>
    [Theory]
    [InlineData(1, 1, 2)]
    [InlineData(2, 3, 3)]
    [InlineData(14, 14, 14)]
    public void LevelComplete(int level, int unlocked, int after)
    {
        PlayerPrefs.SetInt("TotalCoinsEarned", 100);
        if (unlocked > 1) PlayerPrefs.SetInt("UnLocked", unlocked);
        With<AdsManager>(); Game(level, false);
        g.LevelCompleted(); EngineHost.Frame();
        Assert.Equal((600, "600", after), (PlayerPrefs.GetInt("TotalCoinsEarned"), g.TotalCoinsText.text, PlayerPrefs.GetInt("UnLocked")));
        Assert.True(g.LevelCompleteDialogue.activeSelf && !g.players.activeSelf && Time.timeScale == 0);
        Assert.Contains(Log, l => l.StartsWith("Social: score 600 reported"));
        Assert.Single(Log, l => l.Contains("interstitial"));
    }

    [Fact]
    public void TrafficDamageFails()
    {
        Game(); var d = With<BusDamageManager>();
        d.fillingImage = With<Image>(); d.damagePower = 50;
        EngineHost.Frame();
        GameObject car = Car();
        // An untagged wall costs nothing: after it and one Traffic hit at power 50 the bar shows
        // 0.5, so each car takes half.
        Touch(d, "OnCollisionEnter", Obj("Wall"));
        Touch(d, "OnCollisionEnter", car);
        Assert.Equal(0.5f, d.fillingImage.fillAmount, 3);
        Assert.False(g.LevelFailDialogue.activeSelf);
        Touch(d, "OnCollisionEnter", car); // health exactly 0
        Failed();
    }

    /// <summary>
    /// Restart reloads GamePlay, while Next and Home open the main menu, and only Next sets
    /// ComingfromGp to 1.
    /// </summary>
    [Theory]
    [InlineData("Restart", "GamePlay", 0)]
    [InlineData("Next", "MainMenuScene", 1)]
    [InlineData("Home", "MainMenuScene", 0)]
    public void EndButtons(string button, string scene, int fromGp)
    {
        EngineHost.AddScene(1, "MainMenuScene", () => Obj());
        EngineHost.AddScene(2, "GamePlay", () => Obj());
        Game(1, false);
        g.SendMessage(button); EngineHost.Run(0.1f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Equal(fromGp, PlayerPrefs.GetInt("ComingfromGp"));
    }

    [Fact]
    public void HornAndRateUs()
    {
        var horn = With<AudioSource>("hornsound");
        Game(1, false); g.hornPressed();
        Assert.True(horn.isPlaying);
        g.YesrateUs();
        // Yes opens the Play Store page, stores Rate 1 and hides the prompt; No only hides it.
        Assert.Contains(Log, l => l.Contains("OpenURL: https://play.google.com/store"));
        Assert.True(PlayerPrefs.GetInt("Rate") == 1 && !g.RateUs.activeSelf);
        g.RateUs.SetActive(true); g.NorateUs();
        Assert.False(g.RateUs.activeSelf);
    }

    [Fact]
    public void PlayerTouchBoards()
    {
        var pm = Seats(Obj("Seat", null, false));
        GameObject player = Obj(tag: "Player");
        var ps = new[] { Person(), Person(), Person() };
        // A Traffic car staying on a passenger boards nobody; only the Player-tagged contacts
        // count.
        Touch(ps[2], "OnTriggerStay", Car());
        Touch(ps[0], "OnTriggerStay", player); Touch(ps[1], "OnTriggerStay", player);
        EngineHost.Frame();
        Assert.True(ps[0] == null && ps[1] == null && ps[2] != null);
        // Both boarded passengers sit hidden in the list while the one seat is shown, and index
        // reads 1.
        Assert.Equal((2, 1), (pm.passengers.Count, pm.index));
        Assert.True(!pm.passengers[0].activeSelf && pm.DummyPerson[0].activeSelf);
    }

    [Fact]
    public void StopFillsOnlyWhilePlayerStays()
    {
        var s = With<ParkingScript>();
        s.ParkingImage = With<Image>(); s.NextPoint = Obj();
        EngineHost.Frame();
        GameObject player = Obj(tag: "Player");
        Stay(s, player, 10);
        Assert.Equal(0.2f, s.ParkingImage.fillAmount, 3);
        Touch(s, "OnTriggerExit", player);
        Assert.Equal(0, s.ParkingImage.fillAmount);
        Stay(s, player, 10);
        // After a fresh enter, stays by a Traffic car leave the image at 0.
        Touch(s, "OnTriggerEnter", player);
        Stay(s, Car(), 10);
        Assert.Equal(0, s.ParkingImage.fillAmount);
    }

    [Fact]
    public void FullStopLetsPeopleBoard()
    {
        var pm = Seats();
        bus = Obj("Bus", tag: "Player");
        var rb = bus.AddComponent<Rigidbody>(); bus.AddComponent<Animation>();
        var s = With<ParkingScript>();
        s.ParkingImage = With<Image>(); s.animatedCam = DoorCam(); s.parkingFBX = Obj();
        s.player = s.animatedBus = bus; s.rotaionOfBus = new Vector3(0, 90, 0);
        s.people = Obj(); s.doorSound = With<AudioSource>(); s.NextPoint = Obj();
        var ps = new DestroyPassenger[3];
        // Three waiting passengers, switched off, each walking toward the bus once enabled.
        for (int i = 0; i < 3; i++) (ps[i] = Person(s.people, false)).GetComponent<AutoMoveAndRotate>().target = bus.transform;
        s.people.transform.position = new Vector3(0, 0, 5);
        var p0 = ps[0];
        // The 51 stays fill the stop: the next point hides, the door camera shows, and the bus
        // turns kinematic and takes rotaionOfBus.
        EngineHost.Frame(); Stay(s, bus);
        Assert.True(!s.NextPoint.activeSelf && s.animatedCam.activeSelf && rb.isKinematic && !s.parkingFBX.activeSelf);
        Assert.Equal(s.rotaionOfBus, bus.transform.eulerAngles);
        // The first passenger is sent about 5 s after the stop fills and has walked from z = 5 to
        // below 4 one second later.
        EngineHost.Run(5.05f);
        Assert.True(p0.enabled && p0.GetComponent<BoxCollider>().enabled && p0.GetComponent<AutoMoveAndRotate>().enabled);
        EngineHost.Run(1);
        Assert.True(p0.transform.position.z < 4);
        Touch(p0, "OnTriggerStay", bus); EngineHost.Run(1); // boards before the last is sent
        foreach (var p in ps[1..])
        {
            Assert.True(p.enabled && p.GetComponent<BoxCollider>().enabled && p.GetComponent<AutoMoveAndRotate>().enabled);
            Touch(p, "OnTriggerStay", bus);
        }
        // Once all three have boarded, the stop undoes its changes (next point shown, camera off,
        // bus free and unrotated) and switches its own object off.
        EngineHost.Run(3);
        Assert.Equal(3, pm.passengers.Count);
        Assert.True(s.NextPoint.activeSelf && !s.animatedCam.activeSelf && !s.gameObject.activeSelf && !rb.isKinematic && bus.transform.eulerAngles == Vector3.zero);
    }

    [Fact]
    public void FullParkingCompletesLevel3sLater()
    {
        Game();
        var s = With<ParkingScript>();
        s.ParkingImage = With<Image>(); s.parkingFBX = Obj(); s.player = bus; s.isParkingLevel = true;
        // On a parking level a full stop completes the level between 2.8 and 3.1 s later.
        EngineHost.Frame(); Stay(s, bus);
        EngineHost.Run(2.8f);
        Assert.False(g.LevelCompleteDialogue.activeSelf);
        EngineHost.Run(0.3f);
        Assert.True(g.LevelCompleteDialogue.activeSelf);
    }

    [Fact]
    public void DropOffWalksPassengersOut()
    {
        Game(); bus.AddComponent<Animation>();
        var pm = Seats();
        for (int i = 0; i < 2; i++) Touch(Person(), "OnTriggerStay", bus);
        var d = With<DropPassengers>();
        d.ParkingImage = With<Image>(); d.animatedCam = DoorCam(); d.parkingFBX = Obj(); d.doorSound = With<AudioSource>();
        d.player = d.animatedBus = bus;
        d.gameplay = g; d.passengerManager = pm;
        d.DestinationPoints = new[] { Obj(), Obj() };
        d.DestinationPoints[0].transform.position = new Vector3(1, -2, 2);
        d.DestinationPoints[1].transform.position = new Vector3(1, -2, -1);
        // Traffic stays fill nothing, and 45 bus stays do not yet open the doors; six more make
        // 51.
        EngineHost.Frame(); Stay(d, Car()); Stay(d, bus, 45);
        Assert.False(d.animatedCam.activeSelf); Stay(d, bus, 6);
        // The passengers reappear about 5 s after the stop fills and the level completes about 2 s
        // later, each passenger placed on its destination point in order.
        EngineHost.Run(5.05f);
        Assert.True(pm.passengers[0].activeSelf && !g.LevelCompleteDialogue.activeSelf);
        EngineHost.Run(2.1f);
        Assert.True(g.LevelCompleteDialogue.activeSelf);
        for (int i = 0; i < 2; i++) Assert.Equal(d.DestinationPoints[i].transform.position, pm.passengers[i].transform.position);
    }
}
