/*
 * BaseDatabase of PortalID entries, passing its own type as first argument.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using CatQuest.Data;

[CreateAssetMenu(menuName = "CatQuest/Data/Databases/PortalIDs")]
public class PortalIDDatabase : BaseDatabase<PortalIDDatabase, PortalID>
{
}
