/*
 * Immutable record of one cross-spectral matrix with its frequency, weight and stack count,
 * checked at construction.
 */
using System;
using System.Diagnostics;

namespace Torvero.MTCorrector.Data
{
    [DebuggerDisplay("{DebuggerDisplay(),nq}")]
    public class XsMatrix
    {
        public XsMatrix(IXsData data, float frequency, float weight, int stacks)
        {
            if (data == null)
            {
                throw new ArgumentNullException();
            }
            
            // Zero is accepted for all three; only negative values are rejected.
            if (frequency < 0 || weight < 0 || stacks < 0)
            {
                throw new ArgumentException();
            }

            Data = data;
            Frequency = frequency;
            Weight = weight;
            Stacks = stacks;
        }
        
        public IXsData Data { get; }

        public float Frequency { get; }

        public double Weight { get; }

        public int Stacks { get; }

        /// <summary>
        /// Used by the DebuggerDisplay attribute, where ",nq" drops the quotes, giving e.g. F: 0.5,
        /// W: 1, S: 10.
        /// </summary>
        private string DebuggerDisplay()
        {
            return String.Format("F: {0}, W: {1}, S: {2} ", Frequency, Weight, Stacks);
        }
    }
}
