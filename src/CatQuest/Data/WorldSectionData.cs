using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// The data asset of one section of the world grid.
    /// </summary>
    public class WorldSectionData : ScriptableObject
    {
    }
}
