/*
 * Lists seven component names, Hx through Ry, numbered from zero.
 */
namespace Torvero.MTCorrector.Data
{
    public enum Comp
    {
        Hx,
        Hy,
        Hz,
        Ex,
        Ey,
        Rx,
        Ry
    }
}
