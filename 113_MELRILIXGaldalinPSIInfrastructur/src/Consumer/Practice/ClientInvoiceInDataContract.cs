using System;
using System.Linq;
using System.Xml.Serialization;
using MELRILIX.Galdalin.PSI.Infrastructure.Common;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Practice;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Practice
{
    /// <summary>
    /// This class defines the data contract objects to be passed from TP SDK to PSI.
    /// </summary>
    public class ClientInvoiceInDataContract : IClientInvoiceInDataContract
    {
        #region IClientInvoiceInDataContract Members

        /// <summary>
        /// Source processor system ID property
        /// </summary>
        public int SourceProcessorSystemId { get; set; }

        /// <summary>
        /// Target processor system ID property
        /// </summary>
        public int TargetProcessorSystemId { get; set; }

        /// <summary>
        /// Work Object type property
        /// </summary>
        public WorkObjectType WorkObjectType { get; set; }

        /// <summary>
        /// Work Object Guid
        /// </summary>
        public Guid? WorkObjectGuid { get; set; }

        /// <summary>
        /// NG client guid property
        /// </summary>
        public Guid? NgClientGuid{ get; set; }

        /// <summary>
        /// Invoice amount property
        /// </summary>
        public decimal InvoiceAmount { get; set; }

        /// <summary>
        /// Invoice description property
        /// </summary>
        public string InvoiceDescription { get; set; }

        #endregion
    }
}
