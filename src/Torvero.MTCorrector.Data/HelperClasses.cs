/*
 * Models a tensor curve's component curves as delegate pairs that read a ComplexCurve from a
 * TensorCurve and write it back. GetAccessor holds only the reader, and Accessor adds the writer.
 * ComplexCurveAccessor exposes exactly seven ready-made instances, one for each component, because
 * its constructor is private.
 */
using System;
using System.Diagnostics;
using System.Numerics;

namespace Torvero.MTCorrector.Data {
    public class Accessor<T1, T2> : GetAccessor<T1, T2> {
        /// <summary>
        /// Both delegates are required. A null get is rejected by the base constructor, and a null
        /// set is rejected here.
        /// </summary>
        public Accessor(Func<T1, T2> get, Action<T1, T2> set) : base(get) {
            if (set == null) throw new ArgumentNullException("set");
            Set = set;
        }

        public Action<T1, T2> Set { get; private set; }
    }

    public class GetAccessor<T1, T2> {
        public GetAccessor(Func<T1, T2> get) {
            if (get == null) throw new ArgumentNullException("get");
            Get = get;
        }

        public Func<T1, T2> Get { get; private set; }
    }

    [DebuggerDisplay("{CurveAccessorExtensions.ToShortString(this)}")]
    public sealed class ComplexCurveAccessor : Accessor<TensorCurve, ComplexCurve> {
        /// <summary>
        /// Private, so the static fields below are the only instances.
        /// </summary>
        private ComplexCurveAccessor(Func<TensorCurve, ComplexCurve> get, Action<TensorCurve, ComplexCurve> set)
            : base(get, set) {
        }

        /// <summary>
        /// The cast in each lambda throws InvalidCastException when the curve passed in is not a
        /// QuadroTensorCurve (or DualTensorCurve for ZX, ZY).
        /// </summary>
        public static readonly ComplexCurveAccessor XX =
            new ComplexCurveAccessor(t => ((QuadroTensorCurve)t).XX, (tc, cc) => ((QuadroTensorCurve)tc).XX = cc);

        public static readonly ComplexCurveAccessor XY =
            new ComplexCurveAccessor(t => ((QuadroTensorCurve)t).XY, (tc, cc) => ((QuadroTensorCurve)tc).XY = cc);

        public static readonly ComplexCurveAccessor YX =
            new ComplexCurveAccessor(t => ((QuadroTensorCurve)t).YX, (tc, cc) => ((QuadroTensorCurve)tc).YX = cc);

        public static readonly ComplexCurveAccessor YY =
            new ComplexCurveAccessor(t => ((QuadroTensorCurve)t).YY, (tc, cc) => ((QuadroTensorCurve)tc).YY = cc);

        public static readonly ComplexCurveAccessor ZX =
            new ComplexCurveAccessor(t => ((DualTensorCurve)t).ZX, (tc, cc) => ((DualTensorCurve)tc).ZX = cc);

        public static readonly ComplexCurveAccessor ZY =
            new ComplexCurveAccessor(t => ((DualTensorCurve)t).ZY, (tc, cc) => ((DualTensorCurve)tc).ZY = cc);

        public static readonly ComplexCurveAccessor Eff =
            new ComplexCurveAccessor(t => t.EffectiveCurve, (tc, cc) => tc.EffectiveCurve = cc);
    }
}
