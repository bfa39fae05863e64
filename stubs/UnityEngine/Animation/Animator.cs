// Stand-in for UnityEngine.Animator and its values (Unity engine): no clip runs. It keeps its parameters
// and the state last played, whose normalized time moves only by Animator.Update; the state machine's
// behaviours (StateMachineBehaviour) and animation events are called by whoever plays the engine's part.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class AnimatorOverrideController : RuntimeAnimatorController { }

    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
        public int shortNameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public float speed { get; internal set; }
        public float speedMultiplier { get; internal set; }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        int stateHash;
        float normalizedTime;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public bool keepAnimatorControllerStateOnDisable { get; set; }
        public bool fireEvents { get; set; } = true;

        /// <summary>A stable hash of the name (FNV-1a), the same for the same name.</summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name) { h ^= c; h *= 16777619; }
                return (int)h;
            }
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Play(StringToHash(stateName), layer, normalizedTime);
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (stateNameHash != stateHash || !float.IsNegativeInfinity(normalizedTime))
                this.normalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
            stateHash = stateNameHash;
        }

        /// <summary>Moves the state's normalized time on by deltaTime at the animator's speed (clips count one second).</summary>
        public void Update(float deltaTime) { normalizedTime += deltaTime * speed; }

        public void Rebind()
        {
            stateHash = 0;
            normalizedTime = 0f;
            parameters.Clear();
        }

        public bool HasState(int layerIndex, int stateID)
        {
            if (stateID == stateHash && stateID != 0) return true;
            if (runtimeAnimatorController == null) return false;
            foreach (AnimationClip c in runtimeAnimatorController.animationClips)
                if (c != null && StringToHash(c.name) == stateID) return true;
            return false;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo
            {
                fullPathHash = stateHash, shortNameHash = stateHash, normalizedTime = normalizedTime,
                length = 1f, speed = speed, speedMultiplier = 1f
            };
        }

        /// <summary>
        /// A state is entered at once (no transition runs), so the state last played stands as the
        /// next one: its clip is the controller's clip of that name, if it has one.
        /// </summary>
        public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex)
        {
            if (runtimeAnimatorController != null)
                foreach (AnimationClip c in runtimeAnimatorController.animationClips)
                    if (c != null && StringToHash(c.name) == stateHash) return new[] { new AnimatorClipInfo { clip = c } };
            return new AnimatorClipInfo[0];
        }

        /// <summary>The animator's instance of the controller's behaviour of that type, made on first use.</summary>
        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            foreach (StateMachineBehaviour b in behaviours)
                if (b is T t) return t;
            T made = ScriptableObject.CreateInstance<T>();
            behaviours.Add(made);
            return made;
        }

        public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { parameters[id] = value; }
        public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { parameters[id] = value; }
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { parameters[id] = true; }
        public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }
        public void ResetTrigger(int id) { parameters[id] = false; }
    }
}
