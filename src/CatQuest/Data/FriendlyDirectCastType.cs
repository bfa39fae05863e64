namespace CatQuest.Data
{
    /// <summary>
    /// Which player a friendly spell is cast on directly.
    /// </summary>
    public enum FriendlyDirectCastType
    {
        None,
        Self,
        Other,
        Both,
    }
}
