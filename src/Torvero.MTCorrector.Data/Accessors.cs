/*
 * Defines fixed get/set pairs that each select one component curve: the magnitude, phase, real or
 * imaginary curve of a complex curve, or the Z, W, T or M tensor curve of a data curve. Code can
 * hold a component as a value and read or replace it through the pair.
 */
using System;

namespace Torvero.MTCorrector.Data
{
    [System.Diagnostics.DebuggerDisplay("{CurveAccessorExtensions.ToShortString(this)}")]
    public sealed class RealCurveAccessor : Accessor<ComplexCurve, RealCurve>
    {
        /// <summary>
        /// The constructor is private, so the four static instances below are the only accessors of
        /// this type.
        /// </summary>
        private RealCurveAccessor(Func<ComplexCurve, RealCurve> get, Action<ComplexCurve, RealCurve> set) : base(get, set) { }

        public static readonly RealCurveAccessor Mag = new RealCurveAccessor(c => c.MagCurve, (c, rc) => c.MagCurve = rc);
        public static readonly RealCurveAccessor Phs = new RealCurveAccessor(c => c.PhsCurve, (c, rc) => c.PhsCurve = rc);
        public static readonly RealCurveAccessor Re = new RealCurveAccessor(c => c.ReCurve, (c, rc) => c.ReCurve = rc);
        public static readonly RealCurveAccessor Im = new RealCurveAccessor(c => c.ImCurve, (c, rc) => c.ImCurve = rc);
    }

    [System.Diagnostics.DebuggerDisplay("{CurveAccessorExtensions.ToShortString(this)}")]
    public sealed class TensorCurveAccessor : Accessor<DataCurve, TensorCurve>
    {
        private TensorCurveAccessor(Func<DataCurve, TensorCurve> get, Action<DataCurve, TensorCurve> set) : base(get, set) { }

        /// <summary>
        /// Setters cast to the concrete type each property holds, so passing a tensor curve of the
        /// other kind throws InvalidCastException. W takes a DualTensorCurve; Z, T and M take a
        /// QuadroTensorCurve.
        /// </summary>
        public static readonly TensorCurveAccessor Z = new TensorCurveAccessor(d => d.Z, (cc, tc) => cc.Z = (QuadroTensorCurve)tc);
        public static readonly TensorCurveAccessor W = new TensorCurveAccessor(d => d.W, (cc, tc) => cc.W = (DualTensorCurve)tc);
        public static readonly TensorCurveAccessor T = new TensorCurveAccessor(d => d.T, (cc, tc) => cc.T = (QuadroTensorCurve)tc);
        public static readonly TensorCurveAccessor M = new TensorCurveAccessor(d => d.M, (cc, tc) => cc.M = (QuadroTensorCurve)tc);
    }
}
