// Stand-in for the in-game log viewer: keeps the log lines and draws the newest as a console line.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    readonly List<string> lines = new List<string>();

    void OnEnable()
    {
        Application.logMessageReceived += Keep;
    }

    void OnDisable()
    {
        Application.logMessageReceived -= Keep;
    }

    void Keep(string condition, string stackTrace, LogType type)
    {
        lines.Add(condition);
    }

    public void OnGUIDraw()
    {
        if (lines.Count > 0)
        {
            Console.WriteLine("[Reporter] " + lines[lines.Count - 1]);
        }
    }
}
