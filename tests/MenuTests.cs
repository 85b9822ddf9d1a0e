/*
 * Drives the menu scripts through a simulated engine host. Scenes are registered as builder
 * callbacks with AddScene, then loaded and advanced either a frame at a time or by a span of
 * seconds. Each test then checks PlayerPrefs, the active flags of objects, the active scene and
 * the Log of recorded side effects. Menu builds the main menu scene with every field the menu
 * scripts read wired to child objects. Vehicles opens the vehicle selection from that menu, so
 * most tests start from one or both of these helpers.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using E = UnityEngine.EngineHost;

public class MenuTests : EngineTest
{
    [Fact]
    public void SplashLoadsTheMenuAfterAFifthOfASecond()
    {
        // The splash object carries splashscnee, and scene 1 only has to exist as a target for the
        // switch.
        EngineHost.AddScene(0, "Splash", () => With<splashscnee>("splash"));
        EngineHost.AddScene(1, "MainMenuScene", () => Obj("menu"));
        EngineHost.LoadScene(0);
        EngineHost.Run(0.1f);
        // After 0.1 s the splash scene is still active, and after 0.3 s in total the menu is
        // active. The switch therefore happens somewhere between those two times.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        EngineHost.Run(0.2f);
        Assert.Equal("MainMenuScene", SceneManager.GetActiveScene().name);
        // The splash object is gone, so the menu replaced scene 0 rather than being loaded on top
        // of it.
        Assert.Null(GameObject.Find("splash"));
    }

    /// <summary>
    /// Three inactive children, matching the three-entry toggle, level button, taxi and info
    /// arrays.
    /// </summary>
    static GameObject[] Objs(GameObject p) => Enumerable.Range(0, 3).Select(i => Obj("o", p, false)).ToArray();

    // The menu scene (1), with vehicle and level selection; scene 0 is empty.
    static MainMenueUI Menu()
    {
        // Scene 0 is empty so that paths going back home, such as Back in vehicle selection, land
        // on a loadable scene.
        E.AddScene(0, "Splash", () => { });
        E.AddScene(1, "MainMenuScene", () =>
        {
            var m = With<MainMenueUI>();
            var g = m.gameObject;
            // Children start inactive unless asked. mainmenu, mainmenuCamera and LoadingScreen
            // start active, so the checks can see the menu's start logic switch them.
            GameObject O(bool on = false) => Obj("o", g, on);
            m.Env = O(); m.Buses = O(); m.RemoveAds = O(); m.mainmenu = O(true); m.mainmenuCamera = O(true);
            m.BusSelection = O(); m.BusSelectionCamera = O(); m.LevelSeletion = O(); m.levelCamera = O();
            m.LoadingScreen = O(true);
            m.Togls = Objs(g).Select(o => o.AddComponent<Toggle>()).ToArray();
            // Three buttons from Objs plus one from Obj make four level buttons. This matches the
            // four-value interactable check in the level selection test.
            g.AddComponent<SelectionUI>().LevelButtons = Objs(g).Append(Obj()).Select(o => o.AddComponent<Button>()).ToArray();
            // TaxSelectionUI lives on BusSelection, so it only wakes when PlayButtonClick
            // activates that object. It shares the menu's LoadingScreen so that its Back button
            // can show it.
            var v = m.BusSelection.AddComponent<TaxSelectionUI>();
            v.Taxies = Objs(g); v.TaxiInfo = Objs(g); v.LoadingScreen = m.LoadingScreen;
            v.GunPlay = O(true); v.Buy = O(); v.Buy2 = O(); v.EarnedCoinsText = With<Text>();
        });
        E.LoadScene(1);
        // Returns the static instance the menu registers once the scene is loaded, not a local
        // reference.
        return MainMenueUI._mainmenuUi;
    }

    static TaxSelectionUI Vehicles(MainMenueUI m)
    {
        // The extra frame lets the freshly activated TaxSelectionUI run its start logic before it
        // is returned.
        m.PlayButtonClick(); E.Frame();
        return m.BusSelection.GetComponent<TaxSelectionUI>();
    }

    [Theory, InlineData(0, false), InlineData(1, true)]
    public void MenuStarts(int fromGame, bool adsRemoved)
    {
        // A value of 1 means the player is returning from gameplay. The menu then opens level
        // selection instead of the main menu, and resets the flag to 0.
        PlayerPrefs.SetInt("ComingfromGp", fromGame);
        if (adsRemoved) With<AdsManager>().removeAds();
        var m = Menu();
        // Time scale is pushed near zero first, so the later check proves the menu restores it to
        // 1.
        Time.timeScale = 0.0001f; E.Frame();
        Assert.True(m.Env.activeSelf && m.Buses.activeSelf && !m.LoadingScreen.activeSelf && Time.timeScale == 1);
        Assert.True(m.LevelSeletion.activeSelf == (fromGame == 1) && m.mainmenu.activeSelf == (fromGame == 0));
        // The remove-ads button stays visible only while ads have not been removed.
        Assert.True(PlayerPrefs.GetInt("ComingfromGp") == 0 && m.RemoveAds.activeSelf == !adsRemoved);
        m.PlayButtonClick();
        Assert.True(m.BusSelection.activeSelf && m.BusSelectionCamera.activeSelf);
        Assert.False(m.mainmenu.activeSelf || m.mainmenuCamera.activeSelf);
    }

    /// <summary>
    /// Ids 2, 3 and 4 are valid choices and id 5 is out of range. For example, id 4 stores 1 and
    /// sets quality level 4.
    /// </summary>
    [Theory, InlineData(2, 0), InlineData(3, 1), InlineData(4, 1), InlineData(5, -1)]
    public void QualityChoice(int id, int stored)
    {
        var m = Menu();
        // Quality is reset to 0 first, so an ignored id shows up as an unchanged level.
        QualitySettings.SetQualityLevel(0); m.QualitySetGame(id);
        Assert.Equal(stored, PlayerPrefs.GetInt("Quality", -1));
        Assert.Equal(stored < 0 ? 0 : id, QualitySettings.GetQualityLevel());
        // For a valid id exactly one toggle, index id − 2, is on; id 3 turns on toggle 1. An
        // ignored id leaves all three toggles untouched.
        for (int i = 0; i < 3; i++) Assert.Equal(stored < 0 || i == id - 2, m.Togls[i].isOn);
    }

    [Fact]
    public void LinksOpenAndEscapeQuits()
    {
        var m = Menu(); var b = With<MainMenuBackHandler>();
        // Six link handlers are called in order. want holds one URL fragment for each, matched
        // against Log by position, so the call order matters.
        m.PrivacyButtonONClick(); b.facebook(); b.googleplay(); b.twitter(); b.rateus(); b.morefun();
        var want = new[] { "privacy", "facebook", "plus.google", "twitter", "details?id=", "apps/dev" };
        Assert.Equal(6, Log.Count);
        for (int i = 0; i < 6; i++) Assert.Contains(want[i], Log[i]);
        // Escape on the menu quits the application.
        E.PressKey(KeyCode.Escape); E.Frame();
        Assert.Contains("Application.Quit", Log);
    }

    [Fact]
    public void SoundSwitchesOnAndOff()
    {
        SoundSettings s = null;
        // Fields are filled inside Build so that they are set before the component's first frame
        // runs.
        E.Build(() =>
        {
            s = With<SoundSettings>();
            s.SoundSettingDialogue = Obj(); s.OnButton = Obj(); s.OffButton = Obj();
            s.AudioLisner = With<AudioSource>();
        });
        E.Frame();
        // With no SoundOn preference saved, sound starts on.
        Assert.True(s.OnButton.activeSelf && s.AudioLisner.enabled);
        Assert.False(s.OffButton.activeSelf || s.SoundSettingDialogue.activeSelf);
        s.SettingButtonOnClick(); Assert.True(s.SoundSettingDialogue.activeSelf);
        s.DoneButtonOnClick(); Assert.False(s.SoundSettingDialogue.activeSelf);
        // The toggle stores SoundOn = 1 for sound off and pauses AudioListener. A controller built
        // afterwards disables its source even though the source started enabled.
        s.SoundOnOffButtonOnClick();
        Assert.True(PlayerPrefs.GetInt("SoundOn") == 1 && AudioListener.pause && s.OffButton.activeSelf && !Whole(true));
        Assert.False(s.OnButton.activeSelf || s.AudioLisner.enabled);
        s.SoundOnOffButtonOnClick();
        Assert.False(AudioListener.pause || s.OffButton.activeSelf);
        Assert.True(s.OnButton.activeSelf && s.AudioLisner.enabled && Whole(false));
        // This simulates a restart with sound saved as off. A new SoundSettings must pause the
        // listener again on its first frame.
        PlayerPrefs.SetInt("SoundOn", 1); AudioListener.pause = false; // restarted with sound saved off
        // One object serves for all three buttons because only the pause state is checked here.
        s = With<SoundSettings>(); s.SoundSettingDialogue = s.OnButton = s.OffButton = Obj(); s.AudioLisner = With<AudioSource>();
        E.Frame(); Assert.True(AudioListener.pause);
    }

    // SoundControllerInWholeGame's source
    static bool Whole(bool was)
    {
        // The source starts in the opposite state to the expected result. The returned value
        // therefore shows what the controller set from SoundOn, not the initial value.
        AudioSource a = null;
        E.Build(() => (With<SoundControllerInWholeGame>().AudioLisner = a = With<AudioSource>()).enabled = was);
        return a.enabled;
    }

    [Fact]
    public void CoinsLabelShowsTotal()
    {
        PlayerPrefs.SetInt("TotalCoinsEarned", 1234);
        var c = With<CoinsMoney>();
        c.CoinsText = With<Text>(); E.Frame();
        Assert.Equal("1234", c.CoinsText.text);
        // The label follows a changed total on the next frame, so it refreshes after start as
        // well.
        PlayerPrefs.SetInt("TotalCoinsEarned", 34); E.Frame();
        Assert.Equal("34", c.CoinsText.text);
    }

    [Fact]
    public void VehicleSelectionBuysAndMovesOn()
    {
        // SelectBus starts at 2, but opening the selection resets it to 0 and shows vehicle 0.
        PlayerPrefs.SetInt("TotalCoinsEarned", 4000); PlayerPrefs.SetInt("SelectBus", 2);
        With<AdsManager>();
        var v = Vehicles(Menu());
        Assert.Equal("4000", v.EarnedCoinsText.text);
        Assert.True(PlayerPrefs.GetInt("SelectBus") == 0 && v.Taxies[0].activeSelf && v.TaxiInfo[0].activeSelf);
        // Vehicle 1 is not owned yet, so Buy is shown and GunPlay hidden.
        v.nextaction();
        Assert.True(v.Taxies[1].activeSelf && v.Buy.activeSelf && !v.Taxies[0].activeSelf && !v.GunPlay.activeSelf);
        // 4000 − 3500 leaves 500 coins on the label.
        v.Buyitem(3500);
        Assert.Equal("500", v.EarnedCoinsText.text);
        // Going back and forward again shows vehicle 1 as owned: GunPlay appears and Buy
        // disappears.
        v.prevAction(); v.nextaction();
        Assert.True(v.GunPlay.activeSelf && !v.Buy.activeSelf);
        E.PressKey(KeyCode.Escape); E.Frame();
        // Escape here reloads the menu scene. The old component compares equal to null once it is
        // destroyed.
        Assert.True(v == null); // reloaded
        var m = MainMenueUI._mainmenuUi;
        v = Vehicles(m);
        v.NextButtonOnClick();
        Assert.True(m.LevelSeletion.activeSelf && m.levelCamera.activeSelf && !m.BusSelection.activeSelf && !m.BusSelectionCamera.activeSelf);
        // Back shows the loading screen and an interstitial, then loads scene 0 within 0.1 s.
        v.BackButtonOnClick();
        Assert.True(m.LoadingScreen.activeSelf);
        Assert.Contains("Chartboost: interstitial shown at Home Screen", Log);
        E.Run(0.1f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void BrowseStaysInListAndTooFewCoinsBuyNothing()
    {
        // One coin short of the 3500 price.
        PlayerPrefs.SetInt("TotalCoinsEarned", 3499);
        var v = Vehicles(Menu());
        // Going back from the first vehicle stays on it rather than wrapping around.
        v.prevAction();
        Assert.True(v.Taxies[0].activeSelf);
        // Three steps forward from 0 stop at the last index, 2, which shows Buy2.
        for (int i = 0; i < 3; i++) v.nextaction();
        Assert.True(PlayerPrefs.GetInt("SelectBus") == 2 && v.Taxies[2].activeSelf && v.Buy2.activeSelf);
        // Neither purchase is affordable with 3499 coins. No coins are taken, and neither Bus2 nor
        // Bus3 is written.
        v.Buyitem(5000); v.Buyitem(3500);
        Assert.True(v.EarnedCoinsText.text == "3499" && v.Buy2.activeSelf && !PlayerPrefs.HasKey("Bus3") && !PlayerPrefs.HasKey("Bus2"));
    }

    [Fact]
    public void LevelSelectionLocksAndChoosesLevel()
    {
        // Two unlocked levels make the first two of the four buttons interactable.
        PlayerPrefs.SetInt("UnLocked", 2); GameConstants.currentLevelNumber = 1;
        var m = Menu(); E.Frame();
        Assert.Equal(new[] { true, true, false, false }, SelectionUI.obj.LevelButtons.Select(b => b.interactable));
        // Choosing level 3 sets currentLevelNumber to 3 but stores LevelNo as 2, one lower, and
        // shows the loading screen.
        SelectionUI.obj.LevelButtonOnClick(3);
        Assert.True(GameConstants.currentLevelNumber == 3 && PlayerPrefs.GetInt("LevelNo") == 2 && m.LoadingScreen.activeSelf);
    }

    [Fact]
    public void LoadingScreenSwitchesOnlyOnPlay()
    {
        // GamePlay is registered so that the loading manager has a real scene to switch to.
        E.AddScene(2, "GamePlay", () => { });
        LoadingManager l = null;
        E.Build(() =>
        {
            (l = With<LoadingManager>()).LevelName = "GamePlay";
            l.loadingSlider = With<Slider>(); l.loadingText = With<Text>();
            l.PleaseWaitText = Obj(active: false); l.PlayButton = Obj();
        });
        // After 0.04 s the slider is part way, and the wait text shows while Play stays hidden.
        E.Run(0.04f);
        Assert.InRange(l.loadingSlider.value, 0.1f, 0.8f);
        Assert.True(l.PleaseWaitText.activeSelf && !l.PlayButton.activeSelf);
        // After another second loading reports 100 % and Play appears. No named scene is active
        // yet, because the switch waits for PlayButtonOnClick.
        E.Run(1);
        Assert.Equal("Loading 100 %", l.loadingText.text);
        Assert.True(l.PlayButton.activeSelf && !l.PleaseWaitText.activeSelf);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Time.timeScale = 0.0001f;
        l.PlayButtonOnClick(); E.Frame();
        Assert.True(Time.timeScale == 1 && SceneManager.GetActiveScene().name == "GamePlay");
    }

    [Fact]
    public void LeaderboardButtonShowsBoard()
    {
        // The handler has to exist for the menu's leaderboard button to reach it.
        With<LeaderBoardHandler>();
        Menu().ShowLeaderBoard();
        Assert.Contains("Social: leaderboard shown", Log);
    }

    [Fact]
    public void PurchasesGoThroughTheStore()
    {
        InAppPurchaseManager p = null;
        Text coins = null;
        E.Build(() =>
        {
            p = With<InAppPurchaseManager>();
            p.currentInApps.Add(new InAppPurchaseManager.InAppHandler { inAppID = "c100" });
            With<StoreHandlerScript>().coinstext = coins = With<Text>();
            coins.text = "50";
        });
        p.OnInitialized(null, null); // drop a store an earlier test left
        E.Frame();
        // With no store, buying c100 fails through OnPurchaseFailed, the unknown id x fails in
        // BuyProductID, and restore is refused on Android. The coins label stays at 50.
        p.BuyProduct("c100"); p.BuyProduct("x"); p.RestorePurchases();
        Assert.Contains(Log, l => l.StartsWith("OnPurchaseFailed: FAIL. Product: 'c100'"));
        Assert.Contains(Log, l => l.StartsWith("BuyProductID: FAIL"));
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", Log);
        Assert.Equal("50", coins.text);
        // Processing a completed c100 purchase records it as the buying id and adds 100 coins: 50
        // becomes 150.
        p.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("c100", ProductType.Consumable))));
        Assert.True(p.getBuyingId() == "c100" && coins.text == "150");
    }

    [Fact]
    public void AdsManagerStaysAloneAndShowsAdsUntilRemoved()
    {
        // Scene 1 brings a second AdsManager named ads2. After loading it is gone and the static
        // still points at the first manager.
        E.AddScene(1, "MainMenuScene", () => With<AdsManager>("ads2"));
        var a = With<AdsManager>();
        a.adMobInterstitialAdIdAnd = "id1";
        // Creating the manager alone sets the screen never to sleep.
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        E.LoadScene(1); E.Frame();
        Assert.True(a && AdsManager.adsManager == a);
        Assert.Null(GameObject.Find("ads2"));
        a.showAd();
        Assert.Contains("AdMob: interstitial id1 shown", Log);
        // Once ads are removed, showAd logs nothing at all.
        a.removeAds(); Log.Clear(); a.showAd();
        Assert.True(Log.Count == 0 && a.areAdsRemoved());
    }

    [Fact]
    public void ExitAndRateDialogs()
    {
        var a = With<AdsManager>();
        a.packageName = "com.x"; E.Frame();
        // Press answers the open popup; Yes on the exit menu quits.
        a.showExitMenu(); MNPopup.Press("Yes");
        Assert.Contains("Application.Quit", Log);
        a.showRateUsDialoug(); MNPopup.Press("Yes");
        // The rate link is built from packageName.
        Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/details?id=com.x", Log);
    }

    /// <summary>
    /// Account values map to link indices: 0 gives none, 1 gives 2, 2 gives 0, 3 gives 1, and 4 to
    /// 8 give 3 to 7.
    /// </summary>
    [Theory, InlineData(0, -1), InlineData(1, 2), InlineData(2, 0), InlineData(3, 1), InlineData(4, 3), InlineData(5, 4), InlineData(6, 5), InlineData(7, 6), InlineData(8, 7)]
    public void MoreAppsLinkFollowsAccount(int account, int link)
    {
        var a = With<AdsManager>();
        a.launch_AccountName = (AdsManager.launchingAccountName)account;
        // Inspector-only, private
        typeof(AdsManager).GetField("moreAppsLinks", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(a, Enumerable.Range(0, 8).Select(i => "L" + i).ToArray());
        // Links are named L0 to L7, so account 4 expects "L3".
        Assert.Equal(link < 0 ? null : "L" + link, a.moreAppsLink());
    }

    [Theory, InlineData("India", "Non EU-Country: India"), InlineData("Germany", "EU-Country: Germany"), InlineData("", "Country: Unable to fetch Country")]
    public void TermsConsentAskedUnlessOutsideEu(string country, string logged)
    {
        // Only India counts as outside the EU. An empty country falls into the consent path like
        // an EU country.
        bool eu = country != "India";
        With<AdsManager>().CallTermsAndCondition(country);
        Assert.Contains("Analytics: " + logged, Log);
        // Outside the EU consent is stored as 1 at once. Otherwise it stays 0 until the Terms
        // popup is answered with Ok.
        Assert.Equal(eu ? 0 : 1, PlayerPrefs.GetInt("TC_Consent"));
        if (!eu) return;
        Assert.Contains(Log, l => l.StartsWith("Popup: Terms"));
        MNPopup.Press("Ok");
        Assert.Equal(1, PlayerPrefs.GetInt("TC_Consent"));
    }
}
