using System.Globalization;
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.BatchProjectLinking;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Workstream
{
    public class BatchLinkFilterBaseDC : WorkstreamBase, IBatchLinkFilterBaseDC
    {
        /// <summary>
        /// This property contains the Tax Year
        /// </summary>
        /// <value>The tax year.</value>
        public int TaxYear { get; set; }

        /// <summary>
        /// This Property Contains the Error of the Batch Link filter
        /// </summary>
        /// <value>The error.</value>
        public ErrorDC Error { get; set; }

        #region Methods
        /// <summary>
        /// Returns the filter as text; Error is shown empty when null, which is the normal case
        /// for a filter that raised no error.
        /// </summary>
        public override string ToString()
        {
            return " TaxYear: " + this.TaxYear.ToString(CultureInfo.InvariantCulture) +
                "\n Error: " + this.Error;
        }
        #endregion
    }
}
