/*
 * Float comparison and sanitizing helpers used by the RealCurve setters.
 */
using System;

namespace Torvero.MTCorrector.Data
{
    internal static class Util
    {
        public static bool ValuesEqual(float value1, float value2)
        {
            const double deltaThreshold = 0.001;

            // True for exact matches, for two NaNs, or for a difference relative to value1 under
            // 0.001. With value1 zero and value2 nonzero, the division gives infinity and the
            // result is false.
            return value1 == value2 || float.IsNaN(value1) && float.IsNaN(value2) || Math.Abs((value1 - value2) / value1) < deltaThreshold;
        }

        public static void InfinityToNaN(ref float value)
        {
            if (float.IsInfinity(value))
            {
                value = float.NaN;
            }
        }
    }
}
