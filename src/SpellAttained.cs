/*
 * Serializable pairing of a spell's data with its attained level.
 */
using CatQuest.Data;
using Sirenix.OdinInspector;
using UnityEngine;


[System.Serializable]
public class SpellAttained
{
    public CatQuest.Data.SpellData data;
    public int level;

    public SpellAttained() { }
}
