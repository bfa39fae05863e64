/*
 * Generic asset holding a list of entries that is loaded by its type's name from Resources and
 * queried by Guid, with each lookup cached in a dictionary.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace CatQuest.Data
{
    [System.Serializable]
    public abstract class BaseDatabase<Database, DatabaseEntry> : ScriptableObject, IDatabase
        where Database : BaseDatabase<Database, DatabaseEntry>
        where DatabaseEntry : BaseDatabaseEntry
    {
        private static Database _instance;

        [ReadOnly]
        [ListDrawerSettings(Expanded = true, ShowPaging = false)]
        public List<DatabaseEntry> entries;

        protected bool IsDatabaseInitialized;

        public Dictionary<string, DatabaseEntry> map = new Dictionary<string, DatabaseEntry>();

        public static Database Instance
        {
            get
            {
                // Every access reloads the asset named after the concrete type and throws when no
                // such resource exists.
                string resourceName = typeof(Database).Name;
                _instance = Resources.Load<Database>(resourceName);
                if ((Object)_instance == null)
                    throw new System.Exception("BaseDatabase could not create instance.");

                return _instance;
            }
        }

        public DatabaseEntry GetEntry(string guid)
        {
            DatabaseEntry entry;
            // The first lookup of a guid scans entries and caches the result, null included when
            // nothing matches, so later calls never rescan even if entries changes.
            if (map.TryGetValue(guid, out entry))
                return entry;

            entry = entries.Find(obj => obj.Guid.Equals(guid));
            map.Add(guid, entry);
            return entry;
        }

        public virtual void UpdateDatabase()
        {
        }
    }
}
