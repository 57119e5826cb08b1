/*
 * Stores one real-valued view of a complex curve as a value, variance and mark per index. Edits
 * are pushed back to the owning ComplexCurve through an UpdateStrategy. The public setters
 * propagate; the internal Unsafe setters write only the local sample. That lets a strategy refresh
 * this view from the complex curve without triggering a write back into it.
 */
using System.Diagnostics;

namespace Torvero.MTCorrector.Data
{
    public class RealCurve
    {
        /// <summary>
        /// Array of structs, so assigning _data[index].Value changes the stored element in place
        /// rather than a copy.
        /// </summary>
        private readonly Sample[] _data;

        public RealCurve(int dataCount)
        {
            _data = new Sample[dataCount];
        }

        public int DataCount
        {
            get
            {
                return _data.Length;
            }
        }

        public float GetValue(int index)
        {
            return _data[index].Value;
        }

        public float GetVariance(int index)
        {
            return _data[index].Variance;
        }

        public Mark GetMark(int index)
        {
            return _data[index].Mark;
        }

        /// <summary>
        /// Infinity becomes NaN first, and a write within 0.1% of the stored value is dropped
        /// without propagation. For example, stored 100 and new 100.05 differ by 0.0005 relative,
        /// so nothing changes. Otherwise the value is stored and, when both strategy and owner are
        /// set, copied into the complex curve.
        /// </summary>
        public void SetValue(int index, float value)
        {
            Util.InfinityToNaN(ref value);
            if (!Util.ValuesEqual(_data[index].Value, value))
            {
                _data[index].Value = value;

                if (UpdateStrategy != null && ComplexCurve != null)
                {
                    UpdateStrategy.UpdateBaseValue(this, ComplexCurve, index);
                }
            }
        }

        public void SetVariance(int index, float value)
        {
            Util.InfinityToNaN(ref value);
            if (!Util.ValuesEqual(_data[index].Variance, value))
            {
                _data[index].Variance = value;

                if (UpdateStrategy != null && ComplexCurve != null)
                {
                    UpdateStrategy.UpdateBaseVariance(this, ComplexCurve, index);
                }
            }
        }

        public void SetMark(int index, Mark value)
        {
            if (_data[index].Mark != value)
            {
                _data[index].Mark = value;

                if (UpdateStrategy != null && ComplexCurve != null)
                {
                    UpdateStrategy.UpdateBaseMark(this, ComplexCurve, index);
                }
            }
        }

        /// <summary>
        /// Writes without the equality check, infinity conversion or propagation; the strategies
        /// use these when filling the view from the complex curve.
        /// </summary>
        internal void SetValueUnsafe(int index, float value)
        {
            _data[index].Value = value;
        }

        internal void SetVarianceUnsafe(int index, float value)
        {
            _data[index].Variance = value;
        }

        internal void SetMarkUnsafe(int index, Mark value)
        {
            _data[index].Mark = value;
        }

        public ComplexCurve ComplexCurve
        {
            get;
            internal set;
        }

        internal UpdateStrategy UpdateStrategy
        {
            get;
            set;
        }

        [DebuggerDisplay("{Value}; {Variance}; {Mark};")]
        private struct Sample
        {
            public float Value;
            public float Variance;
            public Mark Mark;
        }
    }
}
