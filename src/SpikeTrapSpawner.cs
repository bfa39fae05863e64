using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;
#if UNITY_EDITOR
using CatQuest.Editor;
using UnityEditor;
#endif

[ExecuteInEditMode]
public class SpikeTrapSpawner : MonoBehaviour
{
    [HideIf("alwaysLive", true)]
    public bool activateOnTouch;
    [ShowIf("activateOnTouch", true)]
    public float hideDelay;
    [Tooltip("Set if trap is always live and active")]
    [HideIf("activateOnTouch", true)]
    public bool alwaysLive;

    [HideIf("alwaysLive", true)]
    [HideIf("activateOnTouch", true)]
    public bool startLive;
    public float damageInterval;
    [HideInInspector] public GameEntity spawnedEntity;
    [HideIf("alwaysLive", true)]
    [HideIf("activateOnTouch", true)]
    public List<float> durations = new List<float>();
}
