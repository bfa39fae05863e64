// Stand-in for BehaviorDesigner.Runtime.Tasks (Behavior Designer, runtime for behaviour trees
// made in its editor): the task base classes src's tasks derive from, their status and the
// editor attributes on them (read by the editor only).
using System;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus { Failure, Success, Running }

    /// <summary>A node of a behaviour tree.</summary>
    public abstract class Task
    {
        public virtual void OnStart()
        {
        }

        /// <summary>One step of the task; a task with nothing to do succeeds.</summary>
        public virtual TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }

        public virtual void OnReset()
        {
        }
    }

    public abstract class Action : Task
    {
    }

    public abstract class Conditional : Task
    {
    }

    public abstract class ParentTask : Task
    {
        /// <summary>Whether the task is evaluated again while a child runs.</summary>
        public virtual bool CanReevaluate()
        {
            return false;
        }
    }

    public class Decorator : ParentTask
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TaskCategoryAttribute : Attribute
    {
        public TaskCategoryAttribute(string category) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TaskIconAttribute : Attribute
    {
        public TaskIconAttribute(string iconPath) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TaskDescriptionAttribute : Attribute
    {
        public TaskDescriptionAttribute(string description) { }
    }
}
