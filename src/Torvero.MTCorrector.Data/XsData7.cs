/*
 * Reads a flat 7×7 array of doubles as a Hermitian cross-spectral matrix indexed by Comp values.
 */
using System;
using System.Numerics;

namespace Torvero.MTCorrector.Data
{
    /// <summary>
    /// Кросс-спектры для описания данных 7 ряда EDI
    /// </summary>
    public class XsData7 : IXsData
    {
        public const int Stride = 7;
        
        private readonly double[] _data;
        
        private XsData7(double[] data)
        {
            if (data.Length != Stride * Stride)
            {
                throw new ArgumentException(String.Format("!({0} x {1})", Stride, Stride));
            }

            _data = data;
        }

        /// <summary>
        /// Keeps the caller's array without copying, so later changes to it show through.
        /// </summary>
        public static XsData7 WrapEDI(double[] data)
        {
            return new XsData7(data);
        }
        
        /// <summary>
        /// Diagonal entries are real. For i &lt; j, the real part sits at [j, i] and the imaginary
        /// part at [i, j]. For example, (1, 3) reads _data[22] and _data[10] and returns the
        /// conjugate, while (3, 1) returns the value as read.
        /// </summary>
        public Complex XSpectra(Comp c1, Comp c2)
        {
            int i = (int)c1;
            int j = (int)c2;
            
            if (i == j)
            {
                return new Complex(_data[i * Stride + j], 0);
            }
            
            if (i > j)
            {
                int t = i;
                i = j;
                j = t;
            }
            
            var c = new Complex(_data[j * Stride + i], _data[i * Stride + j]);
            
            return c1 <= c2 ? Complex.Conjugate(c) : c;
        }
    }
}
