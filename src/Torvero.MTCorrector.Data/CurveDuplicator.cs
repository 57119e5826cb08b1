/*
 * Builds copies of a data curve and every level below it: tensor curves, complex curves and real
 * curves. Each Clone overload makes a new node and fills its children through the overload for
 * that child's type. A null input at any level gives null in the copy.
 */
namespace Torvero.MTCorrector.Data
{
    public static class CurveDuplicator
    {
        public static DataCurve Clone(DataCurve curve)
        {
            // Frequencies, weights and the deleted mask go to the constructor as their getters
            // return them. Each of the four tensor curves is then cloned, and a missing one stays
            // null.
            if (curve != null)
                return new DataCurve(curve.GetFrequencies(), curve.GetWeights(), curve.GetIsDeletedMask())
                {
                    Z = Clone(curve.Z),
                    W = Clone(curve.W),
                    M = Clone(curve.M),
                    T = Clone(curve.T)
                };
            return null;
        }

        public static QuadroTensorCurve Clone(QuadroTensorCurve curve)
        {
            if (curve != null)
                return new QuadroTensorCurve()
                {
                    XX = Clone(curve.XX),
                    XY = Clone(curve.XY),
                    YX = Clone(curve.YX),
                    YY = Clone(curve.YY),
                    EffectiveCurve = Clone(curve.EffectiveCurve),
                };

            return null;
        }

        public static DualTensorCurve Clone(DualTensorCurve curve)
        {
            if (curve != null)
                return new DualTensorCurve()
                {
                    ZX = Clone(curve.ZX),
                    ZY = Clone(curve.ZY),
                    EffectiveCurve = Clone(curve.EffectiveCurve),
                };

            return null;
        }

        public static ComplexCurve Clone(ComplexCurve curve)
        {
            if (curve == null)
                return null;

            ComplexCurve result;
            // A synchronized curve is rebuilt from the magnitude, phase and variance read at each
            // index, and its marks are then copied. A desynchronized curve instead has its four
            // real curves copied one by one.
            if (curve.IsSynchronized)
            {
                float[] magCurve = new float[curve.DataCount];
                float[] phsCurve = new float[curve.DataCount];
                float[] varCurve = new float[curve.DataCount];
                for (int fi = 0; fi < curve.DataCount; fi++)
                {
                    magCurve[fi] = curve.GetMagnitude(fi);
                    phsCurve[fi] = curve.GetPhase(fi);
                    varCurve[fi] = curve.GetVariance(fi);
                }
                result = ComplexCurve.FromMagPhs(magCurve, phsCurve, varCurve);
                result.SetMarks(curve.GetMarks());
            }
            else
                result = CloneDesynch(curve);
            return result;
        }

        /// <summary>
        /// The curve must not be null, since DataCount is read first; Clone checks for null before
        /// it calls this method. A null component curve stays null in the result.
        /// </summary>
        public static ComplexCurve CloneDesynch(ComplexCurve curve)
        {
            ComplexCurve result = ComplexCurve.CreateEmptyDesynchronizedCurve(curve.DataCount);

            result.ReCurve = Clone(curve.ReCurve);
            result.ImCurve = Clone(curve.ImCurve);
            result.MagCurve = Clone(curve.MagCurve);
            result.PhsCurve = Clone(curve.PhsCurve);

            return result;
        }

        public static RealCurve Clone(RealCurve curve)
        {
            if (curve == null)
                return null;

            RealCurve result = new RealCurve(curve.DataCount);
            // The copy is made with the source's DataCount, so every index in 0..DataCount-1
            // exists in both curves. For example, a five-point curve copies indices 0 to 4.
            for (int fi = 0; fi < curve.DataCount; fi++)
            {
                result.SetMarkUnsafe(fi, curve.GetMark(fi));
                result.SetVarianceUnsafe(fi, curve.GetVariance(fi));
                result.SetValueUnsafe(fi, curve.GetValue(fi));
            }
            return result;
        }
    }
}
