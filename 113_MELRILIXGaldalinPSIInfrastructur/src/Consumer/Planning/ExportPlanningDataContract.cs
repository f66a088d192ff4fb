using System.Linq;
using System.Xml.Serialization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Planning
{
    /// <summary>
    /// Client and spouse identity and address data passed to the planning export.
    /// </summary>
    public class ExportPlanningDataContract : MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Planning.IExportPlanningDataContract
    {
        /// <summary>
        /// Client ID from NG
        /// </summary>
        public string ClientID { get; set; }
                
        /// <summary>
        /// Client EINSSN value
        /// </summary>   
        public string EinOrSsn { get; set; }
        
        /// <summary>
        /// Spouse EINSSN value
        /// </summary>   
        public string SpouseEinOrSsn { get; set; }
        
        /// <summary>
        /// Client FirstName value
        /// </summary>        
        public string FirstName { get; set; }

        /// <summary>
        /// Client LastName value
        /// </summary>
        public string LastName { get; set; }
        
        /// <summary>
        /// Spouse FirstName value
        /// </summary>        
        public string SpouseFirstName { get; set; }

        /// <summary>
        /// Spouse LastName value
        /// </summary>
        public string SpouseLastName { get; set; }

        /// <summary>
        /// Client Street value
        /// </summary>
        public string Street { get; set; }

        /// <summary>
        /// Client City value
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Preparer
        /// </summary>
        public string Preparer { get; set; }

        /// <summary>
        /// preparer source year and tax system
        /// </summary>
        public string SourceYearSystem { get; set; }


        #region Methods

        /// <summary>
        /// Every field is a string; any null field, for example an empty
        /// spouse, is written as empty. The EIN/SSN values are written out unmasked,
        /// unlike the password in ExportDataContract.
        /// </summary>
        public override string ToString()
        {
            return " ClientID: " + this.ClientID +
                "\n SpouseEinOrSsn: " + this.SpouseEinOrSsn +
                "\n EinOrSsn: " + this.EinOrSsn +
                "\n FirstName: " + this.FirstName +
                "\n LastName: " + this.LastName +
                "\n SpouseFirstName: " + this.SpouseFirstName +
                "\n SpouseLastName: " + this.SpouseLastName +
                "\n Street: " + this.Street +
                "\n City: " + this.City +
                "\n SourceYearSystem: " + this.SourceYearSystem +
                "\n Preparer: " + this.Preparer;
        }

        #endregion
    }
}
