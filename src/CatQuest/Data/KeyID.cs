/*
 * Empty BaseDatabaseEntry subtype whose assets are made from the editor's Create menu.
 */
using UnityEngine;

namespace CatQuest.Data
{
    [System.Serializable, CreateAssetMenu(menuName = "CatQuest/Data/Keys/KeyID", fileName = C.ASSETS_DIR + "CQ2/Data/Keys/NewKeyID")]
    public class KeyID : BaseDatabaseEntry
    {
    }
}
