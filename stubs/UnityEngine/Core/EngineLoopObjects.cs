// Part of the Unity engine stand-in: the engine loop's bookkeeping of live objects (EngineLoop): components
// appearing, activating and going away, with the messages the engine sends then, Destroy carried out, and
// the messages found by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        // ---- objects ----

        internal static void Register(GameObject go, int scene)
        {
            go.m_Scene = scene;
            gameObjects.Add(go);
        }

        internal static void Created(ScriptableObject so)
        {
            scriptables.Add(so);
            Send(so, "Awake");
            if (!so.m_Destroyed) Send(so, "OnEnable");
        }

        internal static IEnumerable<GameObject> LiveGameObjects() { return gameObjects.ToArray(); }

        /// <summary>Live objects of a type: components on active objects, then scriptable objects.</summary>
        internal static List<Object> FindLive(Type type)
        {
            var found = new List<Object>();
            bool wantObjects = type == typeof(GameObject) || type == typeof(Object);
            foreach (GameObject go in gameObjects)
            {
                if (!go.activeInHierarchy) continue;
                if (wantObjects) found.Add(go);
                foreach (Component c in go.m_Components)
                    if (type.IsInstanceOfType(c) && !c.m_Destroyed) found.Add(c);
            }
            foreach (ScriptableObject so in scriptables)
                if (type.IsInstanceOfType(so) && !so.m_Destroyed) found.Add(so);
            return found;
        }

        /// <summary>The object and all below it, parents before children.</summary>
        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            var stack = new Stack<Transform>();
            stack.Push(root.transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.m_GameObject;
                for (int i = t.m_Children.Count - 1; i >= 0; i--) stack.Push(t.m_Children[i]);
            }
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform) || (type == typeof(RectTransform) && go.transform is RectTransform)) return go.transform;
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent: cannot add " + type.Name);
                return null;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
            var c = (Component)Activator.CreateInstance(type, true);
            SerializedFields.Fill(c);
            Attach(go, c);
            UpdateActivation(c);
            return c;
        }

        /// <summary>Puts the component on the object without messages (a RectTransform takes the Transform's place).</summary>
        internal static void Attach(GameObject go, Component c)
        {
            c.m_GameObject = go;
            if (c is RectTransform rt && !(go.m_Transform is RectTransform))
            {
                Transform old = go.m_Transform;
                rt.CopyHierarchyFrom(old);
                go.m_Components[go.m_Components.IndexOf(old)] = rt;
                go.m_Transform = rt;
                old.m_Destroyed = true;
            }
            else go.m_Components.Add(c);
            if (c is MonoBehaviour mb) behaviours.Add(mb);
        }

        /// <summary>Sends Awake / OnEnable / OnDisable as the component's object and its enabled state say.</summary>
        internal static void UpdateActivation(Component c)
        {
            if (c.m_Destroyed || c.m_GameObject == null) return;
            var mb = c as MonoBehaviour;
            bool active = c.m_GameObject.activeInHierarchy;
            if (active && !c.m_Awoken)
            {
                c.m_Awoken = true;
                if (mb != null) Send(mb, "Awake");
                if (c.m_Destroyed) return;
                active = c.m_GameObject.activeInHierarchy;
            }
            bool live = active && c.m_Awoken && (!(c is Behaviour b) || b.enabled);
            if (mb != null && !active) mb.StopAllCoroutines();
            if (live == c.m_Live) return;
            c.m_Live = live;
            if (mb == null) return;
            if (live)
            {
                Send(mb, "OnEnable");
                if (!mb.m_Started && !pendingStart.Contains(mb)) pendingStart.Add(mb);
            }
            else
            {
                Send(mb, "OnDisable");
            }
        }

        internal static void RefreshTree(GameObject root)
        {
            foreach (GameObject go in new List<GameObject>(Tree(root)))
                foreach (Component c in go.m_Components.ToArray())
                    UpdateActivation(c);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void DestroyDue()
        {
            var due = new List<Object>();
            for (int i = 0; i < pendingDestroy.Count; i++)
                if (pendingDestroy[i].Value <= Time.time) { due.Add(pendingDestroy[i].Key); pendingDestroy.RemoveAt(i--); }
            foreach (Object o in due)
                if (!o.m_Destroyed) DestroyNow(o);
        }

        /// <summary>OnDisable and OnDestroy to what goes, then it is gone (compares equal to null).</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                var tree = new List<GameObject>(Tree(go));
                foreach (GameObject g in tree)
                    foreach (Component c in g.m_Components.ToArray())
                        Withdraw(c);
                go.transform.m_Parent?.m_Children.Remove(go.transform);
                go.transform.m_Parent = null;
                foreach (GameObject g in tree)
                {
                    g.m_Destroyed = true;
                    gameObjects.Remove(g);
                    foreach (Component c in g.m_Components) Forget(c);
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                Withdraw(c);
                c.m_GameObject?.m_Components.Remove(c);
                Forget(c);
            }
            else
            {
                if (obj is ScriptableObject so && scriptables.Remove(so))
                {
                    Send(so, "OnDisable");
                    Send(so, "OnDestroy");
                }
                obj.m_Destroyed = true;
            }
        }

        static void Withdraw(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || mb.m_Destroyed) return;
            if (mb.m_Live)
            {
                mb.m_Live = false;
                Send(mb, "OnDisable");
            }
            if (mb.m_Awoken) Send(mb, "OnDestroy");
            mb.StopAllCoroutines();
        }

        static void Forget(Component c)
        {
            c.m_Destroyed = true;
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                pendingStart.Remove(mb);
            }
        }

        // ---- messages ----

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in pendingStart.ToArray())
            {
                if (mb.m_Destroyed) { pendingStart.Remove(mb); continue; }
                if (!mb.m_Live || mb.m_Started) continue;
                mb.m_Started = true;
                pendingStart.Remove(mb);
                Send(mb, "Start");
            }
        }

        static void SendToStarted(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.m_Started && mb.m_Live && !mb.m_Destroyed) Send(mb, message);
        }

        /// <summary>Resumes what is due; one that waited on a coroutine that ended in this pass goes on in the same frame.</summary>
        static void ResumeCoroutines(Coroutine.Phase phase)
        {
            bool ended = true;
            for (int pass = 0; ended && pass < 8; pass++)
            {
                ended = false;
                foreach (Coroutine c in Coroutine.Running.ToArray())
                {
                    if ((pass > 0 && !c.WaitsOnCoroutine) || !c.Ready(phase)) continue;
                    c.Advance();
                    ended |= c.done;
                }
            }
        }

        /// <summary>The engine's own types (UnityEngine.* in this assembly), whose methods are not messages; the other stand-ins' are.</summary>
        internal static bool IsEngineType(Type t)
        {
            return t.Assembly == typeof(EngineLoop).Assembly && t.Namespace != null && (t.Namespace == "UnityEngine" || t.Namespace.StartsWith("UnityEngine."));
        }

        /// <summary>The method of that name the engine would call (any visibility, on the type or a base below the engine's own), with argCount parameters or none.</summary>
        internal static MethodInfo FindMessage(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            lock (messages)
            {
                if (messages.TryGetValue(key, out MethodInfo found)) return found;
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; t != null && found == null && !IsEngineType(t); t = t.BaseType)
                {
                    MethodInfo none = null;
                    foreach (MethodInfo m in t.GetMethods(flags))
                    {
                        if (m.Name != name || m.IsGenericMethodDefinition) continue;
                        int n = m.GetParameters().Length;
                        if (n == argCount) { found = m; break; }
                        if (n == 0) none = m;
                    }
                    if (found == null) found = none;
                }
                messages[key] = found;
                return found;
            }
        }

        internal static void Send(Object target, string message, params object[] args)
        {
            MethodInfo m = FindMessage(target.GetType(), message, args.Length);
            if (m == null) return;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
                // Any message whose method returns an IEnumerator is run as a coroutine here,
                // Awake and Update included; Unity runs only some messages, such as Start, that
                // way.
                if (result is System.Collections.IEnumerator routine && target is MonoBehaviour mb && !mb.m_Destroyed)
                    mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }
    }
}
