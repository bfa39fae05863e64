// Stand-in for UnityEngine.Resources (Unity engine): the assets in the player's Resources folders. The
// project's assets are not in src, so a load finds what was registered under the path, else nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Puts an asset under a path, for the start program or a test to play the part of the project's Resources folders.</summary>
        public static void Register(string path, Object asset) { assets[path] = asset; }

        internal static void Clear() { assets.Clear(); }

        public static T Load<T>(string path) where T : Object
        {
            return assets.TryGetValue(path, out Object o) ? o as T : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var list = new List<T>();
            string prefix = path.TrimEnd('/') + "/";
            foreach (var pair in assets)
                if ((pair.Key == path || pair.Key.StartsWith(prefix)) && pair.Value is T t) list.Add(t);
            return list.ToArray();
        }
    }
}
