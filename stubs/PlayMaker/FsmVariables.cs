// Stand-in for HutongGames.PlayMaker's variables (PlayMaker, runtime for state machines made in
// its editor): the variable types an action's fields and a machine's named variables use, the
// events, and FsmVariables, which finds a machine's variables by name. A machine's variables come
// from its absent asset, so FsmVariables holds none.
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
    public enum VariableType { String }

    public abstract class NamedVariable
    {
        public string Name { get; set; }
    }

    public class FsmInt : NamedVariable
    {
        public int Value { get; set; }
        public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; }
    }

    public class FsmFloat : NamedVariable
    {
        public float Value { get; set; }
        public static implicit operator FsmFloat(float value) { return new FsmFloat { Value = value }; }
    }

    public class FsmBool : NamedVariable
    {
        public bool Value { get; set; }
        public static implicit operator FsmBool(bool value) { return new FsmBool { Value = value }; }
    }

    public class FsmString : NamedVariable
    {
        public string Value { get; set; }
    }

    public class FsmObject : NamedVariable
    {
        public UnityEngine.Object Value { get; set; }
        public object RawValue { get { return Value; } set { Value = value as UnityEngine.Object; } }
    }

    public class FsmGameObject : NamedVariable
    {
        public UnityEngine.GameObject Value { get; set; }
    }

    public class FsmArray : NamedVariable
    {
        public UnityEngine.Object[] objectReferences;
        public string[] stringValues;

        /// <summary>The number of elements, of whichever kind the array holds.</summary>
        public int Length
        {
            get { return objectReferences != null ? objectReferences.Length : stringValues != null ? stringValues.Length : 0; }
        }
    }

    /// <summary>An event a machine reacts to, one per name.</summary>
    public class FsmEvent
    {
        static readonly Dictionary<string, FsmEvent> events = new Dictionary<string, FsmEvent>();

        FsmEvent(string name) { Name = name; }

        public string Name { get; }

        /// <summary>Sent to a state once all its actions have finished.</summary>
        public static FsmEvent Finished { get { return GetFsmEvent("FINISHED"); } }

        public static FsmEvent GetFsmEvent(string eventName)
        {
            if (!events.TryGetValue(eventName, out FsmEvent fsmEvent))
            {
                fsmEvent = new FsmEvent(eventName);
                events.Add(eventName, fsmEvent);
            }
            return fsmEvent;
        }
    }

    public class FsmVariables
    {
        readonly List<NamedVariable> variables = new List<NamedVariable>();

        public FsmObject FindFsmObject(string name) { return Find<FsmObject>(name); }
        public FsmInt FindFsmInt(string name) { return Find<FsmInt>(name); }
        public FsmArray FindFsmArray(string name) { return Find<FsmArray>(name); }

        /// <summary>The named object variable, or a new empty one when there is none.</summary>
        public FsmObject GetFsmObject(string name)
        {
            return FindFsmObject(name) ?? new FsmObject { Name = name };
        }

        T Find<T>(string name) where T : NamedVariable
        {
            foreach (NamedVariable v in variables)
            {
                if (v.Name == name && v is T match) return match;
            }
            return null;
        }
    }
}
