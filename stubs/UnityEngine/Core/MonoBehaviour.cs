// Stand-in for UnityEngine.MonoBehaviour (Unity engine): the base of the game's scripts; the engine calls
// their messages by name (EngineLoop) and runs their coroutines (Coroutine).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine, null);
            Coroutine.Running.Add(c);
            c.Advance();
            return c;
        }

        /// <summary>Starts the coroutine method of that name (any visibility), given the value if it takes one.</summary>
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            int argCount = value == null ? 0 : 1;
            MethodInfo m = EngineLoop.FindMessage(GetType(), methodName, argCount);
            if (m == null) throw new MissingMethodException(GetType().Name, methodName);
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            Coroutine c = StartCoroutine(routine);
            if (c != null) c.methodName = methodName;
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this) routine.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Coroutine.Running.ToArray())
                if (c.owner == this && c.root == routine) c.Stop();
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Coroutine.Running.ToArray())
                if (c.owner == this && c.methodName == methodName) c.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Coroutine.Running.ToArray())
                if (c.owner == this) c.Stop();
        }

        public static void print(object message) { Debug.Log(message); }
    }
}
