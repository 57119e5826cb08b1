/*
 * Holds the four components of a tensor curve, XX, XY, YX and YY, each an optional ComplexCurve.
 * Every setter goes through the base SetNewCurve with its own accessor. Assigning a component
 * therefore validates it, moves ownership to this tensor and raises CurveChanged.
 * GetCurvesInternal hands the base class whichever components are set, for enumeration and
 * effective-curve logic.
 */
using System.Collections.Generic;

namespace Torvero.MTCorrector.Data
{
    public class QuadroTensorCurve : TensorCurve
    {
        private ComplexCurve _xx;
        private ComplexCurve _xy;
        private ComplexCurve _yx;
        private ComplexCurve _yy;

        public ComplexCurve XX
        {
            get
            {
                return _xx;
            }

            set
            {
                SetNewCurve(ComplexCurveAccessor.XX, ref _xx, value);
            }
        }

        public ComplexCurve XY
        {
            get
            {
                return _xy;
            }

            set
            {
                SetNewCurve(ComplexCurveAccessor.XY, ref _xy, value);
            }
        }

        public ComplexCurve YX
        {
            get
            {
                return _yx;
            }

            set
            {
                SetNewCurve(ComplexCurveAccessor.YX, ref _yx, value);
            }
        }

        public ComplexCurve YY
        {
            get
            {
                return _yy;
            }

            set
            {
                SetNewCurve(ComplexCurveAccessor.YY, ref _yy, value);
            }
        }

        /// <summary>
        /// Yields only non-null components, always in the order XX, XY, YX, YY. With only XY and YX
        /// set, the sequence has two items.
        /// </summary>
        protected override IEnumerable<ComplexCurve> GetCurvesInternal()
        {
            if (_xx != null)
            {
                yield return _xx;
            }

            if (_xy != null)
            {
                yield return _xy;
            }

            if (_yx != null)
            {
                yield return _yx;
            }

            if (_yy != null)
            {
                yield return _yy;
            }
        }
    }
}
