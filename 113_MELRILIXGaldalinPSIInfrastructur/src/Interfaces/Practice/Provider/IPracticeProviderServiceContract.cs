namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Practice.Provider
{
    /// <summary>
    /// To send progress bill to the processor (CR/IM/...) based on the work object type (Return, Project, Engmt)
    /// </summary>
    public interface IPracticeProviderServiceContract
    {
        /// <summary>
        /// To send progress bill to the processor (CR/IM/...) based on the work object type (Return, Project, Engmt)
        /// </summary>
        /// <param name="clientInvoiceInDC">Inputs Data parameters for the Send Progress Bill API</param>
        IPracticeClientInvoiceOutDC SendProgressBill(IPracticeClientInvoiceInDC clientInvoiceInDC);
    }
}
