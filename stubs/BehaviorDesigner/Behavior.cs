// Stand-in for BehaviorDesigner.Runtime's Behavior, BehaviorTree, ExternalBehavior,
// ExternalBehaviorTree and BehaviorManager (Behavior Designer, runtime for behaviour trees made in
// its editor). The trees themselves are editor-made assets, which are absent: a behaviour keeps its
// external tree, its enabled state and its variables by name, and ticking it runs no task.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class Behavior : MonoBehaviour
    {
        readonly Dictionary<string, object> variables = new Dictionary<string, object>();
        bool executing;

        public ExternalBehavior ExternalBehavior { get; set; }

        public bool RestartWhenComplete { get; set; }

        /// <summary>Raised when the tree finishes a run; a tree with no tasks never runs, so never finishes.</summary>
        public event Action<Behavior> OnBehaviorEnd;

        public void EnableBehavior()
        {
            executing = true;
        }

        public void DisableBehavior()
        {
            executing = false;
        }

        public void SetVariableValue(string name, object value)
        {
            variables[name] = value;
        }
    }

    public class BehaviorTree : Behavior
    {
    }

    /// <summary>A behaviour tree kept as an asset, to be loaded into a Behavior.</summary>
    public abstract class ExternalBehavior : ScriptableObject
    {
        /// <summary>Prepares the asset's tree for use; the stand-in's asset holds no tree.</summary>
        public void Init()
        {
        }
    }

    public class ExternalBehaviorTree : ExternalBehavior
    {
    }

    /// <summary>Runs the behaviours' trees; src ticks each behaviour itself.</summary>
    public class BehaviorManager
    {
        public static BehaviorManager instance = new BehaviorManager();

        /// <summary>Runs one step of the behaviour's tree: there are no tasks to run.</summary>
        public void Tick(Behavior behavior)
        {
        }
    }
}
