// Stand-in for the AppsFlyer SDK: in-app events are printed and kept in order.
using System;
using System.Collections.Generic;

namespace com.appsflyer
{
    public static class AppsFlyer
    {
        public static readonly List<(string name, Dictionary<string, string> values)> Events = new List<(string name, Dictionary<string, string> values)>();

        /// <summary>
        /// Only prints and records the event; the real SDK reports it to AppsFlyer.
        /// </summary>
        public static void sendEvent(string eventName, Dictionary<string, string> eventValues)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(eventValues ?? new Dictionary<string, string>());
            string line = "[AppsFlyer] " + eventName;
            foreach (KeyValuePair<string, string> pair in values)
            {
                line += " " + pair.Key + "=" + pair.Value;
            }
            Events.Add((eventName, values));
            Console.WriteLine(line);
        }
    }
}
