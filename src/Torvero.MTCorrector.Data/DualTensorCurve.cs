/*
 * Tensor curve with two complex-curve slots, ZX and ZY, assigned through the base SetNewCurve with
 * ComplexCurveAccessor entries. GetCurvesInternal yields only the slots that are set, ZX before
 * ZY.
 */
using System.Collections.Generic;

namespace Torvero.MTCorrector.Data
{
    /// <summary>
    /// Used for W-tensor
    /// </summary>
    public class DualTensorCurve : TensorCurve
    {
        private ComplexCurve _zx;
        private ComplexCurve _zy;

        /// <summary>
        /// XZ complex curve
        /// </summary>
        public ComplexCurve ZX
        {
            get { return _zx; }
            set { SetNewCurve(ComplexCurveAccessor.ZX, ref _zx, value); }
        }

        /// <summary>
        /// YZ complex curve
        /// </summary>
        public ComplexCurve ZY
        {
            get { return _zy; }
            set { SetNewCurve(ComplexCurveAccessor.ZY, ref _zy, value); }
        }

        protected override IEnumerable<ComplexCurve> GetCurvesInternal()
        {
            if (_zx != null)
                yield return _zx;
            if (_zy != null)
                yield return _zy;
        }
    }
}
