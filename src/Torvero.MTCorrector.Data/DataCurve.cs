/*
 * Holds one measured curve's frequency axis, per-point window weights and deleted flags, plus four
 * tensor-curve slots Z, W, M and T. The constructor validates and copies its inputs, so later
 * changes to the caller's sequences or BitArray have no effect. Assigning a slot goes through
 * SetNewCurve, which checks the new tensor curve, moves the DataCurve back-reference and the
 * CurveChanged subscription from the old curve to the new one, and raises TensorCurveChanged.
 * Changes inside an attached tensor curve are re-raised as ComplexCurveChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Torvero.MTCorrector.Data
{
    public class DataCurve
    {
        /// <summary>
        /// Static getter/setter pairs for each slot are passed in ValueChangedEventArgs so a
        /// handler can tell which slot changed. Each setter casts, so passing a tensor curve of the
        /// wrong class through it throws InvalidCastException.
        /// </summary>
        private static readonly Accessor<DataCurve, TensorCurve> ZAccessor = new Accessor<DataCurve, TensorCurve>(
            c => c.Z,
            (c, t) => c.Z = (QuadroTensorCurve)t);

        private static readonly Accessor<DataCurve, TensorCurve> WAccessor = new Accessor<DataCurve, TensorCurve>(
            c => c.W,
            (c, t) => c.W = (DualTensorCurve)t);

        private static readonly Accessor<DataCurve, TensorCurve> MAccessor = new Accessor<DataCurve, TensorCurve>(
            c => c.M,
            (c, t) => c.M = (QuadroTensorCurve)t);

        private static readonly Accessor<DataCurve, TensorCurve> TAccessor = new Accessor<DataCurve, TensorCurve>(
            c => c.T,
            (c, t) => c.T = (QuadroTensorCurve)t);

        /// <summary>
        /// Хранит частоты измерений
        /// </summary>
        private readonly Single[] _frequencies;

        /// <summary>
        /// Хранит веса окна
        /// </summary>
        private readonly Single[] _weights;

        /// <summary>
        /// True - элемент окна исключен
        /// </summary>
        private readonly BitArray _deletedMask;

        private QuadroTensorCurve _z;
        private DualTensorCurve _w;
        private QuadroTensorCurve _m;
        private QuadroTensorCurve _t;

        public Object Tag { get; set; }

        /// <summary>
        /// Initializes the DataCurve class instance
        /// </summary>
        /// <param name="frequencies"></param>
        public DataCurve(IEnumerable<Single> frequencies) : this(frequencies, null)
        { }

        /// <summary>
        /// Initializes the DataCurve class instance
        /// </summary>
        /// <param name="frequencies"></param>
        /// <param name="weights"></param>
        public DataCurve(IEnumerable<Single> frequencies, IEnumerable<Single> weights) : this(frequencies, weights, null)
        { }

        /// <summary>
        /// Initializes the DataCurve class instance
        /// </summary>
        /// <param name="frequencies"></param>
        /// <param name="weights"></param>
        /// <param name="deletedMask"></param>
        public DataCurve(IEnumerable<Single> frequencies, IEnumerable<Single> weights, BitArray deletedMask)
        {
            // Frequencies must be non-empty, finite, positive and strictly increasing; {1, 2, 2}
            // is rejected by the ordering check because 2 >= 2.
            if (frequencies == null)
                throw new ArgumentNullException(nameof(frequencies));

            _frequencies = frequencies.ToArray();

            if (_frequencies.Length == 0)
                throw new ArgumentException(
                    $"{nameof(DataCurve)}::{nameof(DataCurve)}: Frequency collection must not be empty");

            // Number.IsFinite takes a double, so each Single is widened first; NaN and ±infinity
            // fail this check, and so do zero and negative values.
            for (var i = 0; i < _frequencies.Length; i++)
                if (!Number.IsFinite(_frequencies[i]) || _frequencies[i] <= 0f)
                    throw new ArgumentException(
                        $"{nameof(DataCurve)}::{nameof(DataCurve)}: Frequency collection must contain finite and positive values only");

            for (var i = 1; i < _frequencies.Length; i++)
                if (_frequencies[i - 1] >= _frequencies[i])
                    throw new ArgumentException(
                        $"{nameof(DataCurve)}::{nameof(DataCurve)}: Frequency collection must be sorted");

            // Without weights, every weight is 0.
            if (weights == null)
            {
                _weights = new float[_frequencies.Length];
            }
            else
            {
                _weights = weights.ToArray();

                if (_weights.Length != _frequencies.Length)
                    throw new ArgumentException(
                        $"{nameof(DataCurve)}::{nameof(DataCurve)}: Frequencies and weights collection must have equal sizes");
            }

            // Without a mask, no point is deleted. A supplied mask is copied, so the caller holds
            // no reference to this curve's flags.
            if (deletedMask == null)
            {
                _deletedMask = new BitArray(_frequencies.Length);
            }
            else
            {
                if (deletedMask.Length != _frequencies.Length)
                    throw new ArgumentException(
                        $"{nameof(DataCurve)}::{nameof(DataCurve)}: Frequencies collection and deleted mask must have equal sizes");

                _deletedMask = new BitArray(deletedMask);
            }
        }

        #region Tensor

        public QuadroTensorCurve Z
        {
            get { return _z; }
            set { SetNewCurve(ZAccessor, ref _z, value); }
        }

        public DualTensorCurve W
        {
            get { return _w; }
            set { SetNewCurve(WAccessor, ref _w, value); }
        }

        public QuadroTensorCurve M
        {
            get { return _m; }
            set { SetNewCurve(MAccessor, ref _m, value); }
        }

        public QuadroTensorCurve T
        {
            get { return _t; }
            set { SetNewCurve(TAccessor, ref _t, value); }
        }

        /// <summary>
        /// Does nothing when the new value is the one already stored. Validation runs before
        /// anything changes, so a rejected curve leaves the old one attached. Otherwise the old
        /// curve is unlinked and unsubscribed, the field is written through REF, the new curve is
        /// linked and subscribed, and TensorCurveChanged is raised with the slot's accessor.
        /// </summary>
        private void SetNewCurve<T>(Accessor<DataCurve, TensorCurve> accessor, ref T REF, T newValue) where T : TensorCurve
        {
            var oldValue = accessor.Get(this);

            if (oldValue != newValue)
            {
                if (newValue != null)
                    ValidateCurve(newValue);

                if (oldValue != null)
                {
                    oldValue.DataCurve = null;
                    oldValue.CurveChanged -= TensorCurveCurveChanged;
                }

                REF = newValue;

                if (newValue != null)
                {
                    newValue.DataCurve = this;
                    newValue.CurveChanged += TensorCurveCurveChanged;
                }

                OnTensorCurveChanged(new ValueChangedEventArgs<DataCurve, TensorCurve>(oldValue, newValue, accessor));
            }
        }

        /// <summary>
        /// Relays the event with the tensor curve as sender, not this DataCurve.
        /// </summary>
        private void TensorCurveCurveChanged(object sender, ValueChangedEventArgs<TensorCurve, ComplexCurve> e)
        {
            OnComplexCurveChanged((TensorCurve)sender, e);
        }

        /// <summary>
        /// Rejects a tensor curve that is already linked to a DataCurve. DataCurve is set to this
        /// only while GetCurves runs, and it is cleared in finally even if the check throws. Only
        /// the first complex curve's DataCount is compared, so a tensor curve with no complex
        /// curves passes.
        /// </summary>
        private void ValidateCurve(TensorCurve curve)
        {
            if (curve.DataCurve != null)
                throw new InvalidOperationException();

            curve.DataCurve = this;

            try
            {
                var complex = curve.GetCurves().FirstOrDefault();
                if (complex != null && complex.DataCount != DataCount)
                    throw new InvalidOperationException();
            }
            finally
            {
                curve.DataCurve = null;
            }
        }

        #endregion Tensor

        #region Frequencies and weights

        /// <summary>
        /// Возвращает частоту по индексу
        /// </summary>
        /// <param name="index">Индекс</param>
        /// <returns></returns>
        public Single GetFrequency(Int32 index)
        {
            return _frequencies[index];
        }

        /// <summary>
        /// Возвращает вес оконной функции по индексу
        /// </summary>
        /// <param name="index">Индекс</param>
        /// <returns></returns>
        public Single GetWeight(Int32 index)
        {
            return _weights[index];
        }

        /// <summary>
        /// Возвращает копию частот измерений
        /// </summary>
        /// <returns></returns>
        public Single[] GetFrequencies()
        {
            return (Single[])_frequencies.Clone();
        }

        /// <summary>
        /// Возвращает копию весов оконной функции
        /// </summary>
        /// <returns></returns>
        public Single[] GetWeights()
        {
            return (Single[])_weights.Clone();
        }

        /// <summary>
        /// Осуществляет бинарный поиск частоты в массиве, возвращает индекс или дополнительный код первого большего
        /// элемента массива, иначе дополнительный код длины массива
        /// </summary>
        /// <param name="frequency">Частота для поиска</param>
        /// <returns></returns>
        public Int32 BinarySearchFrequency(Single frequency)
        {
            // Follows Array.BinarySearch: an exact match returns its index, otherwise the result
            // is the bitwise complement of the first larger element's index. If FrequencyComparer
            // orders values numerically, searching 3 in {1, 2, 4} returns ~2, which is -3.
            return Array.BinarySearch(_frequencies, frequency, Default<FrequencyComparer>.Instance);
        }

        #endregion Frequencies and weights

        #region Deleted mask

        /// <summary>
        /// Проверяет на необходимость исключить измерение по индексу
        /// </summary>
        /// <param name="index">Индекс</param>
        /// <returns></returns>
        public Boolean GetIsDeleted(Int32 index)
        {
            return _deletedMask[index];
        }

        /// <summary>
        /// Помечает для исключения измерение по индексу
        /// </summary>
        /// <param name="index">Индекс</param>
        /// <param name="value">Помечает для исключения, иначе - снимает пометку</param>
        public Boolean SetIsDeleted(int index, bool value)
        {
            // Returns the value just stored.
            return _deletedMask[index] = value;
        }

        /// <summary>
        /// Возвращает копию маски исключенных измерений
        /// </summary>
        /// <returns></returns>
        public BitArray GetIsDeletedMask()
        {
            return new BitArray(_deletedMask);
        }

        #endregion Deleted mask

        #region Other props

        /// <summary>
        /// Возвращает количество точек кривой
        /// </summary>
        public Int32 DataCount { get { return _frequencies.Length; } }

        #endregion Other props

        #region Event etc

        /// <summary>
        /// Raised only when SetNewCurve actually changes a slot; assigning the same curve again
        /// raises nothing.
        /// </summary>
        public event EventHandler<ValueChangedEventArgs<DataCurve, TensorCurve>> TensorCurveChanged;

        protected virtual void OnTensorCurveChanged(ValueChangedEventArgs<DataCurve, TensorCurve> e)
        {
            TensorCurveChanged?.Invoke(this, e);
        }

        public event EventHandler<ValueChangedEventArgs<TensorCurve, ComplexCurve>> ComplexCurveChanged;

        private void OnComplexCurveChanged(TensorCurve curve, ValueChangedEventArgs<TensorCurve, ComplexCurve> e)
        {
            ComplexCurveChanged?.Invoke(curve, e);
        }

        #endregion Event etc
    }
}
