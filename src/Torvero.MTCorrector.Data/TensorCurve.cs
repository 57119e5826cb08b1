/*
 * Base class for a tensor curve that owns a set of ComplexCurve components plus an effective curve
 * derived from them. Subclasses expose components through GetCurvesInternal and assign them with
 * SetNewCurve. SetNewCurve validates, transfers ownership via ComplexCurve.TensorCurve and raises
 * CurveChanged. The effective curve is computed lazily on first read and cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torvero.MTCorrector.Data
{
    public abstract class TensorCurve
    {
        private ComplexCurve _effectiveCurve;

        protected abstract IEnumerable<ComplexCurve> GetCurvesInternal();

        public ComplexCurve EffectiveCurve
        {
            get
            {
                // Calculated only when nothing is cached, the calculation is possible and
                // auto-calculation is on. The result is stored and owned directly, not through
                // SetNewCurve, so no validation runs and no CurveChanged event is raised.
                if 
                (
                    _effectiveCurve == null 
                    && DeterminantCurveUtil.CanCalculateEffectiveCurve(this) 
                    && AutoCalculateEffectiveCurve
                )
                {
                    ComplexCurve effectiveCurve = DeterminantCurveUtil.CalculateDeterminantCurve(this);
                    // If any component is not synchronized, a desynchronized clone of the result
                    // is kept instead.
                    if (GetCurvesInternal().Any(c => !c.IsSynchronized))
                    {
                        effectiveCurve = CurveDuplicator.CloneDesynch(effectiveCurve);   
                    }

                    _effectiveCurve = effectiveCurve;
                    _effectiveCurve.TensorCurve = this;
                }

                return _effectiveCurve;
            }

            set
            {
                SetNewCurve(ComplexCurveAccessor.Eff, ref _effectiveCurve, value);
            }
        }

        public event EventHandler<ValueChangedEventArgs<TensorCurve, ComplexCurve>> CurveChanged;

        public bool AutoCalculateEffectiveCurve { get; set; } = true;

        public DataCurve DataCurve { get; internal set; }

        /// <summary>
        /// Rejects null, a curve already owned by a tensor, and a length that differs from
        /// DataCurve or from the first curve held. During a replacement, that first curve may be
        /// the one being replaced.
        /// </summary>
        protected void ValidateCurve(ComplexCurve curve)
        {
            if (curve == null)
            {
                throw new ArgumentNullException();
            }

            if (curve.TensorCurve != null)
            {
                throw new InvalidOperationException();
            }

            if (DataCurve != null && DataCurve.DataCount != curve.DataCount)
            {
                throw new InvalidOperationException();
            }

            ComplexCurve c = GetCurves().FirstOrDefault();
            if (c != null && c.DataCount != curve.DataCount)
            {
                throw new InvalidOperationException();
            }
        }

        public IEnumerable<ComplexCurve> GetCurves()
        {
            foreach (ComplexCurve curve in GetCurvesInternal())
            {
                yield return curve;
            }

            if (EffectiveCurve != null)
            {
                yield return EffectiveCurve;
            }
        }

        protected void SetNewCurve(
            Accessor<TensorCurve, ComplexCurve> accessor, 
            ref ComplexCurve REF, 
            ComplexCurve newValue)
        {
            // Validation runs before any change, so a throw leaves the slot and both curves
            // untouched. The old curve is detached before the new one is attached, so it can later
            // join another tensor. Assigning the same instance does nothing, which also keeps
            // ValueChangedEventArgs from throwing.
            ComplexCurve oldValue = REF;
            if (oldValue != newValue)
            {
                if (newValue != null)
                {
                    ValidateCurve(newValue);
                }

                if (oldValue != null)
                {
                    oldValue.TensorCurve = null;
                }

                REF = newValue;
                
                if (newValue != null)
                {
                    newValue.TensorCurve = this;
                }

                OnCurveChanged(new ValueChangedEventArgs<TensorCurve, ComplexCurve>(oldValue, newValue, accessor));
            }
        }

        protected virtual void OnCurveChanged(ValueChangedEventArgs<TensorCurve, ComplexCurve> e)
        {
            EventHandler<ValueChangedEventArgs<TensorCurve,ComplexCurve>> handler = CurveChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
