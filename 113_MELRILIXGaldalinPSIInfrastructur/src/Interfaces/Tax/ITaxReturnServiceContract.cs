using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Tax;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tax
{
    /// <summary>
    /// This interface contract is used to open Tax R eturn.
    /// </summary>
    public interface ITaxReturnServiceContract
    {
        /// <summary>
        /// Returns the base type. Cast it to reach the product-specific result.
        /// </summary>
        BaseTaxReturnDC OpenReturn(TaxReturnParametersDC taxReturnParameters);
    }
}
