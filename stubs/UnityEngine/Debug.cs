// Stand-in for the Unity engine: Debug (one console line per message, raised to Application.logMessageReceived).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message, LogType.Log, "", "");
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning, "Warning: ", "");
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error, "Error: ", "");
        }

        public static void LogException(Exception exception)
        {
            Write(exception.GetType().Name + ": " + exception.Message, LogType.Exception, "Error: ", exception.StackTrace ?? "");
        }

        static void Write(object message, LogType type, string prefix, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(prefix + text);
            Application.Log(text, stackTrace, type);
        }
    }

    /// <summary>
    /// Lacks Assert, so Warning, Log and Exception take values one lower than in Unity, where Error
    /// is 0 and Assert is 1.
    /// </summary>
    public enum LogType
    {
        Error,
        Warning,
        Log,
        Exception
    }
}
