using System.Collections.Generic;
using UnityEngine;

namespace Gardaro.Core
{
    /// <summary>
    /// Copies of one prefab, made ahead by Initialize and more on demand. Free copies are kept
    /// inactive; GetInstance activates one and PoolableMonoBehaviour.Destroy brings it back.
    /// </summary>
    public class UnityGameObjectPool
    {
        private readonly int initialSize;
        private readonly PoolableMonoBehaviour prefab;
        private readonly Stack<PoolableMonoBehaviour> available = new Stack<PoolableMonoBehaviour>();
        private readonly List<PoolableMonoBehaviour> inUse = new List<PoolableMonoBehaviour>();

        public UnityGameObjectPool(int initialSize, PoolableMonoBehaviour prefab)
        {
            this.initialSize = initialSize;
            this.prefab = prefab;
        }

        /// <summary>
        /// Fills the pool up to its initial size, so a second call makes no more copies.
        /// </summary>
        public void Initialize()
        {
            while (available.Count + inUse.Count < initialSize)
            {
                available.Push(CreateInstance());
            }
        }

        public PoolableMonoBehaviour GetInstance()
        {
            var instance = available.Count > 0 ? available.Pop() : CreateInstance();
            inUse.Add(instance);

            instance.gameObject.SetActive(true);
            instance.OnGetInstance();

            return instance;
        }

        /// <summary>
        /// Takes back a copy handed out by GetInstance; a copy already back is left alone.
        /// </summary>
        internal void ReturnInstance(PoolableMonoBehaviour instance)
        {
            if (!inUse.Remove(instance))
            {
                return;
            }

            instance.OnReturnInstance();
            instance.gameObject.SetActive(false);
            available.Push(instance);
        }

        /// <summary>
        /// Takes back every copy still handed out.
        /// </summary>
        public void Reset()
        {
            for (int i = inUse.Count - 1; i >= 0; i--)
            {
                ReturnInstance(inUse[i]);
            }
        }

        private PoolableMonoBehaviour CreateInstance()
        {
            var instance = Object.Instantiate(prefab);
            // The copies outlive scene loads, as the pool service does.
            Object.DontDestroyOnLoad(instance.gameObject);
            instance.pool = this;

            instance.gameObject.SetActive(false);
            instance.OnCreateInstance();

            return instance;
        }
    }
}
