/*
 * Converts error measures between complex variance and the magnitude, real/imaginary, phase and
 * nested Edi forms. Each Edi conversion pair inverts the other.
 */
using System;

namespace Torvero.MTCorrector.Data
{
    public static class VarianceTransformations
    {
        private static readonly float Sqrt2 = (float)Math.Sqrt(2);

        public static float FromComplexToMag(float var)
        {
            return var;
        }

        public static float FromComplexToReIm(float var)
        {
            // Real and imaginary parts each get the complex variance divided by √2, and
            // FromReImToComplex multiplies it back.
            return var/Sqrt2;
        }

        public static float FromComplexToPhs(float var, float mag)
        {
            if (mag > var)
            {
                return (float)Math.Asin(var / mag);                
            }
            else
            {
                // When var reaches mag, this continues from asin(1)=π/2, since var=mag gives
                // (2−e⁰)π/2=π/2. The value then rises toward π as var/mag grows.
                return (float)((2 - Math.Exp(1 - var / mag)) * Math.PI / 2);
            }
        }

        public static float FromMagToComplex(float var)
        {
            return var;
        }

        public static float FromReImToComplex(float var)
        {
            return var*Sqrt2;
        }

        public static class Edi
        {
            public static float EdiToComplex(double var)
            {
                // This inverts ComplexToEdi: a variance of 0.5 maps to 2·0.25=0.5, and back to
                // √0.25=0.5.
                return (float) (Math.Sqrt(var/2d));
            }

            public static double ComplexToEdi(float var)
            {
                return 2f*var*var;
            }

            public static float RhoErrToComplex(double error, double module)
            {
                return (float)(module * (Math.Pow(10, error/2d) - 1));
            }

            public static double ComplexToRhoErr(float variance, float module)
            {
                // This inverts RhoErrToComplex: a variance equal to the module gives 2·log10 2 ≈
                // 0.602.
                return 2d * Math.Log10(1 + variance/module);
            }

            public static double ComplexToPhsErr(float variance, float module)
            {
                return 2*VarianceTransformations.FromComplexToPhs(variance, module);
            }
        }
    }
}
