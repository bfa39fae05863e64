// Small replacement for the Entitas ECS runtime (Entitas): the system interfaces, reactive systems
// (which act on the entities their collectors gathered since the last run) and Systems, the ordered
// list of systems that src's Feature derives from.
using System.Collections.Generic;

namespace Entitas
{
    public interface ISystem
    {
    }

    public interface IInitializeSystem : ISystem
    {
        void Initialize();
    }

    public interface IExecuteSystem : ISystem
    {
        void Execute();
    }

    public interface ICleanupSystem : ISystem
    {
        void Cleanup();
    }

    public interface ITearDownSystem : ISystem
    {
        void TearDown();
    }

    public interface IReactiveSystem : IExecuteSystem
    {
        void Activate();
        void Deactivate();
        void Clear();
    }

    /// <summary>
    /// Collects from the trigger made at construction; each Execute hands the collected entities
    /// that pass Filter to Execute(List), holding them for the length of that call.
    /// </summary>
    public abstract class ReactiveSystem<TEntity> : IReactiveSystem where TEntity : Entity
    {
        readonly ICollector<TEntity> _collector;
        readonly List<TEntity> _buffer = new List<TEntity>();

        /// <summary>
        /// Entitas's ReactiveSystem also calls Deactivate from a finalizer, but this stub has no
        /// finalizer, so only an explicit Deactivate (directly or through
        /// Systems.DeactivateReactiveSystems) stops its collector.
        /// </summary>
        protected ReactiveSystem(IContext<TEntity> context)
        {
            _collector = GetTrigger(context);
        }

        protected abstract ICollector<TEntity> GetTrigger(IContext<TEntity> context);

        protected abstract bool Filter(TEntity entity);

        protected abstract void Execute(List<TEntity> entities);

        public void Activate()
        {
            _collector.Activate();
        }

        /// <summary>Stops collecting and drops what was collected.</summary>
        public void Deactivate()
        {
            _collector.Deactivate();
        }

        public void Clear()
        {
            _collector.ClearCollectedEntities();
        }

        public void Execute()
        {
            if (_collector.count == 0)
            {
                return;
            }
            foreach (var entity in _collector.collectedEntities)
            {
                if (Filter(entity))
                {
                    entity.Retain(this);
                    _buffer.Add(entity);
                }
            }
            _collector.ClearCollectedEntities();
            if (_buffer.Count == 0)
            {
                return;
            }
            try
            {
                Execute(_buffer);
            }
            finally
            {
                foreach (var entity in _buffer)
                {
                    entity.Release(this);
                }
                _buffer.Clear();
            }
        }
    }

    /// <summary>A reactive system over collectors of several contexts whose entities share the type TEntity.</summary>
    public abstract class MultiReactiveSystem<TEntity, TContexts> : IReactiveSystem where TEntity : class, IEntity where TContexts : class, IContexts
    {
        readonly ICollector[] _collectors;
        readonly HashSet<TEntity> _collected = new HashSet<TEntity>();
        readonly List<TEntity> _buffer = new List<TEntity>();

        /// <summary>
        /// As in ReactiveSystem, this stub has no finalizer, unlike Entitas, which calls Deactivate
        /// from one; the collectors stay active until Deactivate is called.
        /// </summary>
        protected MultiReactiveSystem(TContexts contexts)
        {
            _collectors = GetTrigger(contexts);
        }

        protected abstract ICollector[] GetTrigger(TContexts contexts);

        protected abstract bool Filter(TEntity entity);

        protected abstract void Execute(List<TEntity> entities);

        public void Activate()
        {
            foreach (var collector in _collectors)
            {
                collector.Activate();
            }
        }

        public void Deactivate()
        {
            foreach (var collector in _collectors)
            {
                collector.Deactivate();
            }
        }

        public void Clear()
        {
            foreach (var collector in _collectors)
            {
                collector.ClearCollectedEntities();
            }
        }

        public void Execute()
        {
            foreach (var collector in _collectors)
            {
                if (collector.count == 0)
                {
                    continue;
                }
                foreach (var entity in collector.GetCollectedEntities<TEntity>())
                {
                    if (Filter(entity) && _collected.Add(entity))
                    {
                        entity.Retain(this);
                        _buffer.Add(entity);
                    }
                }
                collector.ClearCollectedEntities();
            }
            if (_buffer.Count == 0)
            {
                return;
            }
            try
            {
                Execute(_buffer);
            }
            finally
            {
                foreach (var entity in _buffer)
                {
                    entity.Release(this);
                }
                _buffer.Clear();
                _collected.Clear();
            }
        }
    }

    /// <summary>Runs the systems added to it, each phase in the order they were added.</summary>
    public class Systems : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem
    {
        readonly List<IInitializeSystem> _initializeSystems = new List<IInitializeSystem>();
        readonly List<IExecuteSystem> _executeSystems = new List<IExecuteSystem>();
        readonly List<ICleanupSystem> _cleanupSystems = new List<ICleanupSystem>();
        readonly List<ITearDownSystem> _tearDownSystems = new List<ITearDownSystem>();

        public Systems Add(ISystem system)
        {
            if (system is IInitializeSystem initializeSystem)
            {
                _initializeSystems.Add(initializeSystem);
            }
            if (system is IExecuteSystem executeSystem)
            {
                _executeSystems.Add(executeSystem);
            }
            if (system is ICleanupSystem cleanupSystem)
            {
                _cleanupSystems.Add(cleanupSystem);
            }
            if (system is ITearDownSystem tearDownSystem)
            {
                _tearDownSystems.Add(tearDownSystem);
            }
            return this;
        }

        public void Initialize()
        {
            foreach (var system in _initializeSystems)
            {
                system.Initialize();
            }
        }

        public void Execute()
        {
            foreach (var system in _executeSystems)
            {
                system.Execute();
            }
        }

        public void Cleanup()
        {
            foreach (var system in _cleanupSystems)
            {
                system.Cleanup();
            }
        }

        public void TearDown()
        {
            foreach (var system in _tearDownSystems)
            {
                system.TearDown();
            }
        }

        public void ActivateReactiveSystems()
        {
            foreach (var system in _executeSystems)
            {
                if (system is IReactiveSystem reactiveSystem)
                {
                    reactiveSystem.Activate();
                }
                if (system is Systems nested)
                {
                    nested.ActivateReactiveSystems();
                }
            }
        }

        public void DeactivateReactiveSystems()
        {
            foreach (var system in _executeSystems)
            {
                if (system is IReactiveSystem reactiveSystem)
                {
                    reactiveSystem.Deactivate();
                }
                if (system is Systems nested)
                {
                    nested.DeactivateReactiveSystems();
                }
            }
        }
    }
}
