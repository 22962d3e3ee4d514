// Console host standing in for the engine's loop: starts the scene, steps the frames and feeds the input a phone would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Drives the built scene from typed commands in place of a phone and a frame loop. The constructor
/// clears static singletons and store state left by an earlier host, points saves and network
/// reachability at the given values, and seeds the random generator. It then activates the roots
/// GameScene.Build returns and steps one frame. Execute splits each line with Words and turns it
/// into pointer, key, popup, network or focus input, stepping frames after each, or into a Show
/// printout. Press and Release share the pointer field, so a release lands where the last press or
/// click put it.
/// </summary>
public class GameHost
{
    // Full-screen UI a touch lands on when it is up, topmost first.
    static readonly string[] Covers = { "HideGameForTUPP", "NotificationMenu", "SM_OutsideButton" };
    /// <summary>
    /// Order in which Show prints menus; List also uses it to skip a nested menu, so SettingMenu
    /// and CreditMenu under MainMenu print under their own heading rather than twice.
    /// </summary>
    static readonly string[] Menus = { "HideGameForTUPP", "MainMenu", "SettingMenu", "CreditMenu", "GameMenu", "tutoMenu", "SaveMe", "EndGame", "SkinSelectMenu", "NotificationMenu" };
    bool quit;
    /// <summary>
    /// Last pointer position in screen pixels, reused by Release; the default is the midpoint of a
    /// 1080 by 1920 screen.
    /// </summary>
    Vector3 pointer = new Vector3(540, 960, 0);

    public GameHost(string saveFolder, bool online = true)
    {
        // Static state outlives a host in the same process, so singletons and the private store
        // and sign-in fields are cleared before a new scene is built; the reflection calls fail
        // with a null reference if those fields are renamed.
        Engine.Reset();
        ApplicationManager.instance = null;
        GameMenu.instance = null;
        SoundManager.instance = null;
        XMediateManager.Instance = null;
        typeof(InAppPurchasingManager).GetField("m_StoreController", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        typeof(InAppPurchasingManager).GetField("m_StoreExtensionProvider", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        typeof(GooglePlayManager).GetField("signedIn", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        // Saves go under the given folder, created first if absent.
        Directory.CreateDirectory(saveFolder);
        Application.persistentDataPath = saveFolder;
        Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        // A fixed seed makes UnityEngine.Random draws start the same on every run, so the same
        // commands replay the same way.
        UnityEngine.Random.InitState(1);
        // Roots are activated in the order Build returns them; Prefabs is not among them and stays
        // inactive.
        foreach (GameObject root in GameScene.Build())
        {
            root.SetActive(true);
        }
        Engine.Frame();
    }

    public bool Quit
    {
        get { return quit || Application.QuitRequested; }
    }

    public void Wait(float seconds)
    {
        // Frame count is seconds times the target frame rate, or 30 when none is set, rounded: 1.5
        // seconds at 30 gives 45 frames, and zero or negative seconds step none.
        for (int i = (int)Math.Round(seconds * (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30)); i > 0; i--)
        {
            Engine.Frame();
        }
    }

    // The n-th (1-based) active object of that name, UI objects first.
    public GameObject Find(string name, int n = 1)
    {
        // OrderBy is stable, so matches keep engine order within the UI and non-UI groups; n of 2
        // skips the first match, and past the last match the result is null.
        return Engine.Objects.Where(o => o.name == name && o.activeInHierarchy).OrderBy(o => o.transform is RectTransform ? 0 : 1).Skip(n - 1).FirstOrDefault();
    }

    public void Execute(string commandLine)
    {
        List<string> a = Words(commandLine);
        if (a.Count == 0)
        {
            return;
        }
        Console.WriteLine("> " + commandLine.Trim());
        // rest joins every word after the command, so a popup answer may hold spaces.
        string arg = a.Count > 1 ? a[1] : "", rest = string.Join(" ", a.Skip(1));
        bool side = arg == "left" || arg == "right", on = arg == "on";
        int n = 1;
        // While a popup is up, pointer and key commands are refused; popup, wait, net, focus, show
        // and quit still run.
        if (MNPopup.Showing != null && (a[0] == "click" || a[0] == "press" || a[0] == "tap" || a[0] == "key"))
        {
            Console.WriteLine("the popup is showing");
            return;
        }
        switch (a[0])
        {
            case "wait" when a.Count == 2 && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Wait(seconds);
                return;
            // The guard accepts two words, or three when the third parses as a count above zero;
            // click X 0 or click X two falls through to the usage line.
            case "click" when a.Count == 2 || a.Count == 3 && int.TryParse(a[2], out n) && n > 0:
                Click(arg, n);
                return;
            case "press" when side:
                Press(arg);
                return;
            case "release" when a.Count == 1:
                Release();
                return;
            case "tap" when side:
                Press(arg);
                Release();
                return;
            // Key names are matched against KeyCode ignoring case, so key escape and key Escape
            // are the same.
            case "key" when Enum.TryParse(arg, true, out KeyCode key):
                Input.PressKey(key);
                Engine.Frame();
                return;
            case "popup" when a.Count > 1:
                if (MNPopup.Showing == null)
                {
                    Console.WriteLine("no popup");
                    return;
                }
                // The answer is passed to the popup as typed, for example popup dismiss.
                MNPopup.Showing.Answer(rest);
                Engine.Frame();
                return;
            case "net" when on || arg == "off":
                Application.internetReachability = on ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                Engine.Frame();
                return;
            case "focus" when on || arg == "off":
                // focus off sends OnApplicationFocus(false) then OnApplicationPause(true); focus
                // on sends OnApplicationPause(false) then OnApplicationFocus(true), reversing both
                // order and values.
                Engine.Broadcast(on ? "OnApplicationPause" : "OnApplicationFocus", false);
                Engine.Broadcast(on ? "OnApplicationFocus" : "OnApplicationPause", true);
                Engine.Frame();
                return;
            case "show" when a.Count == 1:
                Show();
                return;
            case "quit":
                // Sends the same pair as focus off but steps no frame; the caller sees Quit turn
                // true.
                Engine.Broadcast("OnApplicationFocus", false);
                Engine.Broadcast("OnApplicationPause", true);
                quit = true;
                return;
        }
        // Reached when no case guard matched, including a known command with the wrong arguments.
        Console.WriteLine("usage: wait SECONDS | click NAME [N] | press left|right | release | tap left|right | key NAME | popup ACTION|dismiss | net on|off | focus on|off | show | quit");
    }

    /// <summary>
    /// Splits on whitespace outside double quotes; quotes toggle grouping and are dropped, so click
    /// "Play Button" yields two words and "" yields an empty word. The appended space flushes the
    /// last word.
    /// </summary>
    static List<string> Words(string line)
    {
        List<string> words = new List<string>();
        string word = null;
        bool quoted = false;
        foreach (char c in line + " ")
        {
            if (c == '"')
            {
                quoted = !quoted;
                // An opening quote starts a word even when nothing follows before the closing
                // quote.
                word = word ?? "";
            }
            else if (char.IsWhiteSpace(c) && !quoted)
            {
                if (word != null)
                {
                    words.Add(word);
                }
                word = null;
            }
            else
            {
                word += c;
            }
        }
        return words;
    }

    void Click(string name, int n)
    {
        GameObject target = Find(name, n);
        if (target == null)
        {
            Console.WriteLine("no active " + name);
            return;
        }
        Click(target);
    }

    // Presses the target for a frame; its click comes with the release, as in the engine.
    public void Click(GameObject target)
    {
        // Every click presses at the midpoint, marked as over UI, whatever the target's position.
        Input.SetPointer(true, pointer = new Vector3(540, 960, 0), true);
        EventSystem.SimulatePointerDown(target);
        Engine.Frame();
        Input.SetPointer(false, pointer, true);
        EventSystem.SimulatePointerClick(target);
        Engine.Frame();
    }

    void Press(string side)
    {
        // The first active cover in Covers order takes the touch; with none, the press is marked
        // off UI and reaches the game.
        GameObject cover = Covers.Select(c => Find(c)).FirstOrDefault(g => g != null);
        // Left presses at x 270 and right at 810, the quarter points of a 1080-wide screen.
        Input.SetPointer(true, pointer = new Vector3(side == "left" ? 270 : 810, 960, 0), cover != null);
        if (cover != null)
        {
            EventSystem.SimulatePointerDown(cover);
        }
        Engine.Frame();
    }

    void Release()
    {
        // Releases at the last pressed spot, keeping the over-UI flag the input currently reports.
        Input.SetPointer(false, pointer, Input.PointerOverUI);
        Engine.Frame();
    }

    // Prints the screen: each active menu with its texts, buttons and partial fills, then the world, then OnGUI.
    public void Show()
    {
        GameObject[] all = Engine.Objects.ToArray();
        foreach (string menu in Menus)
        {
            // Only the UI object counts as the menu; it is found even when inactive but printed
            // only if active in the hierarchy.
            GameObject g = all.FirstOrDefault(o => o.name == menu && o.transform is RectTransform);
            if (g != null && g.activeInHierarchy)
            {
                Console.WriteLine("[" + menu + "]");
                List(g.transform);
            }
        }
        if (Find("BannerAd") != null)
        {
            Console.WriteLine("[BannerAd]");
        }
        // Only objects active in the hierarchy at the snapshot feed the world summary.
        World(all.Where(o => o.activeInHierarchy).ToArray());
        // OnGUI handlers print their own output after the summary.
        Engine.Broadcast("OnGUI");
    }

    /// <summary>
    /// Walks children depth-first; an inactive child is skipped with its whole subtree, and a
    /// nested menu is left for its own heading.
    /// </summary>
    void List(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject g = parent.GetChild(i).gameObject;
            if (!g.activeSelf || Menus.Contains(g.name))
            {
                continue;
            }
            Text text = g.GetComponent<Text>();
            Image image = g.GetComponent<Image>();
            Selectable s = g.GetComponent<Selectable>();
            if (s != null)
            {
                // Toggles print on or off and other selectables print button, with disabled added
                // when not interactable: GM_FXToggle [on].
                Console.WriteLine("  " + g.name + " [" + (s is Toggle t ? (t.isOn ? "on" : "off") : "button") + (s.interactable ? "]" : ", disabled]"));
            }
            else if (text != null && text.text != "")
            {
                Console.WriteLine("  " + g.name + ": " + text.text);
            }
            else if (image != null && image.enabled && (image.fillAmount < 1f || image.sprite != null && image.sprite.name != "Blank"))
            {
                // Images print only when enabled and either partly filled or showing a sprite
                // other than the Blank placeholder; a half-filled bar prints as JetPackSlider fill
                // 0.5.
                Console.WriteLine("  " + g.name + (image.sprite != null && image.sprite.name != "Blank" ? " <" + image.sprite.name + ">" : "") + (image.fillAmount < 1f ? " fill " + F(image.fillAmount) : ""));
            }
            // Children are walked even when the parent printed nothing, so texts inside buttons
            // still appear.
            List(g.transform);
        }
    }

    void World(GameObject[] live)
    {
        ApplicationManager am = ApplicationManager.instance;
        PlayerManager p = am == null ? null : am.PlayerScript;
        // Before the game places the craft there is nothing to report.
        if (p == null)
        {
            Console.WriteLine("craft: not placed yet");
            return;
        }
        Vector3 at = p.transform.position;
        // Game over outranks pause, pause outranks running; otherwise the game is at the menu.
        string state = am.GameIsOver ? "over" : am.PauseOn ? "paused" : am.GameOn ? "run" : "menu";
        Console.WriteLine("craft " + V(at) + (p.Orbiting ? " orbiting" : " flying") + " speed " + F(p.MovementSpeedActual) + " | " + state + " | score " + am.ScoreActual.ToString("F0", CultureInfo.InvariantCulture)
            + " best " + am.ScoreBest.ToString("F0", CultureInfo.InvariantCulture) + " | fuel " + F(am.JetPackSlider.fillAmount) + " | crystals " + am.SoftCurrency + " | zone y " + F(am.DeathZoneScript.transform.position.y));
        Console.WriteLine("camera " + V(am.CameraManagerScript.transform.position) + " sky " + V(am.SkyManagerScript.transform.position));
        // Planets, beacons included, sorted by distance from the craft.
        List<PlanetManager> planets = live.Select(o => o.GetComponent<PlanetManager>()).Where(x => x != null).OrderBy(x => Vector3.Distance(x.transform.position, at)).ToList();
        Func<Type, int> count = t => live.Count(o => o.GetComponent(t) != null);
        Console.WriteLine("planets " + planets.Count(x => !x.IsBeacon) + " beacons " + planets.Count(x => x.IsBeacon) + " stars " + count(typeof(CollectibleManager)) + " fuel " + count(typeof(FuelManager))
            + " crystals " + count(typeof(CurrencyManager)) + " meteors " + count(typeof(MeteorManager)));
        // Prints the closest plain planet and the closest beacon, each only if one exists.
        foreach (PlanetManager near in new[] { planets.FirstOrDefault(x => !x.IsBeacon), planets.FirstOrDefault(x => x.IsBeacon) })
        {
            if (near != null)
            {
                Console.WriteLine("nearest " + (near.IsBeacon ? "beacon " : "planet ") + V(near.transform.position) + " size " + F(near.Size) + " distance " + F(Vector3.Distance(near.transform.position, at)));
            }
        }
    }

    static string F(float v)
    {
        // Up to two decimals with a dot: 2 prints 2, 1.5 prints 1.5, 0.333 prints 0.33.
        return v.ToString("0.##", CultureInfo.InvariantCulture);
    }

    static string V(Vector3 v)
    {
        // Only x and y are printed; depth is left out.
        return "(" + F(v.x) + ", " + F(v.y) + ")";
    }
}
