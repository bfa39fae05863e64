// Small replacement for the Entitas ECS runtime (Entitas): collectors, which gather the entities
// that entered or left their groups until they are cleared, and the triggers that build them.
using System.Collections.Generic;
using System.Linq;

namespace Entitas
{
    public enum GroupEvent
    {
        Added,
        Removed,
        AddedOrRemoved
    }

    public struct TriggerOnEvent<TEntity> where TEntity : Entity
    {
        public readonly IMatcher<TEntity> matcher;
        public readonly GroupEvent groupEvent;

        public TriggerOnEvent(IMatcher<TEntity> matcher, GroupEvent groupEvent)
        {
            this.matcher = matcher;
            this.groupEvent = groupEvent;
        }
    }

    public static class TriggerOnEventMatcherExtension
    {
        public static TriggerOnEvent<TEntity> Added<TEntity>(this IMatcher<TEntity> matcher) where TEntity : Entity
        {
            return new TriggerOnEvent<TEntity>(matcher, GroupEvent.Added);
        }

        public static TriggerOnEvent<TEntity> Removed<TEntity>(this IMatcher<TEntity> matcher) where TEntity : Entity
        {
            return new TriggerOnEvent<TEntity>(matcher, GroupEvent.Removed);
        }

        public static TriggerOnEvent<TEntity> AddedOrRemoved<TEntity>(this IMatcher<TEntity> matcher) where TEntity : Entity
        {
            return new TriggerOnEvent<TEntity>(matcher, GroupEvent.AddedOrRemoved);
        }
    }

    public interface ICollector
    {
        int count { get; }
        void Activate();
        void Deactivate();
        void ClearCollectedEntities();
        IEnumerable<TCast> GetCollectedEntities<TCast>() where TCast : class;
    }

    public interface ICollector<TEntity> : ICollector where TEntity : Entity
    {
        HashSet<TEntity> collectedEntities { get; }
    }

    public static class CollectorContextExtension
    {
        /// <summary>Collects the entities that enter the matcher's group.</summary>
        public static ICollector<TEntity> CreateCollector<TEntity>(this IContext<TEntity> context, IMatcher<TEntity> matcher) where TEntity : Entity
        {
            return context.CreateCollector(matcher.Added());
        }

        public static ICollector<TEntity> CreateCollector<TEntity>(this IContext<TEntity> context, params TriggerOnEvent<TEntity>[] triggers) where TEntity : Entity
        {
            var groups = triggers.Select(t => context.GetGroup(t.matcher)).ToArray();
            var groupEvents = triggers.Select(t => t.groupEvent).ToArray();
            return new Collector<TEntity>(groups, groupEvents);
        }
    }

    /// <summary>
    /// Starts active. Holds (retains) each collected entity until cleared, so an entity destroyed
    /// meanwhile is not made again while the collector still refers to it.
    /// </summary>
    internal sealed class Collector<TEntity> : ICollector<TEntity> where TEntity : Entity
    {
        readonly HashSet<TEntity> _collectedEntities = new HashSet<TEntity>();
        readonly IGroup<TEntity>[] _groups;
        readonly GroupEvent[] _groupEvents;
        readonly GroupChanged<TEntity> _addEntity;

        /// <summary>
        /// Unlike the Entitas Collector, which throws when the group and event arrays differ in
        /// length, this stub does not check them; CreateCollector builds both from the same
        /// triggers, so they agree there.
        /// </summary>
        public Collector(IGroup<TEntity>[] groups, GroupEvent[] groupEvents)
        {
            _groups = groups;
            _groupEvents = groupEvents;
            _addEntity = AddEntity;
            Activate();
        }

        public HashSet<TEntity> collectedEntities { get { return _collectedEntities; } }

        public int count { get { return _collectedEntities.Count; } }

        public void Activate()
        {
            // Unsubscribing first keeps a second Activate from subscribing twice.
            Unsubscribe();
            for (int i = 0; i < _groups.Length; i++)
            {
                var group = _groups[i];
                if (_groupEvents[i] != GroupEvent.Removed)
                {
                    group.OnEntityAdded += _addEntity;
                }
                if (_groupEvents[i] != GroupEvent.Added)
                {
                    group.OnEntityRemoved += _addEntity;
                }
            }
        }

        public void Deactivate()
        {
            Unsubscribe();
            ClearCollectedEntities();
        }

        void Unsubscribe()
        {
            foreach (var group in _groups)
            {
                group.OnEntityAdded -= _addEntity;
                group.OnEntityRemoved -= _addEntity;
            }
        }

        public void ClearCollectedEntities()
        {
            foreach (var entity in _collectedEntities)
            {
                entity.Release(this);
            }
            _collectedEntities.Clear();
        }

        public IEnumerable<TCast> GetCollectedEntities<TCast>() where TCast : class
        {
            return _collectedEntities.Cast<TCast>();
        }

        void AddEntity(IGroup<TEntity> group, TEntity entity, int index, IComponent component)
        {
            if (_collectedEntities.Add(entity))
            {
                entity.Retain(this);
            }
        }
    }
}
