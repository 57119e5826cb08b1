/*
 * Holds a tensor accessor and one of its complex component accessors, which together name one
 * complex curve; both are fixed at construction.
 */
namespace Torvero.MTCorrector.Data
{
    /// <summary>
    /// Указывает комплексную кривую: тензор и его компоненту
    /// </summary>
    public class CurveAccesseur
    {
        public CurveAccesseur(TensorCurveAccessor tensorAccessor, ComplexCurveAccessor complexAccessor)
        {
            TensorAccessor = tensorAccessor;
            ComplexAccessor = complexAccessor;
        }

        public TensorCurveAccessor TensorAccessor { get; }

        public ComplexCurveAccessor ComplexAccessor { get; }
    }
}
