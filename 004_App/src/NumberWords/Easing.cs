/*
 * Holds the easing helpers the tweens use: a quadratic ease-in-out curve, and an
 * inverse-distance-squared interpolation that turns a sampled path into a Y value for any X.
 */
using Microsoft.Xna.Framework;
using System;
namespace NumberWords
{
    internal static class Easing
    {
        public static float EaseInOutQuad(float p, float q, float r, float s)
        {
            // Parameters are elapsed time, start value, total change and duration. Time is scaled
            // so the first half accelerates and the second decelerates. With start 0, change 10
            // and duration 1, time 0.25 gives 1.25, 0.5 gives 5, 0.75 gives 8.75 and 1 gives 10.
            float num = p / (s / 2f);
            if (num < 1f)
            {
                return r / 2f * num * num + q;
            }
            float num2 = -r / 2f;
            float num3 = num - 1f;
            num = num3;
            return num2 * (num3 * (num - 2f) - 1f) + q;
        }
        public static float InterpolateInverseDistance(float p, Vector2[] q)
        {
            // Path coordinates are truncated to whole numbers before use, so fractional path
            // points lose their fraction.
            int[] array = new int[q.Length];
            int[] array2 = new int[q.Length];
            for (int i = 0; i < q.Length; i++)
            {
                array[i] = (int)q[i].X;
                array2[i] = (int)q[i].Y;
            }
            bool flag = false;
            double num = 0.0;
            double num2 = 0.0;
            float result = 0f;
            for (int i = 0; i < q.Length; i++)
            {
                // An exact hit compares the truncated X, so X 5.5 against a point at X 5 returns
                // that point's Y unchanged. Otherwise each point is weighted by one over its
                // squared distance: with points (0,0) and (10,10) and X 5, both weights are 0.04
                // and the result is 5. An empty array leaves both sums zero, giving NaN.
                if ((int)p != array[i])
                {
                    double num3 = 1.0 / Math.Pow(Math.Abs((double)(p - array[i])), 2.0);
                    num2 += num3;
                    num += (double)array2[i] * num3;
                }
                else
                {
                    flag = true;
                    result = (float)array2[i];
                    break;
                }
            }
            if (!flag)
            {
                result = (float)(num / num2);
            }
            return result;
        }
    }
}
