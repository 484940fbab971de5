// Stand-in for Unity's Random: real math, no engine.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Rng = new System.Random(Environment.TickCount);

        /// <summary>
        /// System.Random draws the numbers here, not Unity's own generator, so a given seed will
        /// not reproduce the sequence Unity gives for that seed.
        /// </summary>
        public static void InitState(int seed) { s_Rng = new System.Random(seed); }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive) return minInclusive;
            return s_Rng.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        public static float value
        {
            get { return (float)(s_Rng.Next() / (double)(int.MaxValue - 1)); }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    Vector2 v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = insideUnitSphere;
                    float sq = v.sqrMagnitude;
                    if (sq > 1e-6f) return v / (float)Math.Sqrt(sq);
                }
            }
        }

        public static Quaternion rotation
        {
            get
            {
                double u1 = s_Rng.NextDouble(), u2 = s_Rng.NextDouble() * 2.0 * Math.PI, u3 = s_Rng.NextDouble() * 2.0 * Math.PI;
                double a = Math.Sqrt(1.0 - u1), b = Math.Sqrt(u1);
                return new Quaternion((float)(a * Math.Sin(u2)), (float)(a * Math.Cos(u2)), (float)(b * Math.Sin(u3)), (float)(b * Math.Cos(u3)));
            }
        }
    }
}
