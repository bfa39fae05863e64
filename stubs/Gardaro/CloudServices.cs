// Stands in for the cloud key-value store of Gardaro.NativePlugins (the platform's cloud
// storage). No user is signed in to a cloud account here: the store starts empty and keeps what
// is set in memory for the session, and Initialise and Synchronise report failure.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gardaro.NativePlugins
{
    /// <summary>
    /// Why the store's values changed from outside the game.
    /// </summary>
    public enum eCloudDataStoreValueChangeReason
    {
    }

    /// <summary>
    /// The store's notifications.
    /// </summary>
    public static class CloudServices
    {
        public static event Action<bool> KeyValueStoreDidInitialiseEvent;
        public static event Action<bool> KeyValueStoreDidSynchroniseEvent;
        public static event Action<eCloudDataStoreValueChangeReason, string[]> KeyValueStoreDidChangeExternallyEvent;

        internal static void RaiseInitialised(bool success)
        {
            KeyValueStoreDidInitialiseEvent?.Invoke(success);
        }

        internal static void RaiseSynchronised(bool success)
        {
            KeyValueStoreDidSynchroniseEvent?.Invoke(success);
        }
    }

    /// <summary>
    /// The cloud key-value store, reached through NativePluginsRegistry.CloudServices. A missing
    /// key reads as null or zero.
    /// </summary>
    public class CloudKeyValueStore
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void Initialise()
        {
            CloudServices.RaiseInitialised(false);
        }

        public void Synchronise()
        {
            CloudServices.RaiseSynchronised(false);
        }

        public string GetString(string key)
        {
            object value;
            return values.TryGetValue(key, out value) ? value as string : null;
        }

        public void SetString(string key, string value)
        {
            values[key] = value;
        }

        public long GetLong(string key)
        {
            object value;
            return values.TryGetValue(key, out value) && value is long ? (long)value : 0L;
        }

        public void SetLong(string key, long value)
        {
            values[key] = value;
        }

        public double GetDouble(string key)
        {
            object value;
            return values.TryGetValue(key, out value) && value is long ? (long)value : 0d;
        }

        public void RemoveKey(string key)
        {
            values.Remove(key);
        }

        public void RemoveAllKeys()
        {
            values.Clear();
        }

        /// <summary>
        /// Logs every key and its value.
        /// </summary>
        public void Dump()
        {
            foreach (var pair in values)
            {
                Debug.LogFormat("{0} = {1}", pair.Key, pair.Value);
            }
        }
    }
}
