// Stand-in for UnityEngine.Debug and LogType (Unity engine): logging writes to the console and the player
// log (Application.consoleLogPath) and raises Application.logMessageReceived; debug lines draw nothing.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Debug
    {
        /// <summary>
        /// Always true in this stub; in Unity it is false in a player built without the Development
        /// Build option.
        /// </summary>
        public static bool isDebugBuild => true;

        public static void Log(object message) { Write(LogType.Log, message); }
        /// <summary>
        /// Drops the context argument; Unity uses it to highlight that object when the console
        /// entry is selected in the Editor.
        /// </summary>
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }

        public static void LogException(Exception exception)
        {
            string text = exception.GetType().Name + ": " + exception.Message;
            Console.Error.WriteLine(text);
            Console.Error.WriteLine(exception.StackTrace);
            Application.WriteLog(text + "\n" + exception.StackTrace);
            Application.RaiseLog(text, exception.StackTrace ?? "", LogType.Exception);
        }

        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            string line = type == LogType.Log ? text : (type == LogType.Warning ? "Warning: " : "Error: ") + text;
            if (type == LogType.Log) Console.Out.WriteLine(line);
            else Console.Error.WriteLine(line);
            Application.WriteLog(line);
            Application.RaiseLog(text, type == LogType.Log ? "" : Environment.StackTrace, type);
        }
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
        public UnityException(string message, Exception innerException) : base(message, innerException) { }
    }
}
