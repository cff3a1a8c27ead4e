// Stand-in for UnityEngine (Unity 4 engine API): plain Random on System.Random. Not the engine.
using System;

namespace UnityEngine
{
	public sealed class Random
	{
		static System.Random rng = new System.Random();

		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

		public static float Range(float min, float max)
		{
			if (max <= min) return min;
			// Unity's float Range includes max; here max comes only through float rounding.
			float v = min + (float)rng.NextDouble() * (max - min);
			return v > max ? max : v;
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				double angle = rng.NextDouble() * 2.0 * Math.PI;
				double radius = Math.Sqrt(rng.NextDouble());
				return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
			}
		}
	}
}
