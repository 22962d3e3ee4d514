// Stand-in for the native dialog plugin: a popup printed to the console that waits for the host's answer.
using System;
using System.Collections.Generic;

public class MNPopup
{
    public static MNPopup Showing;
    readonly string title;
    readonly string message;
    readonly List<(string name, Action action)> actions = new List<(string name, Action action)>();
    Action dismissed;

    public MNPopup(string title, string message)
    {
        this.title = title;
        this.message = message;
    }

    public void AddAction(string title, Action callback)
    {
        actions.Add((title, callback));
    }

    public void AddDismissListener(Action callback)
    {
        dismissed = callback;
    }

    /// <summary>
    /// Nothing appears on screen as with the native plugin: the popup is printed and stays in
    /// Showing until Answer picks an action by name or "dismiss".
    /// </summary>
    public void Show()
    {
        Showing = this;
        Console.WriteLine("[Popup] " + title + ": " + message);
        Console.WriteLine("[Popup] actions: " + string.Join(" | ", actions.ConvertAll(a => a.name)) + " | dismiss");
    }

    public bool Answer(string actionOrDismiss)
    {
        Action callback = actionOrDismiss == "dismiss" ? dismissed : actions.Find(a => a.name == actionOrDismiss).action;
        if (callback == null && actionOrDismiss != "dismiss")
        {
            Console.WriteLine("[Popup] no action " + actionOrDismiss);
            return false;
        }
        Showing = null;
        callback?.Invoke();
        return true;
    }
}
