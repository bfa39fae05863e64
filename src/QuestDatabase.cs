/*
 * Database asset type for QuestID entries, created from the asset menu.
 */
using CatQuest.Data;
using UnityEngine;

[CreateAssetMenu(menuName = "CatQuest/Data/Databases/Quests")]
public class QuestDatabase : BaseDatabase<QuestDatabase, QuestID> {}
