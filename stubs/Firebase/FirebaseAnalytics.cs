// Stand-in for Firebase Analytics: events are printed and kept in order.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public readonly string Name;
        public readonly object Value;

        public Parameter(string parameterName, long parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public Parameter(string parameterName, double parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public Parameter(string parameterName, string parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }
    }

    public static class FirebaseAnalytics
    {
        public const string EventSelectContent = "select_content";
        public const string ParameterCharacter = "character";
        public const string ParameterItemId = "item_id";
        public const string ParameterPrice = "price";
        public const string ParameterScore = "score";

        public static readonly List<(string name, Dictionary<string, object> parameters)> Logged = new List<(string name, Dictionary<string, object> parameters)>();

        /// <summary>
        /// Unlike Firebase, which queues the event for upload, this only appends it to Logged and
        /// prints it; a repeated parameter name keeps the last value.
        /// </summary>
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            string line = "[Firebase] " + name;
            foreach (Parameter p in parameters)
            {
                values[p.Name] = p.Value;
                line += " " + p.Name + "=" + (p.Value is double d ? d.ToString("0.###", CultureInfo.InvariantCulture) : p.Value);
            }
            Logged.Add((name, values));
            Console.WriteLine(line);
        }
    }
}
