/*
 * Empty BaseDatabaseEntry subtype, created as an asset through the editor's Create menu.
 */
using UnityEngine;

namespace CatQuest.Data
{
    [System.Serializable, CreateAssetMenu(menuName = "CatQuest/Data/Triggers/TriggerID", fileName = C.ASSETS_DIR + "CQ2/Data/Triggers/NewTriggerID")]
    public class TriggerID : BaseDatabaseEntry
    {
    }
}
