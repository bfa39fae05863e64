/*
 * Turns the inspector list of prefabs into object pools and hands out instances either by prefab
 * or by component type. Initialize builds one pool per entry, and InitializePools fills them
 * afterwards. The second step runs only once, guarded by a flag. Lookups for a prefab or type that
 * was never registered throw a UnityException.
 */
using System.Collections.Generic;
using Gardaro.Core;
using UnityEngine;
using Sirenix.OdinInspector;

public class UnityGameObjectPoolService : MonoBehaviour, IGameObjectPoolService
{
    [System.Serializable]
    public class PoolData
    {
        /// <summary>
        /// When set, the pool can also be fetched with GetInstance&lt;T&gt;() using the exact
        /// runtime type of the prefab's PoolableMonoBehaviour.
        /// </summary>
        public bool indexByType;
        [AssetsOnly] public GameObject prefab;
        public int initialSize = 8;
    }

    [TableList(NumberOfItemsPerPage = 80)]
    public List<PoolData> poolDatas;

    Dictionary<GameObject, UnityGameObjectPool> pools = new Dictionary<GameObject, UnityGameObjectPool>();
    Dictionary<System.Type, UnityGameObjectPool> typeIndexedPools = new Dictionary<System.Type, UnityGameObjectPool>();

    /// <summary>
    /// Guards InitializePools so the pools are filled only once.
    /// </summary>
    private bool ArePoolsInitialized;

    /// <summary>
    /// Must run before InitializePools and any lookup. Dictionary.Add throws on a duplicate prefab,
    /// on two type-indexed prefabs with the same component type, and on a second call to
    /// Initialize.
    /// </summary>
    public void Initialize()
    {
        foreach (var poolData in this.poolDatas)
        {
            var prefabInstance = poolData.prefab.GetComponent<PoolableMonoBehaviour>();
            var gameObjectPool = new UnityGameObjectPool(poolData.initialSize, prefabInstance);
            this.pools.Add(poolData.prefab, gameObjectPool);

            if (poolData.indexByType)
            {
                // GetType gives the concrete component type, so GetInstance<T> with a base class
                // of it will not find this pool.
                this.typeIndexedPools.Add(prefabInstance.GetType(), gameObjectPool);
            }
        }
    }

    public void InitializePools()
    {

        if (ArePoolsInitialized)
        {
            return;
        }

        foreach (KeyValuePair<GameObject, UnityGameObjectPool> poolerKeyValuePair in this.pools)
        {
            poolerKeyValuePair.Value.Initialize();
        }

        foreach (KeyValuePair<System.Type, UnityGameObjectPool> poolerKeyValuePair in this.typeIndexedPools)
        {
            poolerKeyValuePair.Value.Initialize();
        }

        ArePoolsInitialized = true;
    }

    public PoolableMonoBehaviour GetInstance(GameObject prefab)
    {
        UnityGameObjectPool unityGameObjectPool;
        if (this.pools.TryGetValue(prefab, out unityGameObjectPool))
        {
            return unityGameObjectPool.GetInstance();
        }

        throw new UnityException(string.Format("Prefab {0} is not available in the pool.", prefab.name));
    }

    public T GetInstance<T>(GameObject prefab) where T : PoolableMonoBehaviour
    {
        // The as cast returns null instead of throwing when the pooled component is not a T.
        return this.GetInstance(prefab) as T;
    }

    public T GetInstance<T>() where T : PoolableMonoBehaviour
    {
        UnityGameObjectPool unityGameObjectPool;
        if (this.typeIndexedPools.TryGetValue(typeof(T), out unityGameObjectPool))
        {
            return unityGameObjectPool.GetInstance() as T;
        }

        throw new UnityException(string.Format("Type {0} is not indexed in the pool.", typeof(T)));
    }

    /// <summary>
    /// Does nothing when the prefab has no pool.
    /// </summary>
    public void Reset(GameObject prefab)
    {
        UnityGameObjectPool unityGameObjectPool;
        if (this.pools.TryGetValue(prefab, out unityGameObjectPool))
        {
            unityGameObjectPool.Reset();
        }
    }

    /// <summary>
    /// Every pool is registered in pools, including type-indexed ones, so this resets all of them.
    /// </summary>
    public void Reset()
    {
        foreach (KeyValuePair<GameObject, UnityGameObjectPool> poolerKeyValuePair in this.pools)
        {
            poolerKeyValuePair.Value.Reset();
        }
    }
}
