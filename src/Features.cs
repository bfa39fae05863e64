/// <summary>
/// Optional parts of the framework that run; All switches every one on.
/// </summary>
[System.Flags]
public enum Features
{
    SavedGame = 1 << 0,
    Localization = 1 << 1,
    All = SavedGame | Localization,
}
