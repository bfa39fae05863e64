using Gardaro.Core;
using UnityEngine;

/// <summary>
/// Pools of prefab instances, looked up by prefab or by component type.
/// </summary>
public interface IGameObjectPoolService
{
    void Initialize();
    void InitializePools();
    T GetInstance<T>(GameObject prefab) where T : PoolableMonoBehaviour;
    T GetInstance<T>() where T : PoolableMonoBehaviour;
    void Reset(GameObject prefab);
    void Reset();
}
