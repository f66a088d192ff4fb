using System;
using System.Xml.Serialization;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.BatchProjectLinking;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Workstream
{
    /// <summary>
    /// Adds Foundation client and office details to the base return data.
    /// </summary>
    public class FoundationReturnDC: ReturnDataBaseDC, IFoundationReturnDC
    {
        public Guid FoundationClientGuid { get; set; }
        
        /// <summary>
        /// This property hold the client name for Foundation
        /// </summary>
        public string ClientName { get; set; }

        /// <summary>
        /// This property hold the name of office-group which is open e.g WA-GROUP
        /// </summary>
        public string OfficeGroup { get; set; }

        /// <summary>
        /// This property hold the name of preparer who is preparing the return
        /// </summary>
        public string PreparerName { get; set; }

        #region Methods

        /// <summary>
        /// Replaces the base output rather than extending it, so the inherited return fields are
        /// left out of the text.
        /// </summary>
        public override string ToString()
        {
            return " FoundationClientGuid: " + this.FoundationClientGuid.ToString() +
                "\n ClientName: " + this.ClientName.ToString() +
                "\n OfficeGroup: " + this.OfficeGroup.ToString() +
                "\n PreparerName: " + this.PreparerName.ToString();
        }
        #endregion
    }
}
