/*
 * Reports whether a double is neither NaN nor positive or negative infinity.
 */
namespace Torvero.MTCorrector
{
    public static class Number
    {
        public static bool IsFinite(double value) =>
            !double.IsNaN(value) && !double.IsInfinity(value);
    }
}
