/// <summary>
/// Rewired action ids of the System category, read from every player.
/// </summary>
public enum SystemAction
{
    ExitCutscene = RewiredConsts.Action.Pause,
}
