using MELRILIX.Galdalin.PSI.Infrastructure.Common;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Practice.Provider
{
    /// <summary>
    /// To capture the Output data parameters for sendprogressbill API
    /// </summary>
    public interface IPracticeClientInvoiceOutDC
    {
        /// <summary>
        /// To capture the Success Code of the Send Progress Bill API
        /// </summary>
        bool IsSuccess { get; set; }

        /// <summary>
        /// To capture the Error Information of the Send Progress Bill API
        /// </summary>
        ErrorInfo ErrorInformation { get; set; }
    }
}
