// Stand-in for UnityEngine.Mathf and UnityEngine.Random (Unity engine is not rebuilt here).
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = MathF.PI;
		public static float Abs(float f) => MathF.Abs(f);
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Clamp01(float value) => Clamp(value, 0f, 1f);
		public static float Cos(float f) => MathF.Cos(f);
		public static float Sin(float f) => MathF.Sin(f);
		public static int FloorToInt(float f) => (int)MathF.Floor(f);
		public static float Lerp(float from, float to, float t) => from + (to - from) * Clamp01(t);
		public static float Max(float a, float b) => a > b ? a : b;
		public static int Max(int a, int b) => a > b ? a : b;
		public static float PingPong(float t, float length)
		{
			float l2 = length * 2, r = Clamp(t - MathF.Floor(t / l2) * l2, 0f, l2);
			return length - MathF.Abs(r - length);
		}
	}

	// One fixed-seed generator so runs repeat exactly; InitState reseeds it.
	public static class Random
	{
		static System.Random rng = new System.Random(0);
		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static float value => (float)(rng.Next() / (double)(int.MaxValue - 1));
		public static float Range(float min, float max) => min + (max - min) * value;
		public static int Range(int min, int max) => rng.Next(min, max);
	}
}
