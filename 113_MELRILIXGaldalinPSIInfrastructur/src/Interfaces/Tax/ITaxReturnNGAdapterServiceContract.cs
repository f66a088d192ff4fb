using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Tax;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tax
{
    /// <summary>
    /// This interface contract is used to open NG Client.
    /// </summary>
    public interface ITaxReturnNGAdapterServiceContract
    {
        /// <summary>
        /// The NG counterpart. It takes the same parameters type as the Foundation adapter.
        /// </summary>
        NGTaxReturnDC OpenReturn(TaxReturnParametersDC taxReturnParameters);
    }
}
