/*
 * Byte-sized point marks, with Deleted taking the top value 255.
 */
namespace Torvero.MTCorrector.Data
{
    public enum Mark : byte
    {
        Normal = 0,
        Primary = 1,
        Secondary = 2,
        Deleted = byte.MaxValue,
    }
}
