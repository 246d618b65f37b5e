/*
 * Drives the game end to end through text commands handed to Shell.Run (scene, wait, call, set,
 * get, enter, new, add, axis, button). It checks the results in three ways: values read back as
 * text through get, statics and user data read directly, and lines printed to the console. xUnit
 * builds a new instance for each test, so the StringWriter that captures the console holds only
 * that test's output, and Count and the Contains checks see nothing from other tests. The
 * constructor puts shared statics back before every test, because they outlive scene loads.
 * StartLevel writes the level number before loading CarPark, so a test changes data first and then
 * runs commands.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps statics (the rule's single, Main, PlayerPrefs): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each feature started as the program starts it: example/'s scenes and frames, driven by its commands.
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// Runs once, before the first test of the class, so Scenes.Register is not repeated for each
    /// test instance.
    /// </summary>
    static GameTests() => Scenes.Register();

    public GameTests()
    {
        Console.SetOut(output);
        // Main's private static field named instance is set to null through reflection, so user
        // data left from an earlier test is not reused; if the field were renamed, GetField would
        // give null and this line would throw.
        typeof(Main).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        TimeManager.scale = 1;
        Input.values.Clear();
        // PlayerPrefs outlives every test in the run, so these keys are put back to 0 by hand; a
        // test that needs another value, such as OpenLight 1, sets it after this.
        foreach (var key in new[] { "FristTime", "CtrlType", "NowCamera", "OpenLight" }) PlayerPrefs.SetInt(key, 0);
        PersistentAudioSettings.MixerVolume = PersistentAudioSettings.MusicVolume = 1;
    }

    static void Run(params string[] lines)
    {
        foreach (var line in lines) Shell.Run(line);
    }

    /// <summary>
    /// Values come back as text, so assertions compare strings such as "True", "01:00" or "(0.00,
    /// 1.00, 1.00)", the vector form matching the stub's two-decimal Vector3.ToString.
    /// </summary>
    static string Get(string path) => Shell.Run("get " + path);

    /// <summary>
    /// Read through Main.Sington() on every use rather than cached, so it never holds a user from
    /// before the constructor's reset.
    /// </summary>
    static Main.UserData User => Main.Sington().GetUserData();

    static CarParkGameRule Rule => CarParkGameRule.single;

    /// <summary>
    /// Splitting on the text gives one piece more than there are matches: "a[x]b[x]" split on "[x]"
    /// gives "a", "b" and "", three pieces, so the count is 2.
    /// </summary>
    int Count(string text) => output.ToString().Split(text).Length - 1;

    static void StartLevel(int level, bool skipIntro = true)
    {
        // The level number goes onto the user data before the scene command, so it is already in
        // place while CarPark is built.
        User.nowlevel = level;
        // Set again here as well as in the constructor: a test may start a level more than once,
        // and a pause or time-out earlier in that test can leave the scale at 0, as
        // CountdownShowsStarsThenTimesOutOnce asserts.
        TimeManager.scale = 1;
        Run("scene CarPark", "wait 0.2");
        if (skipIntro) Run("call SkipButton.skipClick", "wait 1");
    }

    [Fact]
    public void CoverMenu()
    {
        Run("scene Cover", "wait 0.5");
        Assert.Equal("True", Get("CoverPanel.activeSelf"));
        Run("call Cover.OnSetting", "wait 0.5");
        Assert.Equal("True", Get("Setting.activeSelf"));
        Run("call Cover.OnSetting", "wait 0.5");
        Assert.Equal("False", Get("Setting.activeSelf"));
        // OnCloseSetting closes the panel that OnSetting has just opened, with no wait between
        // them.
        Run("call Cover.OnSetting", "call Cover.OnCloseSetting", "wait 0.5");
        Assert.Equal("False", Get("Setting.activeSelf"));
        // Music is switched off and the cover is loaded afresh, so the toggles read back the
        // stored choice: music off, sound untouched.
        Run("call Cover.OnMusic false", "scene Cover", "wait 0.1");
        Assert.Equal("False", Get("Music.isOn"));
        Assert.Equal("True", Get("Sound.isOn"));
        Run("call Cover.OnHelp");
        Assert.Equal("Help", Application.loadedLevelName);
        // Read before any wait, the level name is still Help from the earlier OnHelp call, so
        // neither the scene command nor OnPlayer has changed it yet.
        Run("scene Cover", "call Cover.OnPlayer");
        Assert.Equal("Help", Application.loadedLevelName);
        Run("scene Cover", "call Cover.OnPlayer", "wait 0.1");
        Assert.Equal("Garage", Application.loadedLevelName);
        // Over the whole test a scene named Loading was loaded exactly once, since each load
        // prints one [scene] line.
        Assert.Equal(1, Count("[scene] Loading"));
    }

    [Fact]
    public void ControlSchemeChosenOnCoverIsTheOneShownInTheLevel()
    {
        // Choose3 stores 2 in CtrlType because the choices count from 0, and only the third tick
        // shows.
        Run("scene Cover", "wait 0.1", "call CtrlChoose.Choose3");
        Assert.Equal(new[] { "False", "False", "True" }, new[] { Get("Tick1.activeSelf"), Get("Tick2.activeSelf"), Get("Tick3.activeSelf") });
        Assert.Equal(2, PlayerPrefs.GetInt("CtrlType"));
        // The level shows the control panel that matches the same stored choice, Ctrl3 alone.
        StartLevel(1);
        Assert.Equal(new[] { "False", "False", "True" }, new[] { Get("Ctrl1.activeSelf"), Get("Ctrl2.activeSelf"), Get("Ctrl3.activeSelf") });
    }

    [Fact]
    public void CoinsFollowTheMoneyAndOpenTheShop()
    {
        User.money = 120;
        Run("scene Cover", "wait 0.6");
        Assert.Equal("120", Get("Coins.text.text"));
        // The money changes while the cover is open, and the label shows 345 within 0.6 s without
        // a new scene load.
        User.money = 345;
        Run("wait 0.6");
        Assert.Equal("345", Get("Coins.text.text"));
        Run("call Coins.OnShop");
        Assert.Equal("Shop", Application.loadedLevelName);
    }

    [Fact]
    public void LevelStartsFromTheDataWithTheCarLockedDuringTheIntro()
    {
        // Without the skip, 1.2 s in, the intro is still running: level 1's data gives a 60 s
        // clock shown as 01:00 and a best time of 00:30, the bus can't be driven yet, and the
        // police light is off.
        StartLevel(1, skipIntro: false);
        Run("wait 1");
        Assert.Equal("Level1(Clone)", Get("Level1(Clone).name"));
        Assert.Equal(60f, Rule.time);
        Assert.Equal("01:00", Get("TimeText.text"));
        Assert.Equal("00:30", Get("BestTime.text"));
        Assert.Equal("False", Get("Bus(Clone).canControl"));
        Assert.Equal("False", Get("PoliceLight.activeSelf"));
        // The in-game playlist has been started once, not once per frame.
        Assert.Equal(1, Count("[music] playlist InGame"));
        Assert.Contains("[animation] Cow(Clone) plays intro", output.ToString());
    }

    [Fact]
    public void DeathEndsTheIntroAndHandsTheCarToThePlayer()
    {
        StartLevel(1, skipIntro: false);
        // Setting isDead ends the intro without the skip button, 1.5 s before the checks below.
        Run("set CarParkGameRule.isDead true", "wait 1.5");
        // The sound is named after the animal, its "(Clone)" cut off.
        Assert.Contains("[sound] play Cow\n[animation] Cow(Clone) plays hurt", output.ToString());
        Assert.Equal("1", Get("Mask.fillAmount"));
        Assert.Equal(1, Count("[ui] show maskbg"));
        Assert.Equal("Bus(Clone)", Get("Cow(Clone).transform.parent"));
        Assert.Equal("True", Get("Bus(Clone).canControl"));
        Assert.Equal("False", Get("Level1(Clone).activeSelf"));
        Assert.Equal("True", Get("Ctrls.activeSelf"));
        Assert.Equal("True", Get("PoliceLight.activeSelf"));
        Assert.Equal("Bus(Clone)", Get("Camera.target"));
    }

    [Fact]
    public void LevelWithoutIntroStartsByItself()
    {
        // Level 2 is started without skipping, yet after 1.2 s the bus can be driven and the clock
        // has already dropped below 90.
        StartLevel(2, skipIntro: false);
        Run("wait 1");
        Assert.Equal("Pig(Clone)", Get("Pig(Clone).name"));
        Assert.Equal("True", Get("Bus(Clone).canControl"));
        Assert.True(Rule.time < 90);
    }

    [Fact]
    public void CountdownShowsStarsThenTimesOutOnce()
    {
        StartLevel(1, skipIntro: false);
        Run("wait 2");
        // The intro holds the clock: after 2.2 s it still reads the full 60.
        Assert.Equal(60f, Rule.time);
        // Skipping and waiting 31 s leaves about 29 s of the 60, under 30, so only the first best
        // star stays lit and the best-time label moves on from 00:30 to 00:20.
        Run("call SkipButton.skipClick", "wait 31");
        Assert.Equal("True", Get("BestStar1.activeSelf"));
        Assert.Equal("False", Get("BestStar2.activeSelf"));
        Assert.Equal("00:20", Get("BestTime.text"));
        // 29.6 s more makes 60.6 s since the skip, past the 60 s limit: the Time Out text shows,
        // while the Fail panel waits a further 3 s.
        Run("wait 29.6");
        Assert.Equal("Time Out!", Get("InfoText.text"));
        Assert.Equal("False", Get("Fail.activeSelf"));
        Run("wait 3");
        Assert.Equal("True", Get("Fail.activeSelf"));
        // A second OpenFail call adds nothing: the time-out sound and the Fail panel are each
        // counted once, and the time scale stays 0.
        Run("call UI.OpenFail");
        Assert.Equal(1, Count("[sound] play TimeOut"));
        Assert.Equal(1, Count("[ui] show Fail"));
        Assert.Equal(0, TimeManager.scale);
    }

    [Fact]
    public void TimerShowsWholeMinutesAndSeconds()
    {
        StartLevel(1, skipIntro: false);
        // The intro holds the clock, so 125.7 is still the value when it is read: 125.7 s is 2 min
        // 5.7 s, shown as 02:05 with the fraction dropped.
        Run("set CarParkGameRule.time 125.7", "wait 0.1");
        Assert.Equal("02:05", Get("TimeText.text"));
    }

    [Fact]
    public void ParkingWinsWithStarsBonusAndTheNextLevel()
    {
        // The stored best for level 1 is 1 star before the level is played, so a 3-star finish
        // pays for 2 stars.
        Main.Sington().GetNowLevelData(1).nowStars = 1;
        StartLevel(1);
        Run("enter CarParkTrigger Bus(Clone)");
        // The time left is taken the moment the bus enters the zone, so the checks below can show
        // that the clock has not moved since.
        float left = Rule.time;
        Run("wait 0.1");
        Assert.Equal("True", Get("CompleteTip.activeSelf"));
        Assert.Equal("False", Get("Bus(Clone).canControl"));
        Assert.Equal(1, Count("[sound] play LevelComplete"));
        Run("wait 4");
        Assert.Equal("True", Get("Win.activeSelf"));
        Assert.Equal("True", Get("Star3.activeSelf"));
        // The clock stops on the win.
        Assert.Equal(left, Rule.time);
        // Only whole seconds count, 10 coins each: 58.9 s left gives 58 × 10 = 580, and a total of
        // 680 with the 100 from stars.
        int bonus = (int)Rule.time * 10;
        // Two stars beyond the stored best, 50 each.
        Assert.Equal("100", Get("StarBonus.text"));
        Assert.Equal(bonus.ToString(), Get("OtherBonus.text"));
        Assert.Equal((100 + bonus).ToString(), Get("TotalBonus.text"));
        Assert.Equal(100 + bonus, User.money);
        Assert.Equal(3, Main.Sington().GetNowLevelData(1).nowStars);
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
        // 2.5 s after the win panel, the follow-up panel shows, the rate prompt has run once, and
        // the follow camera sits within 0.1 of the Cam2 point.
        Run("wait 2.5");
        Assert.Equal("True", Get("WinOver1.activeSelf"));
        Assert.Equal(1, Count("[rate] level 1 complete"));
        Assert.True(Vector3.Distance(GameObject.Find("Cam2").transform.position, Rule.followCamera.transform.position) < 0.1f);
    }

    [Fact]
    public void StarsFollowTheRemainingTimeAndPayOnlyBeyondTheBest()
    {
        StartLevel(1);
        // With 15 s left only one star is earned; it pays 50, shown as x1 and x50, so the stored
        // best was 0.
        Run("set CarParkGameRule.time 15", "enter CarParkTrigger Bus(Clone)", "wait 4.1");
        Assert.Equal(new[] { "True", "False", "False" }, new[] { Get("Star1.activeSelf"), Get("Star2.activeSelf"), Get("Star3.activeSelf") });
        Assert.Equal("50", Get("StarBonus.text"));
        Assert.Equal("x1    x50", Get("StarInfo.text"));
        // Playing the level again for the same single star pays 0, since it is not beyond the
        // stored best, which stays 1.
        StartLevel(1);
        Run("set CarParkGameRule.time 15", "enter CarParkTrigger Bus(Clone)", "wait 4.1");
        Assert.Equal("0", Get("StarBonus.text"));
        Assert.Equal(1, Main.Sington().GetNowLevelData(1).nowStars);
    }

    [Fact]
    public void LastLevelWinUnlocksNothingAndNextGoesToCover()
    {
        // Level 2 is the last level: winning it raises no exception, and OnNextLevel goes back to
        // the Cover without moving nowlevel past 2.
        StartLevel(2);
        Run("enter CarParkTrigger Bus(Clone)", "wait 4.1");
        Assert.Equal("True", Get("Win.activeSelf"));
        Assert.DoesNotContain("Exception", output.ToString());
        Run("call CarParkGameRule.OnNextLevel", "wait 0.1");
        Assert.Equal("Cover", Application.loadedLevelName);
        Assert.Equal(2, User.nowlevel);
    }

    [Fact]
    public void PauseAndLeaving()
    {
        StartLevel(1, skipIntro: false);
        // During the intro, ShowPause does not open the pause panel.
        Run("call CarParkGameRule.ShowPause");
        Assert.Equal("False", Get("Pause.activeSelf"));
        Run("call SkipButton.skipClick", "wait 1", "call CarParkGameRule.ShowPause");
        Assert.Equal("True", Get("Pause.activeSelf"));
        Assert.Equal(0, TimeManager.scale);
        Assert.Equal(1, Count("[sound] pause police"));
        Run("call CarParkGameRule.HidePause", "wait 1.5");
        Assert.Equal("False", Get("Pause.activeSelf"));
        Assert.Equal(1, TimeManager.scale);
        // OnMenu, OnLevelSelect and OnReset each lead to their own scene; a fresh StartLevel comes
        // between them because each call leaves the CarPark.
        Run("call CarParkGameRule.OnMenu", "wait 0.1");
        Assert.Equal("Cover", Application.loadedLevelName);
        StartLevel(1);
        Run("call CarParkGameRule.OnLevelSelect", "wait 0.1");
        Assert.Equal("Garage", Application.loadedLevelName);
        StartLevel(1);
        Run("call CarParkGameRule.OnReset", "wait 0.1");
        Assert.Equal("CarPark", Application.loadedLevelName);
        // Letting the clock run out from 0 and then choosing the next level goes to the Garage and
        // moves nowlevel from 1 to 2.
        Run("wait 0.2", "set CarParkGameRule.time 0", "wait 2", "call CarParkGameRule.OnNextLevel", "wait 0.1");
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Equal(2, User.nowlevel);
    }

    [Fact]
    public void CameraGoesToTheNextPointAndWraps()
    {
        StartLevel(1, skipIntro: false);
        // During the intro the camera does not change, and the index stays 0.
        Run("call CarParkGameRule.CameraNextChange");
        Assert.Equal("0", Get("CarParkGameRule.nowCameraIndex"));
        Run("call SkipButton.skipClick", "wait 1", "call CarParkGameRule.CameraNextChange", "wait 3");
        Assert.Equal(1, PlayerPrefs.GetInt("NowCamera"));
        Assert.Equal(Get("Cam2.position"), Get("Camera.position"));
        // From 1, two more changes give 0, which fits three camera points stepped in turn: 1 → 2 →
        // 0.
        Run("call CarParkGameRule.CameraNextChange", "call CarParkGameRule.CameraNextChange");
        Assert.Equal(0, PlayerPrefs.GetInt("NowCamera"));
    }

    [Fact]
    public void ArrowPointsAtTheZoneOrTheNearestOtherTarget()
    {
        StartLevel(1);
        Run("wait 1");
        Assert.Equal("(0.00, 0.00, 1.00)", Get("Arrow.transform.forward"));
        Run("call CarParkGameRule.ChangeToLookOther", "wait 1");
        Assert.Equal(Color.green, Rule.arrow.GetComponent<Renderer>().material.color);
        // Near lies 10 from the origin and Far lies 30, so Near is taken: the arrow turns red and
        // points along +x at it.
        Run("new Far", "set Far.position -30,0,0", "new Near", "set Near.position 10,0,0", "set Mission.otherTargets Far,Near");
        Run("call CarParkGameRule.ChangeToLookOther", "wait 1");
        Assert.Equal(Color.red, Rule.arrow.GetComponent<Renderer>().material.color);
        Assert.Equal("(1.00, 0.00, 0.00)", Get("Arrow.transform.forward"));
    }

    [Fact]
    public void PloughTogglesSpeedAndShowsItsPercent()
    {
        StartLevel(1);
        // Turning the plough on cuts maxspeed from the controller's default of 100 to 30, and
        // turning it off puts 100 back.
        Run("set PloughToggle.isOn true", "call CarParkGameRule.OnPolugh");
        Assert.Equal("True", Get("Select.activeSelf"));
        Assert.Equal("30", Get("Bus(Clone).maxspeed"));
        Run("set PloughToggle.isOn false", "call CarParkGameRule.OnPolugh");
        Assert.Equal("True", Get("Normal.activeSelf"));
        Assert.Equal("100", Get("Bus(Clone).maxspeed"));
        // 42.7 percent fills the bar to 0.427 and shows as 42%, the fraction dropped.
        Run("new Field", "add Field PlantationLevelMission", "set Field.missionOffsetFinishPercent 42.7", "call CarParkGameRule.FreshPloughPessent Field");
        Assert.Equal("0.427", Get("PloughBar.fillAmount"));
        Assert.Equal("42%", Get("PloughText.text"));
        Run("call CarParkGameRule.ChangeToPloughPesent");
        Assert.Equal(new[] { "False", "True" }, new[] { Get("Map2.activeSelf"), Get("Plough.activeSelf") });
        Run("call CarParkGameRule.ChangeToMap");
        Assert.Equal(new[] { "True", "False" }, new[] { Get("Map2.activeSelf"), Get("Plough.activeSelf") });
    }

    [Fact]
    public void LightButtonRestoresAndSwitchesThePoliceLight()
    {
        // OpenLight is set before the level loads, so the police light starts on from the stored
        // choice.
        PlayerPrefs.SetInt("OpenLight", 1);
        StartLevel(1);
        Assert.Equal("True", Get("JingDeng.activeSelf"));
        // A click turns the light off, flattens the button image's x scale to 0, and stores 0.
        Run("call LightButton.Click");
        Assert.Equal("False", Get("JingDeng.activeSelf"));
        Assert.Equal("(0.00, 1.00, 1.00)", Get("LightImage.localScale"));
        Assert.Equal(0, PlayerPrefs.GetInt("OpenLight"));
    }

    [Fact]
    public void BackLightsFollowBrakeAndSteering()
    {
        StartLevel(1, skipIntro: false);
        // While the intro locks the bus, holding Jump lights nothing. After the skip, the same
        // held Jump lights the left back light nearly fully. Letting go and driving forward while
        // steering right lights the right light and darkens the left.
        Run("button Jump 1", "wait 1");
        Assert.Equal(0, GameObject.Find("BackLightL").GetComponent<SpriteRenderer>().color.a);
        Run("call SkipButton.skipClick", "wait 2");
        Assert.True(GameObject.Find("BackLightL").GetComponent<SpriteRenderer>().color.a > 0.9f);
        Run("button Jump 0", "axis Vertical 1", "axis Horizontal 1", "wait 1");
        Assert.True(GameObject.Find("BackLightR").GetComponent<SpriteRenderer>().color.a > 0.9f);
        Assert.True(GameObject.Find("BackLightL").GetComponent<SpriteRenderer>().color.a < 0.1f);
    }

    [Fact]
    public void HudTextsMoneyBarAndCoinEffect()
    {
        StartLevel(1);
        // 3 of 10 fills the bar to 0.3; after 0.3 s the first coin image is more opaque than the
        // third, so the coins do not fade in together.
        Run("call UI.ShowInfo Hello", "call UI.FreashGoodData 2/5", "call UI.SetMoneyBar 3 10", "call UI.ShowMoneyEffect 0,0,10", "wait 0.3");
        Assert.Equal("Hello", Get("InfoText.text"));
        Assert.Equal("2/5", Get("GoodText.text"));
        Assert.Equal("3/10", Get("MoneyText.text"));
        Assert.Equal("0.3", Get("MoneyBar.fillAmount"));
        Assert.True(Rule.uiCtrl.moneyEffectIamges[0].color.a > Rule.uiCtrl.moneyEffectIamges[2].color.a);
        // 1.3 s after the effect began, the third coin has reached the coin target.
        Run("wait 1");
        Assert.Equal(Get("CoinTarget.position"), Get("Coin3.position"));
    }

    [Fact]
    public void SceneEffects()
    {
        PlayerPrefs.SetInt("OpenLight", 1);
        StartLevel(1);
        // Builds small objects that carry the effect scripts and wires them up by name. The arc
        // runs from Rise (10,0,5) to Set (0,10,5) around Mid (0,0,5), each 10 from Mid, and the
        // box is given Sp and End at (5,5,0).
        Run("new Door", "add Door MeshRenderer", "add Door ColorDoor", "new Frames", "add Frames FrameImageAnimation",
            "new F1 Frames", "new F2 Frames", "set Frames.frames F1,F2", "set Frames.frameInterval 0.5",
            "new Box", "add Box boxTrigger", "new Sp", "add Sp Image", "new End", "add End Image", "set End.position 5,5,0",
            "set Box.sp Sp", "set Box.endsp End", "set Box.time 1", "new Rise", "set Rise.position 10,0,5", "new Set", "set Set.position 0,10,5",
            "new Mid", "set Mid.position 0,0,5", "new Arc", "add Arc SlerpTest", "set Arc.rise Rise", "set Arc.set Set", "set Arc.mid Mid", "set Arc.times 2",
            "new Dancer", "add Dancer Animator", "add Dancer DancePeople", "new P1", "set P1.position 0,0,1", "new P2", "set P2.position 0,0,2",
            "wait 0.1", "enter Box Bus(Clone)", "call Dancer.WalkToTarget P1,P2", "wait 0.2");
        // 9 frames: the door's first step has ended.
        Assert.Equal("(1.00, 1.00, 1.00)", Get("F1.localScale"));
        Assert.Equal("(0.00, 0.00, 0.00)", Get("F2.localScale"));
        // Color.red * 0.5 is RGBA(0.5, 0, 0, 0.5), with alpha halved too; by 0.5 s the door has
        // turned half green.
        Assert.Equal((Color.red * 0.5f).ToString(), Get("Door.material.color"));
        Run("wait 0.3");
        Assert.Equal("(0.00, 0.00, 0.00)", Get("F1.localScale"));
        Assert.Equal((Color.green * 0.5f).ToString(), Get("Door.material.color"));
        var arc = GameObject.Find("Arc").transform.position;
        // Midway, the arc object stays in the z = 5 plane, 10 from Mid, with x and y both past 1.
        // It turns around Mid rather than cutting straight from Rise to Set, where the midpoint
        // (5,5,5) lies only about 7.07 from Mid.
        Assert.True(arc.x > 1 && arc.y > 1 && arc.z == 5 && Math.Abs((arc - new Vector3(0, 0, 5)).magnitude - 10) < 0.01f);
        // After 1.8 s more, 2.4 s after the objects were made, F1 shows again, Sp has reached End,
        // and the arc object sits on Set.
        Run("wait 1.8");
        Assert.Equal("(1.00, 1.00, 1.00)", Get("F1.localScale"));
        Assert.Equal("(5.00, 5.00, 0.00)", Get("Sp.position"));
        Assert.True(Vector3.Distance(new Vector3(0, 10, 5), GameObject.Find("Arc").transform.position) < 0.01f);
        Assert.Contains("[animator] Dancer plays dance", output.ToString());
        Run("wait 3");
        Assert.Equal("UphillWalk", Get("Dancer.state"));
        Assert.Equal("False", Get("Dancer.activeSelf"));
        var flare = Rule.light.GetComponent<LensFlare>();
        // Six samples 0.1 s apart span the flare's green from under 0.2 to over 0.8, so the colour
        // keeps changing while the light is on.
        var green = Enumerable.Range(0, 6).Select(_ => { Run("wait 0.1"); return flare.color.g; }).ToList();
        Assert.True(green.Min() < 0.2f && green.Max() > 0.8f);
    }

    [Fact]
    public void SteeringSeeksAndFleesWithinFearDistance()
    {
        StartLevel(1);
        // Runner starts at the origin, 5 from Near, and Calm starts about 50.2 away, √(5² + 50²).
        // Only Runner moves away, to x past 1, while Calm stays where it was put.
        Run("new Goal", "set Goal.position 10,0,0", "new Seeker", "add Seeker Vehicle", "add Seeker SteeringForSeek", "set Seeker.target Goal",
            "new Near", "set Near.position -5,0,0", "new Runner", "add Runner Vehicle", "add Runner SteeringForFlee", "set Runner.target Near",
            "new Calm", "set Calm.position 0,0,50", "add Calm Vehicle", "add Calm SteeringForFlee", "set Calm.target Near", "wait 1");
        Assert.True(GameObject.Find("Seeker").transform.position.x > 1);
        Assert.True(GameObject.Find("Runner").transform.position.x > 1);
        Assert.Equal("(0.00, 0.00, 50.00)", Get("Calm.position"));
    }

    [Fact]
    public void WalkingCharacterFollowsInput()
    {
        StartLevel(1);
        Run("new Walker", "add Walker CharacterController", "add Walker Animation", "add Walker MoveCharactor", "new Gun Walker", "set Walker.tripleFire Gun",
            "axis Horizontal 1", "wait 1");
        Assert.Equal("(1.00, 0.00, 0.00)", Get("Walker.position"));
        Assert.Contains("Walker plays strafeRight", output.ToString());
        // One second of Horizontal 1 moves the walker 1 unit along x, but one second of Vertical
        // -1 moves it only 0.8 back along z.
        Run("axis Horizontal 0", "axis Vertical -1", "wait 1");
        Assert.Equal("(1.00, 0.00, -0.80)", Get("Walker.position"));
        // Holding Fire1 for 0.5 s leaves one child under Gun, and a second of Mouse X at 90 turns
        // the walker to a 90° yaw.
        Run("axis Vertical 0", "axis Fire1 1", "wait 0.5", "axis Fire1 0", "axis Mouse X 90", "wait 1");
        Assert.Equal("1", Get("Gun.childCount"));
        Assert.Contains("Walker plays multiShot", output.ToString());
        Assert.Equal("(0.00, 90.00, 0.00)", Get("Walker.eulerAngles"));
    }

    [Fact]
    public void SceneAnimalPlaysClipsAndLaughs()
    {
        StartLevel(1);
        Run("new Goat(Clone)", "add Goat(Clone) Animation", "add Goat(Clone) SceneAnimal", "set Goat(Clone).aniobj Goat(Clone)",
            "set Goat(Clone).ingameAnimations graze,jump", "set Goat(Clone).isLaugh 1", "wait 20");
        // The "\n" limits the count to lines that are exactly "play Goat", so a longer sound name
        // would not match.
        Assert.Contains("[sound] play Goat\n", output.ToString());
        Assert.True(Count("Goat(Clone) plays") >= 3);
        // A laugh only on a clip change.
        Assert.True(Count("[sound] play Goat\n") <= Count("Goat(Clone) plays"));
    }

    [Fact]
    public void OldRuleShowsThePanelHalfASecondLater()
    {
        StartLevel(1);
        // The panel is still hidden 0.4 s after showBlackPanel and is shown by 0.6 s, which puts
        // the delay between the two.
        Run("call GameRule.showBlackPanel", "wait 0.4");
        Assert.Equal("False", Get("Panel.activeSelf"));
        Run("wait 0.2");
        Assert.Equal("True", Get("Panel.activeSelf"));
    }
}
