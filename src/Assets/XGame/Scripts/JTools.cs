/*
 * Static helpers over UnityEngine's Debug, Mathf and Random: clamps, min and max, wrapping into a
 * range, eased interpolation, smoothing toward a target and random values. Every interpolation
 * clamps t to [0, 1] first, so its result stays between from and to.
 */
using UnityEngine;

public static class JTools
{
	public static void Log(string text)
	{
		Debug.Log(text);
	}

	public static float ClampF(float value, float min, float max)
	{
		// Assumes min <= max. If min is greater than max, a value below min still returns min.
		return (value < min) ? min : ((value > max) ? max : value);
	}

	public static int ClampI(int value, int min, int max)
	{
		return (value < min) ? min : ((value > max) ? max : value);
	}

	public static float MinF(float a, float b)
	{
		return (a < b) ? a : b;
	}

	public static float MaxF(float a, float b)
	{
		return (a > b) ? a : b;
	}

	public static int MinI(int a, int b)
	{
		return (a < b) ? a : b;
	}

	public static int MaxI(int a, int b)
	{
		return (a > b) ? a : b;
	}

	// Wrap value into [min, max)
	public static float NormalizeF(float value, float min, float max)
	{
		float range = max - min;
		// C#'s % keeps the sign of the dividend, so a negative remainder is shifted up by one
		// range: NormalizeF(-30, 0, 360) gives -30, then 330. A range of 0 gives NaN.
		float wrapped = (value - min) % range;
		if (wrapped < 0)
			wrapped += range;
		return min + wrapped;
	}

	public static float Cross(Vector2 a, Vector2 b)
	{
		// The z part of the 3D cross product; it is positive when b turns counter-clockwise from
		// a.
		return a.x * b.y - a.y * b.x;
	}

	public static float InterpolateLinear(float from, float to, float t)
	{
		return from + (to - from) * ClampF(t, 0.0f, 1.0f);
	}

	// Eases in
	public static float InterpolatePower(float from, float to, float power, float t)
	{
		// With power 2, t = 0.5 gives a quarter of the way from from to to.
		return from + (to - from) * Mathf.Pow(ClampF(t, 0.0f, 1.0f), power);
	}

	// Eases out
	public static float InterpolatePowerInv(float from, float to, float power, float t)
	{
		// With power 2, t = 0.5 gives three quarters of the way.
		return from + (to - from) * (1.0f - Mathf.Pow(1.0f - ClampF(t, 0.0f, 1.0f), power));
	}

	// Eases out along a quarter sine
	public static float InterpolateSin(float from, float to, float t)
	{
		return from + (to - from) * Mathf.Sin(ClampF(t, 0.0f, 1.0f) * Mathf.PI * 0.5f);
	}

	// Eases in along a quarter sine
	public static float InterpolateSinInv(float from, float to, float t)
	{
		return from + (to - from) * (1.0f - Mathf.Cos(ClampF(t, 0.0f, 1.0f) * Mathf.PI * 0.5f));
	}

	// Move toward the target by a share of the distance a second, at least minDelta a second, never past it
	public static float TranslateSmooth(float current, float target, float speed, float minDelta, float deltaTime)
	{
		return (float)TranslateSmoothD(current, target, speed, minDelta, deltaTime);
	}

	public static double TranslateSmoothD(double current, double target, double speed, double minDelta, float deltaTime)
	{
		double distance = System.Math.Abs(target - current);
		// From 0 toward 100 with speed 2, minDelta 10 and deltaTime 0.1, the step is max(200, 10)
		// × 0.1 = 20. At a distance of 1 the step is max(2, 10) × 0.1 = 1, which is not less than
		// the distance, so the result snaps to the target.
		double step = System.Math.Max(distance * speed, minDelta) * deltaTime;
		if (step >= distance)
			return target;
		return (target > current) ? current + step : current - step;
	}

	public static bool RandomB()
	{
		// Range's upper bound is exclusive for ints, so this draws 0 or 1.
		return Random.Range(0, 2) == 1;
	}

	// max is exclusive
	public static int RandomI(int min, int max)
	{
		return Random.Range(min, max);
	}

	public static float RandomF(float min, float max)
	{
		return Random.Range(min, max);
	}

	public static float UnitRand()
	{
		return Random.value;
	}
}
