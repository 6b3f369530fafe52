// Stand-in of Unity's Debug, Application.logMessageReceived and LogType, written from the scripts' use
// (never from Unity's source).
using System;

namespace UnityEngine
{
    /// <summary>The kind of a log message.</summary>
    public enum LogType
    {
        Error,
        Log,
        Exception
    }

    /// <summary>
    /// Log messages go to the console and to Application.logMessageReceived; drawing does nothing.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Write(message, null, LogType.Log);
        public static void LogError(object message) => Write(message, null, LogType.Error);

        public static void LogException(Exception exception) =>
            Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
        }

        private static void Write(object message, string stackTrace, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.Raise(text, stackTrace ?? "", type);
        }
    }

    /// <summary>
    /// Only the log event of Unity's Application.
    /// </summary>
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void Raise(string condition, string stackTrace, LogType type) =>
            logMessageReceived?.Invoke(condition, stackTrace, type);
    }
}
