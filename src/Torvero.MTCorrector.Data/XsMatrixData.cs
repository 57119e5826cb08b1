/*
 * Groups complex value–variance pairs: Z, M and T each hold four components (XX, XY, YX, YY), and
 * W holds two (ZX, ZY).
 */
using System.Numerics;

namespace Torvero.MTCorrector.Data
{
    public struct XsMatrixData
    {
        public struct Data1
        {
            public Complex Value;
            public float Variance;
        }

        public struct Data2
        {
            public Data1 ZX;
            public Data1 ZY;
        }

        public struct Data4
        {
            public Data1 XX;
            public Data1 XY;
            public Data1 YX;
            public Data1 YY;
        }

        public Data4 Z;
        public Data2 W;
        public Data4 M;
        public Data4 T;
    }
}
