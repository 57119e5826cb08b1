/*
 * Compares frequencies within a relative tolerance, and merges the frequencies of many curves into
 * one sorted list without near-duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torvero.MTCorrector.Data
{
    public static class FrequencyUtil
    {
        private const double Epsilon = 0.0005;

        public static bool FrequencyEquals(double f1, double f2)
        {
            // The tolerance is relative to f1 only: 100 and 100.04 differ by 0.0004 of f1 and
            // count as equal. An f1 of zero yields infinity or NaN, so the comparison is false.
            return Math.Abs((f1 - f2)/f1) < Epsilon; //relative error
        }

        public static bool FrequencyLessOrEquals(double f1, double f2)
        {
            return f1 < f2 /*more likely*/ || FrequencyEquals(f1, f2);
        }

        public static bool FrequencyLess(double f1, double f2)
        {
            return f1 < f2 /*more likely*/ && !FrequencyEquals(f1, f2);
        }

        public static int FindFrequencyIndex(DataCurve curve, float frequency)
        {
            int i = curve.BinarySearchFrequency(frequency);
            // Any negative search result becomes -1.
            if (i < 0)
                return -1;
            return i;
        }

        public static List<float> ListFrequencies(IEnumerable<DataCurve> curves)
        {
            // Near-equal frequencies collapse into whichever was added first, and the list is then
            // sorted in plain float order.
            HashSet<float> freqs = new HashSet<float>(Default<FrequencyComparer>.Instance);
            foreach (var curve in curves)
            {
                freqs.UnionWith(curve.GetFrequencies());
            }
            var list = freqs.ToList();
            list.Sort();
            return list;
        }
    }
}
