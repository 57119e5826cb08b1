/*
 * Bit flags combinable with |, where All sets all four bits (15).
 */
using System;

namespace Torvero.MTCorrector.Data
{
    [Flags]
    public enum ProcessingType
    {
        None = 0,
        LE = 1,
        LH = 2,
        RE = 4,
        RH = 8,
        All = LE | LH | RE | RH
    }
}
