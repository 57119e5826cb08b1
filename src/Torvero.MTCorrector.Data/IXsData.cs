/*
 * Exposes one complex value per ordered pair of Comp components.
 */
using System.Numerics;

namespace Torvero.MTCorrector.Data
{
    public interface IXsData
    {
        Complex XSpectra(Comp c1, Comp c2);
    }
}
