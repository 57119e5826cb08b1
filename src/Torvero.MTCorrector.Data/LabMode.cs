/*
 * Holds one process-wide mutable flag, false until set.
 */
namespace Torvero.MT.ResponseFunctions
{
    public static class LabMode
    {
        public static bool XXYYRho;
    }
}
