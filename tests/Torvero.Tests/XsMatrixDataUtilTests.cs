/*
 * Checks that XsMatrixDataUtil.Calculate recovers impedance Z, tipper W and related transfer
 * functions from a 7x7 EDI cross-spectral matrix. Channels samples 40 stacks of fields from known
 * Z and W. EdiMatrix sums their products into the EDI layout, and Calculate wraps that with
 * XsData7.WrapEDI into an XsMatrix carrying weight and stack count. Tests compare estimates with
 * the known coefficients, check how each variance mode responds to noise and stack count, and
 * check the exceptions for unusable input.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Numerics;
using Torvero.MTCorrector.Data;
using Xunit;

namespace Torvero.Tests
{
    public class XsMatrixDataUtilTests
    {
        /// <summary>
        /// The true coefficients the synthetic channels are built from; noise-free estimates must
        /// match them to within 1e-9.
        /// </summary>
        private static readonly Complex Zxx = new Complex(0.3, -0.2), Zxy = new Complex(2.0, 1.5),
            Zyx = new Complex(-1.8, -1.1), Zyy = new Complex(0.1, 0.4),
            Wzx = new Complex(0.15, 0.05), Wzy = new Complex(-0.2, 0.1);

        // Channels in the order of Comp (Hx, Hy, Hz, Ex, Ey, Rx, Ry): E = Z H, Hz = W H, R = H,
        // plus optional noise on Ex and Ey.
        private static Complex[][] Channels(double noise)
        {
            // A fixed seed keeps the noisy data, and so the variance thresholds, the same on every
            // run.
            var random = new Random(7);
            Func<Complex> next = () => new Complex(random.NextDouble() - 0.5, random.NextDouble() - 0.5);
            // XsData7.Stride channels of 40 samples each; 40 is also the default stacks passed to
            // Calculate.
            var channels = Enumerable.Range(0, XsData7.Stride).Select(_ => new Complex[40]).ToArray();
            for (int k = 0; k < 40; k++)
            {
                Complex hx = next(), hy = next();
                channels[0][k] = hx;
                channels[1][k] = hy;
                channels[2][k] = Wzx * hx + Wzy * hy;
                channels[3][k] = Zxx * hx + Zxy * hy + noise * next();
                channels[4][k] = Zyx * hx + Zyy * hy + noise * next();
                // The remote channels copy the local H samples, so remote-reference processing
                // sees the same field.
                channels[5][k] = hx;
                channels[6][k] = hy;
            }
            return channels;
        }

        // The EDI 7x7 layout: auto-spectra on the diagonal, real parts of <a b*> below it, imaginary parts of <b a*> above it.
        private static double[] EdiMatrix(Complex[][] channels)
        {
            // A flat Stride by Stride array, addressed as row * Stride + column.
            var data = new double[XsData7.Stride * XsData7.Stride];
            for (int i = 0; i < XsData7.Stride; i++)
                for (int j = i; j < XsData7.Stride; j++)
                {
                    // s is the sum over all samples of a times conj(b), for each pair with i <= j.
                    var s = channels[i].Zip(channels[j], (a, b) => a * Complex.Conjugate(b)).Aggregate(Complex.Zero, (x, y) => x + y);
                    // The real part goes below the diagonal at row j, column i. On the diagonal it
                    // is the auto-spectrum, whose imaginary part is zero.
                    data[j * XsData7.Stride + i] = s.Real;
                    if (i != j)
                        data[i * XsData7.Stride + j] = -s.Imaginary;
                }
            return data;
        }

        private static XsMatrixData Calculate(double[] data, ProcessingType p, VarianceCalculationType v, int stacks = 40, float weight = 10)
        {
            return XsMatrixDataUtil.Calculate(new XsMatrix(XsData7.WrapEDI(data), 1f, weight, stacks), p, v);
        }

        private static void AssertClose(Complex expected, Complex actual)
        {
            // Compares by the magnitude of the complex difference, so real and imaginary errors
            // count together.
            Assert.True((expected - actual).Magnitude < 1e-9, $"expected {expected}, got {actual}");
        }

        [Theory]
        [InlineData(ProcessingType.LE)]
        [InlineData(ProcessingType.LH)]
        [InlineData(ProcessingType.RE)]
        [InlineData(ProcessingType.RH)]
        public void CalculatesImpedanceAndTipperOfNoiseFreeData(ProcessingType p)
        {
            // Without noise, every listed processing type recovers Z and W exactly, and
            // VarianceCalculationType.None leaves the variance at 0.
            var result = Calculate(EdiMatrix(Channels(0)), p, VarianceCalculationType.None);

            AssertClose(Zxx, result.Z.XX.Value);
            AssertClose(Zxy, result.Z.XY.Value);
            AssertClose(Zyx, result.Z.YX.Value);
            AssertClose(Zyy, result.Z.YY.Value);
            AssertClose(Wzx, result.W.ZX.Value);
            AssertClose(Wzy, result.W.ZY.Value);
            Assert.Equal(0f, result.Z.XY.Variance);
            // RE also yields T, whose XY equals Zxy. RH yields M as the identity, because the
            // remote channels equal the local ones.
            if (p == ProcessingType.RE)
                AssertClose(Zxy, result.T.XY.Value);
            if (p == ProcessingType.RH)
            {
                AssertClose(Complex.One, result.M.XX.Value);
                AssertClose(Complex.Zero, result.M.XY.Value);
            }
        }

        [Theory]
        [InlineData(ProcessingType.LH, VarianceCalculationType.Coherences)]
        [InlineData(ProcessingType.RE, VarianceCalculationType.Coherences)]
        [InlineData(ProcessingType.LE, VarianceCalculationType.Corrector4)]
        [InlineData(ProcessingType.RH, VarianceCalculationType.Corrector4)]
        public void ResidualBasedVariancesVanishForNoiseFreeDataAndGrowWithNoise(ProcessingType p, VarianceCalculationType v)
        {
            var clean = Calculate(EdiMatrix(Channels(0)), p, v);
            // Same seed and samples; only the noise scale of 0.2 on Ex and Ey differs.
            var noisy = Calculate(EdiMatrix(Channels(0.2)), p, v);

            foreach (var variance in new[] { clean.Z.XX.Variance, clean.Z.XY.Variance, clean.Z.YX.Variance, clean.Z.YY.Variance })
                Assert.True(variance < 1e-3, $"noise-free variance {variance}");
            foreach (var variance in new[] { noisy.Z.XX.Variance, noisy.Z.XY.Variance, noisy.Z.YX.Variance, noisy.Z.YY.Variance })
                Assert.True(variance > 1e-3 && variance < 1, $"noisy variance {variance}");
        }

        [Fact]
        public void CoherenceBasedVarianceUsesTheFValueOfItsDegreesOfFreedom()
        {
            // df = 2 stacks - 4; the squared variance is 4 F(4, df) / df times a part that does not depend on the stacks
            var data = EdiMatrix(Channels(0.2));
            // 14 stacks give df = 2 * 14 - 4 = 24, and 17 stacks give df = 30. The factor 4
            // cancels in the ratio, leaving (2.7763 / 24) / (2.6896 / 30).
            var df24 = Calculate(data, ProcessingType.LH, VarianceCalculationType.Coherences, stacks: 14).Z.XY.Variance;
            var df30 = Calculate(data, ProcessingType.LH, VarianceCalculationType.Coherences, stacks: 17).Z.XY.Variance;

            Assert.Equal(2.7763 / 24 / (2.6896 / 30), df24 * df24 / (df30 * df30), 3);
        }

        [Fact]
        public void WeightBasedVarianceScalesTheMagnitude()
        {
            // With weight 10 and 40 stacks, the variance is 0.75 times the magnitude of each
            // coefficient.
            var result = Calculate(EdiMatrix(Channels(0)), ProcessingType.LH, VarianceCalculationType.Weights, stacks: 40, weight: 10);

            Assert.Equal((float)(Zxy.Magnitude * 0.75), result.Z.XY.Variance, 4);
            Assert.Equal((float)(Wzy.Magnitude * 0.75), result.W.ZY.Variance, 4);
        }

        [Fact]
        public void RefusesMatricesItCannotUse()
        {
            // The first five channels are kept and both remote channels are zero, which RE
            // processing refuses.
            var noRemote = EdiMatrix(Channels(0).Take(5).Concat(new[] { new Complex[40], new Complex[40] }).ToArray());

            Assert.Throws<InvalidOperationException>(() => Calculate(noRemote, ProcessingType.RE, VarianceCalculationType.None));
            // Two stacks give df = 2 * 2 - 4 = 0, so the coherence variance cannot be formed.
            Assert.Throws<ArgumentOutOfRangeException>(() => Calculate(EdiMatrix(Channels(0)), ProcessingType.LH, VarianceCalculationType.Coherences, stacks: 2));
            Assert.Throws<InvalidEnumArgumentException>(() => Calculate(EdiMatrix(Channels(0)), ProcessingType.All, VarianceCalculationType.None));
            // 36 values are not the 49 a 7x7 matrix needs.
            Assert.Throws<ArgumentException>(() => XsData7.WrapEDI(new double[36]));
        }
    }
}
