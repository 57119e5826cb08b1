/*
 * Tests the curve model on four tensor components sampled at three frequencies with one variance
 * per frequency. Synchronized curves come from several factories and their four real views write
 * through to the complex values and to each other; desynchronized curves hold separate real
 * curves. Data curves own tensors, check lengths and ownership, and raise change events; effective
 * curves, their variances and cloning are checked as well.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Torvero.MTCorrector.Data;
using Xunit;

namespace Torvero.Tests
{
    public class CurveTests
    {
        private static readonly float[] Frequencies = { 0.1f, 1f, 10f };

        private static readonly Complex[] Xx = { new Complex(0.2, 0.1), new Complex(-0.3, 0.2), new Complex(0.1, -0.1) };
        private static readonly Complex[] Xy = { new Complex(2, 1), new Complex(1.5, 1.5), new Complex(1, 2) };
        private static readonly Complex[] Yx = { new Complex(-2, -1.2), new Complex(-1.4, -1.1), new Complex(-0.9, -1.9) };
        private static readonly Complex[] Yy = { new Complex(0.1, 0.3), new Complex(0.2, -0.2), new Complex(-0.1, 0.1) };
        private static readonly float[] Variances = { 0.1f, 0.2f, 0.3f };

        private static ComplexCurve Sync(Complex[] values)
        {
            return ComplexCurve.FromReIm(values.Select(v => (float)v.Real), values.Select(v => (float)v.Imaginary), Variances);
        }

        private static RealCurve Real(IEnumerable<double> values, IEnumerable<float> variances)
        {
            var curve = new RealCurve(Frequencies.Length);
            int i = 0;
            foreach (var pair in values.Zip(variances, Tuple.Create))
            {
                curve.SetValue(i, (float)pair.Item1);
                curve.SetVariance(i++, pair.Item2);
            }
            return curve;
        }

        // A desynchronized curve that holds only real curves: Mag and Phs, or Re and Im.
        private static ComplexCurve Desync(Complex[] values, bool magPhs)
        {
            var curve = ComplexCurve.CreateEmptyDesynchronizedCurve(values.Length);
            if (magPhs)
            {
                curve.MagCurve = Real(values.Select(v => v.Magnitude), Variances);
                curve.PhsCurve = Real(values.Select(v => v.Phase), Variances);
            }
            else
            {
                // Re and Im variances are the complex variance divided by the square root of 2,
                // matching how a synchronized curve derives them, so all three forms yield the
                // same complex variance.
                curve.ReCurve = Real(values.Select(v => v.Real), Variances.Select(v => v / (float)Math.Sqrt(2)));
                curve.ImCurve = Real(values.Select(v => v.Imaginary), Variances.Select(v => v / (float)Math.Sqrt(2)));
            }
            return curve;
        }

        private static DataCurve NewDataCurve(Func<Complex[], ComplexCurve> make)
        {
            // The second argument gives the weights 1, 2, 3; Z has all four components, W two, and
            // M and T one each.
            return new DataCurve(Frequencies, new[] { 1f, 2f, 3f })
            {
                Z = new QuadroTensorCurve { XX = make(Xx), XY = make(Xy), YX = make(Yx), YY = make(Yy) },
                W = new DualTensorCurve { ZX = make(Xx), ZY = make(Yy) },
                M = new QuadroTensorCurve { XY = make(Xy) },
                T = new QuadroTensorCurve { YX = make(Yx) },
            };
        }

        private static void AssertClose(Complex expected, MagPhsComplex actual)
        {
            // Compares as complex numbers within 1e-5, so a result held as magnitude and phase can
            // be checked against expected real and imaginary parts.
            Assert.True((expected - (Complex)actual).Magnitude < 1e-5, $"expected {expected}, got {(Complex)actual}");
        }

        [Fact]
        public void FactoriesMakeTheSameSynchronizedCurve()
        {
            var curves = new[]
            {
                Sync(Xy),
                ComplexCurve.FromMagPhs(Xy.Select(v => (float)v.Magnitude), Xy.Select(v => (float)v.Phase), Variances),
                ComplexCurve.FromComplex(Xy.Select(v => (MagPhsComplex)v), Variances),
            };

            foreach (var curve in curves)
            {
                Assert.True(curve.IsSynchronized && curve.HasReCurve && curve.HasPhsCurve);
                for (int i = 0; i < Xy.Length; i++)
                {
                    Assert.Equal(Xy[i].Real, curve.GetReal(i), 5);
                    Assert.Equal(Xy[i].Imaginary, curve.GetImaginary(i), 5);
                    Assert.Equal(Variances[i], curve.GetVariance(i));
                }
            }
            Assert.Throws<InvalidOperationException>(() => ComplexCurve.FromReIm(new[] { 1f }, new[] { 1f, 2f }, null));
        }

        [Fact]
        public void RealViewsWriteBackToTheComplexCurveAndToEachOther()
        {
            var curve = Sync(Xy);
            RealCurve re = curve.ReCurve, im = curve.ImCurve, mag = curve.MagCurve, phs = curve.PhsCurve;

            // Setting magnitude 10 at index 0 keeps the phase, so Re becomes 10·cos(phase) and Im
            // 10·sin(phase).
            mag.SetValue(0, 10f);
            // An Re variance of 1 makes the complex and magnitude variances √2 and sets Im's
            // variance to 1, since Re and Im variances are the complex variance over √2.
            re.SetVariance(1, 1f);
            mag.SetMark(2, Mark.Deleted);
            phs.SetMark(1, Mark.Primary);

            Assert.Equal(10f, curve.GetMagnitude(0));
            Assert.Equal(10 * Math.Cos(Xy[0].Phase), re.GetValue(0), 4);
            Assert.Equal(10 * Math.Sin(Xy[0].Phase), im.GetValue(0), 4);
            Assert.Equal(Math.Sqrt(2), curve.GetVariance(1), 5);
            Assert.Equal(Math.Sqrt(2), mag.GetVariance(1), 5);
            Assert.Equal(1f, im.GetVariance(1), 5);
            // deleting one of Mag/Phs deletes Re and Im too; the other of the pair stays
            Assert.Equal(0xFFFFFF00u, curve.GetMark(2));
            Assert.Equal(new[] { Mark.Deleted, Mark.Deleted, Mark.Deleted, Mark.Normal }, new[] { re, im, mag, phs }.Select(c => c.GetMark(2)).ToArray());
            // A Primary mark on the phase view stays on that view alone: the magnitude at index 1
            // remains Normal.
            Assert.Equal(Mark.Primary, phs.GetMark(1));
            Assert.Equal(Mark.Normal, mag.GetMark(1));
            Assert.Same(curve, re.ComplexCurve);

            // writing a view its own value, zero here, changes nothing: the phase of a zero magnitude stays
            var zero = ComplexCurve.FromMagPhs(new[] { 0f }, new[] { 1f }, null);
            zero.ReCurve.SetValue(0, 0f);
            Assert.Equal(1f, zero.GetPhase(0));
        }

        [Fact]
        public void DesynchronizedCurveHoldsItsOwnRealCurves()
        {
            var curve = Desync(Xy, magPhs: true);

            // A desynchronized curve built from magnitude and phase has no Re or Im views, so
            // reading a real part throws NotSupportedException.
            Assert.False(curve.IsSynchronized);
            Assert.True(curve.HasMagCurve && curve.HasPhsCurve && !curve.HasReCurve && !curve.HasImCurve);
            Assert.Same(curve, curve.MagCurve.ComplexCurve);
            Assert.Throws<NotSupportedException>(() => curve.GetReal(0));
            // Assigning a two-point real curve to a three-point curve throws, and assigning any
            // real curve to a synchronized curve is not supported.
            Assert.Throws<InvalidOperationException>(() => curve.ReCurve = new RealCurve(2));
            Assert.Throws<NotSupportedException>(() => Sync(Xy).ReCurve = new RealCurve(3));
        }

        [Fact]
        public void DataCurveAttachesTensorsAndRaisesChangeEvents()
        {
            // The data curve reports both tensor assignments, z then null, but only one complex
            // change, for XY set while z was attached.
            var data = new DataCurve(Frequencies);
            var tensorChanges = new List<ValueChangedEventArgs<DataCurve, TensorCurve>>();
            var complexChanges = new List<ValueChangedEventArgs<TensorCurve, ComplexCurve>>();
            data.TensorCurveChanged += (s, e) => tensorChanges.Add(e);
            data.ComplexCurveChanged += (s, e) => complexChanges.Add(e);
            var z = new QuadroTensorCurve();
            var xy = Sync(Xy);

            data.Z = z;
            z.XY = xy;
            data.Z = null;

            Assert.Equal(new TensorCurve[] { z, null }, tensorChanges.Select(e => e.NewValue));
            Assert.Same(ComplexCurveAccessor.XY, complexChanges.Single().Accessor);
            Assert.Same(xy, complexChanges.Single().NewValue);
            // Detaching z clears its back reference to the data curve but leaves xy attached to z.
            Assert.Null(z.DataCurve);
            Assert.Same(z, xy.TensorCurve);
        }

        [Fact]
        public void DataCurveChecksItsFrequenciesAndItsCurves()
        {
            // The constructor rejects null, empty, non-positive and descending frequencies, and
            // weights or a deletion mask whose length differs from the frequency count.
            Assert.Throws<ArgumentNullException>(() => new DataCurve(null));
            Assert.Throws<ArgumentException>(() => new DataCurve(new float[0]));
            Assert.Throws<ArgumentException>(() => new DataCurve(new[] { 1f, 0f }));
            Assert.Throws<ArgumentException>(() => new DataCurve(new[] { 2f, 1f }));
            Assert.Throws<ArgumentException>(() => new DataCurve(Frequencies, new[] { 1f }));
            Assert.Throws<ArgumentException>(() => new DataCurve(Frequencies, null, new BitArray(2)));

            var data = NewDataCurve(Sync);
            // A curve of the wrong length, a curve already in another tensor, a tensor already in
            // another data curve, and a tensor holding curves of another length all throw.
            Assert.Throws<InvalidOperationException>(() => data.Z.XX = ComplexCurve.FromMagPhs(new[] { 1f }, new[] { 0f }, null));
            Assert.Throws<InvalidOperationException>(() => data.M.XX = data.Z.XY);
            Assert.Throws<InvalidOperationException>(() => new DataCurve(Frequencies).Z = data.Z);
            Assert.Throws<InvalidOperationException>(() => new DataCurve(new[] { 1f }).T = new QuadroTensorCurve { XX = Sync(Xx) });
        }

        [Theory]
        [InlineData("sync")]
        [InlineData("magphs")]
        [InlineData("reim")]
        public void EffectiveCurvesAreTheDeterminantAndTheTipper(string kind)
        {
            // Each case builds all curves one way: synchronized, or desynchronized holding
            // magnitude and phase, or holding real and imaginary parts.
            Func<Complex[], ComplexCurve> make = kind == "sync" ? Sync : (Func<Complex[], ComplexCurve>)(v => Desync(v, kind == "magphs"));
            var data = NewDataCurve(make);

            var det = data.Z.EffectiveCurve;
            var tipper = data.W.EffectiveCurve;

            // The determinant curve is synchronized only when its inputs are; M holds only XY, so
            // it has no effective curve.
            Assert.Equal(kind == "sync", det.IsSynchronized);
            Assert.Null(data.M.EffectiveCurve);
            var detSamples = det.GetComplexSamples();
            var tipperSamples = tipper.GetComplexSamples();
            for (int i = 0; i < Frequencies.Length; i++)
            {
                // The Z effective value is the square root of the determinant XX·YY − XY·YX; the W
                // effective value has magnitude √(|ZX|²+|ZY|²) and a phase that averages the two
                // phases weighted by their squared magnitudes.
                AssertClose(Complex.Sqrt(Xx[i] * Yy[i] - Xy[i] * Yx[i]), detSamples[i]);
                // All components share one variance per frequency, so their weighted mean is that
                // same variance.
                Assert.Equal(Variances[i], det.GetComplexVariances().ElementAt(i), 5);
                double zx2 = Xx[i].Magnitude * Xx[i].Magnitude, zy2 = Yy[i].Magnitude * Yy[i].Magnitude;
                AssertClose(Complex.FromPolarCoordinates(Math.Sqrt(zx2 + zy2), (zx2 * Xx[i].Phase + zy2 * Yy[i].Phase) / (zx2 + zy2)), tipperSamples[i]);
            }
        }

        [Fact]
        public void DeterminantVarianceIsTheMagnitudeWeightedMean()
        {
            var z = new QuadroTensorCurve { XX = Sync(Xx), XY = Sync(Xy), YX = Sync(Yx), YY = Sync(Yy) };
            // Only XY at index 0 gets variance 1; the others keep 0.1.
            z.XY.SetVariance(0, 1f);

            double m11 = Xx[0].Magnitude, m12 = Xy[0].Magnitude, m21 = Yx[0].Magnitude, m22 = Yy[0].Magnitude;
            // Each variance is weighted by its component's magnitude: at index 0 the magnitudes
            // are about 0.224, 2.236, 2.332 and 0.316, giving (0.1·2.872 + 2.236) / 5.108 ≈ 0.494.
            Assert.Equal((0.1 * (m11 + m21 + m22) + m12) / (m11 + m12 + m21 + m22), z.EffectiveCurve.GetVariance(0), 5);
        }

        [Fact]
        public void CloneCopiesTensorsCurvesMarksWeightsAndDeletedMask()
        {
            var data = NewDataCurve(Sync);
            // W is replaced with desynchronized curves holding real and imaginary parts, so
            // cloning is checked on both curve forms.
            data.W = new DualTensorCurve { ZX = Desync(Xx, magPhs: false), ZY = Desync(Yy, magPhs: false) };
            data.SetIsDeleted(1, true);
            data.Z.XY.MagCurve.SetMark(0, Mark.Deleted);
            data.Z.XY.ReCurve.SetMark(0, Mark.Normal);
            var marks = data.Z.XY.GetMarks();

            var clone = CurveDuplicator.Clone(data);
            clone.SetIsDeleted(2, true);
            // Changing the mask returned by GetIsDeletedMask leaves the data curve's flags as they
            // were, and deleting point 2 in the clone leaves the source untouched.
            data.GetIsDeletedMask().SetAll(true);

            Assert.Equal(0x00FF0000u, marks[0]);
            Assert.Equal(marks, clone.Z.XY.GetMarks());
            Assert.Equal(Frequencies, clone.GetFrequencies());
            Assert.Equal(new[] { 1f, 2f, 3f }, clone.GetWeights());
            Assert.Equal(new[] { false, true, true }, Enumerable.Range(0, 3).Select(clone.GetIsDeleted));
            Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(data.GetIsDeleted));
            // The clone holds new curve objects with the same samples, and its tensors point back
            // to the clone.
            Assert.NotSame(data.Z.XY, clone.Z.XY);
            Assert.Equal(data.Z.YY.GetComplexSamples(), clone.Z.YY.GetComplexSamples());
            Assert.Equal(data.Z.EffectiveCurve.GetComplexSamples(), clone.Z.EffectiveCurve.GetComplexSamples());
            Assert.False(clone.W.ZX.IsSynchronized);
            Assert.Equal(data.W.ZX.ImCurve.GetValue(2), clone.W.ZX.ImCurve.GetValue(2));
            Assert.Equal(data.W.ZX.ReCurve.GetVariance(1), clone.W.ZX.ReCurve.GetVariance(1));
            Assert.Same(clone, clone.T.DataCurve);
            Assert.Null(CurveDuplicator.Clone((DataCurve)null));

            var mask = new BitArray(3);
            var masked = new DataCurve(Frequencies, null, mask);
            // The constructor copies the mask, so changing it afterwards has no effect.
            mask[0] = true;
            Assert.False(masked.GetIsDeleted(0));
        }
    }
}
