// Stand-in for UnityEngine.Application (Unity engine): the player's facts (a Windows desktop player in a
// development build), its log event and its quitting.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        PS4 = 25,
        XboxOne = 27,
        tvOS = 31,
        Switch = 32
    }

    public enum StackTraceLogType
    {
        None = 0,
        ScriptOnly = 1,
        Full = 2
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static readonly Dictionary<LogType, StackTraceLogType> stackTraceTypes = new Dictionary<LogType, StackTraceLogType>();

        public static event LogCallback logMessageReceived;
        public static event Action quitting;

        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
        public static bool isEditor => false;
        public static int targetFrameRate { get; set; } = -1;

        static System.IO.StreamWriter logFile;

        /// <summary>Where the player's log goes (Debug writes every message there too): a Player log in the temp folder, one per process.</summary>
        public static string consoleLogPath { get; } =
            System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Player-" + Environment.ProcessId + ".log");

        internal static void WriteLog(string text)
        {
            lock (stackTraceTypes)
            {
                if (logFile == null)
                {
                    var stream = new System.IO.FileStream(consoleLogPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite | System.IO.FileShare.Delete);
                    logFile = new System.IO.StreamWriter(stream) { AutoFlush = true };
                }
                logFile.WriteLine(text);
            }
        }

        public static void SetStackTraceLogType(LogType logType, StackTraceLogType stackTraceType) { stackTraceTypes[logType] = stackTraceType; }
        public static StackTraceLogType GetStackTraceLogType(LogType logType)
        {
            return stackTraceTypes.TryGetValue(logType, out StackTraceLogType t) ? t : StackTraceLogType.ScriptOnly;
        }

        /// <summary>Quits the player: EngineLoop.Quit (OnApplicationQuit, quitting); the start program's loop then ends.</summary>
        public static void Quit() { EngineLoop.Quit(); }

        /// <summary>Ends the process with a failure code, as a crash does.</summary>
        public static void ForceCrash(int mode)
        {
            Console.Error.WriteLine("Application.ForceCrash(" + mode + ")");
            Environment.Exit(134);
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            if (GetStackTraceLogType(type) == StackTraceLogType.None) stackTrace = "";
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }

        internal static void RaiseQuitting() { quitting?.Invoke(); }

        internal static void Reset()
        {
            logMessageReceived = null;
            quitting = null;
            targetFrameRate = -1;
            stackTraceTypes.Clear();
        }
    }
}
