namespace CQ2
{
    /// <summary>
    /// The surroundings the players are in; sounds and effects follow it.
    /// </summary>
    public enum Environment
    {
        Grassland,
        Forest,
        Desert,
        Cave,
        Ruins,
        Tomb,
        Interior,
        Subscene,
        ZeroDimension,
    }
}
