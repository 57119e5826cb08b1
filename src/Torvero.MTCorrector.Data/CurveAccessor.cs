/*
 * Holds a tensor accessor, a complex component accessor and a real view accessor (real part,
 * imaginary part, magnitude or phase), which together name one real curve; all three are fixed at
 * construction.
 */
namespace Torvero.MTCorrector.Data
{
    /// <summary>
    /// Указывает действительную кривую: тензор, его компоненту и её действительное представление
    /// </summary>
    public class CurveAccessor
    {
        public CurveAccessor(TensorCurveAccessor tensorAccessor, ComplexCurveAccessor complexAccessor, RealCurveAccessor realAccessor)
        {
            TensorAccessor = tensorAccessor;
            ComplexAccessor = complexAccessor;
            RealAccessor = realAccessor;
        }

        public TensorCurveAccessor TensorAccessor { get; }

        public ComplexCurveAccessor ComplexAccessor { get; }

        public RealCurveAccessor RealAccessor { get; }
    }
}
