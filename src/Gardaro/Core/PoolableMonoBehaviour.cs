using UnityEngine;

namespace Gardaro.Core
{
    /// <summary>
    /// A component whose GameObject is reused through a UnityGameObjectPool. The pool calls
    /// OnCreateInstance once when it makes the instance, OnGetInstance each time it hands it out
    /// and OnReturnInstance each time it takes it back.
    /// </summary>
    public abstract class PoolableMonoBehaviour : MonoBehaviour
    {
        /// <summary>
        /// The pool that made this instance; null for one that was not made by a pool.
        /// </summary>
        internal UnityGameObjectPool pool;

        protected internal virtual void OnCreateInstance()
        {
        }

        protected internal virtual void OnGetInstance()
        {
        }

        protected internal virtual void OnReturnInstance()
        {
        }

        /// <summary>
        /// Returns the instance to its pool; one that no pool made is destroyed.
        /// </summary>
        public void Destroy()
        {
            if (pool != null)
            {
                pool.ReturnInstance(this);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
