/*
 * Reduces a tensor curve to one complex curve per frequency. A four-component curve becomes the
 * square root of its determinant. A two-component curve becomes a combined magnitude whose phase
 * is weighted by squared magnitude. CanCalculateEffectiveCurve checks beforehand that every needed
 * component holds either magnitude and phase or real and imaginary data. CalculateDeterminantCurve
 * then dispatches on the runtime subtype. Both public entry points throw on null and on any other
 * TensorCurve subtype.
 */
using System;
using System.Linq;

namespace Torvero.MTCorrector.Data
{
    public static class DeterminantCurveUtil
    {
        private static bool IsValid(ComplexCurve c)
        {
            return
                c != null &&
                ((c.HasMagCurve && c.HasPhsCurve) || (c.HasReCurve && c.HasImCurve));
        }

        public static bool CanCalculateEffectiveCurve(TensorCurve curve)
        {
            if (curve == null)
                throw new ArgumentNullException();

            QuadroTensorCurve qc = curve as QuadroTensorCurve;
            if (qc != null)
                return IsValid(qc.XX) && IsValid(qc.XY) && IsValid(qc.YX) && IsValid(qc.YY);

            DualTensorCurve dc = curve as DualTensorCurve;
            if (dc != null)
                return IsValid(dc.ZX) && IsValid(dc.ZY);

            throw new InvalidOperationException();
        }

        public static ComplexCurve CalculateDeterminantCurve(TensorCurve curve)
        {
            if (curve == null)
                throw new ArgumentNullException();

            QuadroTensorCurve qc = curve as QuadroTensorCurve;
            if (qc != null)
                return CalculateDeterminantCurve(qc);

            DualTensorCurve dc = curve as DualTensorCurve;
            if (dc != null)
                return CalculateTipperCurve(dc);

            throw new InvalidOperationException();
        }

        public static ComplexCurve CalculateTipperCurve(DualTensorCurve curve)
        {
            if (curve == null)
                throw new ArgumentNullException();

            // The count comes from the data curve, so zx and zy must each hold at least that many
            // samples.
            int cnt = curve.DataCurve.DataCount;
            var zx = curve.ZX.GetComplexSamples();
            var zy = curve.ZY.GetComplexSamples();

            var mags = new float[cnt];
            var phases = new float[cnt];
            for (int i = 0; i < mags.Length; i++)
            {
                var znn1 = zx[i].Magnitude * zx[i].Magnitude;
                var znn2 = zy[i].Magnitude * zy[i].Magnitude;
                mags[i] = (float)Math.Sqrt(znn1 + znn2);
                // Phase is averaged with weights |zx|² and |zy|²: magnitudes 3 and 4 give weights
                // 9 and 16 and a magnitude of 5. If both magnitudes are zero, 0/0 makes the phase
                // NaN.
                phases[i] = (znn1 * zx[i].Phase + znn2 * zy[i].Phase) / (znn1 + znn2);
            }
            // The result carries all-zero variances.
            return ComplexCurve.FromMagPhs(mags, phases, new float[mags.Length]);
        }

        private static ComplexCurve CalculateDeterminantCurve(QuadroTensorCurve curve)
        {
            if (curve == null) throw new ArgumentNullException();

            var z11 = curve.XX.GetComplexSamples();
            var z12 = curve.XY.GetComplexSamples();
            var z21 = curve.YX.GetComplexSamples();
            var z22 = curve.YY.GetComplexSamples();

            var v11 = curve.XX.GetComplexVariances().ToList();
            var v12 = curve.XY.GetComplexVariances().ToList();
            var v21 = curve.YX.GetComplexVariances().ToList();
            var v22 = curve.YY.GetComplexVariances().ToList();

            var det = new MagPhsComplex[z11.Count];
            for (int i = 0; i < det.Length; i++)
            {
                det[i] = MagPhsComplex.Sqrt(z11[i] * z22[i] - z12[i] * z21[i]);
            }

            var detvar = new float[det.Length];

            for (int i = 0; i < detvar.Length; i++)
            {
                float z11m = z11[i].Magnitude;
                float z12m = z12[i].Magnitude;
                float z21m = z21[i].Magnitude;
                float z22m = z22[i].Magnitude;

                // The variance is the magnitude-weighted mean of the four component variances.
                // With equal magnitudes it reduces to the plain average; if all magnitudes are
                // zero it is NaN.
                detvar[i] = (z11m*v11[i] + z22m*v22[i] + z12m*v12[i] + z21m*v21[i])/(z11m + z12m + z21m + z22m);
            }
            return ComplexCurve.FromComplex(det, detvar);
        }
    }
}
