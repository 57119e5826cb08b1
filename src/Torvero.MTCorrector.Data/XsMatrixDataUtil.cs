/*
 * Turns a matrix of complex cross-spectra into response-function estimates and their
 * uncertainties. Calculate reads spectra through m.Data.XSpectra and solves 2×2 linear systems by
 * Cramer's rule for Z and W, plus T or M for remote processing. It then passes the filled
 * XsMatrixData to one variance strategy chosen by VarianceCalculationType. CoherencyBased and
 * Corrector4 recompute from the spectra, while WeightBased uses only the estimates and a
 * normalized weight. The variance step has to run after the estimates, because two of the
 * strategies read the Value fields already written.
 */
using System;
using System.ComponentModel;
using System.Numerics;

namespace Torvero.MTCorrector.Data {
    public static class XsMatrixDataUtil 
    {
        /// <summary>
        /// Short aliases for the channel identifiers keep the spectral formulas below readable.
        /// </summary>
        private const Comp Ex = Comp.Ex;
        private const Comp Ey = Comp.Ey;
        private const Comp Hx = Comp.Hx;
        private const Comp Hy = Comp.Hy;
        private const Comp Hz = Comp.Hz;

        private const Comp Rx = Comp.Rx;
        private const Comp Ry = Comp.Ry;


        /// <summary>
        /// Returns the determinant c·d − e·i of the cross-spectra between the inputs Hx, Hy and two
        /// reference channels. The references are Ex, Ey for LE, Hx, Hy themselves for LH, and Rx,
        /// Ry for both remote types. Here c = xs(Hx, refX), d = xs(Hy, refY), e = xs(Hx, refY) and
        /// i = xs(Hy, refX). Any other ProcessingType throws InvalidEnumArgumentException.
        /// </summary>
        public static Complex GetDenominator(Func<Comp, Comp, Complex> xs, ProcessingType ct) {
            Complex c, d, e, i;
            switch (ct) {
                case ProcessingType.LE:
                    c = xs(Hx, Ex); d = xs(Hy, Ey); e = xs(Hx, Ey); i = xs(Hy, Ex);
                    break;
                case ProcessingType.LH:
                    c = xs(Hx, Hx); d = xs(Hy, Hy); e = xs(Hx, Hy); i = xs(Hy, Hx);
                    break;
                case ProcessingType.RE:
                case ProcessingType.RH:
                    c = xs(Hx, Rx); d = xs(Hy, Ry); e = xs(Hx, Ry); i = xs(Hy, Rx);
                    break;
                default:
                    throw new InvalidEnumArgumentException();
            }
            return (c * d) - (e * i);
        }

        /// <summary>
        /// Assumes out = a·Hx + b·Hy for each output channel. Cross-multiplying with the two
        /// reference channels gives two equations per output, and every case solves them against
        /// the same denominator from GetDenominator.
        /// </summary>
        public static XsMatrixData Calculate(XsMatrix m, ProcessingType p, VarianceCalculationType v) {
            var xs = new Func<Comp, Comp, Complex>(m.Data.XSpectra);
            var denominator = GetDenominator(xs, p);
            // Only an exact zero determinant is rejected, and that happens before any result
            // object exists.
            if (denominator == Complex.Zero) throw new InvalidOperationException("Matrix doesn't contain specified components");
            var result = new XsMatrixData();
            switch (p) {
                case ProcessingType.LE: {
                        var exex = xs(Ex, Ex);
                        var hyey = xs(Hy, Ey);
                        var hyex = xs(Hy, Ex);
                        var exey = xs(Ex, Ey);
                        var hxex = xs(Hx, Ex);
                        var eyex = xs(Ey, Ex);
                        var hxey = xs(Hx, Ey);
                        var eyey = xs(Ey, Ey);
                        var hzex = xs(Hz, Ex);
                        var hzey = xs(Hz, Ey);
                        // Cramer's rule for the Ex row. XX replaces the Hx column with xs(Ex, ·),
                        // giving (xs(Ex,Ex)·xs(Hy,Ey) − xs(Hy,Ex)·xs(Ex,Ey)) / det, and XY
                        // replaces the Hy column instead. The same pattern gives YX, YY for Ey and
                        // W.ZX, W.ZY for Hz.
                        result.Z.XX.Value = ((exex * hyey) - (hyex * exey)) / denominator;
                        result.Z.XY.Value = ((hxex * exey) - (exex * hxey)) / denominator;
                        result.Z.YX.Value = ((eyex * hyey) - (hyex * eyey)) / denominator;
                        result.Z.YY.Value = ((hxex * eyey) - (eyex * hxey)) / denominator;
                        result.W.ZX.Value = ((hzex * hyey) - (hyex * hzey)) / denominator;
                        result.W.ZY.Value = ((hxex * hzey) - (hzex * hxey)) / denominator;
                    } break;
                // H acts as its own reference here, so xs(Hx,Hx) and xs(Hy,Hy) appear on both
                // sides of each system.
                case ProcessingType.LH: {
                        var exhx = xs(Ex, Hx);
                        var hyhy = xs(Hy, Hy);
                        var hyhx = xs(Hy, Hx);
                        var exhy = xs(Ex, Hy);
                        var hxhx = xs(Hx, Hx);
                        var hxhy = xs(Hx, Hy);
                        var eyhx = xs(Ey, Hx);
                        var eyhy = xs(Ey, Hy);
                        var hzhx = xs(Hz, Hx);
                        var hzhy = xs(Hz, Hy);
                        result.Z.XX.Value = ((exhx * hyhy) - (hyhx * exhy)) / denominator;
                        result.Z.XY.Value = ((hxhx * exhy) - (exhx * hxhy)) / denominator;
                        result.Z.YX.Value = ((eyhx * hyhy) - (hyhx * eyhy)) / denominator;
                        result.Z.YY.Value = ((hxhx * eyhy) - (eyhx * hxhy)) / denominator;
                        result.W.ZX.Value = ((hzhx * hyhy) - (hyhx * hzhy)) / denominator;
                        result.W.ZY.Value = ((hxhx * hzhy) - (hzhx * hxhy)) / denominator;
                    } break;
                // Both remote types share the Z/W solve against Rx, Ry. They differ only in which
                // extra tensor is solved below.
                case ProcessingType.RE: 
                case ProcessingType.RH: 
                    {
                        //Z, W
                        var exrx = xs(Ex, Rx);
                        var hyry = xs(Hy, Ry);
                        var hxrx = xs(Hx, Rx);
                        var exry = xs(Ex, Ry);
                        var hyrx = xs(Hy, Rx);
                        var hxry = xs(Hx, Ry);

                        var rxrx = xs(Rx, Rx);
                        var rxry = xs(Rx, Ry);
                        var ryrx = xs(Ry, Rx);
                        var ryry = xs(Ry, Ry);

                        var eyrx = xs(Ey, Rx);
                        var eyry = xs(Ey, Ry);
                        var hzry = xs(Hz, Ry);
                        var hzrx = xs(Hz, Rx);

                        result.Z.XX.Value = ((exrx * hyry) - (hyrx * exry)) / denominator;
                        result.Z.XY.Value = ((hxrx * exry) - (exrx * hxry)) / denominator;
                        result.Z.YX.Value = ((eyrx * hyry) - (hyrx * eyry)) / denominator;
                        result.Z.YY.Value = ((hxrx * eyry) - (eyrx * hxry)) / denominator;
                        result.W.ZX.Value = ((hzrx * hyry) - (hyrx * hzry)) / denominator;
                        result.W.ZY.Value = ((hxrx * hzry) - (hzrx * hxry)) / denominator;

                        //T, M
                        var den = (rxrx * ryry) - (rxry * ryrx);
                        // RE fills T with Ex, Ey as outputs, and RH fills M with Hx, Hy. The other
                        // tensor is not written by this method.
                        if (p == ProcessingType.RE) {
                            result.T.XX.Value = ((exrx * ryry) - (exry * ryrx)) / den;
                            result.T.XY.Value = ((exry * rxrx) - (exrx * rxry)) / den;
                            result.T.YX.Value = ((eyrx * ryry) - (eyry * ryrx)) / den;
                            result.T.YY.Value = ((eyry * rxrx) - (eyrx * rxry)) / den;
                        } else {
                            result.M.XX.Value = ((hxrx * ryry) - (hxry * ryrx)) / den;
                            result.M.XY.Value = ((hxry * rxrx) - (hxrx * rxry)) / den;
                            result.M.YX.Value = ((hyrx * ryry) - (hyry * ryrx)) / den;
                            result.M.YY.Value = ((hyry * rxrx) - (hyrx * rxry)) / den;
                        }
                    }
                    break;
                default:
                    throw new InvalidEnumArgumentException();
            }
            // Runs last because CoherencyBased reads the Value fields just computed and
            // WeightBased scales their magnitudes. Moving this switch before the solve would
            // derive variances from unset values.
            switch (v) {
                case VarianceCalculationType.Coherences:
                    Variances.CoherencyBased.Update(ref result, xs, p, m.Stacks);
                    break;
                case VarianceCalculationType.Corrector4:
                    // The stack count arrives as Corrector4's weight, which multiplies the base
                    // power and so shrinks the variances.
                    Variances.Corrector4.Update(ref result, p, xs, m.Stacks);
                    break;
                case VarianceCalculationType.Weights:
                    // The weight per stack becomes w in the rule |Value|·(1 − w).
                    Variances.WeightBased.Update(ref result, (float)(m.Weight / m.Stacks));
                    break;
                case VarianceCalculationType.None:
                    break;
                default:
                    throw new InvalidEnumArgumentException();
            }
            return result;
        }


        private static class Variances {
            #region CorrectorEA4

            /// <summary>
            /// Estimates each coefficient's spread from three parts: the output power left after
            /// removing the fitted prediction, a noise power tied to the other input, and the
            /// squared modulus of the input/noise determinant as divisor.
            /// </summary>
            public static class Corrector4 {
                private enum ResponseFunction {Z, W, M, T};
                
                /// <summary>
                /// Z, M and T are written in place. W has a single output row, so it is computed
                /// into a scratch Data4 and only its XX and XY variances are copied to W.ZX and
                /// W.ZY. M and T are processed whatever p is.
                /// </summary>
                public static void Update(ref XsMatrixData data, ProcessingType p, Func<Comp, Comp, Complex> xs, float weight) {
                    var dataW = new XsMatrixData.Data4();
                    CalcVar4(ref data.Z, ResponseFunction.Z, p, xs, weight);
                    CalcVar4(ref dataW, ResponseFunction.W, p, xs, weight);
                    CalcVar4(ref data.M, ResponseFunction.M, p, xs, weight);
                    CalcVar4(ref data.T, ResponseFunction.T, p, xs, weight);
                    data.W.ZX.Variance = dataW.XX.Variance;
                    data.W.ZY.Variance = dataW.XY.Variance;
                }

                /// <summary>
                /// Inputs are Hx, Hy for Z and W, and Rx, Ry for M and T. Outputs are Ex, Ey for Z
                /// and T, Hx, Hy for M, and Hz alone for W.
                /// </summary>
                private static void CalcVar4(ref XsMatrixData.Data4 data, ResponseFunction r, ProcessingType p, Func<Comp, Comp, Complex> xs, float weight) {
                    Comp inComp1;
                    Comp inComp2;
                    switch (r) {
                        case ResponseFunction.Z:
                            inComp1 = Comp.Hx;
                            inComp2 = Comp.Hy;
                            break;
                        case ResponseFunction.W:
                            inComp1 = Comp.Hx;
                            inComp2 = Comp.Hy;
                            break;
                        case ResponseFunction.M:
                            inComp1 = Comp.Rx;
                            inComp2 = Comp.Ry;
                            break;
                        case ResponseFunction.T:
                            inComp1 = Comp.Rx;
                            inComp2 = Comp.Ry;
                            break;
                        default:
                            throw new InvalidEnumArgumentException();
                    }

                    Comp outComp1;
                    Comp outComp2;
                    Comp noiseComp1;
                    Comp noiseComp2;
                    switch (r) {
                        case ResponseFunction.Z:
                            outComp1 = Comp.Ex;
                            outComp2 = Comp.Ey;
                            break;
                        case ResponseFunction.W:
                            outComp1 = Comp.Hz;
                            // W has no second output. This value is never read, because the
                            // second-row block below is skipped for W.
                            outComp2 = (Comp)(-1);
                            break;
                        case ResponseFunction.M:
                            outComp1 = Comp.Hx;
                            outComp2 = Comp.Hy;
                            break;
                        case ResponseFunction.T:
                            outComp1 = Comp.Ex;
                            outComp2 = Comp.Ey;
                            break;
                        default:
                            throw new InvalidEnumArgumentException();
                    }
                    // Chooses the noise channels that pair with the inputs in the determinant. M,
                    // T or any remote processing uses Rx, Ry; local-E uses Ex, Ey; the remaining
                    // local-H case uses Hx, Hy.
                    if (r == ResponseFunction.M || r == ResponseFunction.T || 
                        p == ProcessingType.RE || p == ProcessingType.RH) {
                        noiseComp1 = Comp.Rx;
                        noiseComp2 = Comp.Ry;
                    } else if (p == ProcessingType.LE) {
                        noiseComp1 = Comp.Ex;
                        noiseComp2 = Comp.Ey;
                    } else {
                        noiseComp1 = Comp.Hx;
                        noiseComp2 = Comp.Hy;
                    }

                    // mag is a channel's auto-power, the modulus of xs(i, i). mag2 is the squared
                    // modulus |z|².
                    var mag = new Func<Comp, double>(i => xs(i, i).Magnitude);
                    var real = new Func<Complex, double>(complex => complex.Real);
                    var conjugate = new Func<Complex, Complex>(Complex.Conjugate);
                    var mag2 = new Func<Complex, double>(value => (value.Real * value.Real) + (value.Imaginary * value.Imaginary));
                    var noiseXs = xs(noiseComp1, noiseComp2);

                    var in1Noise1 = xs(inComp1, noiseComp1);
                    var in2Noise2 = xs(inComp2, noiseComp2);
                    var in1Noise2 = xs(inComp1, noiseComp2);
                    var inXs = xs(inComp1, inComp2);
                    var out1Noise1 = xs(outComp1, noiseComp1);
                    var in2Noise1 = xs(inComp2, noiseComp1);
                    var out1Noise2 = xs(outComp1, noiseComp2);
                    var in2Out1 = xs(inComp2, outComp1);
                    var in1Out1 = xs(inComp1, outComp1);

                    // coef1 and coef2 re-solve the first output against the inputs, using the
                    // noise channels as references, in the same way Calculate does.
                    var det = in1Noise1 * in2Noise2 - in2Noise1 * in1Noise2;
                    var coef1 = (out1Noise1 * in2Noise2 - in2Noise1 * out1Noise2) / det;
                    var coef2 = (in1Noise1 * out1Noise2 - out1Noise1 * in1Noise2) / det;
                    // interZ combines the output auto-power, the output–input cross terms through
                    // z1, and the input powers weighted by |coef|², giving a residual power for
                    // the first output. Math.Abs keeps it non-negative.
                    var z1 = real(coef1 * in1Out1 + coef2 * in2Out1 - coef1 * inXs * conjugate(coef2));
                    var interZ = Math.Abs(mag(outComp1) - 2 * z1 + mag2(coef1) * mag(inComp1) + mag2(coef2) * mag(inComp2));
                    var po1 = real(noiseXs * conjugate(in2Noise2) * in2Noise1);
                    // noise1 is built from the second input's cross-spectra with the noise
                    // channels and feeds the XX-position variance. noise2 mirrors it with the
                    // first input and feeds XY.
                    var noise1 = Math.Abs(mag(noiseComp1) * mag2(in2Noise2) + mag(noiseComp2) * mag2(in2Noise1) - 2 * po1);
                    var po2 = real(noiseXs * conjugate(in1Noise2) * in1Noise1);
                    var noise2 = Math.Abs(mag(noiseComp2) * mag2(in1Noise1) + mag(noiseComp1) * mag2(in1Noise2) - 2 * po2);
                    // baseP is |det|² multiplied by weight, so a larger weight lowers every
                    // variance in proportion.
                    var baseP = mag2(in1Noise1 * in2Noise2 - in1Noise2 * in2Noise1);
                    baseP *= weight;
                    // The raw ratio is converted by ToVariance before it is stored.
                    data.XX.Variance = ToVariance(interZ * noise1 / baseP);
                    data.XY.Variance = ToVariance(interZ * noise2 / baseP);

                    // Second output row, skipped for W. It uses the same construction with
                    // outComp2 and shares det, noise1, noise2 and baseP.
                    if (r != ResponseFunction.W) {
                        var out2Noise1 = xs(outComp2, noiseComp1);
                        var out2Noise2 = xs(outComp2, noiseComp2);
                        var in1Out2 = xs(inComp1, outComp2);
                        var in2Out2 = xs(inComp2, outComp2);

                        var coef3 = (out2Noise1 * in2Noise2 - in2Noise1 * out2Noise2) / det;
                        var coef4 = (in1Noise1 * out2Noise2 - out2Noise1 * in1Noise2) / det;
                        var interZxy = real(coef3 * in1Out2 + coef4 * in2Out2 - coef3 * inXs * conjugate(coef4));
                        var zyy = Math.Abs(mag(outComp2) - 2 * interZxy + mag2(coef3) * mag(inComp1) + mag2(coef4) * mag(inComp2));
                        data.YX.Variance = ToVariance(zyy * noise1 / baseP);
                        data.YY.Variance = ToVariance(zyy * noise2 / baseP);
                    }
                }

                /// <summary>
                /// Halves the absolute value and takes the square root, so a raw 8 is stored as 2.
                /// </summary>
                private static float ToVariance(double variance) {
                    return (float) Math.Sqrt(Math.Abs(variance)/2);
                }
            }
#endregion

            /// <summary>
            /// Bounds each coefficient pair with a table factor b. That factor is scaled by the
            /// unexplained fraction of output power (1 − num2) over the non-coherent fraction of
            /// input power (1 − num1).
            /// </summary>
            public static class CoherencyBased {
                /// <summary>
                /// Z rows and W are always updated. T is updated only when p contains all of RE's
                /// bits, and M only when it contains all of RH's bits. Every call reads the Value
                /// fields of the pair it updates.
                /// </summary>
                public static void Update(ref XsMatrixData data, Func<Comp, Comp, Complex> xs, ProcessingType p, int stacks) {
                    Calculate(xs, Hx, Hy, Ex, ref data.Z.XX, ref data.Z.XY, stacks);
                    Calculate(xs, Hx, Hy, Ey, ref data.Z.YX, ref data.Z.YY, stacks);
                    Calculate(xs, Hx, Hy, Hz, ref data.W.ZX, ref data.W.ZY, stacks);

                    if ((p & ProcessingType.RE) == ProcessingType.RE) {
                        Calculate(xs, Rx, Ry, Ex, ref data.T.XX, ref data.T.XY, stacks);
                        Calculate(xs, Rx, Ry, Ey, ref data.T.YX, ref data.T.YY, stacks);
                    }
                    if ((p & ProcessingType.RH) == ProcessingType.RH) {
                        Calculate(xs, Rx, Ry, Hx, ref data.M.XX, ref data.M.XY, stacks);
                        Calculate(xs, Rx, Ry, Hy, ref data.M.YX, ref data.M.YY, stacks);
                    }
                }

                /// <summary>
                /// Uses df = 2n − 4 from the stack count. For n = 10, df = 16, the table gives
                /// 3.0069, and b = 4·3.0069/16 ≈ 0.7517. A stack count below 3 makes df &lt; 1, and
                /// GetValue then throws ArgumentOutOfRangeException.
                /// </summary>
                private static void Calculate(Func<Comp, Comp, Complex> xs, Comp xIn, Comp yIn, Comp o, ref XsMatrixData.Data1 xx, ref XsMatrixData.Data1 xy, int n) {
                    int df = 2*n - 4;
                    double b = (4*FisherUtil.GetValue(df))/df;
                    // num1 is the squared coherence between the two inputs. num2 is |(xx·xs(xIn,o)
                    // + xy·xs(yIn,o)) / xs(o,o)|, built from the fitted pair and the output
                    // auto-power.
                    double num1 = Coherence2(xs(xIn, yIn), xs(xIn, xIn), xs(yIn, yIn));
                    double num2 = CoherenceP2(xs(xIn, o), xs(yIn, o), xs(o, o), xx.Value, xy.Value);

                    var varXX = b * ((1 - num2) * xs(o, o) / ((1 - num1) * xs(xIn, xIn))).Magnitude;
                    var varXY = b * ((1 - num2) * xs(o, o) / ((1 - num1) * xs(yIn, yIn))).Magnitude;

                    // Variance receives the square root of each computed value.
                    xx.Variance = (float)Math.Sqrt(varXX);
                    xy.Variance = (float)Math.Sqrt(varXY);
                }

                /// <summary>
                /// Each row pairs an integer key with a value. Keys run 1 to 30, then jump to 40,
                /// 60 and 120, and GetValue interpolates linearly between neighbouring keys.
                /// </summary>
                private static class FisherUtil {
                    private static readonly double[,] Fisher = { 
                                                    {1, 224.5832}, 
                                                    {2, 19.2468}, 
                                                    {3, 9.1172}, 
                                                    {4, 6.3882}, 
                                                    {5, 5.1922}, 
                                                    {6, 4.5337}, 
                                                    {7, 4.1203}, 
                                                    {8, 3.8379}, 
                                                    {9, 3.6331}, 
                                                    {10, 3.4780}, 
                                                    {11, 3.3567}, 
                                                    {12, 3.2592}, 
                                                    {13, 3.1791}, 
                                                    {14, 3.1122}, 
                                                    {15, 3.0556}, 
                                                    {16, 3.0069}, 
                                                    {17, 2.9647}, 
                                                    {18, 2.9277}, 
                                                    {19, 2.8951}, 
                                                    {20, 2.8661}, 
                                                    {21, 2.8401}, 
                                                    {22, 2.8167}, 
                                                    {23, 2.7955}, 
                                                    {24, 2.7763}, 
                                                    {25, 2.7587}, 
                                                    {26, 2.7426}, 
                                                    {27, 2.7278}, 
                                                    {28, 2.7141}, 
                                                    {29, 2.7014}, 
                                                    {30, 2.6896}, 
                                                    {40, 2.6060}, 
                                                    {60, 2.5252}, 
                                                    {120, 2.4472}
                                                   };

                    private static readonly int Length = Fisher.GetLength(0);

                    /// <summary>
                    /// Worked case n = 35: the loop stops at key 40, i steps back to the key-30
                    /// row, and t = (35 − 30)/(40 − 30) = 0.5, giving (2.6896 + 2.6060)/2 = 2.6478.
                    /// An exact key gives t = 0 and returns its own value, 120 or more returns the
                    /// last value, and n &lt; 1 throws. The early return keeps the loop inside the
                    /// table.
                    /// </summary>
                    public static double GetValue(int n) {
                        if (n < 1) throw new ArgumentOutOfRangeException();
                        if (n >= Fisher[Length - 1, 0]) return Fisher[Length - 1, 1];
                        int i = 0;
                        for (; n >= Fisher[i, 0]; i++) ;
                        i--;
                        return new Func<double, double, double, double>(
                            (v0, v1, t) => (1-t)*v0 + t*v1
                        )(Fisher[i, 1], Fisher[i + 1, 1], (n - Fisher[i, 0]) / (Fisher[i+1, 0] - Fisher[i, 0]));
                    }
                }

                /// <summary>
                /// Calculate passes xs(xIn, o), xs(yIn, o) and xs(o, o), whatever the parameter
                /// names say. The result is the modulus of xx·first + xy·second divided by the
                /// output auto-power.
                /// </summary>
                private static double CoherenceP2(Complex exhx, Complex exhy, Complex exex, Complex xx, Complex xy) {
                    return ((xx * exhx + xy * exhy)/exex).Magnitude;
                }

                /// <summary>
                /// Returns |xy|² divided by the product of the real parts of the two auto-spectra.
                /// </summary>
                private static double Coherence2(Complex xy, Complex xx, Complex yy) {
                    return Magnitude2(xy) / (xx.Real * yy.Real);
                }

                private static double Magnitude2(Complex value) {
                    return value.Real * value.Real + value.Imaginary * value.Imaginary;
                }
            }

            /// <summary>
            /// Sets every Variance in Z, W, T and M to |Value|·(1 − w). For example, w = 0.25 with
            /// |Value| = 2 gives 1.5.
            /// </summary>
            public static class WeightBased {
                public static void Update(ref XsMatrixData data, float normalizedWeight) {
                    Update(ref data.Z, ref normalizedWeight);
                    Update(ref data.W, ref normalizedWeight);
                    Update(ref data.T, ref normalizedWeight);
                    Update(ref data.M, ref normalizedWeight);
                }

                /// <summary>
                /// These overloads descend from tensors to single entries. w is passed by ref only
                /// to share one float and is never written.
                /// </summary>
                private static void Update(ref XsMatrixData.Data4 d, ref float w) {
                    Update(ref d.XX, ref w);
                    Update(ref d.XY, ref w);
                    Update(ref d.YX, ref w);
                    Update(ref d.YY, ref w);
                }

                private static void Update(ref XsMatrixData.Data2 d, ref float w) {
                    Update(ref d.ZX, ref w);
                    Update(ref d.ZY, ref w);
                }

                private static void Update(ref XsMatrixData.Data1 d, ref float w) {
                    d.Variance =(float) (d.Value.Magnitude*(1-w));
                }
            }
        }
    }
}
