/*
 * Database asset type for SpellData entries, created from the asset menu.
 */
using CatQuest.Data;
using UnityEngine;

[CreateAssetMenu(menuName = "CatQuest/Data/Databases/Spells")]
public class SpellDatabase : BaseDatabase<SpellDatabase, SpellData> { }
