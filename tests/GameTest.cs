/*
 * Base class for the game tests. Each instance gets its own temporary save folder, captures
 * console output for assertions, and restores the console and the culture when disposed. Start
 * builds a GameHost on that folder and optionally accepts the terms popup. The helpers then drive
 * the host with text commands, reach private fields through reflection, and move the death zone or
 * world items onto the craft. Test parallelism is off for the assembly because the tests share
 * static state such as the console, the culture and the ApplicationManager instance.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the host's scene in a fresh save folder and gives the tests a hold on the game.
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// There is one folder per test instance. Start can be called more than once in a test, and
    /// each call reopens the same save, which is how tests check what was saved.
    /// </summary>
    protected readonly string Folder = Path.Combine(Path.GetTempPath(), "arcade-test-" + Guid.NewGuid().ToString("N"));
    protected GameHost Host;
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly CultureInfo culture = CultureInfo.CurrentCulture;

    protected GameTest()
    {
        // Output is captured from construction on, so Printed holds every line printed during the
        // test, across all hosts it started.
        Console.SetOut(output);
    }

    protected ApplicationManager App { get { return ApplicationManager.instance; } }
    protected UiManager Ui { get { return App.UiManagerScript; } }
    protected ShopManager Shop { get { return App.ShopManagerScript; } }
    protected PlayerManager Player { get { return App.PlayerScript; } }
    protected string Printed { get { return output.ToString(); } }
    protected string BackupFile { get { return Path.Combine(Folder, "Backup.dat"); } }

    protected void Start(bool acceptTerms = true, bool online = true)
    {
        // This is cleared first so that a popup left by an earlier host is not taken for one shown
        // by this start.
        MNPopup.Showing = null;
        Host = new GameHost(Folder, online);
        if (acceptTerms && MNPopup.Showing != null)
        {
            Host.Execute("popup Ok");
        }
        Host.Wait(1);
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Execute(command);
        }
    }

    protected void Click(Component target)
    {
        Host.Click(target.gameObject);
    }

    protected static float Volume(string vcaPath)
    {
        float volume;
        FMODUnity.RuntimeManager.GetVCA(vcaPath).getVolume(out volume);
        return volume;
    }

    protected bool Active(string name)
    {
        return Host.Find(name) != null;
    }

    protected static object Get(object target, string field)
    {
        return Member(target, field).GetValue(target);
    }

    protected static void Set(object target, string field, object value)
    {
        Member(target, field).SetValue(target, value);
    }

    protected static object Call(object target, string method, params object[] args)
    {
        // Looking up by name alone throws AmbiguousMatchException when the name is overloaded. It
        // also doesn't find private methods that are declared on a base class.
        return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
    }

    static FieldInfo Member(object target, string field)
    {
        // The loop walks up the base types because GetField doesn't return private fields declared
        // on a base class.
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null)
            {
                return f;
            }
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    // A live world object with that tag, moved onto the craft so that the next frame picks it up.
    protected GameObject BringToCraft(string tag)
    {
        GameObject item = Engine.Objects.First(o => o.activeInHierarchy && o.tag == tag);
        item.transform.position = Player.transform.position;
        return item;
    }

    protected void PlayFor(float seconds)
    {
        Run("click MM_PlayButton");
        Host.Wait(seconds);
    }

    // Puts the top of the death zone just above the craft.
    protected void ZoneCatchesCraft()
    {
        App.DeathZoneScript.transform.position = Player.transform.position + Vector3.up;
        // One frame lets the game react to the zone before the caller asserts.
        Engine.Frame();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        CultureInfo.CurrentCulture = culture;
        try
        {
            // An IOException while deleting, for example a file still open, is swallowed so that
            // cleanup doesn't fail the test.
            Directory.Delete(Folder, true);
        }
        catch (IOException)
        {
        }
    }
}
