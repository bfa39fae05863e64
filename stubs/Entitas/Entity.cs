// Small replacement for the Entitas ECS runtime (Entitas): the component marker, the entity and its
// retain counting, written from the calls in src and in its generated entities.
using System;
using System.Collections.Generic;

namespace Entitas
{
    public interface IComponent
    {
    }

    /// <summary>Counts who holds an entity, so a destroyed entity is reused only once nobody does.</summary>
    public interface IAERC
    {
        int retainCount { get; }
        void Retain(object owner);
        void Release(object owner);
    }

    /// <summary>Counts retains without recording which owners hold them.</summary>
    public sealed class UnsafeAERC : IAERC
    {
        int _retainCount;

        public int retainCount { get { return _retainCount; } }

        public void Retain(object owner)
        {
            _retainCount += 1;
        }

        public void Release(object owner)
        {
            if (_retainCount == 0)
            {
                throw new EntitasException("Cannot release " + owner + "!", "The entity is not retained.");
            }
            _retainCount -= 1;
        }
    }

    public interface IEntity : IAERC
    {
        bool isEnabled { get; }
        void Destroy();
    }

    /// <summary>What an entity tells the context that made it.</summary>
    internal interface IEntityOwner
    {
        void ComponentAddedOrRemoved(Entity entity, int index, IComponent component);
        void ComponentReplaced(Entity entity, int index, IComponent previousComponent, IComponent newComponent);
        void DestroyEntity(Entity entity);
        void EntityReleased(Entity entity);
    }

    /// <summary>
    /// Holds one slot per component index of its context. Every change is reported to the context,
    /// which keeps its groups (and so the collectors and indices on them) current.
    /// </summary>
    public class Entity : IEntity
    {
        IEntityOwner _owner;
        int _creationIndex;
        IComponent[] _components;
        Stack<IComponent>[] _componentPools;
        ContextInfo _contextInfo;
        IAERC _aerc;
        bool _isEnabled;

        internal void Initialize(IEntityOwner owner, int creationIndex, int totalComponents, Stack<IComponent>[] componentPools, ContextInfo contextInfo, IAERC aerc)
        {
            _owner = owner;
            _components = new IComponent[totalComponents];
            _componentPools = componentPools;
            _contextInfo = contextInfo;
            _aerc = aerc;
            Reactivate(creationIndex);
        }

        internal void Reactivate(int creationIndex)
        {
            _creationIndex = creationIndex;
            _isEnabled = true;
        }

        public bool isEnabled { get { return _isEnabled; } }

        public int retainCount { get { return _aerc.retainCount; } }

        public void AddComponent(int index, IComponent component)
        {
            if (!_isEnabled)
            {
                throw new EntitasException("Cannot add " + ComponentName(index) + " to " + this + "!", "The entity has been destroyed.");
            }
            if (HasComponent(index))
            {
                throw new EntitasException("Cannot add " + ComponentName(index) + " to " + this + "!", "The entity already has it; use ReplaceComponent.");
            }
            _components[index] = component;
            _owner.ComponentAddedOrRemoved(this, index, component);
        }

        public void RemoveComponent(int index)
        {
            if (!_isEnabled)
            {
                throw new EntitasException("Cannot remove " + ComponentName(index) + " from " + this + "!", "The entity has been destroyed.");
            }
            if (!HasComponent(index))
            {
                throw new EntitasException("Cannot remove " + ComponentName(index) + " from " + this + "!", "The entity does not have it.");
            }
            Replace(index, null);
        }

        /// <summary>Adds the component when absent, otherwise swaps it in and reports a replacement.</summary>
        public void ReplaceComponent(int index, IComponent component)
        {
            if (!_isEnabled)
            {
                throw new EntitasException("Cannot replace " + ComponentName(index) + " on " + this + "!", "The entity has been destroyed.");
            }
            if (HasComponent(index))
            {
                Replace(index, component);
            }
            else if (component != null)
            {
                AddComponent(index, component);
            }
        }

        void Replace(int index, IComponent component)
        {
            var previousComponent = _components[index];
            _components[index] = component;
            if (component != null)
            {
                _owner.ComponentReplaced(this, index, previousComponent, component);
            }
            else
            {
                _owner.ComponentAddedOrRemoved(this, index, previousComponent);
            }
            // The old instance goes back to its pool once everyone has seen the change.
            if (previousComponent != component)
            {
                GetComponentPool(index).Push(previousComponent);
            }
        }

        public IComponent GetComponent(int index)
        {
            if (!HasComponent(index))
            {
                throw new EntitasException("Cannot get " + ComponentName(index) + " from " + this + "!", "The entity does not have it; check Has first.");
            }
            return _components[index];
        }

        public bool HasComponent(int index)
        {
            return _components[index] != null;
        }

        /// <summary>The pool of unused instances for one component index, shared by the context's entities.</summary>
        public Stack<IComponent> GetComponentPool(int index)
        {
            var pool = _componentPools[index];
            if (pool == null)
            {
                pool = new Stack<IComponent>();
                _componentPools[index] = pool;
            }
            return pool;
        }

        /// <summary>Takes an instance from the pool of the index, or makes a new one of the type.</summary>
        public IComponent CreateComponent(int index, Type type)
        {
            var pool = GetComponentPool(index);
            return pool.Count > 0 ? pool.Pop() : (IComponent)Activator.CreateInstance(type);
        }

        /// <summary>Removes every component (so every group lets the entity go) and takes it out of its context.</summary>
        public void Destroy()
        {
            if (!_isEnabled)
            {
                throw new EntitasException("Cannot destroy " + this + "!", "The entity has already been destroyed.");
            }
            _owner.DestroyEntity(this);
        }

        internal void RemoveAllComponents()
        {
            for (int i = 0; i < _components.Length; i++)
            {
                if (_components[i] != null)
                {
                    Replace(i, null);
                }
            }
        }

        internal void Disable()
        {
            _isEnabled = false;
        }

        public void Retain(object owner)
        {
            _aerc.Retain(owner);
        }

        public void Release(object owner)
        {
            _aerc.Release(owner);
            if (_aerc.retainCount == 0)
            {
                _owner.EntityReleased(this);
            }
        }

        string ComponentName(int index)
        {
            var names = _contextInfo.componentNames;
            return names != null && index >= 0 && index < names.Length ? names[index] : index.ToString();
        }

        public override string ToString()
        {
            var parts = new List<string>();
            for (int i = 0; i < _components.Length; i++)
            {
                if (_components[i] != null)
                {
                    parts.Add(ComponentName(i));
                }
            }
            return "Entity_" + _creationIndex + "(" + string.Join(", ", parts) + ")";
        }
    }
}
