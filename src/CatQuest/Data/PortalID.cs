/*
 * Empty BaseDatabaseEntry subtype; PortalIDDatabase is parameterised on this entry type.
 */
using UnityEngine;

namespace CatQuest.Data
{
    [System.Serializable, CreateAssetMenu(menuName = "CatQuest/Data/World/Portal", fileName = C.ASSETS_DIR + "CQ2/Data/World/Portals")]
    public class PortalID : BaseDatabaseEntry
    {
    }
}
