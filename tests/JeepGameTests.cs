/*
 * Exercises the jeep game's scripts one at a time, each in a small scene of plain objects, and
 * checks what they change: active objects, sliders, player prefs, coins, time scale and the log.
 * Zones are filled by repeated OnTriggerStay messages sent with no frame between them, and time
 * moves only through Run. Most tests wire a UIHandler whose fail and complete dialogues start
 * hidden, so a shown dialogue proves the level ended. Several scripts are built inside
 * EngineHost.Build so their fields are set before they wake.
 */
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JeepGameTests : EngineTest
{
    static GameObject[] Objs(int n) => Enumerable.Range(0, n).Select(i => Obj("o" + i, active: false)).ToArray();
    static GameObject Off() => Obj(active: false);
    static GameObject PC() => Obj("c", tag: "PlayerCollider");
    static int Pref(string k) => PlayerPrefs.GetInt(k);
    static void Run(float s = 0.02f) => EngineHost.Run(s);
    static int Coins => Pref("TotalCoinsEarned");
    static Slider Sl() { var s = With<Slider>(); s.maxValue = 100; return s; }
    /// <summary>
    /// Unlike the bus tests, no frame passes between stays; each stay adds 1 to a slider of maximum
    /// 100, as the last theory shows with 9 stays giving 9.
    /// </summary>
    static void Stay(Component c, GameObject o, int n) { for (; n > 0; n--) Touch(c, "OnTriggerStay", o); }
    static void Enter(Component c, GameObject o) => Touch(c, "OnTriggerEnter", o);
    static UIHandler Ui() { var u = With<UIHandler>("RCCCanvas"); u.LevelFailDialogue = Off(); u.LevelCompleteDialogue = Off(); return u; }
    /// <summary>
    /// DamageCar gets an object tagged HelpNearPlayer with a Text two levels below it, and the
    /// tests read its help object and text from there; 1.1 s runs before it is returned.
    /// </summary>
    static DamageCar Dc() { With<Text>("t", Obj("p", Obj("h", tag: "HelpNearPlayer"))); var d = With<DamageCar>(); Run(1.1f); return d; }
    static DigitalTimer Timer(float max)
    {
        // The timer starts disabled; ThisLevScriptHandler must take it over with MaxTimeForLev and
        // show the Time object within 0.04 s.
        var d = With<DigitalTimer>(); d.enabled = false; d.TimerText = With<Text>(); d.UIHandler = Ui();
        var h = With<ThisLevScriptHandler>(); h.Time = Off(); h.DigitalTimerScript = d; h.MaxTimeForLev = max;
        Run(0.04f); Assert.True(h.Time.activeSelf);
        return d;
    }

    [Fact]
    public void LevelStartPlacesChosenTaxiAndStartsTimer()
    {
        var sel = With<TaxSelectionUI>(); sel.Taxies = Objs(2); sel.TaxiInfo = Objs(2); sel.EarnedCoinsText = With<Text>();
        sel.LoadingScreen = sel.Buy = sel.Buy2 = sel.GunPlay = Obj();
        // After nextaction the later build shows taxi 1, and LevelNo 1 makes the game take index 1
        // of each array: start position, level object and help text, while level 0 is destroyed.
        Run(); sel.nextaction(); PlayerPrefs.SetInt("LevelNo", 1);
        GamePlayController g = null; JeepSelection js = null;
        EngineHost.Build(() =>
        {
            js = With<JeepSelection>(); js.All_Taxies = Objs(2); js.MapCanvasControllerScript = With<MapCanvasController>();
            g = With<GamePlayController>(); g.jeeps = js.All_Taxies; g.skybox = new[] { new Material(), new Material() }; g.particlesEffect = Objs(1);
            g.PlayerPositionAtStart = Objs(2); g.LevelArr = Objs(2); g.PlayerPositionAtStart[1].transform.position = new Vector3(5, 0, 9);
            g.HelpDialogue = Obj(); g.HelpingText = With<Text>(); g.HelpTextArr = new[] { "a", "b" };
        });
        var taxi = js.All_Taxies[1];
        Assert.True(taxi.activeSelf && !js.All_Taxies[0].activeSelf);
        Assert.Equal(taxi.transform, js.MapCanvasControllerScript.playerTransform);
        var d = Timer(3600); Assert.Equal("01:00", d.TimerText.text);
        Assert.Equal(new Vector3(5, 0, 9), taxi.transform.position);
        Assert.True(g.LevelArr[0] == null && g.LevelArr[1].activeSelf && Pref("UnLocked") == 1);
        // The particles are on exactly when the first skybox is chosen.
        Assert.Equal(g.particlesEffect[0].activeSelf, RenderSettings.skybox == g.skybox[0]);
        // Help appears between 1.9 and 2.1 s with time nearly stopped; after HideHelp and a second
        // the timer reads '00:57'.
        Run(1.9f); Assert.False(g.HelpDialogue.activeSelf); Run(0.2f);
        Assert.True(g.HelpDialogue.activeSelf && Time.timeScale < 0.001f);
        Assert.Equal("b", g.HelpingText.text);
        g.HideHelp(); Run(1); // its OK button
        Assert.True(!g.HelpDialogue.activeSelf && Time.timeScale == 1); Assert.Equal("00:57", d.TimerText.text);
    }

    [Fact]
    public void TimerRunningOutFails()
    {
        var d = Timer(60);
        // Stopping leaves CurrentTime at 32 while a second passes; ResetTimer and ResumeTimer
        // start the count again.
        Run(0.5f); d.StopTimer(); Run(1); Assert.Equal(32, d.CurrentTime); d.ResetTimer(); d.ResumeTimer();
        // The paused 2 s do not count: the level fails after between 0.9 and 1.2 s of running
        // since the reset.
        Run(0.5f); d.PauseTimer(); Run(2); d.ResumeTimer(); Run(0.4f);
        Assert.False(d.UIHandler.LevelFailDialogue.activeSelf);
        Run(0.3f); Assert.True(d.UIHandler.LevelFailDialogue.activeSelf && Time.timeScale == 0);
    }

    /// <summary>
    /// Completing level 0 raises UnLocked to 2 only when 1 is stored; a higher value is kept.
    /// </summary>
    [Theory]
    [InlineData(1, 2)]
    [InlineData(3, 3)]
    public void CompleteUnlocksNextOnlyFromLastUnlocked(int unlocked, int expected)
    {
        PlayerPrefs.SetInt("UnLocked", unlocked); GamePlayController.LevelNO = 0; var u = Ui(); u.GameComplete();
        Assert.True(u.LevelCompleteDialogue.activeSelf && Time.timeScale == 0);
        Assert.Equal(expected, Pref("UnLocked"));
    }

    /// <summary>
    /// Kinds: 0 GameOver, 1 GameOverCollision (sent as a collision), 2 BridgeSyGirnyKiScript, 3
    /// GameFail, 4 GameFail with HomeEntring active. GameOver fails on a name of SUV only early,
    /// not after 11 s; GameOverCollision on the Player tag; the bridge on SUV or the PlayerCollider
    /// tag; GameFail on Player unless HomeEntring is active.
    /// </summary>
    [Theory]
    [InlineData(0, "SUV", "x", 0, true)]
    [InlineData(0, "SUV", "x", 11, false)]
    [InlineData(0, "a", "Player", 0, false)]
    [InlineData(1, "a", "Player", 0, true)]
    [InlineData(1, "SUV", "x", 0, false)]
    [InlineData(2, "SUV", "x", 0, true)]
    [InlineData(2, "a", "PlayerCollider", 0, true)]
    [InlineData(3, "a", "Player", 0, true)]
    [InlineData(4, "a", "Player", 0, false)]
    public void FailTriggers(int kind, string name, string tag, float wait, bool fails)
    {
        var u = Ui();
        var c = Obj().AddComponent(new[] { typeof(GameOver), typeof(GameOverCollision), typeof(BridgeSyGirnyKiScript), typeof(GameFail), typeof(GameFail) }[kind]);
        if (c is GameFail f) { f.UIHandlerScript = u; f.HomeEntring = Obj(active: kind == 4); }
        Run(wait + 0.02f); Touch(c, kind == 1 ? "OnCollisionEnter" : "OnTriggerEnter", Obj(name, tag: tag));
        Assert.Equal(fails, u.LevelFailDialogue.activeSelf);
    }

    [Fact]
    public void PickupPlaysThenShowsDropStation()
    {
        var car = Obj("car", tag: "Player").AddComponent<RCC_CarControllerV3>();
        PickPassengers p = null; splineMove w = null;
        EngineHost.Build(() =>
        {
            p = With<PickPassengers>(); p.PikPassengerSlider = Sl(); p.PassengerSittingObject = Off(); p.PassengerCamera = p.DropStation = Obj();
            w = With<splineMove>(); w.enabled = false; p.SplineMoveScripts = new[] { w };
        });
        p.transform.position = new Vector3(3, 0, 4);
        // Ninety-nine stays start the pickup: passenger camera on, the path mover enabled, time at
        // half speed and the car moved onto the pickup point.
        Run(); Assert.True(!p.DropStation.activeSelf && p.PassengerSittingObject.activeSelf); Stay(p, PC(), 99);
        Assert.True(p.PassengerCamera.activeSelf && w.enabled && Time.timeScale == 0.5f);
        Assert.Equal(p.transform.position, car.transform.position);
        // The ride ends between 19 and 20.2 s: drop station shown, the seated passenger destroyed,
        // normal time back; another stay does not restart it.
        Run(19); Assert.False(p.DropStation.activeSelf); Run(1.2f);
        Assert.True(p.DropStation.activeSelf && p.PassengerSittingObject == null && Time.timeScale == 1);
        Stay(p, PC(), 1); Assert.Equal(1, Time.timeScale); // still in the zone
    }

    [Fact]
    public void DropOffPaysOnceAfterEightSeconds()
    {
        var d = Dc(); DropPassengersOld p = null;
        EngineHost.Build(() =>
        {
            p = With<DropPassengersOld>(); p.DropPassengerSlider = Sl(); p.PassengerSittingObject = Obj(); p.PassengerCamera = Obj(); p.NextMission = Obj();
            p.DamageCarScript = d; p.EarnedMoney = 300; p.SplineMoveScripts = new splineMove[0];
        });
        // After 105 stays the passenger is seated; at about 8 s NextMission appears, 300 coins are
        // paid once, the help text is set and the dropper is destroyed.
        Run(); Stay(p, PC(), 105);
        Assert.True(p.PassengerSittingObject.activeSelf && p.PassengerCamera.activeSelf);
        Run(7.9f); Assert.False(p.NextMission.activeSelf); Run(0.2f);
        Assert.True(p.NextMission.activeSelf && p == null && Coins == 300);
        Assert.Equal(" Congratulation You Earnd $ 300", d.HelpObjectNearPlayerText.text);
    }

    [Fact]
    public void ParkingPaysOnceAndCompletesLevel()
    {
        PlayerPrefs.SetInt("UnLocked", 1); GamePlayController.LevelNO = 0;
        var p = With<ParkingLevHandle>(); var s = p.DropPassengerSlider = Sl();
        p.EarnedMoney = 200; p.NextMission = Off(); p.DamageCarScript = Dc();
        var u = p.UIHandlerScript = Ui(); var c = PC();
        // Leaving after 50 stays empties and hides the slider, and stays by the Player tag add
        // nothing; only PlayerCollider fills it.
        Stay(p, c, 50); Touch(p, "OnTriggerExit", c); Assert.True(s.value == 0 && !s.gameObject.activeSelf);
        Stay(p, Obj("x", tag: "Player"), 99); Assert.Equal(0, s.value); Stay(p, c, 105);
        // The full slider pays 200 once and completes the level 1.4 to 1.6 s later, unlocking
        // level 2.
        Assert.True(p.NextMission.activeSelf && Coins == 200);
        Run(1.4f); Assert.False(u.LevelCompleteDialogue.activeSelf); Run(0.2f);
        Assert.True(u.LevelCompleteDialogue.activeSelf && Pref("UnLocked") == 2);
    }

    [Fact]
    public void CrashCostsTwentyAndRewardCongratulates()
    {
        PlayerPrefs.SetInt("TotalCoinsEarned", 100);
        var d = Dc(); var help = d.HelpObjectNearPlayer;
        // Traffic hits do nothing; a Player hit costs 20 coins (100 to 80) and shows CarDamgeHelp,
        // hidden again within 5.1 s.
        d.CarDamgeHelp = "hit"; Touch(d, "OnCollisionEnter", Obj("x", tag: "Traffic")); Assert.False(help.activeSelf);
        Touch(d, "OnCollisionEnter", Obj("p", tag: "Player"));
        Assert.True(help.activeSelf && Coins == 80 && d.HelpObjectNearPlayerText.text == "hit");
        Run(5.1f); Assert.False(help.activeSelf);
        // CoinsNwazing adds the amount at once and shows the congratulation in the same help text.
        var a = With<AtEndGivingCoinsToPlayer>(); a.DamageCarScript = d; a.CoinsNwazing(300); Assert.True(help.activeSelf && Coins == 380);
        Assert.Equal(" Congratulation You Earnd $ 300", d.HelpObjectNearPlayerText.text);
    }

    [Fact]
    public void ThirdStuntShowsNextMission()
    {
        var h = With<StuntsHandle>(); h.TotalStuntsRequiredText = h.CompletedStuntsText = With<Text>(); h.NextMission = Obj();
        (h.AtEndGivingCoinsToPlayerScript = With<AtEndGivingCoinsToPlayer>()).DamageCarScript = Dc();
        for (int i = 0; i < 3; i++)
        {
            // Each ring is entered twice by the player collider; only the third completion shows
            // NextMission, and the three leave 1500 coins.
            var r = With<StuntsPassing>(); r.StuntsHandleScript = h; Enter(r, PC()); Enter(r, PC()); Run(0.2f);
            Assert.Equal(i == 2, h.NextMission.activeSelf);
        }
        Assert.True(h.CompletedStuntsText.text == "3" && Coins == 1500);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void RaceIsWonOnlyAfterTheLoopElseByTheRival(bool rivalFirst)
    {
        // A checkpoint whose own object carries a map marker, pointing to the next checkpoint.
        RaceChekPoints cp(string n, GameObject next)
        {
            var r = With<RaceChekPoints>(n); r.gameObject.AddComponent<MapMarker>(); r.CurrentRaceCheckPoint = r.gameObject; r.NextRaceCheckPoint = next;
            return r;
        }
        // IsPlayerCompeteTrackLoop is static, so the second round checks that a new race does not
        // count the SUV before its own loop.
        for (int round = 0; round < 2; round++) // Restart plays it again
        {
            var f = cp("FinalPoint", With<MapMarker>().gameObject); var c = cp("CP", f.gameObject); var fm = f.GetComponent<MapMarker>();
            var w = With<RaceWinnerDecide>(); var win = w.GamePlayENDHelpDialogue = Off(); var lose = w.RACEFailTextDialogue = Obj();
            w.HelpingTextToChange = w.RaceHelpingTextToChange = With<Text>();
            w.WhatYouWantToWrite = "won"; w.PartnerRacerText = "lost";
            Run(); Assert.False(f.gameObject.activeSelf || fm.isActive || lose.activeSelf);
            GameObject suv = Obj("SUV", tag: "Player"), body = Obj("body");
            // Crossing the winner line before the loop wins nothing; passing the checkpoint shows
            // the final point, turns its marker on and destroys the checkpoint.
            Enter(w, suv); Assert.False(win.activeSelf); Enter(c, suv); Run();
            Assert.True(f.gameObject.activeSelf && fm.isActive && c == null);
            Enter(f, suv); Assert.True(RaceChekPoints.IsPlayerCompeteTrackLoop);
            if (rivalFirst) Enter(w, body);
            // After the loop, whichever of SUV and body enters first decides, and the help text
            // follows the result.
            Enter(w, suv); Enter(w, body); Assert.True(win.activeSelf != rivalFirst && lose.activeSelf == rivalFirst);
            Assert.Equal(rivalFirst ? "lost" : "won", w.HelpingTextToChange.text);
        }
    }

    [Fact]
    public void TowSwapsJeepsOnceJoined()
    {
        var j = With<JoiningPlayerJeep>(); j.Sliderr = Sl(); j.DummyJeep = Obj(); j.JeepWhichToCarry = Off(); j.HomeTriger = Obj();
        j.RccCameraScript = With<RCC_Camera>(); j.CameraObject = Obj().transform;
        j.HelpDialogue = Off(); j.HelpingTextToChange = With<Text>(); j.WhatYouWantToWrite = "home";
        j.HomeMapMarker = With<MapMarker>(); j.DummyJeepMapMarker = With<MapMarker>(); Run();
        Assert.False(j.HomeTriger.activeSelf || j.HomeMapMarker.isActive || j.Sliderr.gameObject.activeSelf);
        var joint = Obj("Joint");
        // One hundred stays by Joint, one frame each, are not yet enough; the swap follows within
        // 0.06 s.
        for (int i = 0; i < 100; i++) { Touch(j, "OnTriggerStay", joint); Run(); }
        Assert.False(j.HelpDialogue.activeSelf); Run(0.06f);
        // The tow hides the dummy jeep and destroys its marker, shows the carried jeep and the
        // home marker, points the camera at CameraObject and switches itself off.
        Assert.True(!j.DummyJeep.activeSelf && j.DummyJeepMapMarker == null && j.HomeMapMarker.isActive);
        Assert.True(j.HomeTriger.activeSelf && j.JeepWhichToCarry.activeSelf && !j.gameObject.activeSelf && j.HelpDialogue.activeSelf);
        Assert.True(j.RccCameraScript.playerCar == j.CameraObject && j.HelpingTextToChange.text == "home");
    }

    /// <summary>
    /// For pickup, drop-off and tow alike, leaving empties and hides the slider; then 9 stays from
    /// an object not named Joint give 9, except for the tow, which fills only from Joint.
    /// </summary>
    [Theory, InlineData(typeof(PickPassengers)), InlineData(typeof(DropPassengersOld)), InlineData(typeof(JoiningPlayerJeep))]
    public void LeavingEmptiesTheSliderAndTheTowFillsOnlyOnTheJoint(System.Type t)
    {
        var c = Off().AddComponent(t); var s = Sl(); var o = Obj("Joint", tag: "PlayerCollider");
        // The slider field is found by its type, since each script gives it a different name.
        t.GetFields().First(f => f.FieldType == typeof(Slider)).SetValue(c, s);
        Stay(c, o, 50); Run(); Touch(c, "OnTriggerExit", o); Assert.True(s.value == 0 && !s.gameObject.activeSelf);
        Stay(c, Obj("x", tag: "PlayerCollider"), 9); Run(); Assert.Equal(t != typeof(JoiningPlayerJeep), s.value == 9);
    }

    [Fact]
    public void WaterSlowsTheCarAndShowsParticles()
    {
        var w = With<JeepInWater>(); var fx = w.WaterParticles = Off(); var car = w.RccCarControllerScript = With<RCC_CarControllerV3>();
        // Staying in an object named WaterBasicDaytime shows the spray and cuts maxspeed to 15,
        // then to 1.15 after 0.6 s; a stay on anything else restores 220 and hides the spray.
        var water = Obj("WaterBasicDaytime"); Run(); Touch(w, "OnTriggerStay", water);
        Assert.True(fx.activeSelf && car.maxspeed == 15);
        Run(0.6f); Assert.Equal(1.15f, car.maxspeed); Touch(w, "OnTriggerStay", Obj("road"));
        Run(0.6f); Assert.True(!fx.activeSelf && car.maxspeed == 220);
        Touch(w, "OnTriggerStay", water); Touch(w, "OnTriggerExit", water); // out onto open ground
        // An exit ends the slowdown just as a stay on dry ground does.
        Run(0.6f); Assert.True(!fx.activeSelf && car.maxspeed == 220);
    }

    [Fact]
    public void HelpShowsOnceWhenTheSuvEnters()
    {
        var h = With<HelpChangeTrigger>(); h.HelpDialogue = Off(); h.HelpingTextToChange = With<Text>(); h.WhatYouWantToWrite = "turn";
        // Only an object named SUV opens the help, and the trigger then switches itself off.
        Enter(h, Obj("car")); Run(); Assert.False(h.HelpDialogue.activeSelf); Enter(h, Obj("SUV"));
        Run(); Assert.True(h.HelpDialogue.activeSelf && !h.gameObject.activeSelf && Time.timeScale < 0.001f);
        Assert.Equal("turn", h.HelpingTextToChange.text);
    }

    [Fact]
    public void DrivingControlsCycleHonkIndicateAndSetSpeed()
    {
        var car = Obj("car", tag: "Player").AddComponent<RCC_CarControllerV3>();
        With<SettingSpeed>(); var horn = With<AudioSource>("hornsound"); var s = With<JeepSteeringControl>();
        s.SteeringImag = Off(); s.ArrowImag = Obj(); s.TiltImag = Off(); Run();
        // Each ToggleControls moves from steering to tilt to arrow and back to steering.
        foreach (var e in new[] { "100", "010", "001", "100" })
        {
            Assert.Equal(e, string.Concat(new[] { s.SteeringImag, s.TiltImag, s.ArrowImag }.Select(g => g.activeSelf ? 1 : 0)));
            s.ToggleControls();
        }
        // The horn does not restart while playing: three presses give two plays, the second after
        // Stop.
        s.hornButton(); s.hornButton(); horn.Stop(); s.hornButton();
        Assert.Equal(2, Log.Count(l => l.Contains("hornsound plays")));
        // Each indicator button toggles its side, and turning one side on turns the other off.
        var ind = With<IndicatorScript>(); ind.carController = car; ind.LeftIndicator(true); Assert.True(car.leftIndicatorOn && !car.leftIndicatorOff);
        ind.LeftIndicator(true); Assert.True(car.leftIndicatorOff); ind.RightIndicator(true);
        Assert.True(car.rightIndicatorOn && !car.leftIndicatorOn && !car.rightIndicatorOff);
        ind.LeftIndicator(true); bool r = car.rightIndicatorOn; ind.RightIndicator(true); Assert.False(r || car.rightIndicatorOff);
        ind.RightIndicator(true); Assert.True(car.rightIndicatorOff);
        // SettingSpeed sets maxspeed 120 and steerAngle 80 between 2.9 and 3.1 s.
        Run(2.9f); Assert.Equal(220, car.maxspeed); Run(0.2f);
        Assert.True(car.maxspeed == 120 && car.steerAngle == 80);
    }
}
