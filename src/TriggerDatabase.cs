/*
 * Database asset type for TriggerID entries, created from the asset menu.
 */
using CatQuest.Data;
using UnityEngine;

[CreateAssetMenu(menuName = "CatQuest/Data/Databases/Triggers")]
public class TriggerDatabase : BaseDatabase<TriggerDatabase, TriggerID> { }
