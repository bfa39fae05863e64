// Stand-in for UnityEngine.Random (Unity engine): a seedable random number source.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }

        /// <summary>A number in [0, 1], both ends included.</summary>
        public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);

        /// <summary>A float in [min, max] (both included).</summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }

        /// <summary>An int in [min, max) (max excluded), or min when max &lt;= min.</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = rng.NextDouble() * 2.0 * Math.PI, r = Math.Sqrt(rng.NextDouble());
                return new Vector2((float)(Math.Cos(angle) * r), (float)(Math.Sin(angle) * r));
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                double z = rng.NextDouble() * 2.0 - 1.0, angle = rng.NextDouble() * 2.0 * Math.PI, r = Math.Sqrt(1.0 - z * z);
                return new Vector3((float)(Math.Cos(angle) * r), (float)(Math.Sin(angle) * r), (float)z);
            }
        }

        public static Vector3 insideUnitSphere => onUnitSphere * (float)Math.Pow(rng.NextDouble(), 1.0 / 3.0);
    }
}
