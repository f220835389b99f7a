// One short test a job of ../shared/JOBS.md, played through the host's scenes as a player plays them.
using System.Linq;
using System.Text.RegularExpressions;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class JobTests : Play
{
    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// The putting script and the body are looked up on two different objects, "Golf Ball Model"
    /// and "Golf Ball".
    /// </summary>
    static PuttScript Putt => Find<PuttScript>("Golf Ball Model");
    static Rigidbody Ball => Find<Rigidbody>("Golf Ball");

    [Fact]
    public void J01_PlayLoadsHole1AndTrack2TakesOverInTrack1sSegment()
    {
        // The text that Run returns holds what the stubs print, so the track 2 line can be checked
        // in it: 10 − 8.5315 = 1.4685 s, which shows as 1.469 through the AudioSource stub's 0.###
        // format.
        string said = Run("wait 10", "click Play");
        Assert.Contains("sound: track2 plays from 1.469 s", said); // 10 s into track 1, 8.5315 s a segment
        Assert.Equal("hole1", Scene);
    }

    [Fact]
    public void J02_QuitEndsTheGame() => Assert.Contains("game: quit", Run("click Quit"));

    [Fact]
    public void J03_TitleButtonsOpenSettingsAndLeaderboardsAndReturnWithTheCursorShown()
    {
        // Passing through hole1 first means the title is reached from play, which is the case
        // where the cursor must be shown again.
        Run("load hole1", "load Title Screen", "click Settings");
        Assert.Equal(("Settings", true), (Scene, Cursor.visible));
        Run("click Return", "click Leaderboards");
        Assert.Equal("Leaderboards", Scene);
        Run("click Back");
        Assert.Equal("Title Screen", Scene);
    }

    [Fact]
    public void J04_SettingsSaveDefaultsShowBoundsAndSaveEachSlide()
    {
        Run("click Settings");
        // Each tuple holds a slider's name, its default, minimum and maximum; the default must
        // also already be saved in PlayerPrefs, and its label shows the value with no decimals, so
        // a sensitivity of 1 reads "1".
        foreach (var (name, value, min, max) in new[] { ("Volume", 100f, 0f, 100f), ("FOV", 60f, 60f, 90f), ("Sensitivity", 1f, 0.01f, 20f) })
        {
            var slider = Find<Slider>(name);
            Assert.Equal((value, min, max, value), (slider.value, slider.minValue, slider.maxValue, PlayerPrefs.GetFloat(name)));
            Assert.Equal(value.ToString("0"), Text(name + " Label"));
        }
        Run("slide Volume 40", "slide FOV 75", "slide Sensitivity 5");
        Assert.Equal(("40", "75", "5"), (Text("Volume Label"), Text("FOV Label"), Text("Sensitivity Label")));
        // The listener volume expected in these tests is the slider value over 50: 40 gives 0.8,
        // 25 gives 0.5 and 30 gives 0.6.
        Near(0.8f, AudioListener.volume);
        // Host.Start is called before the prefs are read again, so the values checked are the ones
        // the slides saved, not values held in the sliders.
        Host.Start();
        Assert.Equal((40f, 75f, 5f), (PlayerPrefs.GetFloat("Volume"), PlayerPrefs.GetFloat("FOV"), PlayerPrefs.GetFloat("Sensitivity")));
    }

    [Fact]
    public void J05_TheSavedVolumeIsAppliedWhenTheTitleStarts()
    {
        Run("click Settings", "slide Volume 25");
        Host.Start();
        Near(0.5f, AudioListener.volume);
    }

    [Fact]
    public void J06_MusicSurvivesLoadsWithNoDuplicateAndTrack1ReturnsOnTheTitle()
    {
        var music = MusicManager.Instance;
        // Loading hole2 straight after hole1 checks that track 2 keeps playing through a scene
        // load.
        Run("click Play", "load hole2");
        Assert.True(music.track2.isPlaying);
        string said = Run("load Title Screen", "wait 0.1");
        // Exactly one "track1 plays" line shows that one music manager starts the title track; a
        // second copy would print it again.
        Assert.Single(Regex.Matches(said, "sound: track1 plays"));
        Assert.Equal(music, Object.FindObjectOfType<MusicManager>());
        Assert.Equal((true, false), (music.track1.isPlaying, music.track2.isPlaying));
    }

    [Fact]
    public void J07_HoveringATitleButtonPlaysTheHighlightSound() => Assert.Contains("sound: highlight", Run("hover Leaderboards"));

    [Fact]
    public void J08_ChargingFillsTheBarAndReleasePushesTheBallAlongTheLevelCameraForward()
    {
        // Holding for 0.98 s is expected to fill the bar to half.
        Run("load hole1", "mouse down", "wait 0.98");
        Near(0.5f, Find<Image>("Power Bar").fillAmount);
        Run("mouse up");
        Assert.Equal("1", Text("Strokes"));
        Near(new Vector3(0, 0, 30f / 3), Ball.velocity); // half of 60 power over the mass of 3
        Assert.Equal(0, Find<Image>("Power Bar").fillAmount);
    }

    [Fact]
    public void J09_AtRestTheGuideShowsAndPuttingIsOnWhileMovingBothGo()
    {
        Run("load hole1", "place Golf Ball 3 0.1 0", "wait 0.02");
        var line = Find<LineRenderer>("Line");
        // At point 0 this gives (3 + 0.6 × 0.21, 0.01, 0.8 × 0.21) = (3.126, 0.01, 0.168), and
        // point 1 lies 5 units further along, at (6.126, 0.01, 4.168).
        var direction = new Vector3(3, 0, 4) / 5; // the ball minus the camera, level
        Near(new Vector3(3, 0.01f, 0) + direction * 0.21f, line.GetPosition(0));
        Near(new Vector3(3, 0.01f, 0) + direction * 5.21f, line.GetPosition(1));
        var ring = Find<LineRenderer>("Circle");
        // The ring is 51 points, each 0.21 from the ball on the level plane at height 0.01.
        Assert.Equal(51, ring.positionCount);
        Assert.All(Enumerable.Range(0, 51).Select(ring.GetPosition), p =>
        {
            Near(0.01f, p.y);
            Near(0.21f, (p - new Vector3(3, p.y, 0)).magnitude);
        });
        Assert.True(Putt.enabled);
        // After a putt, both guides are emptied to zero points and putting is turned off while the
        // ball moves.
        Run("mouse down", "mouse up", "wait 0.02");
        Assert.Equal((0, 0, false), (line.positionCount, ring.positionCount, Putt.enabled));
    }

    [Fact]
    public void J10_CSwitchesCamerasAndTheStaticViewAllowsNoPutting()
    {
        Run("load hole1", "key C");
        Assert.Equal((false, true), (GameObject.Find("Free Look Camera") != null, GameObject.Find("Static Camera") != null));
        // A charge and release in the static view must not count a stroke.
        Run("mouse down", "wait 0.5", "mouse up", "wait 0.1");
        Assert.Equal("0", Text("Strokes"));
        Run("key C");
        Assert.Equal((true, false), (GameObject.Find("Free Look Camera") != null, GameObject.Find("Static Camera") != null));
        Assert.True(Putt.enabled);
    }

    [Fact]
    public void J11_MouseTurnsTheFreeLookBySavedSensitivityWithTheSavedFov()
    {
        Run("click Settings", "slide Sensitivity 2", "slide FOV 80", "load hole1", "look 1 1");
        var freeLook = Find<CinemachineFreeLook>("Free Look Camera");
        // The turn comes from saved sensitivity 2 and one unit of mouse on each axis; the FOV of
        // 80 comes from the saved setting, and the cursor is hidden during play.
        Near(7.2f, freeLook.m_XAxis.Value);
        Near(-0.02f, freeLook.m_YAxis.Value);
        Assert.Equal((80f, false), (freeLook.m_Lens.FieldOfView, Cursor.visible));
    }

    [Fact]
    public void J12_TheWheelZoomsTheOrbitsInAndOutWithinBounds()
    {
        Run("load hole1", "scroll 0.1");
        var freeLook = Find<CinemachineFreeLook>("Free Look Camera");
        // The three radii are the orbits' m_Radius values in order; a wheel step of +0.1 zooms in
        // to 1, 2, 1.
        Assert.Equal(new[] { 1f, 2f, 1f }, freeLook.m_Orbits.Select(o => o.m_Radius));
        Run("scroll -0.5");
        // Going from 1, 2, 1 to 6, 7, 6 means −0.5 moves each radius out by 5, so a wheel unit is
        // worth 10 here.
        Assert.Equal(new[] { 6f, 7f, 6f }, freeLook.m_Orbits.Select(o => o.m_Radius));
        Run("scroll -1");
        // A further −1 would reach 16, 17, 16, so all three radii are capped at 10.
        Assert.Equal(new[] { 10f, 10f, 10f }, freeLook.m_Orbits.Select(o => o.m_Radius));
    }

    [Fact]
    public void J13_FrictionStopsASlowLevelBall()
    {
        Run("load hole1", "mouse down", "mouse up", "wait 0.02");
        float speed = Ball.velocity.magnitude;
        Run("wait 0.02");
        // Simulate scales velocity by 1 − drag × dt, which is 0.98 for drag 1 when a step is 0.02
        // s, and the braking then takes 0.005 off: a speed of 1 would become 0.975.
        Near(speed * 0.98f - 0.005f, Ball.velocity.magnitude, 0.0005f); // drag 1, then the braking
        Run("wait 1");
        Assert.Equal(Vector3.zero, Ball.velocity);
    }

    [Fact]
    public void J14_AMovingBallNearTheHoleIsDrawnInWithFrictionOff()
    {
        // The ball starts about 0.35 from the hole's line, so the pull takes over while the ball
        // is still moving.
        Run("load hole1", "place Golf Ball 0.25 0.1 8.25", "mouse down", "mouse up", "wait 0.04");
        Assert.False(Find<FrictionScript>("Golf Ball Model").enabled);
        Run("wait 1");
        Assert.True(Position("Golf Ball").y < 0, "the ball is in the cup");
    }

    [Fact]
    public void J15_SinkingNamesTheScoreFillsTheScoreboardAndAClickLoadsTheNextScene()
    {
        // Hole9 is used so that the click after sinking leads on to the End Screen.
        Run("load hole9", "place Golf Ball 0 0.1 8.2", "mouse down", "mouse up", "wait 0.4");
        Assert.False(Putt.enabled);
        // At 1.2 s the score text is still fully transparent, and its words are checked only at
        // 1.5 s.
        Run("wait 0.8");
        Assert.Equal(0, Find<TMPro.TextMeshProUGUI>("Score Text").color.a);
        Run("wait 0.3");
        Assert.Equal("Hole in One!", Text("Score Text"));
        Run("wait 1.3");
        // The scoreboard shows one stroke on hole 9, and the total is also 1.
        Assert.Equal(("1", "1"), (Text("Hole 9"), Text("Total")));
        Run("mouse down", "wait 0.02");
        Assert.Equal("End Screen", Scene);
    }

    [Fact]
    public void J16_Hole1WipesTheScoreboard()
    {
        // Hole 4 is given 5 strokes first, so its "-" after loading hole1 proves that hole1 wipes
        // earlier holes.
        ScoreManager.instance.UpdateStrokes(4, 5);
        Run("load hole1", "place Golf Ball 0 0.1 8.5", "wait 2.6");
        // The ball is placed in the hole without a putt, so hole 1 scores 0 and the total is 0.
        Assert.Equal(("-", "0", "0"), (Text("Hole 4"), Text("Hole 1"), Text("Total")));
    }

    [Fact]
    public void J17_AFallenBallShowsOutOfBoundsThenRestsWhereThePuttBegan()
    {
        Run("load hole1", "place Golf Ball 0 0.1 5", "mouse down", "wait 2.5", "mouse up");
        var text = Find<TMPro.TextMeshProUGUI>("OOB Text");
        // The loop waits in 0.1 s steps, at most 100 of them (10 s), until the out-of-bounds text
        // starts to show.
        for (int i = 0; i < 100 && text.color.a <= 0; i++) Run("wait 0.1");
        Assert.Equal("Out of Bounds!", text.text);
        Assert.True(Position("Golf Ball").y < -30);
        // After a further 1.6 s the text must have faded out, and the ball must be back where the
        // putt began, at rest.
        Run("wait 1.6");
        Assert.True(text.color.a <= 0);
        Near(new Vector3(0, 0.1f, 5), Position("Golf Ball"));
        Assert.Equal(Vector3.zero, Ball.velocity);
    }

    [Fact]
    public void J18_PauseStopsTimeAndItsMenuResumesSetsAndQuits()
    {
        Run("load hole1", "key C", "key Escape");
        // The game is paused from the static view, reached with key C; a time scale of 0 and a
        // shown cursor mark the pause.
        Assert.Equal((0f, true, true), (Time.timeScale, Cursor.visible, GameObject.Find("Resume") != null));
        // Putting is still off 0.44 s after resuming and must be back on by 0.5 s.
        Run("key Escape", "wait 0.44");
        Assert.Equal((1f, false, false), (Time.timeScale, GameObject.Find("Resume") != null, Putt.enabled));
        Run("wait 0.06");
        Assert.True(Putt.enabled);
        Run("key Escape", "click Settings", "slide Volume 30");
        Assert.Equal((30f, "30"), (PlayerPrefs.GetFloat("Volume"), Text("Volume Label")));
        Near(0.6f, AudioListener.volume);
        Run("click Resume");
        Assert.Equal(1f, Time.timeScale);
        // Quit asks for confirmation first: No closes the question, so "Yes" is no longer found,
        // and Yes returns to the title with time running again.
        Run("key Escape", "click Quit", "click No");
        Assert.Null(GameObject.Find("Yes"));
        Run("click Quit", "click Yes");
        Assert.Equal(("Title Screen", 1f), (Scene, Time.timeScale));
    }

    [Fact]
    public void J19_TheEndScreenShowsTheScoreTakesANameAndPostsIt()
    {
        // Strokes are set directly for hole 1 so that the End Screen has a known total to show as
        // +4.
        ScoreManager.instance.UpdateStrokes(1, 34);
        Run("load End Screen");
        Assert.Equal("Your score: +4", Text("Completion Text"));
        Assert.False(Find<Button>("Continue").interactable);
        // The typed name is shortened to "Bartholomew" and saved under the sixth name key;
        // Continue only becomes usable once a name is there.
        Run("type Name Field Bartholomew Jr");
        Assert.Equal(("Bartholomew", "Bartholomew"), (Find<TMPro.TMP_InputField>("Name Field").text, PlayerPrefs.GetString("Name6")));
        Assert.True(Find<Button>("Continue").interactable);
        Assert.Contains("Score and player name submitted successfully.", Run("click Continue"));
        Assert.Equal(("Leaderboards", "Bartholomew", "+4"), (Scene, Text("Name 1"), Text("Score 1")));
    }

    [Fact]
    public void J20_TheLeaderboardShowsNamesWithoutSuffixAndSignedScoresInBoardOrder()
    {
        // The leaderboard stub returns scores lowest first, so Abe at −3 leads and Cleo at +2
        // comes last.
        Post("Cleo", 2);
        Post("Abe", -3);
        Post("Bo", 0);
        Run("load Leaderboards");
        // The service stub adds "#" and four digits to each name, and the board shows it without
        // them; the fourth row stays empty.
        Assert.Equal(new[] { "Abe", "Bo", "Cleo", "" }, new[] { 1, 2, 3, 4 }.Select(i => Text("Name " + i)));
        // Positive scores show a "+" sign, while zero and negative scores show none.
        Assert.Equal(new[] { "-3", "0", "+2", "" }, new[] { 1, 2, 3, 4 }.Select(i => Text("Score " + i)));
    }

    [Fact]
    public void J21_LOnTheLeaderboardsWritesTheFiveSeedEntries()
    {
        // "Leaderboards Reset" has to appear in the printed output, and the seeds are read only
        // after a restart through Host.Start.
        Assert.Contains("Leaderboards Reset", Run("load Leaderboards", "key L"));
        Host.Start();
        Assert.Equal(new[] { "ABC", "DEF", "GHI", "JKL", "MNO" }, Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetString("Name" + i)));
        Assert.Equal(new[] { -5, -3, -2, 0, 1 }, Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetInt("Score" + i)));
    }

    [Fact]
    public void J22_LogsSpawnEveryFourSecondsSlideAndGoAfterSevenAndAHalf()
    {
        static string[] Logs(string shown) => shown.Split('\n').Where(l => l.StartsWith("  Log:")).ToArray();
        Run("load hole2");
        var first = Logs(Run("show")).Single();
        // The first log starts at x 3.08, and after 1 s it is at 7.08, so it slides at 4 units/s.
        Assert.Contains("(3.08, 0.25, 4.00)", first);
        Assert.Contains("(7.08, 0.25, 4.00)", Logs(Run("wait 1", "show")).Single());
        // At about 4.1 s a second log has spawned; at 7.6 s the first has gone, because logs last
        // 7.5 s.
        Assert.Equal(2, Logs(Run("wait 3.1", "show")).Length);
        Assert.Single(Logs(Run("wait 3.5", "show")));
    }

    [Fact]
    public void J23_TheWhaleTakesFourSecondsEachWayToTheOtherHeight()
    {
        // At 3.96 s the whale is at the top, y 0; it is then at −6 two seconds later and at −12
        // after four, so it moves 3 units/s.
        Run("load hole3", "wait 3.96");
        Near(new Vector3(4, 0, 5), Position("Whale"));
        Run("wait 2");
        Near(-6, Position("Whale").y);
        Run("wait 2");
        Near(-12, Position("Whale").y);
    }

    [Fact]
    public void J24_TheFanTurnsAboutForwardAndTheDoorAboutUpAtTheirSpeeds()
    {
        Run("load hole4");
        Quaternion fan = GameObject.Find("Fan").transform.rotation, door = GameObject.Find("Door").transform.rotation;
        Run("wait 1");
        var fanTurn = Quaternion.Inverse(fan) * GameObject.Find("Fan").transform.rotation;
        var doorTurn = Quaternion.Inverse(door) * GameObject.Find("Door").transform.rotation;
        // Each turn is measured by rotating a vector that is perpendicular to the axis: after 1 s
        // the fan has turned 90° about forward and the door 45° about up.
        Near(Quaternion.AngleAxis(90, Vector3.forward) * Vector3.up, fanTurn * Vector3.up);
        Near(Quaternion.AngleAxis(45, Vector3.up) * Vector3.forward, doorTurn * Vector3.forward);
    }

    [Fact]
    public void J25_TheFlagRisesNearTheBallSinksAfterAndFacesTheCamera()
    {
        Run("load hole1", "place Golf Ball 0 0.1 7", "wait 1");
        // With the ball 7 along z the flag is raised to 1.7; with the ball at 2 it is down at 0.5.
        Near(1.7f, Position("Flag").y);
        // Facing the camera here means the flag's forward is world back.
        Near(Vector3.back, GameObject.Find("Flag").transform.forward);
        Run("place Golf Ball 0 0.1 2", "wait 1");
        Near(0.5f, Position("Flag").y);
    }

    [Fact]
    public void J26_TheFreeLookTargetFollowsTheBall()
    {
        Run("load hole1", "place Golf Ball 1 0.1 3");
        // The follow target is checked right after the ball is placed, with no wait between.
        Near(Position("Golf Ball"), Position("Free Look Target"));
    }

    [Fact]
    public void J27_TheBowlingLaneTakesTheCamerasAndControlsAndReturnsTheBall()
    {
        // A one-second charge from (5, 0.1, 0) on hole5 sends the ball into the lane; after 0.5 s
        // the bowling camera replaces the free look, and camera switching, friction and putting
        // are all off.
        Run("load hole5", "place Golf Ball 5 0.1 0", "mouse down", "wait 1", "mouse up", "wait 0.5");
        Assert.NotNull(GameObject.Find("Bowling Camera"));
        Assert.Null(GameObject.Find("Free Look Camera"));
        Assert.Equal((false, false, false), (Find<CameraSwitcher>("Camera Controls").enabled, Find<FrictionScript>("Golf Ball Model").enabled, Putt.enabled));
        // After 1.7 s the lid's collider is back on and the placing camera shows.
        Run("wait 1.2");
        Assert.True(Find<BoxCollider>("Lid").enabled);
        Assert.NotNull(GameObject.Find("Placing Camera"));
        // Two seconds later the ball has been set down near (3, 1) on x and z, and the placing
        // camera is still shown until the next second.
        Run("wait 2");
        Near(3, Position("Golf Ball").x);
        Near(1, Position("Golf Ball").z, 0.05f);
        Assert.NotNull(GameObject.Find("Placing Camera"));
        Run("wait 1");
        Assert.Null(GameObject.Find("Placing Camera"));
        Assert.NotNull(GameObject.Find("Free Look Camera"));
        Assert.True(Find<CameraSwitcher>("Camera Controls").enabled && Find<FrictionScript>("Golf Ball Model").enabled);
        // A lane entered in the static view gives the static view back, with no putting.
        Host.Start();
        // Key C is pressed on release, so the lane is entered from the static view.
        Run("load hole5", "place Golf Ball 5 0.1 0", "mouse down", "wait 1", "mouse up", "key C");
        foreach (var wait in new[] { "wait 3.7", "wait 1" }) // left the lane, then cameras restored
        {
            Run(wait);
            Assert.Equal((false, true, false), (GameObject.Find("Free Look Camera") != null, GameObject.Find("Static Camera") != null, Putt.enabled));
        }
    }

    [Fact]
    public void J28_TheCatcherGlidesTheBallToItsCentreOnce()
    {
        Run("load hole5", "place Golf Ball 3.45 1 1.45");
        // The loop steps 0.02 s at a time, up to 50 times (1 s), until the catcher makes the ball
        // kinematic.
        for (int i = 0; i < 50 && !Ball.isKinematic; i++) Run("wait 0.02");
        var caught = Position("Golf Ball");
        Run("wait 0.02");
        Assert.True(Ball.isKinematic);
        // One 0.02 s step at that speed covers 0.2.
        Near(0.2f, (caught - Position("Golf Ball")).magnitude); // 10 units/s
        Run("wait 0.1");
        Near(new Vector3(3, 0.1f, 1), Position("Golf Ball"));
        Assert.False(Ball.isKinematic);
        // A second drop near the catcher is not caught, because the catch happens only once, so
        // the ball comes to rest where it falls.
        Run("place Golf Ball 3.3 1 1.3", "wait 1");
        Near(new Vector3(3.3f, 0.1f, 1.3f), Position("Golf Ball"));
    }
}
