/*
 * Names four variance calculation choices, with None as zero.
 */
namespace Torvero.MTCorrector.Data
{
    public enum VarianceCalculationType
    {
        None = 0,
        Corrector4 = 1,
        Coherences = 2,
        Weights = 3,
    }
}
