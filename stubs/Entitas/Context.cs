// Small replacement for the Entitas ECS runtime (Entitas): contexts, which make and destroy
// entities, keep their groups current and hold the entity indices.
using System;
using System.Collections.Generic;

namespace Entitas
{
    public interface IContext
    {
        void Reset();
    }

    public interface IContext<TEntity> : IContext where TEntity : Entity
    {
        IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher);
    }

    public interface IContexts
    {
        IContext[] allContexts { get; }
    }

    /// <summary>The name of a context and the names and types of its components, by index.</summary>
    public sealed class ContextInfo
    {
        public readonly string name;
        public readonly string[] componentNames;
        public readonly Type[] componentTypes;

        public ContextInfo(string name, string[] componentNames, Type[] componentTypes)
        {
            this.name = name;
            this.componentNames = componentNames;
            this.componentTypes = componentTypes;
        }
    }

    public class Context<TEntity> : IContext<TEntity>, IEntityOwner where TEntity : Entity
    {
        readonly int _totalComponents;
        readonly int _startCreationIndex;
        readonly ContextInfo _contextInfo;
        readonly Func<IEntity, IAERC> _aercFactory;
        readonly Func<TEntity> _entityFactory;
        readonly Stack<IComponent>[] _componentPools;
        readonly HashSet<TEntity> _entities = new HashSet<TEntity>();
        readonly Stack<TEntity> _reusableEntities = new Stack<TEntity>();
        readonly Dictionary<IMatcher<TEntity>, Group<TEntity>> _groups = new Dictionary<IMatcher<TEntity>, Group<TEntity>>();
        readonly List<Group<TEntity>>[] _groupsForIndex;
        readonly Dictionary<string, IEntityIndex> _entityIndices = new Dictionary<string, IEntityIndex>();
        int _creationIndex;
        TEntity[] _entitiesCache;

        /// <summary>
        /// Entitas throws when the context info names a different number of components than
        /// totalComponents; this stub makes no such check.
        /// </summary>
        public Context(int totalComponents, int startCreationIndex, ContextInfo contextInfo, Func<IEntity, IAERC> aercFactory, Func<TEntity> entityFactory)
        {
            _totalComponents = totalComponents;
            _startCreationIndex = startCreationIndex;
            _creationIndex = startCreationIndex;
            _contextInfo = contextInfo;
            _aercFactory = aercFactory;
            _entityFactory = entityFactory;
            _componentPools = new Stack<IComponent>[totalComponents];
            _groupsForIndex = new List<Group<TEntity>>[totalComponents];
        }

        public TEntity CreateEntity()
        {
            TEntity entity;
            if (_reusableEntities.Count > 0)
            {
                entity = _reusableEntities.Pop();
                entity.Reactivate(_creationIndex++);
            }
            else
            {
                entity = _entityFactory();
                entity.Initialize(this, _creationIndex++, _totalComponents, _componentPools, _contextInfo, _aercFactory(entity));
            }
            entity.Retain(this);
            _entities.Add(entity);
            _entitiesCache = null;
            return entity;
        }

        TEntity[] GetEntities()
        {
            if (_entitiesCache == null)
            {
                _entitiesCache = new TEntity[_entities.Count];
                _entities.CopyTo(_entitiesCache);
            }
            return _entitiesCache;
        }

        /// <summary>The entities that match now (an instance method, so callers need no using Entitas).</summary>
        public TEntity[] GetEntities(IMatcher<TEntity> matcher)
        {
            return ((Group<TEntity>)GetGroup(matcher)).GetEntities();
        }

        /// <summary>One group per matcher; it holds every entity that matches and follows each change.</summary>
        public IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher)
        {
            Group<TEntity> group;
            if (_groups.TryGetValue(matcher, out group))
            {
                return group;
            }
            group = new Group<TEntity>(matcher);
            foreach (var entity in _entities)
            {
                group.HandleEntitySilently(entity);
            }
            _groups.Add(matcher, group);
            foreach (var index in matcher.indices)
            {
                if (_groupsForIndex[index] == null)
                {
                    _groupsForIndex[index] = new List<Group<TEntity>>();
                }
                _groupsForIndex[index].Add(group);
            }
            return group;
        }

        public void AddEntityIndex(IEntityIndex entityIndex)
        {
            if (_entityIndices.ContainsKey(entityIndex.name))
            {
                throw new EntitasException("Cannot add an entity index to " + this + "!", "An index named '" + entityIndex.name + "' already exists.");
            }
            _entityIndices.Add(entityIndex.name, entityIndex);
        }

        public IEntityIndex GetEntityIndex(string name)
        {
            IEntityIndex entityIndex;
            if (!_entityIndices.TryGetValue(name, out entityIndex))
            {
                throw new EntitasException("Cannot get the entity index '" + name + "' from " + this + "!", "No index was added under that name.");
            }
            return entityIndex;
        }

        /// <summary>Destroys every entity and starts the creation count again.</summary>
        public void Reset()
        {
            foreach (var entity in GetEntities())
            {
                entity.Destroy();
            }
            _creationIndex = _startCreationIndex;
        }

        void IEntityOwner.ComponentAddedOrRemoved(Entity entity, int index, IComponent component)
        {
            // Entitas first updates the membership of every group for the index and only then
            // raises their events; here each group raises its event right after it changes, so a
            // handler may see later groups not yet updated.
            var groups = _groupsForIndex[index];
            if (groups == null)
            {
                return;
            }
            // By count, so a group made by a handler meanwhile is included.
            for (int i = 0; i < groups.Count; i++)
            {
                groups[i].HandleEntity((TEntity)entity, index, component);
            }
        }

        void IEntityOwner.ComponentReplaced(Entity entity, int index, IComponent previousComponent, IComponent newComponent)
        {
            var groups = _groupsForIndex[index];
            if (groups == null)
            {
                return;
            }
            for (int i = 0; i < groups.Count; i++)
            {
                groups[i].UpdateEntity((TEntity)entity, index, previousComponent, newComponent);
            }
        }

        void IEntityOwner.DestroyEntity(Entity entity)
        {
            // Entitas disables the entity before removing its components, so group handlers there
            // see isEnabled false; here they still see it enabled.
            entity.RemoveAllComponents();
            _entities.Remove((TEntity)entity);
            _entitiesCache = null;
            entity.Disable();
            entity.Release(this);
        }

        /// <summary>
        /// An enabled entity whose retain count drops to zero is ignored here, whereas Entitas
        /// throws.
        /// </summary>
        void IEntityOwner.EntityReleased(Entity entity)
        {
            // Only a destroyed entity that nothing holds any more is made again.
            if (!entity.isEnabled)
            {
                _reusableEntities.Push((TEntity)entity);
            }
        }

        public override string ToString()
        {
            return _contextInfo.name;
        }
    }
}
