/*
 * Maps one complex curve onto four real views: real part, imaginary part, magnitude and phase.
 * Each view has a shared strategy instance. Update* methods copy from the complex curve into a
 * RealCurve through its Unsafe setters, and UpdateBase* methods write a RealCurve edit back into
 * the complex curve. The complex mark packs one 8-bit mark per view: bits 24–31 for Re, 16–23 for
 * Im, 8–15 for Mag and 0–7 for Phs.
 */
namespace Torvero.MTCorrector.Data
{
    public static class UpdateStrategies
    {
        /// <summary>
        /// These strategies hold no state, so one instance of each serves every RealCurve.
        /// </summary>
        public static UpdateStrategy Re { get; } = new ReUpdateStrategy();

        public static UpdateStrategy Im { get; } = new ImUpdateStrategy();

        public static UpdateStrategy Mag { get; } = new MagUpdateStrategy();

        public static UpdateStrategy Phs { get; } = new PhsUpdateStrategy();

        public class ReUpdateStrategy : UpdateStrategy
        {
            public override void UpdateVariance(RealCurve real, ComplexCurve curve, int index)
            {
                real.SetVarianceUnsafe(index, VarianceTransformations.FromComplexToReIm(curve.GetVariance(index)));
            }

            public override void UpdateMark(RealCurve real, ComplexCurve curve, int index)
            {
                // Takes the top byte: a complex mark of 0x11223344 gives 0x11 here, 0x22 for Im,
                // 0x33 for Mag and 0x44 for Phs.
                real.SetMarkUnsafe(index, (Mark)((curve.GetMark(index) >> 24) & 0xff));
            }

            public override void UpdateValue(RealCurve real, ComplexCurve curve, int index)
            {
                // Uses the Unsafe setter so refreshing the view does not call UpdateBaseValue and
                // loop back into the complex curve.
                real.SetValueUnsafe(index, curve.GetReal(index));
            }

            /// <summary>
            /// Re and Im share this variance conversion, so editing either view's variance sets the
            /// same complex variance.
            /// </summary>
            public override void UpdateBaseVariance(RealCurve real, ComplexCurve curve, int index)
            {
                curve.SetVariance(index, VarianceTransformations.FromReImToComplex(real.GetVariance(index)));
            }

            public override void UpdateBaseMark(RealCurve real, ComplexCurve curve, int index)
            {
                // Replaces only the top byte and keeps the other three views' marks: 0x11223344
                // with a Re mark of 0xAA becomes 0xAA223344.
                curve.SetMark(index, curve.GetMark(index) & 0xffffff | ((uint)real.GetMark(index) << 24));
            }

            public override void UpdateBaseValue(RealCurve real, ComplexCurve curve, int index)
            {
                curve.SetReal(index, real.GetValue(index));
            }
        }
        
        public class ImUpdateStrategy : UpdateStrategy
        {
            public override void UpdateVariance(RealCurve real, ComplexCurve curve, int index)
            {
                real.SetVarianceUnsafe(index, VarianceTransformations.FromComplexToReIm(curve.GetVariance(index)));
            }

            public override void UpdateMark(RealCurve real, ComplexCurve curve, int index)
            {
                real.SetMarkUnsafe(index, (Mark)((curve.GetMark(index) >> 16) & 0xff));
            }

            public override void UpdateValue(RealCurve real, ComplexCurve curve, int index)
            {
                real.SetValueUnsafe(index, curve.GetImaginary(index));
            }

            public override void UpdateBaseVariance(RealCurve real, ComplexCurve curve, int index)
            {
                curve.SetVariance(index, VarianceTransformations.FromReImToComplex(real.GetVariance(index)));
            }
            
            public override void UpdateBaseMark(RealCurve real, ComplexCurve curve, int index)
            {  
                // Clears bits 16–23 and inserts the Im mark; 0x11223344 with 0xAA becomes
                // 0x11AA3344.
                curve.SetMark(index, (curve.GetMark(index) & 0xff00ffff) | ((uint)real.GetMark(index) << 16));
            }

            public override void UpdateBaseValue(RealCurve real, ComplexCurve curve, int index)
            {
                curve.SetImaginary(index, real.GetValue(index));
            }
        }
        
        public class MagUpdateStrategy : UpdateStrategy
        {
            public override void UpdateVariance(RealCurve real, ComplexCurve curve, int index)
            {
                real.SetVarianceUnsafe(index, VarianceTransformations.FromComplexToMag(curve.GetVariance(index)));
            }

            public override void UpdateMark(RealCurve real, ComplexCurve curve, int index)
            {
                real.SetMarkUnsafe(index, (Mark)((curve.GetMark(index) >> 8) & 0xff));
            }

            public override void UpdateValue(RealCurve real, ComplexCurve curve, int index)
            {
                real.SetValueUnsafe(index, curve.GetMagnitude(index));
            }

            public override void UpdateBaseVariance(RealCurve real, ComplexCurve curve, int index)
            {
                curve.SetVariance(index, VarianceTransformations.FromMagToComplex(real.GetVariance(index)));
            }

            public override void UpdateBaseMark(RealCurve real, ComplexCurve curve, int index)
            {
                // Clears bits 8–15 for the Mag mark; 0x11223344 with 0xAA becomes 0x1122AA44.
                curve.SetMark(index, (curve.GetMark(index) & 0xffff00ff) | ((uint)real.GetMark(index) << 8));
            }
            
            public override void UpdateBaseValue(RealCurve real, ComplexCurve curve, int index)
            {
                curve.SetMagnitude(index, real.GetValue(index));
            }
        }
        
        public class PhsUpdateStrategy : UpdateStrategy
        {
            /// <summary>
            /// Unlike the other views, the phase variance depends on the magnitude as well as on
            /// the complex variance at the same index.
            /// </summary>
            public override void UpdateVariance(RealCurve real, ComplexCurve curve, int index)
            {
                real.SetVarianceUnsafe(
                    index, 
                    VarianceTransformations.FromComplexToPhs(
                        curve.GetVariance(index), 
                        curve.GetMagnitude(index)));
            }

            public override void UpdateMark(RealCurve real, ComplexCurve curve, int index)
            {
                real.SetMarkUnsafe(index, (Mark)(curve.GetMark(index) & 0xff));
            }
            
            public override void UpdateValue(RealCurve real, ComplexCurve curve, int index)
            {
                real.SetValueUnsafe(index, curve.GetPhase(index));
            }

            public override void UpdateBaseVariance(RealCurve real, ComplexCurve curve, int index)
            {
            }
            
            public override void UpdateBaseMark(RealCurve real, ComplexCurve curve, int index)
            {
                // The byte cast keeps only the low 8 bits, which fill the byte cleared by the
                // 0xffffff00 mask.
                curve.SetMark(index, (curve.GetMark(index) & 0xffffff00) | (byte)real.GetMark(index));
            }

            public override void UpdateBaseValue(RealCurve real, ComplexCurve curve, int index)
            {
                curve.SetPhase(index, real.GetValue(index));
            }
        }
    }

    /// <summary>
    /// Contract between a RealCurve and its ComplexCurve. Update* methods fill the real view at one
    /// index from the complex data. UpdateBase* methods push one field of the real view at that
    /// index back into the complex curve.
    /// </summary>
    public abstract class UpdateStrategy
    {
        public abstract void UpdateVariance(RealCurve real, ComplexCurve curve, int index);

        public abstract void UpdateMark(RealCurve real, ComplexCurve curve, int index);

        public abstract void UpdateValue(RealCurve real, ComplexCurve curve, int index);

        public abstract void UpdateBaseVariance(RealCurve real, ComplexCurve curve, int index);

        public abstract void UpdateBaseMark(RealCurve real, ComplexCurve curve, int index);

        public abstract void UpdateBaseValue(RealCurve real, ComplexCurve curve, int index);
    }
}
