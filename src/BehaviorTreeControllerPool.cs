/*
 * Keeps a growable list of controller instances for one external behavior, parented under a
 * container that survives scene loads. GetInstance hands out the first free instance and marks it
 * in use, creating and appending a new one when all are taken. Instances are never removed from
 * the list. Reset releases every instance that is still in use.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;
using System.Collections.Generic;
using System;
using Sirenix.OdinInspector;

[System.Serializable]
public class BehaviorTreeControllerPool
{
    GameObject container;

    [ShowInInspector]
    [ReadOnly]
    List<BehaviorTreeController> pool;

    GameObject prefab;

    ExternalBehavior externalBehavior;

    public BehaviorTreeControllerPool(GameObject prefab, ExternalBehavior externalBehavior, int startingCapacity)
    {
        this.prefab = prefab;
        this.externalBehavior = externalBehavior;

        container = new GameObject("BehaviorTreeControllerPool");
        MonoBehaviour.DontDestroyOnLoad(container);

        pool = new List<BehaviorTreeController>(startingCapacity);
        // Each pre-made instance already has the behavior loaded, so GetInstance only has to mark
        // it in use before it is bound to an entity.
        for (int i = 0; i < startingCapacity; i++)
        {
            var btc = CreateInstance();
            pool.Add(btc);
            btc.isInUse = false;
        }
    }

    public BehaviorTreeController GetInstance()
    {
        // This is a linear scan: with the monster pool's 64 starting instances, a request can
        // check all 64.
        foreach (var btc in pool)
        {
            if (btc.isInUse == false)
            {
                btc.isInUse = true;
                return btc;
            }
        }

        // Example: with capacity 1 and that instance in use, a second request creates a new
        // instance, and the list grows to 2.
        var newBtc = CreateInstance();
        pool.Add(newBtc);
        newBtc.isInUse = true;

        return newBtc;
    }

    public void Reset()
    {
        foreach (var btc in pool)
        {
            if (!btc.isInUse)
                continue;

            btc.DisableBehavior();
            btc.Destroy();
        }
    }

    BehaviorTreeController CreateInstance()
    {
        var go = MonoBehaviour.Instantiate(prefab, container.transform);
        var btc = go.GetComponent<BehaviorTreeController>();
        btc.Load(externalBehavior);
        return btc;
    }
}
