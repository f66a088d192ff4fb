using System.Xml.Serialization;
using System.Globalization;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Workstream
{
    /// <summary>
    /// Holds the filter and the match count for a batch of returns opened through project linking.
    /// </summary>
    public class BaseProjectLinkReturnDC : WorkstreamBase
    {
        ///<summary>
        ///This property holds the filter the user used in C2T for selecting returns to be opened.
        ///</summary>
        public BatchLinkFilterParametersDC FilterParameters { get; set; }

        /// <summary>
        /// This property holds the number of returns that were found matching the filters defined in FilterParameters
        /// </summary>
        /// <value>The no of records.</value>
        public int NoOfRecords { get; set; }

        #region Methods

        /// <summary>
        /// Throws when FilterParameters is null.
        /// </summary>
        public override string ToString()
        {
            return " FilterParameters: " + this.FilterParameters.ToString() +
                "\n NoOfRecords: " + this.NoOfRecords.ToString(CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
