// Small replacement for the Entitas ECS runtime (Entitas): groups, the live set of a context's
// entities that match one matcher, with events for each entity that comes, goes or is updated.
using System.Collections;
using System.Collections.Generic;

namespace Entitas
{
    public delegate void GroupChanged<TEntity>(IGroup<TEntity> group, TEntity entity, int index, IComponent component) where TEntity : Entity;

    public delegate void GroupUpdated<TEntity>(IGroup<TEntity> group, TEntity entity, int index, IComponent previousComponent, IComponent newComponent) where TEntity : Entity;

    public interface IGroup
    {
        int count { get; }
    }

    public interface IGroup<TEntity> : IGroup, IEnumerable<TEntity> where TEntity : Entity
    {
        event GroupChanged<TEntity> OnEntityAdded;
        event GroupChanged<TEntity> OnEntityRemoved;
        event GroupUpdated<TEntity> OnEntityUpdated;

        List<TEntity> GetEntities(List<TEntity> buffer);
        TEntity GetSingleEntity();
    }

    internal sealed class Group<TEntity> : IGroup<TEntity> where TEntity : Entity
    {
        public event GroupChanged<TEntity> OnEntityAdded;
        public event GroupChanged<TEntity> OnEntityRemoved;
        public event GroupUpdated<TEntity> OnEntityUpdated;

        readonly IMatcher<TEntity> _matcher;
        readonly HashSet<TEntity> _entities = new HashSet<TEntity>();
        TEntity[] _entitiesCache;

        public Group(IMatcher<TEntity> matcher)
        {
            _matcher = matcher;
        }

        public IMatcher<TEntity> matcher { get { return _matcher; } }

        public int count { get { return _entities.Count; } }

        internal void HandleEntitySilently(TEntity entity)
        {
            if (_matcher.Matches(entity))
            {
                Add(entity);
            }
        }

        /// <summary>After a component came or went: the entity joins or leaves as it now matches.</summary>
        internal void HandleEntity(TEntity entity, int index, IComponent component)
        {
            if (_matcher.Matches(entity))
            {
                if (Add(entity) && OnEntityAdded != null)
                {
                    OnEntityAdded(this, entity, index, component);
                }
            }
            else if (_entities.Remove(entity))
            {
                _entitiesCache = null;
                if (OnEntityRemoved != null)
                {
                    OnEntityRemoved(this, entity, index, component);
                }
            }
        }

        /// <summary>A replaced component counts as removed and added again, then as updated.</summary>
        internal void UpdateEntity(TEntity entity, int index, IComponent previousComponent, IComponent newComponent)
        {
            if (!_entities.Contains(entity))
            {
                return;
            }
            if (OnEntityRemoved != null)
            {
                OnEntityRemoved(this, entity, index, previousComponent);
            }
            if (OnEntityAdded != null)
            {
                OnEntityAdded(this, entity, index, newComponent);
            }
            if (OnEntityUpdated != null)
            {
                OnEntityUpdated(this, entity, index, previousComponent, newComponent);
            }
        }

        bool Add(TEntity entity)
        {
            if (!_entities.Add(entity))
            {
                return false;
            }
            _entitiesCache = null;
            return true;
        }

        internal TEntity[] GetEntities()
        {
            if (_entitiesCache == null)
            {
                _entitiesCache = new TEntity[_entities.Count];
                _entities.CopyTo(_entitiesCache);
            }
            return _entitiesCache;
        }

        /// <summary>Copies the members into the buffer, so the caller may change entities while going through it.</summary>
        public List<TEntity> GetEntities(List<TEntity> buffer)
        {
            buffer.Clear();
            buffer.AddRange(_entities);
            return buffer;
        }

        /// <summary>Null when the group is empty; an error when it holds more than one entity.</summary>
        public TEntity GetSingleEntity()
        {
            if (_entities.Count == 0)
            {
                return null;
            }
            if (_entities.Count > 1)
            {
                throw new EntitasException("Cannot get the single entity from the group " + _matcher + "!",
                    "It holds " + _entities.Count + " entities: " + string.Join(", ", GetEntities()));
            }
            return GetEntities()[0];
        }

        // Goes through a copy, so entities may change (and leave the group) during a foreach.
        public IEnumerator<TEntity> GetEnumerator()
        {
            return ((IEnumerable<TEntity>)GetEntities()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return "Group(" + _matcher + ")";
        }
    }
}
