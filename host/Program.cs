// The host: does the engine's part for the game's scripts. It registers the build list, starts on
// Title Screen, runs the typed commands of ../shared/JOBS.md one a line and prints what a player sees.
using System;
using System.Globalization;
using System.Linq;
using Cinemachine;
using TMPro;
using Unity.Services.Authentication;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Numbers typed and printed by the host always use a dot as the decimal separator, whatever
    /// the machine's culture.
    /// </summary>
    static readonly CultureInfo invariant = CultureInfo.InvariantCulture;

    public static void Main()
    {
        Start();
        // Reads until input ends or a script has called Application.Quit; blank lines are skipped
        // without running a frame.
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
            if (line.Trim() != "") Run(line);
    }

    // A new run of the program: a clean engine, a new player, and Title Screen loaded.
    public static void Start()
    {
        // Makes interpolated floats, in Show and in the scripts' own text, print the invariant
        // way, so 1.5 never shows as 1,5.
        CultureInfo.CurrentCulture = invariant;
        Engine.Reset();
        AuthenticationService.Instance = new AuthenticationService();
        // Engine.Reset leaves the build list alone, so a second Start skips Register rather than
        // appending all thirteen scenes again.
        if (Engine.scenes.Count == 0) Scenes.Register();
        // LoadScene only records the index; the Step that follows does the load and runs the first
        // frame of Title Screen.
        SceneManager.LoadScene(0);
        Engine.Step();
    }

    // Runs one typed command; each action is followed by one frame.
    public static void Run(string line)
    {
        var words = line.Trim().Split(' ', 2);
        string verb = words[0], rest = words.Length > 1 ? words[1].Trim() : "";
        // Every command is looked up, even those with no object: for "type Name Field Ann Lee" the
        // target is Name Field and the argument Ann Lee.
        var (target, argument) = Find(rest);
        try
        {
            switch (verb)
            {
                case "load": SceneManager.LoadScene(rest); break;
                // Key names match ignoring case, so "key escape" works; an unknown name throws
                // ArgumentException, reported below, and Input.Clear at the frame's end makes each
                // key a one-frame press.
                case "key": Input.keys.Add(Enum.Parse<KeyCode>(rest, true)); break;
                // "mouse" with any other word falls through to the unknown-command reply.
                case "mouse" when rest is "down" or "up":
                    if (rest == "down") Input.down = true;
                    else Input.up = true;
                    break;
                case "look":
                    // "look 3 -1" sets Mouse X to 3 and Mouse Y to -1 for the coming frame only.
                    Input.axes["Mouse X"] = Number(rest, 0);
                    Input.axes["Mouse Y"] = Number(rest, 1);
                    break;
                case "scroll": Input.axes["Mouse ScrollWheel"] = Number(rest, 0); break;
                case "wait":
                    // Seconds become a rounded count of fixed steps: "wait 0.5" runs 25 frames; it
                    // stops early on quit and returns, so no extra frame follows.
                    for (int n = (int)MathF.Round(Number(rest, 0) / Time.fixedDeltaTime); n > 0 && !Engine.quit; n--) Engine.Step();
                    return;
                case "prefs":
                    // Lists the prefs held in memory, saved or not, sorted by key; like show, it
                    // runs no frame.
                    foreach (var p in PlayerPrefs.data.OrderBy(p => p.Key)) Console.WriteLine($"pref {p.Key} = {p.Value}");
                    return;
                case "show" when rest == "": Show(null); return;
                // Case order matters: bare show is taken first, then every object verb with no
                // target stops here, so the cases below can use target without a null check.
                case "show" or "click" or "hover" or "type" or "slide" or "place" when target == null:
                    Console.WriteLine("no such object here: " + rest);
                    return;
                case "show": Show(target); return;
                case "click":
                    var button = target.GetComponent<Button>();
                    // A hidden or non-interactable button is ignored silently, yet the frame still
                    // runs.
                    if (button != null && target.activeInHierarchy && button.interactable) button.onClick.Invoke();
                    break;
                case "hover": target.GetComponent<EventTrigger>()?.OnPointerEnter(new PointerEventData()); break;
                case "type":
                    // Appends one character at a time, each a separate assignment to text; an
                    // object without an input field throws NullReferenceException, caught below.
                    foreach (char c in argument) target.GetComponent<TMP_InputField>().text += c;
                    break;
                case "slide": target.GetComponent<Slider>().value = Number(argument, 0); break;
                case "place": target.transform.position = new Vector3(Number(argument, 0), Number(argument, 1), Number(argument, 2)); break;
                default: Console.WriteLine("unknown command: " + line); return;
            }
        }
        catch (Exception e) when (e is FormatException or IndexOutOfRangeException or ArgumentException or NullReferenceException)
        {
            Console.WriteLine("can't do that: " + line);
            return;
        }
        if (!Engine.quit) Engine.Step();
    }

    /// <summary>
    /// Empty entries are dropped, so extra spaces don't shift the index: Number("2  -3", 1) is -3.
    /// </summary>
    static float Number(string text, int index) => float.Parse(text.Split(' ', StringSplitOptions.RemoveEmptyEntries)[index], invariant);

    // The longest leading words that name an object in the scene, the shown one first, and the words after.
    static (GameObject, string) Find(string text)
    {
        // Tries the longest run of leading words first: for "Golf Ball Model 1" it tests all four
        // words, then Golf Ball Model, which matches and leaves 1.
        var words = text.Split(' ');
        for (int k = words.Length; k > 0; k--)
        {
            string name = string.Join(' ', words[..k]);
            // Among same-named objects an active one wins, since false sorts before true; ties
            // keep list order.
            var found = Engine.objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
            if (found != null) return (found, string.Join(' ', words[k..]));
        }
        return (null, text);
    }

    static void Show(GameObject only)
    {
        if (only == null)
            Console.WriteLine($"scene {SceneManager.GetActiveScene().name}, time {Time.time:0.00} s, time scale {Time.timeScale}, volume {AudioListener.volume:0.##}, cursor {(Cursor.visible ? "shown" : "hidden")}");
        else
            Console.WriteLine($"{only.name} at {only.transform.position}, rotation {only.transform.rotation}{(only.activeInHierarchy ? "" : ", hidden")}");
        // A named object is listed even when hidden; the whole-scene view lists only active
        // objects.
        foreach (var g in only != null ? new[] { only } : Engine.objects.Where(g => g.activeInHierarchy).ToArray())
            foreach (var c in g.components)
                if (Describe(c) is string s) Console.WriteLine($"  {g.name}: {s}");
    }

    /// <summary>
    /// The first matching arm wins, so a type fitting an earlier arm never reaches a later one;
    /// components with no arm, and lines with no points, print nothing.
    /// </summary>
    static string Describe(Component c) => c switch
    {
        TextMeshProUGUI t => $"text \"{t.text}\", alpha {t.color.a:0.##}",
        TMP_InputField f => $"input \"{f.text}\"",
        Button b => b.interactable ? "button" : "button (off)",
        Slider s => $"slider {s.value:0.##} in {s.minValue:0.##}..{s.maxValue:0.##}",
        Image i => $"bar {i.fillAmount:0.00}",
        CinemachineVirtualCamera v => $"live camera, priority {v.Priority}",
        CinemachineFreeLook f => $"live free-look camera, fov {f.m_Lens.FieldOfView:0.#}, axes {f.m_XAxis.Value:0.##} / {f.m_YAxis.Value:0.##}, orbit radii {string.Join(" ", f.m_Orbits.Select(o => o.m_Radius.ToString("0.##")))}",
        Rigidbody r => $"at {r.transform.position}, speed {r.velocity.magnitude:0.00}{(r.isKinematic ? ", kinematic" : "")}",
        LineRenderer l when l.positionCount > 0 => $"line of {l.positionCount} points from {l.GetPosition(0)} to {l.GetPosition(l.positionCount - 1)}",
        _ => null,
    };
}
