namespace CatQuest.Data
{
    /// <summary>
    /// Marks a database asset.
    /// </summary>
    public interface IDatabase
    {
    }
}
