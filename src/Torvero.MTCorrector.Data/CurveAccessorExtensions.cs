/*
 * Extension methods that walk a three-level curve selection: a tensor accessor picks a tensor
 * curve from a data curve, a complex accessor picks one component of that tensor, and a real
 * accessor picks magnitude, phase, real or imaginary part of that component. The getters stop and
 * return null or false at the first missing level, while the setters create a missing tensor curve
 * before storing the component. The CurveAccesseur overloads stop at the complex level. The
 * remaining methods classify an accessor triple and build text labels for it.
 */
using System;
using Torvero.MT.ResponseFunctions;

namespace Torvero.MTCorrector.Data
{
    public static class CurveAccessorExtensions
    {
        /// <summary>
        /// Returns false if the tensor curve or its complex component is absent; otherwise the
        /// complex curve itself reports whether the selected real part exists.
        /// </summary>
        public static bool HasRealCurve(this CurveAccessor acc, DataCurve curve)
        {
            var tensorCurve = acc.TensorAccessor.Get(curve);
            if (tensorCurve == null)
                return false;

            var complexCurve = acc.ComplexAccessor.Get(tensorCurve);
            if (complexCurve == null)
                return false;

            return acc.RealAccessor.HasRealCurve(complexCurve);
        }

        /// <summary>
        /// Compares against the four known real accessor instances in turn. Any other accessor
        /// throws, so a new real accessor kind must be added here as well.
        /// </summary>
        static bool HasRealCurve(this RealCurveAccessor acc, ComplexCurve curve) 
        {
            if (acc == RealCurveAccessor.Mag)
                return curve.HasMagCurve;
            if (acc == RealCurveAccessor.Phs)
                return curve.HasPhsCurve;
            if (acc == RealCurveAccessor.Re)
                return curve.HasReCurve;
            if (acc == RealCurveAccessor.Im)
                return curve.HasImCurve;

            throw new InvalidProgramException();
        }

        /// <summary>
        /// Checks only that the tensor curve and its complex component exist, with no real-part
        /// check.
        /// </summary>
        public static bool HasComplexCurve(this CurveAccesseur acc, DataCurve curve)
        {
            var tensorCurve = acc.TensorAccessor.Get(curve);
            if (tensorCurve == null)
                return false;
            var complexCurve = acc.ComplexAccessor.Get(tensorCurve);
            return complexCurve != null;
        }

        /// <summary>
        /// Absence at either the tensor or the complex level yields null rather than an exception,
        /// so callers must null-check the result.
        /// </summary>
        public static RealCurve GetRealCurve(this CurveAccessor acc, DataCurve curve)
        {
            var tensorCurve = acc.TensorAccessor.Get(curve);
            if (tensorCurve == null)
                return null;

            var complexCurve = acc.ComplexAccessor.Get(tensorCurve);
            if (complexCurve == null)
                return null;

            return acc.RealAccessor.Get(complexCurve);
        }



        /// <summary>
        /// Creates the tensor curve on first access and stores it with Set, so later Get calls on
        /// the same data curve return that same instance.
        /// </summary>
        public static TensorCurve GetOrCreate(this TensorCurveAccessor acc, DataCurve dataCurve)
        {
            var tensorCurve = acc.Get(dataCurve);
            if (tensorCurve == null)
            {
                // W gets a DualTensorCurve; Z, M, T and any other accessor get a
                // QuadroTensorCurve.
                tensorCurve = acc == TensorCurveAccessor.W ? (TensorCurve)new DualTensorCurve() : new QuadroTensorCurve();
                acc.Set(dataCurve, tensorCurve);
            }
            return tensorCurve;

        }


        public static ComplexCurve GetComplexCurve(this CurveAccessor acc, DataCurve curve)
        {
            var tensorCurve = acc.TensorAccessor.Get(curve);
            if (tensorCurve == null)
                return null;
            return acc.ComplexAccessor.Get(tensorCurve);
        }

        public static ComplexCurve GetComplexCurve(this CurveAccesseur acc, DataCurve curve)
        {
            var tensorCurve = acc.TensorAccessor.Get(curve);
            if (tensorCurve == null)
                return null;
            return acc.ComplexAccessor.Get(tensorCurve);
        }


        /// <summary>
        /// Unlike the getters, this never stops on a missing tensor curve, because GetOrCreate
        /// builds one before the component is stored.
        /// </summary>
        public static void SetComplexCurve(this CurveAccessor acc, DataCurve dataCurve, ComplexCurve complexCurve)
        {
            var tensorCurve = acc.TensorAccessor.GetOrCreate(dataCurve);
            acc.ComplexAccessor.Set(tensorCurve, complexCurve);
        }

        public static void SetComplexCurve(this CurveAccesseur acc, DataCurve dataCurve, ComplexCurve complexCurve)
        {
            var tensorCurve = acc.TensorAccessor.GetOrCreate(dataCurve);
            acc.ComplexAccessor.Set(tensorCurve, complexCurve);
        }

        /// <summary>
        /// Keeps the tensor and complex selection and swaps the real part with its partner, so
        /// Z/XY/Mag becomes Z/XY/Phs and Z/XY/Re becomes Z/XY/Im.
        /// </summary>
        public static CurveAccessor GetPairAccessor(this CurveAccessor accessor)
        {
            return new CurveAccessor(accessor.TensorAccessor, accessor.ComplexAccessor, accessor.RealAccessor.GetPair());
        }

        /// <summary>
        /// The swap is symmetric: Re↔Im and Mag↔Phs. Any other accessor throws
        /// InvalidOperationException.
        /// </summary>
        private static RealCurveAccessor GetPair(this RealCurveAccessor accessor)
        {
            if (accessor == RealCurveAccessor.Re)
                return RealCurveAccessor.Im;
            if (accessor == RealCurveAccessor.Im)
                return RealCurveAccessor.Re;
            if (accessor == RealCurveAccessor.Mag)
                return RealCurveAccessor.Phs;
            if (accessor == RealCurveAccessor.Phs)
                return RealCurveAccessor.Mag;

            throw new InvalidOperationException();
        }

        /// <summary>
        /// Requires the Z tensor and the Mag part. When LabMode.XXYYRho is set, every complex
        /// component qualifies; otherwise only XY, YX and Eff do, so Z/XX/Mag is rejected.
        /// </summary>
        public static bool AcceptsRho(this CurveAccessor acc)
        {
            if (acc.TensorAccessor != TensorCurveAccessor.Z)
                return false;
            if (acc.RealAccessor != RealCurveAccessor.Mag)
                return false;
            if (LabMode.XXYYRho)
                return true;

            var complex = acc.ComplexAccessor;
            return complex == ComplexCurveAccessor.XY ||
                   complex == ComplexCurveAccessor.YX ||
                   complex == ComplexCurveAccessor.Eff;
        }

        /// <summary>
        /// Requires the Z tensor and the Re or Im part, with any complex component allowed.
        /// </summary>
        public static bool AcceptsNorm(this CurveAccessor acc)
        {
            return acc.TensorAccessor == TensorCurveAccessor.Z &&
                   (acc.RealAccessor == RealCurveAccessor.Re || acc.RealAccessor == RealCurveAccessor.Im);
        }



        /// <summary>
        /// True only for the Mag part; phase, real and imaginary selections return false.
        /// </summary>
        public static bool LogarithmicDistribution(this CurveAccessor accessor)
        {
            return accessor.RealAccessor == RealCurveAccessor.Mag;
        }

        /// <summary>
        /// W/Eff Mag and Phs get fixed "TIP" labels. W/Eff Re and Im fall through to the generic
        /// format, e.g. "Re(Wdet)".
        /// </summary>
        public static string GetDisplayString(this CurveAccessor acc)
        {
            if (acc.TensorAccessor == TensorCurveAccessor.W && acc.ComplexAccessor == ComplexCurveAccessor.Eff)
            {
                if (acc.RealAccessor == RealCurveAccessor.Mag)
                    return "TIP.MAG";
                if (acc.RealAccessor == RealCurveAccessor.Phs)
                    return "TIP.PHS";
            }

            // The tensor code stays uppercase while the complex code is lowercased, so Z/XY/Phs
            // yields "φ(Zxy)" and Z/Eff/Mag yields "|Zdet|".
            var m = acc.TensorAccessor.ToShortString();
            var i = acc.ComplexAccessor.ToShortString().ToLowerInvariant();

            if (acc.RealAccessor == RealCurveAccessor.Mag)
                return "|" + m + i + "|";
            if (acc.RealAccessor == RealCurveAccessor.Phs)
                return "φ(" + m + i + ")";
            if (acc.RealAccessor == RealCurveAccessor.Re)
                return "Re(" + m + i + ")";
            if (acc.RealAccessor == RealCurveAccessor.Im)
                return "Im(" + m + i + ")";

            throw new ArgumentException("GetFullString");
        }

        /// <summary>
        /// Same format as GetDisplayString but without the W/Eff tip labels, and the phase label
        /// uses the ϕ character instead of φ.
        /// </summary>
        public static string GetTechString(this CurveAccessor acc)
        {
            var m = acc.TensorAccessor.ToShortString();
            var i = acc.ComplexAccessor.ToShortString().ToLowerInvariant();

            if (acc.RealAccessor == RealCurveAccessor.Mag)
                return "|" + m + i + "|";
            if (acc.RealAccessor == RealCurveAccessor.Phs)
                return "ϕ(" + m + i + ")";
            if (acc.RealAccessor == RealCurveAccessor.Re)
                return "Re(" + m + i + ")";
            if (acc.RealAccessor == RealCurveAccessor.Im)
                return "Im(" + m + i + ")";

            throw new ArgumentException("GetFullString");
        }
        /// <summary>
        /// Only tensor and complex codes are joined, with no real-part decoration, e.g. W/ZX gives
        /// "Wzx".
        /// </summary>
        public static string GetTechString(this CurveAccesseur acc)
        {
            var m = acc.TensorAccessor.ToShortString();
            var i = acc.ComplexAccessor.ToShortString().ToLowerInvariant();

            return m + i;
        }

        /// <summary>
        /// Maps each of the four real accessors to an uppercase code; any other accessor throws
        /// ArgumentException.
        /// </summary>
        public static string ToShortString(this RealCurveAccessor acc)
        {
            if (acc == RealCurveAccessor.Mag)
                return "MAG";
            if (acc == RealCurveAccessor.Phs)
                return "PHS";
            if (acc == RealCurveAccessor.Re)
                return "RE";
            if (acc == RealCurveAccessor.Im)
                return "IM";

            throw new ArgumentException("GetRealRepresentaion");
        }

        /// <summary>
        /// Eff is rendered as "DET" rather than its own name, and the label methods above build on
        /// this string.
        /// </summary>
        public static string ToShortString(this ComplexCurveAccessor acc)
        {
            if (acc == ComplexCurveAccessor.XX)
                return "XX";
            if (acc == ComplexCurveAccessor.XY)
                return "XY";
            if (acc == ComplexCurveAccessor.YX)
                return "YX";
            if (acc == ComplexCurveAccessor.YY)
                return "YY";
            if (acc == ComplexCurveAccessor.ZX)
                return "ZX";
            if (acc == ComplexCurveAccessor.ZY)
                return "ZY";
            if (acc == ComplexCurveAccessor.Eff)
                return "DET";

            throw new ArgumentException("GetComplexRepresentation");
        }
        /// <summary>
        /// Covers the Z, W, M and T tensor accessors; any other accessor throws ArgumentException.
        /// </summary>
        public static string ToShortString(this TensorCurveAccessor acc)
        {
            if (acc == TensorCurveAccessor.Z)
                return "Z";
            if (acc == TensorCurveAccessor.W)
                return "W";
            if (acc == TensorCurveAccessor.M)
                return "M";
            if (acc == TensorCurveAccessor.T)
                return "T";

            throw new ArgumentException("GetTensorRepresentation");
        }
    }
}
