using System;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Practice.Provider;
using MELRILIX.Galdalin.PSI.Infrastructure.Common;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Practice
{
    public class PracticeClientInvoiceInDC : IPracticeClientInvoiceInDC
    {
        /// <summary>
        /// Source processor system ID.
        /// </summary>
        public int SourceProcessorSystemId { get; set; }

        /// <summary>
        /// Current Object Type.
        /// </summary>
        public WorkObjectType WorkObjectType { get; set; }
       
        /// <summary>
        /// Nullable, so a missing work object or client can be told apart from an empty Guid.
        /// </summary>
        public Guid? WorkObjectGuid { get; set; }

        /// <summary>
        /// Client guid.
        /// </summary>
        public Guid? NgClientGuid { get; set; }

        /// <summary>
        /// Invoice Amount
        /// </summary>
        public decimal InvoiceAmount { get; set; }

        /// <summary>
        /// Description of Invoice.
        /// </summary>
        public string InvoiceDescription { get; set; }
    }
}
