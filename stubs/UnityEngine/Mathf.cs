// Stand-in for UnityEngine.Mathf (Unity engine): the float and int math helpers that src calls.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static int Clamp(int value, int min, int max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static int CeilToInt(float f)
        {
            return (int)Math.Ceiling(f);
        }
    }
}
