// The build list of ../shared/JOBS.md: each scene laid out in code with the objects, components and
// field values that its scripts expect, private serialized fields set as the editor's serializer would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// Each layout method runs inside Engine.Load while loading is set, so Wake returns early and
/// components added here get Awake and OnEnable only after the whole scene is built.
/// </summary>
static class Scenes
{
    // The par of hole1 to hole9; they add up to 30.
    static readonly int[] pars = { 3, 3, 4, 3, 4, 3, 3, 4, 3 };
    /// <summary>
    /// Parsed once per program and reused by every later hole load; Engine.Reset does not clear it.
    /// </summary>
    static InputActionAsset controls;

    /// <summary>
    /// The order here is the build index: Title Screen 0, hole1 to hole9 at 1 to 9, End Screen 10,
    /// Leaderboards 11, Settings 12; Start loads index 0.
    /// </summary>
    public static void Register()
    {
        Engine.scenes.Add(("Title Screen", Title));
        for (int n = 1; n <= 9; n++)
        {
            // A copy per pass: the lambdas would otherwise share n, see 10 after the loop, and
            // index pars out of range.
            int hole = n;
            Engine.scenes.Add(("hole" + n, () => Hole(hole)));
        }
        Engine.scenes.Add(("End Screen", End));
        Engine.scenes.Add(("Leaderboards", Leaderboards));
        Engine.scenes.Add(("Settings", Settings));
    }

    static GameObject Obj(string name, Vector3 at = default, Transform parent = null, string tag = "Untagged")
    {
        // Position is set after the parent, so at is local to the parent when one is given.
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        g.transform.localPosition = at;
        return g;
    }

    // Adds a component and sets its fields by name: name, value, name, value...
    static T Add<T>(GameObject g, params object[] fields) where T : Component, new()
    {
        // Fields come in name and value pairs, each set by reflection on T at any access level; a
        // misspelt name leaves GetField null and throws, and a private field declared on a base
        // class of T is not found.
        var c = g.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, fields[i + 1]);
        return c;
    }

    static TextMeshProUGUI Label(string name, string text = "", Transform parent = null, float alpha = 1) =>
        Add<TextMeshProUGUI>(Obj(name, parent: parent), "text", text, "color", new Color(1, 1, 1, alpha));

    static Button MakeButton(string name, Transform parent = null) => Add<Button>(Obj(name, parent: parent));

    static Button SceneButton(string name, string scene)
    {
        var button = MakeButton(name);
        var changer = Add<UISceneChanger>(button.gameObject);
        // The scene name is captured per button and passed at click time to the UISceneChanger on
        // the same object.
        button.onClick.AddListener(() => changer.ChangeScene(scene));
        return button;
    }

    static BoxCollider Box(string name, Vector3 at, Vector3 size, bool trigger = false) =>
        Add<BoxCollider>(Obj(name, at), "size", size, "isTrigger", trigger);

    // The sliders, labels and return button that SettingsScript and PauseManager share by field name.
    static object[] SettingsFields(Transform parent)
    {
        var fields = new List<object>();
        // For volume, fov and sensitivity this adds volumeSlider with a slider named Volume and
        // volumeLabel with a label named Volume Label, and so on, then settingsReturnButton; the
        // same names serve both scripts that take them.
        foreach (var (field, shown) in new[] { ("volume", "Volume"), ("fov", "FOV"), ("sensitivity", "Sensitivity") })
            fields.AddRange(new object[] { field + "Slider", Add<Slider>(Obj(shown, parent: parent)), field + "Label", Label(shown + " Label", parent: parent) });
        return fields.Concat(new object[] { "settingsReturnButton", MakeButton("Return", parent) }).ToArray();
    }

    static void Title()
    {
        var music = Obj("Music");
        // Both sources sit on Music with playOnAwake off, and MusicManager gets that object itself
        // as audioManager.
        var track1 = Add<AudioSource>(music, "clip", new AudioClip { name = "track1" }, "playOnAwake", false);
        var track2 = Add<AudioSource>(music, "clip", new AudioClip { name = "track2" }, "playOnAwake", false);
        Add<MusicManager>(music, "track1", track1, "track2", track2, "audioManager", music);
        var title = Obj("Title");
        Add<ResetMusic>(title);
        Add<VolumeSave>(title);
        Add<CursorFix>(title);
        var board = Obj("Scoreboard");
        // Ten labels reading -: Hole 1 to Hole 9, then Total as the tenth; the board is hidden
        // only after they exist under it.
        var labels = Enumerable.Range(1, 10).Select(i => Label(i < 10 ? "Hole " + i : "Total", "-", board.transform)).ToArray();
        board.SetActive(false);
        Add<ScoreManager>(Obj("Score Manager"), "holeStrokesText", labels, "scoreboard", board);
        var play = MakeButton("Play");
        Add<PlayGame>(play.gameObject, "playButton", play);
        var quit = MakeButton("Quit");
        Add<QuitGameScript>(quit.gameObject, "quitButton", quit);
        // ButtonSFX gets all four title buttons, Settings and Leaderboards among them.
        var buttons = new List<Button> { play, quit, SceneButton("Settings", "Settings"), SceneButton("Leaderboards", "Leaderboards") };
        Add<ButtonSFX>(Obj("Button SFX"), "buttons", buttons, "highlightSound", new AudioClip { name = "highlight" });
    }

    // Every hole: ground from z -2 to 11 with a 0.3 wide cup at z 8.5, the tee at the origin.
    static void Hole(int n)
    {
        // Tops at y 0: Tee Ground spans z -2 to 8.35, Far Ground 8.65 to 11, and the two side
        // strips x -8 to -0.15 and 0.15 to 8 over z 8.35 to 8.65, which leaves a 0.3 square gap
        // around x 0, z 8.5.
        foreach (var (name, x, z, width, depth) in new[] { ("Tee Ground", 0, 3.175f, 16, 10.35f), ("Far Ground", 0, 9.825f, 16, 2.35f),
            ("Left Ground", -4.075f, 8.5f, 7.85f, 0.3f), ("Right Ground", 4.075f, 8.5f, 7.85f, 0.3f) })
            Box(name, new Vector3(x, -0.5f, z), new Vector3(width, 1, depth));
        var bar = Add<Image>(Obj("Power Bar"), "fillAmount", 0f);
        var strokes = Label("Strokes", "0");
        // Score and out-of-bounds texts start fully transparent.
        var scoreText = Label("Score Text", alpha: 0);
        var oobText = Label("OOB Text", alpha: 0);

        var camera = Obj("Main Camera", new Vector3(0, 2, -4), tag: "MainCamera");
        // From (0, 2, -4) the direction (0, -2, 12.5) reaches (0, 0, 8.5), so the camera looks
        // straight at the cup.
        camera.transform.rotation = Quaternion.LookRotation(new Vector3(0, -2, 12.5f));
        Add<Camera>(camera);
        // Orbits take height then radius: top 4.5 and 1.75, middle 2.5 and 3, bottom 0.4 and 1.3;
        // the lens starts at a field of view of 60.
        var freeLook = Add<CinemachineFreeLook>(Obj("Free Look Camera", tag: "FreeLookCameraTag"), "m_Lens", new LensSettings { FieldOfView = 60 },
            "m_Orbits", new CinemachineFreeLook.Orbit[] { new(4.5f, 1.75f), new(2.5f, 3), new(0.4f, 1.3f) });
        var staticCamera = Add<CinemachineVirtualCamera>(Obj("Static Camera", tag: "StaticCameraTag"));

        // Starting 0.1 up, the ball of radius 0.1 rests on the ground's top at y 0.
        var ball = Obj("Golf Ball", new Vector3(0, 0.1f, 0));
        var body = Add<Rigidbody>(ball, "mass", 3f, "drag", 1f);
        Add<SphereCollider>(ball, "radius", 0.1f);
        // The putting, out-of-bounds and friction scripts live on a child, so OOBScript is handed
        // the ball's Rigidbody explicitly.
        var model = Obj("Golf Ball Model", parent: ball.transform);
        var putt = Add<PuttScript>(model, "powerBarGradient", bar, "shotText", strokes);
        Add<OOBScript>(model, "rb", body, "oobText", oobText);
        var friction = Add<FrictionScript>(model);

        // The cup's floor lies 0.12 below the ground; the hole's own point is where a ball rests on it.
        var hole = Obj("Hole", new Vector3(0, -0.02f, 8.5f));
        // Relative to the hole at y -0.02 the box is centred at -0.17 and 0.1 thick, so its top is
        // the cup floor at -0.12; at 4 by 4 it also reaches under the ground around the cup.
        Add<BoxCollider>(hole, "center", new Vector3(0, -0.15f, 0), "size", new Vector3(4, 0.1f, 4));
        // pars is zero-based: hole3 gets pars[2], which is 4.
        Add<Hole>(hole, "puttScript", putt, "player", ball, "par", pars[n - 1], "scoreText", scoreText);
        // Local to the hole, so the flag stands at world y 0.5.
        var flag = Obj("Flag", new Vector3(0, 0.52f, 0), hole.transform);
        Add<FlagFloats>(flag, "flag", flag.transform, "player", ball.transform);
        Add<FlagRotation>(flag);

        var cameraControls = Obj("Camera Controls");
        // Read from CameraControls.inputactions beside the program's binaries the first time any
        // hole loads.
        controls ??= InputActionAsset.FromJson(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "CameraControls.inputactions")));
        var switcher = Add<CameraSwitcher>(cameraControls, "inputProvider", controls, "puttScript", putt);
        var look = Add<FreeLookMouseControl>(cameraControls, "freeLook", freeLook);
        var zoom = Add<Player_Camera_Zoom_Control>(cameraControls, "freeLook", freeLook);
        // DirectionIndicator and HolePull go on the ball itself; field names must match the
        // scripts exactly, capitals included, as with PlayerCamera.
        Add<DirectionIndicator>(ball, "ball", ball, "PlayerCamera", camera, "cameraSwitcher", switcher);
        Add<HolePull>(ball, "hole", hole.transform);
        Add<FollowBallPosition>(Obj("Free Look Target"), "ball", ball.transform);

        var menu = Obj("Pause Menu");
        var settingsBox = Obj("Settings Box", parent: menu.transform);
        var dialog = Obj("Quit Dialog", parent: menu.transform);
        // PauseManager takes the menu's buttons plus the shared settings widgets, which are built
        // under Settings Box, the object its settingsBox field names.
        Add<PauseManager>(Obj("Pause Manager"), new object[] { "freeLookMouseControl", look, "cameraSwitcher", switcher,
            "player_Camera_Zoom_Control", zoom, "puttScript", putt, "pauseMenuUI", menu, "confirmationDialog", dialog, "settingsBox", settingsBox,
            "resumeButton", MakeButton("Resume", menu.transform), "settingsButton", MakeButton("Settings", menu.transform),
            "quitButton", MakeButton("Quit", menu.transform), "quitYesButton", MakeButton("Yes", dialog.transform),
            "quitNoButton", MakeButton("No", dialog.transform) }.Concat(SettingsFields(settingsBox.transform)).ToArray());
        // Hidden once everything under them exists: the settings box and dialog first, then the
        // menu, so the whole pause menu starts inactive.
        settingsBox.SetActive(false);
        dialog.SetActive(false);
        menu.SetActive(false);
        Add<EventSystem>(Obj("EventSystem"));
        // Only the first hole gets a ScoreWipe.
        if (n == 1) Add<ScoreWipe>(Obj("Score Wipe"));

        // One kind of obstacle a hole, beside the line from the tee to the cup.
        if (n == 2)
        {
            var log = Obj("Log");
            Add<Rigidbody>(log);
            Add<BoxCollider>(log, "size", new Vector3(0.5f, 0.5f, 2));
            Engine.objects.Remove(log); // a prefab: an asset, not an object of the scene
            // The spawner gets the detached log and a spawn point at (3, 0.25, 4), beside the
            // straight line from tee to cup.
            Add<LogSpawnManager>(Obj("Log Spawner"), "logPrefab", log, "spawnPoint", Obj("Log Spawn Point", new Vector3(3, 0.25f, 4)).transform);
        }
        if (n == 3) Add<MoveWhale>(Obj("Whale", new Vector3(4, 0, 5)));
        if (n == 4)
        {
            // The fan turns at 90 and the door at 45, in the scripts' own units.
            Add<FanRotation>(Obj("Fan", new Vector3(-3, 1, 4)), "rotationSpeed", 90f);
            Add<DoorRotation>(Obj("Door", new Vector3(3, 0.5f, 6)), "rotationSpeed", 45f);
        }
        if (n == 5) Bowling(ball, freeLook, staticCamera, switcher, friction, putt);
    }

    // The lane runs from z 2 to 11 at x 5; its return spawn drops the ball into the catcher beside the tee.
    static void Bowling(GameObject ball, CinemachineFreeLook freeLook, CinemachineVirtualCamera staticCamera, CameraSwitcher switcher, FrictionScript friction, PuttScript putt)
    {
        // Priority 1 is below the default 10 that Static Camera keeps; both of these cameras start
        // inactive.
        var bowlingCam = Add<CinemachineVirtualCamera>(Obj("Bowling Camera"), "Priority", 1);
        var placeCam = Add<CinemachineVirtualCamera>(Obj("Placing Camera"), "Priority", 1);
        bowlingCam.gameObject.SetActive(false);
        placeCam.gameObject.SetActive(false);
        // Name and value pairs given to both BowlingTrigger and TeleportOnCollision, the latter
        // with two more.
        var shared = new object[] { "player", ball, "bowlingCam", bowlingCam, "freeLookCamera", freeLook, "staticCamera", staticCamera,
            "cameraSwitcher", switcher, "frictionScript", friction, "puttScript", putt };
        // A trigger over x 4 to 6, z 2 to 11 and y 0 to 1.
        Add<BowlingTrigger>(Box("Bowling Lane", new Vector3(5, 0.5f, 6.5f), new Vector3(2, 1, 9), true).gameObject, shared);
        // The lid's collider starts off, so the ball passes it; the Lid Trigger at z 6.9 to 7.1,
        // just before it, is handed the lid object.
        var lid = Box("Lid", new Vector3(5, 0.5f, 7.5f), new Vector3(2, 1, 0.1f));
        lid.enabled = false;
        Add<BowlingMachineLid>(Box("Lid Trigger", new Vector3(5, 0.5f, 7), new Vector3(2, 1, 0.2f), true).gameObject, "player", ball, "lid", lid.gameObject);
        // A solid block across the lane at z 8 to 8.5; Return Spawn at (3, 1, 1) sits 1 above the
        // catcher's centre.
        Add<TeleportOnCollision>(Box("End Block", new Vector3(5, 0.5f, 8.25f), new Vector3(2, 1, 0.5f)).gameObject,
            shared.Concat(new object[] { "spawnObject", Obj("Return Spawn", new Vector3(3, 1, 1)), "placeCam", placeCam }).ToArray());
        // A trigger box from y -0.1 to 0.3 at the return spot, handed the ball.
        Add<SteadyBall>(Box("Catcher", new Vector3(3, 0.1f, 1), new Vector3(1, 0.4f, 1), true).gameObject, "player", ball);
    }

    static void End()
    {
        var screen = Obj("End Screen");
        var field = Add<TMP_InputField>(Obj("Name Field"));
        var next = MakeButton("Continue");
        // The completion text starts with the placeholder (REP).
        Add<EndGameScript>(screen, "completionText", Label("Completion Text", "Your score: (REP)"), "playerNameInput", field, "continueButton", next);
        // The same name field and Continue button are shared by EndGameScript, InputController and
        // PlayerNameStorage.
        Add<InputController>(screen, "mainInputField", field, "continueButton", next);
        Add<PlayerNameStorage>(screen, "playerNameInput", field);
        Add<CursorFix>(screen);
    }

    static void Leaderboards()
    {
        var board = Obj("Leaderboard");
        // Five rows, each a name label and a score label at the same index.
        Add<UpdateLeaderboardUI>(board, "nameTexts", Enumerable.Range(1, 5).Select(i => Label("Name " + i)).ToArray(),
            "scoreTexts", Enumerable.Range(1, 5).Select(i => Label("Score " + i)).ToArray());
        Add<ResetScoreScript>(board);
        Add<CursorFix>(board);
        SceneButton("Back", "Title Screen");
    }

    static void Settings()
    {
        var screen = Obj("Settings Screen");
        // The same field names as the pause menu's settings, here built under the screen itself.
        Add<SettingsScript>(screen, SettingsFields(screen.transform));
        Add<CursorFix>(screen);
    }
}
