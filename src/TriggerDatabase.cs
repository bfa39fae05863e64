using CatQuest.Data;
using CatQuest.ECS;
using UnityEngine;

[CreateAssetMenu(menuName = "CatQuest/Data/Databases/Triggers")]
public class TriggerDatabase : BaseDatabase<TriggerDatabase, TriggerID> { }
