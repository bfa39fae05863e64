// Stand-in for UnityEngine.LayerMask and SortingLayer (Unity engine). The project's layer and sorting
// layer names live in its settings, which src does not hold: a name gets the next free layer (8..31)
// or sorting layer id the first time it is asked for, and keeps it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        static readonly List<string> names = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null
        };

        int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

        public static int NameToLayer(string layerName)
        {
            lock (names)
            {
                int i = names.IndexOf(layerName);
                if (i >= 0 || string.IsNullOrEmpty(layerName)) return i;
                if (names.Count >= 32) return -1;
                names.Add(layerName);
                return names.Count - 1;
            }
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }

    public struct SortingLayer
    {
        static readonly List<string> names = new List<string> { "Default" };

        public static int NameToID(string name)
        {
            lock (names)
            {
                int i = names.IndexOf(name);
                if (i < 0) { names.Add(name); i = names.Count - 1; }
                return i;
            }
        }
    }
}
