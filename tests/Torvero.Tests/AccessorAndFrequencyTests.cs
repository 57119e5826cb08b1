/*
 * Tests the curve accessors and the frequency helpers. Accessors are checked for their full lists,
 * for reading and writing the curves of a data curve, for pairing views, for where Rho and Norm
 * apply, and for their text. Frequencies are compared with a tolerance relative to their size.
 */
using System;
using System.Linq;
using Torvero.MT.ResponseFunctions;
using Torvero.MTCorrector.Data;
using Xunit;

namespace Torvero.Tests
{
    public class AccessorTests
    {
        private static ComplexCurve Curve(params float[] values)
        {
            // Imaginary parts are the negated real parts and no variances are given, so Curve(5,
            // 6) has imaginary values -5 and -6.
            return ComplexCurve.FromReIm(values, values.Select(v => -v), null);
        }

        private static CurveAccessor Accessor(TensorCurveAccessor t, ComplexCurveAccessor c, RealCurveAccessor r)
        {
            return new CurveAccessor(t, c, r);
        }

        [Fact]
        public void AllListsEveryTensorComponentAndRealPart()
        {
            Assert.Equal(new[] { "Z", "W", "M", "T" }, CurveAccessors.AllTensor.Select(a => a.ToShortString()));
            Assert.Equal(18, CurveAccessors.AllComplex.Count);
            Assert.Equal(new[] { "Wzx", "Wzy", "Wdet" }, CurveAccessors.AllComplex.Where(a => a.TensorAccessor == TensorCurveAccessor.W).Select(a => a.GetTechString()));
            // 72 is the 18 complex curves times the four real views; counting distinct tech
            // strings shows that no two share one.
            Assert.Equal(72, CurveAccessors.All.Count);
            Assert.Equal(72, CurveAccessors.All.Select(a => a.GetTechString()).Distinct().Count());
        }

        [Fact]
        public void AvailableAccessorsFollowTheCurvesPresent()
        {
            // Only W.ZX is set, so only its four real views are available, in the order real,
            // imaginary, magnitude, phase.
            var data = new DataCurve(new[] { 1f, 2f }) { W = new DualTensorCurve { ZX = Curve(1, 2) } };

            var available = data.GetAvailableAccessors().Select(a => a.GetTechString());

            Assert.Equal(new[] { "Re(Wzx)", "Im(Wzx)", "|Wzx|", "ϕ(Wzx)" }, available);
        }

        [Fact]
        public void ComplexCurvesAreReadAndWrittenThroughAccessors()
        {
            var data = new DataCurve(new[] { 1f, 2f });
            var wzy = CurveAccessors.AllComplex.Single(a => a.GetTechString() == "Wzy");
            var zyxIm = Accessor(TensorCurveAccessor.Z, ComplexCurveAccessor.YX, RealCurveAccessor.Im);
            var curve = Curve(3, 4);

            // Before any curve is set, the complex curve is reported absent and the real curve
            // comes back null rather than throwing.
            Assert.False(wzy.HasComplexCurve(data));
            Assert.Null(zyxIm.GetRealCurve(data));
            wzy.SetComplexCurve(data, curve);
            // Setting a curve through an accessor creates the missing tensor; the last assert
            // checks that Z became a four-component tensor.
            zyxIm.SetComplexCurve(data, Curve(5, 6));

            Assert.True(wzy.HasComplexCurve(data));
            Assert.Same(curve, data.W.ZY);
            Assert.Same(curve, wzy.GetComplexCurve(data));
            // Curve(5, 6) has imaginary value -6 at index 1; the pair accessor of Im reads Re
            // instead, giving 6.
            Assert.Equal(-6f, zyxIm.GetRealCurve(data).GetValue(1), 5);
            Assert.True(zyxIm.HasRealCurve(data));
            Assert.Equal(6f, zyxIm.GetPairAccessor().GetRealCurve(data).GetValue(1), 5);
            Assert.IsType<QuadroTensorCurve>(data.Z);
        }

        [Fact]
        public void PairAccessorSwapsReImAndMagPhs()
        {
            var pairs = new[] { RealCurveAccessor.Re, RealCurveAccessor.Im, RealCurveAccessor.Mag, RealCurveAccessor.Phs }
                .Select(r => Accessor(TensorCurveAccessor.Z, ComplexCurveAccessor.XY, r).GetPairAccessor().RealAccessor);

            Assert.Equal(new[] { RealCurveAccessor.Im, RealCurveAccessor.Re, RealCurveAccessor.Phs, RealCurveAccessor.Mag }, pairs);
        }

        [Fact]
        public void RhoAndNormAreAcceptedOnlyWhereTheyApply()
        {
            // Rho applies to magnitudes of the Z tensor's XY and effective curves, not to a phase
            // or to the T tensor; XX is accepted only while LabMode.XXYYRho is set.
            var zxyMag = Accessor(TensorCurveAccessor.Z, ComplexCurveAccessor.XY, RealCurveAccessor.Mag);
            var zxxMag = Accessor(TensorCurveAccessor.Z, ComplexCurveAccessor.XX, RealCurveAccessor.Mag);

            Assert.True(zxyMag.AcceptsRho());
            Assert.True(Accessor(TensorCurveAccessor.Z, ComplexCurveAccessor.Eff, RealCurveAccessor.Mag).AcceptsRho());
            Assert.False(Accessor(TensorCurveAccessor.Z, ComplexCurveAccessor.XY, RealCurveAccessor.Phs).AcceptsRho());
            Assert.False(Accessor(TensorCurveAccessor.T, ComplexCurveAccessor.XY, RealCurveAccessor.Mag).AcceptsRho());
            Assert.False(zxxMag.AcceptsRho());
            // LabMode.XXYYRho is static and shared, so it is reset in finally to keep it from
            // leaking into other tests.
            LabMode.XXYYRho = true;
            try
            {
                Assert.True(zxxMag.AcceptsRho());
            }
            finally
            {
                LabMode.XXYYRho = false;
            }

            Assert.True(Accessor(TensorCurveAccessor.Z, ComplexCurveAccessor.YY, RealCurveAccessor.Im).AcceptsNorm());
            Assert.False(zxyMag.AcceptsNorm());
            Assert.False(Accessor(TensorCurveAccessor.M, ComplexCurveAccessor.XY, RealCurveAccessor.Re).AcceptsNorm());
        }

        [Fact]
        public void DisplayAndTechStrings()
        {
            // W's effective curve displays as TIP.MAG and TIP.PHS while its tech string is |Wdet|;
            // display phase strings use the letter φ where tech strings use ϕ.
            Assert.Equal("TIP.MAG", Accessor(TensorCurveAccessor.W, ComplexCurveAccessor.Eff, RealCurveAccessor.Mag).GetDisplayString());
            Assert.Equal("TIP.PHS", Accessor(TensorCurveAccessor.W, ComplexCurveAccessor.Eff, RealCurveAccessor.Phs).GetDisplayString());
            Assert.Equal("φ(Zxy)", Accessor(TensorCurveAccessor.Z, ComplexCurveAccessor.XY, RealCurveAccessor.Phs).GetDisplayString());
            Assert.Equal("|Wdet|", Accessor(TensorCurveAccessor.W, ComplexCurveAccessor.Eff, RealCurveAccessor.Mag).GetTechString());
            Assert.Equal("Re(Tyy)", Accessor(TensorCurveAccessor.T, ComplexCurveAccessor.YY, RealCurveAccessor.Re).GetDisplayString());
            Assert.Equal("Mxx", new CurveAccesseur(TensorCurveAccessor.M, ComplexCurveAccessor.XX).GetTechString());
        }
    }

    public class FrequencyTests
    {
        [Fact]
        public void FrequenciesAreEqualWithinARelativeTolerance()
        {
            var comparer = new FrequencyComparer();

            // At 1000 a gap of 0.4 counts as equal and 0.6 does not; at 0.01 a gap of 0.000004,
            // the same ratio, also counts as equal, so the tolerance scales with the frequency.
            Assert.True(FrequencyUtil.FrequencyEquals(1000, 1000.4));
            Assert.False(FrequencyUtil.FrequencyEquals(1000, 1000.6));
            Assert.True(FrequencyUtil.FrequencyLessOrEquals(1000.4, 1000));
            Assert.False(FrequencyUtil.FrequencyLess(1000, 1000.4));
            Assert.Equal(0, comparer.Compare(0.01f, 0.010004f));
            Assert.Equal(-1, comparer.Compare(0.01f, 0.0101f));
            Assert.Equal(1, comparer.Compare(0.0101f, 0.01f));
        }

        [Fact]
        public void FindsAndListsFrequenciesAcrossCurves()
        {
            var a = new DataCurve(new[] { 0.1f, 1f, 10f });
            var b = new DataCurve(new[] { 1.0004f, 5f, 100f });

            // 1.0003 matches the frequency 1 at index 1; a frequency not in the curve gives -1.
            Assert.Equal(1, FrequencyUtil.FindFrequencyIndex(a, 1.0003f));
            Assert.Equal(-1, FrequencyUtil.FindFrequencyIndex(a, 5f));
            // The merged list is sorted ascending, and 1.0004 is dropped as a duplicate of 1,
            // keeping the value from the first curve.
            Assert.Equal(new[] { 0.1f, 1f, 5f, 10f, 100f }, FrequencyUtil.ListFrequencies(new[] { a, b }));
        }
    }
}
