// Small replacement for the Entitas code-generation attributes (Entitas.CodeGeneration.Attributes):
// the markers src puts on its components and contexts, with the parameters as src writes them. No
// generator reads them here; they hold their arguments for reflection.
using System;

namespace Entitas.CodeGeneration.Attributes
{
    /// <summary>Base of the context attributes (AudioAttribute and the like): the context a component belongs to.</summary>
    public class ContextAttribute : Attribute
    {
        public readonly string contextName;

        public ContextAttribute(string contextName)
        {
            this.contextName = contextName;
        }
    }

    /// <summary>One entity at most holds the component; the context gets Set/Replace/Remove for it.</summary>
    public sealed class UniqueAttribute : Attribute
    {
    }

    public enum EventTarget
    {
        Any,
        Self
    }

    public enum EventType
    {
        Added,
        Removed
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class EventAttribute : Attribute
    {
        public readonly EventTarget eventTarget;
        public readonly EventType eventType;
        public readonly int order;

        public EventAttribute(EventTarget eventTarget, EventType eventType = EventType.Added, int order = 0)
        {
            this.eventTarget = eventTarget;
            this.eventType = eventType;
            this.order = order;
        }
    }

    public enum CleanupMode
    {
        DestroyEntity
    }

    public sealed class CleanupAttribute : Attribute
    {
        public readonly CleanupMode cleanupMode;

        public CleanupAttribute(CleanupMode cleanupMode)
        {
            this.cleanupMode = cleanupMode;
        }
    }

    /// <summary>The prefix of a flag's property in place of "is" (markedForCleanup).</summary>
    public sealed class FlagPrefixAttribute : Attribute
    {
        public readonly string prefix;

        public FlagPrefixAttribute(string prefix)
        {
            this.prefix = prefix;
        }
    }

    public sealed class ComponentNameAttribute : Attribute
    {
        public readonly string[] componentNames;

        public ComponentNameAttribute(params string[] componentNames)
        {
            this.componentNames = componentNames;
        }
    }

    /// <summary>On code that was generated already (listener and wrapper components).</summary>
    public sealed class DontGenerateAttribute : Attribute
    {
        public readonly bool generateAccessors;

        public DontGenerateAttribute(bool generateAccessors = true)
        {
            this.generateAccessors = generateAccessors;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class PrimaryEntityIndexAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EntityIndexAttribute : Attribute
    {
    }

    public sealed class CustomEntityIndexAttribute : Attribute
    {
        public readonly string name;
        public readonly bool isPrimary;

        public CustomEntityIndexAttribute(string name, bool isPrimary)
        {
            this.name = name;
            this.isPrimary = isPrimary;
        }
    }

    /// <summary>Marks a method of Contexts to run once all contexts are made.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class PostConstructorAttribute : Attribute
    {
    }
}
