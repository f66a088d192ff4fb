using System;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.AccountingProcessor
{
    /// <summary>
    /// Represents the Client Base used by the accounting processor.
    /// </summary>
    public interface IClientBase
    {
        /// <summary>
        /// Gets or sets the client code.
        /// </summary>
        /// <value>The client code.</value>
        string ClientCode { get;set; }
        /// <summary>
        /// Gets or sets the name of the client.
        /// </summary>
        /// <value>The name of the client.</value>
        string ClientName { get;set; }
        /// <summary>
        /// Gets or sets the name of the client federal ID.
        /// </summary>
        /// <value>The name of the client federal ID.</value>
        string FederalID { get;set; }
        /// <summary>
        /// Gets or sets the client product type, i.e. - 'Lacerte' or 'Taxworks'
        /// </summary>
        char ProductType { get; set; }
        /// <summary>
        /// Gets or sets start date of Binder Period.
        /// </summary>
        /// <value>The Binder Period's start date in DateTime format.</value>
        Nullable<DateTime> BinderPeriodBeginDate { get; set; }
        /// <summary>
        /// Gets or sets end date of Binder Period.
        /// </summary>
        /// <value>The Binder Period's end date in DateTime format.</value>
        Nullable<DateTime> BinderPeriodEndDate { get; set; }
     }
}
