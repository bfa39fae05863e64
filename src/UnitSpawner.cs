using Sigtrap.Relays;
using Entitas;
using Sirenix.OdinInspector;
using UnityEngine;
using CatQuest.Data;
#if UNITY_EDITOR
using CatQuest.Editor;
using UnityEditor;
#endif

public class UnitSpawner : MonoBehaviour
{
    public enum SpawnAreaType
    {
        Point,
        Circle,
        Box,
    }

    [Tooltip("The time in seconds to spawn 1 unit until count is reached.")]
    [HideIf("isQuestSpawner", true)]
    public bool respawn = true;

    public bool isQuestSpawner;

    [AssetList(Path = "CQ2/Data/Units")]
    public UnitData unit;
    [MinValue(1)]
    public int level;
    [Tooltip("This value is multiplied by the player's level, and the result will be used if it is greater than level.")]
    public float levelOverride;
    public int count;

    [ShowIf("CanRespawn", true)]
    public float respawnTime;

    [OnValueChanged("UpdateSpawnArea")]
    public SpawnAreaType spawnAreaType;

    [ReadOnly]
    public Collider2D spawnArea;

    public Relay<UnitSpawner> OnMonsterKilled = new Relay<UnitSpawner>();

    // If player enters spawner range and kills all spawned monsters.
    public Relay<UnitSpawner> OnSpawnerCleared = new Relay<UnitSpawner>();

    private void Start()
    {
        if (isQuestSpawner)
            Contexts.sharedInstance.game.CreateQuestSpawner(this);
        else
            Contexts.sharedInstance.game.CreateUnitSpawner(this);
    }

    void UpdateSpawnArea()
    {
        if (spawnArea != null)
        {
            spawnArea.hideFlags |= HideFlags.HideAndDontSave | HideFlags.HideInInspector;
            spawnArea = null;
        }

        switch (spawnAreaType)
        {
            case SpawnAreaType.Point:
                spawnArea = null;
                break;
            case SpawnAreaType.Circle:
                spawnArea = gameObject.AddComponent<CircleCollider2D>();
                spawnArea.isTrigger = true;
                break;
            case SpawnAreaType.Box:
                spawnArea = gameObject.AddComponent<BoxCollider2D>();
                spawnArea.isTrigger = true;
                break;
        }
    }

    public Vector3 GetRandomPointInSpawnArea()
    {
        var p = transform.position;

        switch (spawnAreaType)
        {
            case SpawnAreaType.Point:
                break;
            case SpawnAreaType.Circle:
                var c = spawnArea as CircleCollider2D;
                var randomUnitCirclePoint = Random.insideUnitCircle * c.radius;
                p.x += randomUnitCirclePoint.x;
                p.y += randomUnitCirclePoint.y;
                break;
            case SpawnAreaType.Box:
                var b = spawnArea as BoxCollider2D;
                var randomUnitBoxPoint = new
                    Vector2((Random.value - 0.5f) * b.size.x, (Random.value - 0.5f) * b.size.y);
                p.x += randomUnitBoxPoint.x;
                p.y += randomUnitBoxPoint.y;
                break;
        }

        return p;
    }

    public void MonsterKilled()
    {
        OnMonsterKilled.Dispatch(this);
    }

    public void SpawnerCleared()
    {
        OnSpawnerCleared.Dispatch(this);
    }

    bool CanRespawn()
    {
        return !isQuestSpawner && respawn;
    }
}
