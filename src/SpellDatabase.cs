using CatQuest.Data;
using CatQuest.ECS;
using UnityEngine;

[CreateAssetMenu(menuName = "CatQuest/Data/Databases/Spells")]
public class SpellDatabase : BaseDatabase<SpellDatabase, SpellData> { }
