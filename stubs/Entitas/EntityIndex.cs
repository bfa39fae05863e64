// Small replacement for the Entitas ECS runtime (Entitas): entity indices, which find the entities
// of a group by a key taken from their component, and the library's exception.
using System;
using System.Collections.Generic;

namespace Entitas
{
    public class EntitasException : Exception
    {
        public EntitasException(string message, string hint)
            : base(hint != null ? message + "\n" + hint : message)
        {
        }
    }

    public interface IEntityIndex
    {
        string name { get; }
    }

    internal static class EntityIndexGroup
    {
        /// <summary>
        /// Files the group's entities now and follows the group: an entity is filed under its key
        /// when it joins and taken out when it leaves. A replaced component arrives as removed (old
        /// key) then added (new key).
        /// </summary>
        public static void Follow<TEntity>(IGroup<TEntity> group, Action<TEntity, IComponent> add, Action<TEntity, IComponent> remove) where TEntity : Entity
        {
            var componentIndex = ((Group<TEntity>)group).matcher.indices[0];
            foreach (var entity in group)
            {
                add(entity, entity.GetComponent(componentIndex));
            }
            group.OnEntityAdded += (g, entity, index, component) => add(entity, component);
            group.OnEntityRemoved += (g, entity, index, component) => remove(entity, component);
        }
    }

    /// <summary>Many entities per key.</summary>
    public class EntityIndex<TEntity, TKey> : IEntityIndex where TEntity : Entity
    {
        readonly string _name;
        readonly Func<TEntity, IComponent, TKey> _getKey;
        readonly Dictionary<TKey, HashSet<TEntity>> _index = new Dictionary<TKey, HashSet<TEntity>>();

        public EntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey)
        {
            _name = name;
            _getKey = getKey;
            EntityIndexGroup.Follow(group,
                (entity, component) => GetEntities(_getKey(entity, component)).Add(entity),
                (entity, component) => GetEntities(_getKey(entity, component)).Remove(entity));
        }

        public string name { get { return _name; } }

        /// <summary>The index's own set for the key (empty, never null, when no entity holds it).</summary>
        public HashSet<TEntity> GetEntities(TKey key)
        {
            HashSet<TEntity> entities;
            if (!_index.TryGetValue(key, out entities))
            {
                entities = new HashSet<TEntity>();
                _index.Add(key, entities);
            }
            return entities;
        }
    }

    /// <summary>One entity per key: a second entity with a key already held is an error.</summary>
    public class PrimaryEntityIndex<TEntity, TKey> : IEntityIndex where TEntity : Entity
    {
        readonly string _name;
        readonly Func<TEntity, IComponent, TKey> _getKey;
        readonly Dictionary<TKey, TEntity> _index = new Dictionary<TKey, TEntity>();

        public PrimaryEntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey)
        {
            _name = name;
            _getKey = getKey;
            EntityIndexGroup.Follow(group, AddEntity, RemoveEntity);
        }

        public string name { get { return _name; } }

        /// <summary>The entity that holds the key, or null.</summary>
        public TEntity GetEntity(TKey key)
        {
            TEntity entity;
            _index.TryGetValue(key, out entity);
            return entity;
        }

        void AddEntity(TEntity entity, IComponent component)
        {
            var key = _getKey(entity, component);
            TEntity holder;
            if (_index.TryGetValue(key, out holder) && holder != entity)
            {
                throw new EntitasException("Entity for key '" + key + "' already exists in the index '" + _name + "'!",
                    "Only one entity may hold a key of a primary entity index.");
            }
            _index[key] = entity;
        }

        void RemoveEntity(TEntity entity, IComponent component)
        {
            var key = _getKey(entity, component);
            TEntity holder;
            if (_index.TryGetValue(key, out holder) && holder == entity)
            {
                _index.Remove(key);
            }
        }
    }
}
