/*
 * Database asset type for KeyID entries, created from the asset menu.
 */
using CatQuest.Data;
using UnityEngine;

[CreateAssetMenu(menuName = "CatQuest/Data/Databases/Keys")]
public class KeyDatabase : BaseDatabase<KeyDatabase, KeyID> {}
