/*
 * Selects which real series is meant: values, variances or marks.
 */
namespace Torvero.MTCorrector.Data
{
    public enum RealDataType
    {
        Values = 0,
        Variances = 1,
        Marks = 2
    }
}
