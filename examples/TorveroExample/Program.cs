/*
 * Runs a sample pass through the library: it asks for the licence state of feature 1, computes
 * impedance and tipper estimates from one hard-coded cross-spectral matrix, and wraps them in a
 * one-frequency data curve to print its effective value. Then it writes an EDI HEAD block into a
 * lexic block and reads it back. Data flows from the spectra to the matrix, then the estimate,
 * then the curve; the HEAD round trip uses none of it.
 */
using System;
using System.Globalization;
using Torvero.Data.Edi;
using Torvero.HASP;
using Torvero.MTCorrector.Data;

namespace TorveroExample
{
    internal static class Program
    {
        // A 7x7 cross-spectral matrix as an EDI file holds it (Hx, Hy, Hz, Ex, Ey, Rx, Ry).
        private static readonly double[] Spectra =
        {
            6.898, 1.112, 0.07464, 0.09474, -7.746, 0.002843, 1.07,
            -0.554, 7.562, 0.5506, 11.08, 5.67, -1.153, 0.0006268,
            1.045, -1.52, 0.5172, -3.593, -1.688, -0.07189, -0.5631,
            -0.7658, 14.77, -1.931, 45.9, 5.887, -0.2445, -11.17,
            -12.96, 0.5111, -1.896, 7.197, 34.32, 7.75, -5.607,
            6.927, -0.5072, 1.037, -0.7237, -13.02, 6.979, 1.107,
            -0.5435, 7.617, -1.532, 14.89, 0.5441, -0.4987, 7.695,
        };

        private static void Main()
        {
            bool allFeaturesFound;
            // The feature ids go in as an array, and the out flag reports whether every requested
            // feature was found.
            var expirationDate = Utilities.GetExpirationDate(new[] { 1 }, out allFeaturesFound);
            Console.WriteLine("Licence: all features found: {0}, expires: {1:u}", allFeaturesFound, expirationDate);
            Utilities.CheckExpirationDate(new[] { 1 });

            // Spectra holds 49 values, seven per row in the order named above, and WrapEDI takes
            // them in that layout.
            var matrix = new XsMatrix(XsData7.WrapEDI(Spectra), 10f, 1f, 50);
            var result = XsMatrixDataUtil.Calculate(matrix, ProcessingType.RE, VarianceCalculationType.Coherences);
            Console.WriteLine("Zxx {0} Zxy {1} Zyx {2} Zyy {3}", result.Z.XX.Value, result.Z.XY.Value, result.Z.YX.Value, result.Z.YY.Value);
            Console.WriteLine("Wzx {0} Wzy {1}", result.W.ZX.Value, result.W.ZY.Value);

            // Each estimate becomes a single-point curve that carries its variance, matching the
            // one-element frequency array below, so index 0 in the later reads is that only point.
            Func<XsMatrixData.Data1, ComplexCurve> curve = d => ComplexCurve.FromComplex(new MagPhsComplex[] { d.Value }, new[] { d.Variance });
            var dataCurve = new DataCurve(new[] { matrix.Frequency })
            {
                Z = new QuadroTensorCurve { XX = curve(result.Z.XX), XY = curve(result.Z.XY), YX = curve(result.Z.YX), YY = curve(result.Z.YY) },
                W = new DualTensorCurve { ZX = curve(result.W.ZX), ZY = curve(result.W.ZY) },
            };
            var det = dataCurve.Z.EffectiveCurve;
            Console.WriteLine("Zdet at {0} Hz: magnitude {1}, phase {2}, variance {3}", dataCurve.GetFrequency(0), det.GetMagnitude(0), det.GetPhase(0), det.GetVariance(0));

            var head = new HEAD
            {
                DATAID = "EXAMPLE", ACQBY = "Torvero", FILEBY = "Torvero", ACQDATE = DateTime.Today,
                LAT = new Coordinate(55.75), LONG = new Coordinate(37.6175), STDVERS = "1.0", PROGVERS = "1.0", PROGDATE = DateTime.Today
            };
            var lexic = new LexicBlock(head.Name);
            // Serializing and deserializing both use the invariant culture, so numbers are written
            // and parsed with the same separator whatever the machine locale.
            head.Serialize(lexic, CultureInfo.InvariantCulture);
            Console.WriteLine(">{0}", lexic.Name);
            foreach (var property in lexic.Properties)
                Console.WriteLine("    {0}={1}", property.Key, property.Value);

            var read = new HEAD();
            // The fresh HEAD is filled only from the lexic block, and the report's counts show how
            // many properties were absent or failed.
            var report = read.Deserialize(lexic, CultureInfo.InvariantCulture);
            Console.WriteLine("Read back: LAT {0}, LONG {1}, absent: {2}, failed: {3}", read.LAT.Value.Degrees, read.LONG.Value.Degrees, report.Absent.Count, report.Failed.Count);
        }
    }
}
