using System;
using System.Linq;
using System.Xml.Serialization;
using System.Globalization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Planning
{
    /// <summary>
    /// Carries the source return and client details for a planning export.
    /// </summary>
    public class ExportDataContract : MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Planning.IExportDataContract
    {
        /// <summary>
        /// Client ID from NG
        /// </summary>
        public string ClientID { get; set; }

        /// <summary>
        /// Client guid value
        /// </summary>        
        public Guid? ClientGuid { get; set; }

        /// <summary>
        /// Client EINSSN value
        /// </summary>        
        public string EinOrSsn { get; set; }

        /// <summary>
        /// Stores Password
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Guid of the 1040 source return
        /// </summary>
        public Guid? ReturnGuid { get; set; }

        /// <summary>
        /// Stores Return Id
        /// </summary>
        public string ReturnId { get; set; }

        /// <summary>
        /// TP return version
        /// </summary>
        public int ReturnVersion { get; set; }

        /// <summary>
        /// Stores Tax system
        /// </summary>
        public string TaxSystem { get; set; }

        /// <summary>
        /// Stores Tax year
        /// </summary>
        public int TaxYear { get; set; }

        /// <summary>
        /// Preparer has no default, so it is null unless the caller sets it.
        /// </summary>
        public string Preparer { get; set; }

        #region Methods

        /// <summary>
        /// Password is always masked, so the logged text never holds it. A null string field prints
        /// as empty text, as do the nullable Guids when they have no value.
        /// </summary>
        public override string ToString()
        {
            return " ClientID: " + this.ClientID +
                "\n ClientGuid: " + this.ClientGuid.ToString() +
                "\n EinOrSsn: " + this.EinOrSsn +
                "\n Password: ********" +
                "\n ReturnGuid: " + this.ReturnGuid.ToString() +
                "\n ReturnId: " + this.ReturnId +
                "\n ReturnVersion: " + this.ReturnVersion.ToString(CultureInfo.InvariantCulture) +
                "\n TaxSystem: " + this.TaxSystem +
                "\n TaxYear: " + this.TaxYear.ToString(CultureInfo.InvariantCulture) +
                "\n Preparer: " + this.Preparer;
        }

        #endregion
    }
}
