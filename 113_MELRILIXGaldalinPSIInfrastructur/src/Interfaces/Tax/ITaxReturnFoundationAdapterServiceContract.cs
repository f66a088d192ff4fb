using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Tax;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tax
{
    /// <summary>
    /// This interface contract is used to open Foundation Client.
    /// </summary>
    public interface ITaxReturnFoundationAdapterServiceContract
    {
        /// <summary>
        /// Returns the Foundation result type. The combined service returns the shared base type.
        /// </summary>
        FoundationTaxReturnDC OpenReturn(TaxReturnParametersDC taxReturnParameters);
    }
}
