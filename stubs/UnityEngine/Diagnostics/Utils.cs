// Stand-in for UnityEngine.Diagnostics (Unity engine): forcing a crash ends the process with a failure code.
namespace UnityEngine.Diagnostics
{
    public enum ForcedCrashCategory
    {
        AccessViolation = 0,
        FatalError = 1,
        Abort = 2,
        PureVirtualFunction = 3
    }

    public static class Utils
    {
        public static void ForceCrash(ForcedCrashCategory crashCategory) { Application.ForceCrash((int)crashCategory); }
    }
}
