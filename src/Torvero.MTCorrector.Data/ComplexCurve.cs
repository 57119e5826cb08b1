/*
 * Stores a curve of complex samples indexed by point and exposes it as four real-valued views:
 * real part, imaginary part, magnitude and phase. Two nested variants derive from a base whose
 * constructor is private. Synchronized keeps one array of magnitude, phase, variance and mark per
 * point, builds each real view lazily behind a weak reference, and pushes every edit to the views
 * that are still alive. Desynchronized only holds four RealCurve objects assigned from outside,
 * and assembles complex samples from a complete magnitude/phase or real/imaginary pair. The static
 * factories FromReIm, FromMagPhs and FromComplex produce the synchronized variant, and
 * CreateEmptyDesynchronizedCurve produces the other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Torvero.MTCorrector;

namespace Torvero.MTCorrector.Data
{
    /// <summary>
    /// Only the nested Synchronized and Desynchronized classes can derive from this type, because
    /// its sole constructor is private; callers get instances through the static factory methods at
    /// the end of the class.
    /// </summary>
    public abstract class ComplexCurve
    {
        /// <summary>
        /// Polar storage is the single source of truth here: real and imaginary parts are
        /// recomputed from magnitude and phase on every read, so a write to any view is converted
        /// to polar form and then propagated to whichever of the four child views are still alive.
        /// </summary>
        private class Synchronized : ComplexCurve
        {
            /// <summary>
            /// Selects which aspect of a child view UpdateChildCurve refreshes: the value, the
            /// variance or the mark.
            /// </summary>
            private enum DType { Val, Var, Mark }

            /// <summary>
            /// One point of the curve; Var and Mark are shared by all four views, so a single write
            /// to either affects each of them.
            /// </summary>
            private struct Sample
            {
                public Single Mag;
                public Single Phs;
                public Single Var;
                public UInt32 Mark;
            }

            private readonly Sample[] _data;
            /// <summary>
            /// Each child view is held weakly: once no caller keeps a view, the garbage collector
            /// may reclaim it, and the next getter call rebuilds it from _data.
            /// </summary>
            private readonly WeakReference _reCurveWeakRef = new WeakReference(null);
            private readonly WeakReference _imCurveWeakRef = new WeakReference(null);
            private readonly WeakReference _magCurveWeakRef = new WeakReference(null);
            private readonly WeakReference _phsCurveWeakRef = new WeakReference(null);

            /// <summary>
            /// The three sequences are read in step for exactly dataCount items; a sequence with
            /// fewer items throws InvalidOperationException and extra items are ignored. When var
            /// is null every variance becomes NaN, and marks stay at zero, which equals NormalMark.
            /// </summary>
            public Synchronized(Int32 dataCount, IEnumerable<Single> mag, IEnumerable<Single> phs, IEnumerable<Single> var)
                : base(dataCount)
            {
                if (mag == null || phs == null)
                    throw new ArgumentNullException();

                _data = new Sample[dataCount];
                using (var emag = mag.GetEnumerator())
                using (var ephs = phs.GetEnumerator())
                using (var evar = (var ?? Enumerable.Repeat(float.NaN, dataCount)).GetEnumerator())
                {
                    for (Int32 i = 0; i < _data.Length; i++)
                    {
                        if (!emag.MoveNext())
                            throw new InvalidOperationException();
                        if (!ephs.MoveNext())
                            throw new InvalidOperationException();
                        if (!evar.MoveNext())
                            throw new InvalidOperationException();

                        _data[i].Mag = emag.Current;
                        _data[i].Phs = ephs.Current;
                        _data[i].Var = evar.Current;
                    }
                }
            }

            public override bool IsSynchronized => true;

            /// <summary>
            /// Every view can be produced from the polar data at any time, so all four are reported
            /// as present.
            /// </summary>
            protected override Boolean HasCurve(CType ct) => true;

            /// <summary>
            /// Views are derived from this curve and cannot be replaced, so each of the four
            /// setters throws NotSupportedException.
            /// </summary>
            public override RealCurve ReCurve
            {
                get { return GetOrCreateCurve(_reCurveWeakRef); }
                set { throw new NotSupportedException(); }
            }

            public override RealCurve ImCurve
            {
                get { return GetOrCreateCurve(_imCurveWeakRef); }
                set { throw new NotSupportedException(); }
            }

            public override RealCurve MagCurve
            {
                get { return GetOrCreateCurve(_magCurveWeakRef); }
                set { throw new NotSupportedException(); }
            }

            public override RealCurve PhsCurve
            {
                get { return GetOrCreateCurve(_phsCurveWeakRef); }
                set { throw new NotSupportedException(); }
            }

            /// <summary>
            /// Returns the cached view if the weak reference still holds it. Otherwise it picks the
            /// UpdateStrategy matching the reference by identity, creates a RealCurve linked back
            /// to this curve, and copies value, variance and mark for every index through that
            /// strategy. Passing any reference other than the four fields throws
            /// InvalidOperationException.
            /// </summary>
            private RealCurve GetOrCreateCurve(WeakReference reference)
            {
                RealCurve curve = reference.Target as RealCurve;

                if (curve != null)
                    return curve;

                UpdateStrategy updateStrategy;
                if (reference == _reCurveWeakRef)
                    updateStrategy = UpdateStrategies.Re;
                else if (reference == _imCurveWeakRef)
                    updateStrategy = UpdateStrategies.Im;
                else if (reference == _magCurveWeakRef)
                    updateStrategy = UpdateStrategies.Mag;
                else if (reference == _phsCurveWeakRef)
                    updateStrategy = UpdateStrategies.Phs;
                else
                    throw new InvalidOperationException();

                // The view is stored in the weak reference before it is filled; the local variable
                // keeps it reachable until it is returned, so it cannot be collected while being
                // filled.
                reference.Target = curve = new RealCurve(DataCount) { UpdateStrategy = updateStrategy, ComplexCurve = this };

                for (var i = 0; i < curve.DataCount; i++)
                {
                    updateStrategy.UpdateValue(curve, this, i);
                    updateStrategy.UpdateVariance(curve, this, i);
                    updateStrategy.UpdateMark(curve, this, i);
                }

                return curve;
            }

            /// <summary>
            /// Computed on each call rather than stored. For magnitude 2 and phase π/2 (radians, as
            /// Complex.FromPolarCoordinates expects), the real part is about 0 and the imaginary
            /// part is 2; the double result is narrowed to Single.
            /// </summary>
            public override Single GetReal(Int32 index)
            {
                var c = System.Numerics.Complex.FromPolarCoordinates(_data[index].Mag, _data[index].Phs);
                return (Single)c.Real;
            }

            public override Single GetImaginary(Int32 index)
            {
                var c = System.Numerics.Complex.FromPolarCoordinates(_data[index].Mag, _data[index].Phs);
                return (Single)c.Imaginary;
            }

            public override Single GetMagnitude(Int32 index) => _data[index].Mag;

            public override Single GetPhase(Int32 index) => _data[index].Phs;

            public override Single GetVariance(Int32 index) => _data[index].Var;

            public override UInt32 GetMark(Int32 index) => _data[index].Mark;

            /// <summary>
            /// Builds a new list on each call, so later edits to this curve do not change a result
            /// already returned.
            /// </summary>
            public override IList<MagPhsComplex> GetComplexSamples() => _data.Select(s => new MagPhsComplex(s.Mag, s.Phs)).ToList();

            /// <summary>
            /// ToList takes a snapshot of the variances at call time.
            /// </summary>
            public override IEnumerable<Single> GetComplexVariances() => _data.Select(s => s.Var).ToList();

            /// <summary>
            /// Writes marks from index 0 upward with no change test and no TrySemiSynchronize step,
            /// and notifies all four live views at each index; a shorter sequence leaves the
            /// remaining marks as they were.
            /// </summary>
            public override void SetMarks(IEnumerable<UInt32> marks)
            {
                var index = 0;
                foreach (var mark in marks)
                {
                    _data[index].Mark = mark;
                    UpdateChildCurve(CType.Re, DType.Mark, index);
                    UpdateChildCurve(CType.Im, DType.Mark, index);
                    UpdateChildCurve(CType.Mag, DType.Mark, index);
                    UpdateChildCurve(CType.Phs, DType.Mark, index);
                    index++;
                }
            }

            /// <summary>
            /// Keeps the current imaginary part and replaces the real one, then converts the pair
            /// back to polar form. For example, magnitude 2 at phase π/2 gives imaginary 2;
            /// SetReal(i, 2) yields 2 + 2i, stored as magnitude ≈2.828 and phase ≈0.785.
            /// </summary>
            public override void SetReal(Int32 index, Single value)
            {
                Util.InfinityToNaN(ref value);
                var imag = GetImaginary(index);
                var complex = new System.Numerics.Complex(value, imag);
                // Nothing is stored or propagated when Util.ValuesEqual reports both the magnitude
                // and the phase as unchanged.
                if (!Util.ValuesEqual(_data[index].Mag, (Single)complex.Magnitude) ||
                    !Util.ValuesEqual(_data[index].Phs, (Single)complex.Phase))
                {
                    _data[index].Mag = (Single)complex.Magnitude;
                    _data[index].Phs = (Single)complex.Phase;
                    // The imaginary view is not refreshed here because that part was held fixed;
                    // SetImaginary mirrors this by skipping the real view.
                    UpdateChildCurve(CType.Re, DType.Val, index);
                    UpdateChildCurve(CType.Mag, DType.Val, index);
                    UpdateChildCurve(CType.Phs, DType.Val, index);
                }
            }

            public override void SetImaginary(Int32 index, Single value)
            {
                Util.InfinityToNaN(ref value);
                var real = GetReal(index);
                var complex = new System.Numerics.Complex(real, value);
                if (!Util.ValuesEqual(_data[index].Mag, (Single)complex.Magnitude) ||
                    !Util.ValuesEqual(_data[index].Phs, (Single)complex.Phase))
                {
                    _data[index].Mag = (Single)complex.Magnitude;
                    _data[index].Phs = (Single)complex.Phase;
                    UpdateChildCurve(CType.Im, DType.Val, index);
                    UpdateChildCurve(CType.Mag, DType.Val, index);
                    UpdateChildCurve(CType.Phs, DType.Val, index);
                }
            }

            /// <summary>
            /// Changing the magnitude alone leaves the stored phase as it is, so the phase view is
            /// skipped, while the real and imaginary views, which depend on both values, are
            /// refreshed.
            /// </summary>
            public override void SetMagnitude(Int32 index, Single value)
            {
                Util.InfinityToNaN(ref value);
                if (!Util.ValuesEqual(_data[index].Mag, value))
                {
                    _data[index].Mag = value;
                    UpdateChildCurve(CType.Mag, DType.Val, index);
                    UpdateChildCurve(CType.Re, DType.Val, index);
                    UpdateChildCurve(CType.Im, DType.Val, index);
                }
            }

            /// <summary>
            /// Mirror of SetMagnitude: the magnitude view is skipped, and the real and imaginary
            /// views are refreshed.
            /// </summary>
            public override void SetPhase(Int32 index, Single value)
            {
                Util.InfinityToNaN(ref value);
                if (!Util.ValuesEqual(_data[index].Phs, value))
                {
                    _data[index].Phs = value;
                    UpdateChildCurve(CType.Phs, DType.Val, index);
                    UpdateChildCurve(CType.Re, DType.Val, index);
                    UpdateChildCurve(CType.Im, DType.Val, index);
                }
            }

            /// <summary>
            /// All four views share one variance per point, so a change is pushed to every live
            /// view.
            /// </summary>
            public override void SetVariance(Int32 index, Single value)
            {
                Util.InfinityToNaN(ref value);
                if (!Util.ValuesEqual(_data[index].Var, value))
                {
                    _data[index].Var = value;
                    UpdateChildCurve(CType.Re, DType.Var, index);
                    UpdateChildCurve(CType.Im, DType.Var, index);
                    UpdateChildCurve(CType.Mag, DType.Var, index);
                    UpdateChildCurve(CType.Phs, DType.Var, index);
                }
            }

            /// <summary>
            /// The requested mark may be adjusted by TrySemiSynchronize before it is stored; if the
            /// adjusted value equals the current mark, nothing is stored or propagated.
            /// </summary>
            public override void SetMark(Int32 index, UInt32 value)
            {
                if (_data[index].Mark != value)
                {
                    value = TrySemiSynchronize(_data[index].Mark, value);

                    if (_data[index].Mark != value)
                    {
                        _data[index].Mark = value;
                        UpdateChildCurve(CType.Re, DType.Mark, index);
                        UpdateChildCurve(CType.Im, DType.Mark, index);
                        UpdateChildCurve(CType.Mag, DType.Mark, index);
                        UpdateChildCurve(CType.Phs, DType.Mark, index);
                    }
                }
            }

            /// <summary>
            /// Treats a mark as a low half (bytes 0 and 1) and a high half (bytes 2 and 3). When
            /// exactly one byte differs and that byte enters or leaves 0xFF, the other half is
            /// forced to all ones or all zeros; in every other case next is returned unchanged.
            /// Example: prev 0x00000000 with next 0x000000FF gives 0xFFFF00FF, and prev 0xFFFFFFFF
            /// with next 0xFFFFFF00 gives 0x0000FF00.
            /// </summary>
            private static UInt32 TrySemiSynchronize(UInt32 prev, UInt32 next)
            {
                var result = next;
                var diff = prev ^ next;
                if (diff == 0)
                    return result;

                var c = 0;

                // Counts how many of the four bytes differ; for diff 0x00FF0000 the count is 1.
                for (var i = diff; i != 0; i = i >> 8)
                    if ((i & 0xFF) != 0)
                        c++;

                // A change of two or more bytes is taken as given, without adjustment.
                if (c >= 2)
                    return result;

                // Scans bytes 0 and 1. The shifts in the for-increment also run after continue, so
                // when this loop ends with diff still nonzero, diff, prev and next have moved
                // right by 16 bits for the second loop.
                for (Int32 i = 0; i < 2 && diff != 0; diff >>= 8, prev >>= 8, next >>= 8, i++)
                {
                    if ((diff & 0xFF) == 0)
                        continue;

                    var x = prev & 0xFF;
                    var y = next & 0xFF;

                    if (x == 0xFF && y != 0xFF)
                        return (result & 0xFFFF) | 0x00000000;
                    if (x != 0xFF && y == 0xFF)
                        return (result & 0xFFFF) | 0xFFFF0000;
                }

                // Scans bytes 2 and 3 using the already shifted values. For prev 0 and next
                // 0xFF000000, the changed byte is reached on the second pass and the result is
                // 0xFF00FFFF, with the low half set to all ones.
                for (Int32 i = 0; i < 2 && diff != 0; diff >>= 8, prev >>= 8, next >>= 8, i++)
                {
                    if ((diff & 0xFF) == 0)
                        continue;

                    var x = prev & 0xFF;
                    var y = next & 0xFF;

                    if (x == 0xFF && y != 0xFF)
                        return (result & 0xFFFF0000) | 0x00000000;
                    if (x != 0xFF && y == 0xFF)
                        return (result & 0xFFFF0000) | 0x0000FFFF;
                }

                return result;
            }

            /// <summary>
            /// Refreshes one aspect of one view at one index through that view's own
            /// UpdateStrategy.
            /// </summary>
            private void UpdateChildCurve(CType ct, DType dt, Int32 index)
            {
                RealCurve curve;
                switch (ct)
                {
                    case CType.Re: curve = _reCurveWeakRef.Target as RealCurve; break;
                    case CType.Im: curve = _imCurveWeakRef.Target as RealCurve; break;
                    case CType.Mag: curve = _magCurveWeakRef.Target as RealCurve; break;
                    case CType.Phs: curve = _phsCurveWeakRef.Target as RealCurve; break;
                    default: throw new InvalidOperationException();
                }

                // A view that was never requested, or has been collected, is skipped;
                // GetOrCreateCurve copies every index when the view is next built.
                if (curve == null)
                    return;

                switch (dt)
                {
                    case DType.Val: curve.UpdateStrategy.UpdateValue(curve, this, index); break;
                    case DType.Var: curve.UpdateStrategy.UpdateVariance(curve, this, index); break;
                    case DType.Mark: curve.UpdateStrategy.UpdateMark(curve, this, index); break;
                    default: throw new InvalidOperationException();
                }
            }
        }

        /// <summary>
        /// Holds four independently assigned RealCurve objects with no shared storage, so per-index
        /// reads and writes are not supported and throw NotSupportedException.
        /// </summary>
        private class Desynchronized : ComplexCurve
        {
            private RealCurve _re;
            private RealCurve _im;
            private RealCurve _mag;
            private RealCurve _phs;

            public Desynchronized(int dataCount)
                : base(dataCount)
            {
            }

            public override bool IsSynchronized => false;

            public override RealCurve ReCurve
            {
                get { return _re; }
                set { ResetCurve(ref _re, value); }
            }

            public override RealCurve ImCurve
            {
                get { return _im; }
                set { ResetCurve(ref _im, value); }
            }

            public override RealCurve MagCurve
            {
                get { return _mag; }
                set { ResetCurve(ref _mag, value); }
            }

            public override RealCurve PhsCurve
            {
                get { return _phs; }
                set { ResetCurve(ref _phs, value); }
            }

            /// <summary>
            /// Reports a view as present only after a curve has been assigned to its slot; an
            /// undefined CType value throws InvalidEnumArgumentException.
            /// </summary>
            protected override bool HasCurve(CType ct)
            {
                switch (ct)
                {
                    case CType.Re: return _re != null;
                    case CType.Im: return _im != null;
                    case CType.Mag: return _mag != null;
                    case CType.Phs: return _phs != null;
                    default: throw new InvalidEnumArgumentException("ct", (int)ct, typeof(CType));
                }
            }

            /// <summary>
            /// Replaces one slot. A non-null curve must have this curve's DataCount, and it loses
            /// any UpdateStrategy it carried. The previous occupant is unlinked by clearing its
            /// ComplexCurve before the new one is linked. Assigning null only unlinks, and
            /// reassigning the current curve leaves it linked.
            /// </summary>
            private void ResetCurve(ref RealCurve slot, RealCurve curve)
            {
                if (curve != null)
                {
                    if (curve.DataCount != DataCount)
                        throw new InvalidOperationException("Неверное количество данных");
                    if (curve.UpdateStrategy != null)
                        curve.UpdateStrategy = null;
                }

                if (slot != null)
                    slot.ComplexCurve = null;

                slot = curve;

                if (slot != null)
                    slot.ComplexCurve = this;
            }

            public override float GetReal(int index) => throw new NotSupportedException();
            public override float GetImaginary(int index) => throw new NotSupportedException();
            public override float GetMagnitude(int index) => throw new NotSupportedException();
            public override float GetPhase(int index) => throw new NotSupportedException();
            public override float GetVariance(int index) => throw new NotSupportedException();
            public override uint GetMark(int index) => throw new NotSupportedException();

            /// <summary>
            /// Prefers the magnitude/phase pair, then the real/imaginary pair; when neither pair is
            /// complete it throws InvalidOperationException. A new list is built on every call.
            /// </summary>
            public override IList<MagPhsComplex> GetComplexSamples()
            {
                if (_mag != null && _phs != null)
                    return Enumerable.Range(0, DataCount).Select(i => new MagPhsComplex(_mag.GetValue(i), _phs.GetValue(i))).ToList();
                if (_re != null && _im != null)
                    return Enumerable.Range(0, DataCount).Select(i => MagPhsComplex.FromCartesianCoordinates(_re.GetValue(i), _im.GetValue(i))).ToList();
                throw new InvalidOperationException();
            }

            /// <summary>
            /// Uses the same pair preference as GetComplexSamples, but reads variances only from
            /// the magnitude view or only from the real view, converting each one through
            /// VarianceTransformations.
            /// </summary>
            public override IEnumerable<float> GetComplexVariances()
            {
                if (_mag != null && _phs != null)
                    return Enumerable.Range(0, DataCount).Select(i => VarianceTransformations.FromMagToComplex(_mag.GetVariance(i))).ToList();
                if (_re != null && _im != null)
                    return Enumerable.Range(0, DataCount).Select(i => VarianceTransformations.FromReImToComplex(_re.GetVariance(i))).ToList();
                throw new InvalidOperationException();
            }

            public override void SetReal(int index, float value) => throw new NotSupportedException();
            public override void SetImaginary(int index, float value) => throw new NotSupportedException();
            public override void SetMagnitude(int index, float value) => throw new NotSupportedException();
            public override void SetPhase(int index, float value) => throw new NotSupportedException();
            public override void SetVariance(int index, float value) => throw new NotSupportedException();
            public override void SetMark(int index, uint value) => throw new NotSupportedException();
            public override void SetMarks(IEnumerable<uint> marks) => throw new NotSupportedException();
        }

        /// <summary>
        /// Mark bit masks: ReImDeletedMask sets the top bit of bytes 3 and 2, MagPhsDeletedMask
        /// sets the top bit of bytes 1 and 0, and DeletedMask is their bitwise OR.
        /// </summary>
        public const uint ReImDeletedMask = 0x80800000;
        public const uint MagPhsDeletedMask = 0x00008080;
        public const uint DeletedMask = 0x80808080;
        /// <summary>
        /// DeletedMark has every bit set, so it also matches each mask above.
        /// </summary>
        public const uint DeletedMark = 0xFFFFFFFF;
        public const uint NormalMark = 0x00000000;

        protected enum CType { Re, Im, Mag, Phs }
        public abstract bool IsSynchronized { get; }

        public abstract RealCurve ReCurve { get; set; }
        public abstract RealCurve ImCurve { get; set; }
        public abstract RealCurve MagCurve { get; set; }
        public abstract RealCurve PhsCurve { get; set; }

        /// <summary>
        /// Implemented by each variant; backs HasReCurve, HasImCurve, HasMagCurve and HasPhsCurve.
        /// </summary>
        protected abstract Boolean HasCurve(CType ct);

        public Boolean HasReCurve => HasCurve(CType.Re);
        public Boolean HasImCurve => HasCurve(CType.Im);
        public Boolean HasMagCurve => HasCurve(CType.Mag);
        public Boolean HasPhsCurve => HasCurve(CType.Phs);

        /// <summary>
        /// Возвращает значение действительной части по индексу
        /// </summary>
        /// <param name="index">Индекс</param>
        /// <returns></returns>
        public abstract Single GetReal(Int32 index);

        /// <summary>
        /// Возвращает значение мнимой части по индексу
        /// </summary>
        /// <param name="index">Индекс</param>
        /// <returns></returns>
        public abstract Single GetImaginary(Int32 index);

        /// <summary>
        /// Возвращает значение амплитуды по индексу
        /// </summary>
        /// <param name="index">Индекс</param>
        /// <returns></returns>
        public abstract Single GetMagnitude(Int32 index);

        /// <summary>
        /// Возвращает значение фазы по индексу
        /// </summary>
        /// <param name="index">Индекс</param>
        /// <returns></returns>
        public abstract Single GetPhase(Int32 index);

        public abstract float GetVariance(int index);

        public abstract uint GetMark(int index);

        /// <summary>
        /// Возвращает комплексные значения кривой
        /// </summary>
        /// <returns></returns>
        public abstract IList<MagPhsComplex> GetComplexSamples();

        /// <summary>
        /// Возвращает дисперсии комплексных значений кривой
        /// </summary>
        /// <returns></returns>
        public abstract IEnumerable<float> GetComplexVariances();

        /// <summary>
        /// Возвращает метки всех точек кривой
        /// </summary>
        /// <returns></returns>
        public uint[] GetMarks() => Enumerable.Range(0, DataCount).Select(GetMark).ToArray();

        /// <summary>
        /// Задает новое значение действительной части по индексу
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public abstract void SetReal(Int32 index, Single value);

        /// <summary>
        /// Задает новое значение мнимой части по индексу
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public abstract void SetImaginary(Int32 index, Single value);

        /// <summary>
        /// Задает новое значение амплитуды по индексу
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public abstract void SetMagnitude(Int32 index, Single value);

        /// <summary>
        /// Задает новое значение фазы по индексу
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public abstract void SetPhase(Int32 index, Single value);

        public abstract void SetVariance(int index, float value);

        public abstract void SetMark(int index, uint value);

        /// <summary>
        /// Задает метки всех точек кривой без согласования
        /// </summary>
        /// <param name="marks"></param>
        public abstract void SetMarks(IEnumerable<uint> marks);

        /// <summary>
        /// Возвращает фактическое количество данных
        /// </summary>
        public Int32 DataCount { get; }

        /// <summary>
        /// Возвращает / задает тензорную кривую
        /// </summary>
        public TensorCurve TensorCurve { get; internal set; }

        /// <summary>
        /// Инициализирует новый экземпляр кривой
        /// </summary>
        /// <param name="dataCount"></param>
        private ComplexCurve(Int32 dataCount)
        {
            DataCount = dataCount;
        }

        /// <summary>
        /// Инициализирует новый экземпляр пустой несинхронизированной кривой
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public static ComplexCurve CreateEmptyDesynchronizedCurve(Int32 count)
        {
            return new Desynchronized(count);
        }

        /// <summary>
        /// Converts each real/imaginary pair to polar form with
        /// MagPhsComplex.FromCartesianCoordinates and builds a synchronized curve. A null re or im
        /// throws InvalidOperationException, and so do unequal counts. The var sequence, if given,
        /// must supply at least as many items as there are points.
        /// </summary>
        public static ComplexCurve FromReIm(IEnumerable<Single> re, IEnumerable<Single> im, IEnumerable<Single> var)
        {
            if (re == null || im == null)
                throw new InvalidOperationException();

            // ToCollection provides a Count and lets each sequence be enumerated again without
            // re-running a lazy query.
            var re2 = ToCollection(re);
            var im2 = ToCollection(im);

            if (re2.Count != im2.Count)
                throw new InvalidOperationException();

            var complexes = new MagPhsComplex[re2.Count];
            using (var ere = re2.GetEnumerator())
            using (var eim = im2.GetEnumerator())
                for (Int32 i = 0; i < complexes.Length; i++)
                {
                    if (!ere.MoveNext())
                        throw new InvalidOperationException();
                    if (!eim.MoveNext())
                        throw new InvalidOperationException();

                    complexes[i] = MagPhsComplex.FromCartesianCoordinates(ere.Current, eim.Current);
                }

            return new Synchronized(re2.Count, complexes.Select(v => v.Magnitude), complexes.Select(v => v.Phase), var);
        }

        /// <summary>
        /// Unlike FromReIm, a null mag or phs throws ArgumentNullException here.
        /// </summary>
        public static ComplexCurve FromMagPhs(IEnumerable<Single> mag, IEnumerable<Single> phs, IEnumerable<Single> var)
        {
            if (mag == null || phs == null)
                throw new ArgumentNullException();

            var mag2 = ToCollection(mag);
            var phs2 = ToCollection(phs);

            if (mag2.Count != phs2.Count)
                throw new InvalidOperationException();

            return new Synchronized(mag2.Count, mag2, phs2, var);
        }

        /// <summary>
        /// Each sample is split into magnitude and phase sequences, which the Synchronized
        /// constructor reads lazily from the materialized collection.
        /// </summary>
        public static ComplexCurve FromComplex(IEnumerable<MagPhsComplex> values, IEnumerable<Single> var)
        {
            if (values == null)
                throw new InvalidOperationException();

            var values2 = ToCollection(values);

            return new Synchronized(values2.Count, values2.Select(v => v.Magnitude), values2.Select(v => v.Phase), var);
        }

        /// <summary>
        /// Reuses the argument when it already implements ICollection&lt;T&gt;; otherwise it copies
        /// the argument into a List&lt;T&gt;.
        /// </summary>
        private static ICollection<T> ToCollection<T>(IEnumerable<T> collection) => collection as ICollection<T> ?? collection.ToList();
    }
}
