using System;
using MELRILIX.Galdalin.PSI.Infrastructure.Common;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Practice
{
    /// <summary>
    /// To capture the input data parameters for sendprogressbill API
    /// </summary>
    public interface IClientInvoiceInDataContract
    {
        /// <summary>
        /// To capture the Source Id of the Processor
        /// </summary>
        int SourceProcessorSystemId { get; set; }

        /// <summary>
        /// To capture the Target(Send) Id of the Processor
        /// </summary>
        int TargetProcessorSystemId { get; set; }

        /// <summary>
        /// To capture the Perform Billing Type
        /// </summary>
        WorkObjectType WorkObjectType { get; set; }

        /// <summary>
        /// To capture the Perform Billing Type of Work Object GUID
        /// </summary>
        Guid? WorkObjectGuid { get; set; }

        /// <summary>
        /// To capture the Perform Billing Type of NgClient GUID
        /// </summary>
        Guid? NgClientGuid { get; set; }

        /// <summary>
        /// To capture the Perform Billing Type of InvoiceAmount
        /// </summary>
        Decimal InvoiceAmount { get; set; }

        /// <summary>
        /// To capture the Perform Billing Type of InvoiceDescription
        /// </summary>
        string InvoiceDescription { get; set; }
    }
}
