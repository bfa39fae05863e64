// Stand-in for BehaviorDesigner.Runtime's shared variables (Behavior Designer, runtime for
// behaviour trees made in its editor): SharedVariable<T> and SharedFloat. The other shared
// variable types src uses are Behavior Designer's own source, kept in src/BehaviorDesigner/Runtime.
using System;

namespace BehaviorDesigner.Runtime
{
    /// <summary>A value the tasks of one tree share.</summary>
    [Serializable]
    public abstract class SharedVariable<T>
    {
        protected T mValue;

        public T Value
        {
            get { return mValue; }
            set { mValue = value; }
        }
    }

    [Serializable]
    public class SharedFloat : SharedVariable<float>
    {
        public static implicit operator SharedFloat(float value) { return new SharedFloat { mValue = value }; }
    }
}
