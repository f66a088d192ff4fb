using MELRILIX.Galdalin.PSI.Infrastructure.Common;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Practice.Provider;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Practice
{
    /// <summary>
    /// ErrorInformation is a non-nullable struct here, unlike the publishing contracts. Only
    /// IsSuccess tells whether it carries an error.
    /// </summary>
    public class PracticeClientInvoiceOutDC : IPracticeClientInvoiceOutDC
    {
        /// <summary>
        /// If Result is Success = TRUE else FALSE
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Error Information
        /// </summary>
        public ErrorInfo ErrorInformation { get; set; }
    }
}
