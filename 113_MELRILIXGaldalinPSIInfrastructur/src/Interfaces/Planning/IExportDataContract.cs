using System;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Planning
{
    /// <summary>
    /// One return's export data. The client guid and return guid are nullable and may be unset.
    /// </summary>
    public interface IExportDataContract
    {
        /// <summary>
        /// Foundation ClientID
        /// </summary>
        string ClientID { get; set; }
        /// <summary>
        /// Foundation ClientGuid
        /// </summary>
        Nullable<Guid> ClientGuid { get; set; }
        /// <summary>
        /// EIN or SocialSecurityID
        /// </summary>
        string EinOrSsn { get; set; }
        /// <summary>
        /// Export Password
        /// </summary>
        string Password { get; set; }
        /// <summary>
        /// Return Guid
        /// </summary>
        Nullable<Guid> ReturnGuid { get; set; }
        /// <summary>
        /// Return ID of the created return
        /// </summary>
        string ReturnId { get; set; }       
        /// <summary>
        /// Version Number of the Tax Return to be Exported
        /// </summary>
        int ReturnVersion { get; set; }
        /// <summary>
        /// Tax System
        /// </summary>
        string TaxSystem { get; set; }
        /// <summary>
        /// Tax Year
        /// </summary>
        int TaxYear { get; set; }
        /// <summary>
        /// Preparer ID
        /// </summary>
        string Preparer { get; set; }
    }
}
