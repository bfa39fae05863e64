/// <summary>
/// Pause sources. A half pause stops the monsters; a full pause also stops time.
/// </summary>
[System.Flags]
public enum PauseFlags
{
    None = 0,
    TimeScale = 1 << 0,
    MonsterAI = 1 << 1,
    Half = MonsterAI,
    Full = TimeScale | MonsterAI,
}
