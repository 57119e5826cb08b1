/*
 * Orders and equates frequencies using the relative tolerance of FrequencyUtil, so near-equal
 * values compare as zero.
 */
using System.Collections.Generic;

namespace Torvero.MTCorrector.Data
{
    public class FrequencyComparer : IComparer<float>, IEqualityComparer<float>
    {
        public int Compare(float x, float y)
        {
            if (Equals(x, y))
                return 0;

            if (x < y)
                return -1;

            return 1;
        }

        public bool Equals(float x, float y)
        {
            return FrequencyUtil.FrequencyEquals(x, y);
        }

        public int GetHashCode(float frequency)
        {
            // The constant hash puts every frequency in one bucket, leaving all matching to
            // Equals.
            return 0; //we have not total ordering
        }
    }
}
