/*
 * Asset base class carrying a read-only Guid for database lookup.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class BaseDatabaseEntry : ScriptableObject
{
    [ReadOnly]
    public string Guid;
}
