/*
 * Holds one client as a CSV export row. There are twelve mapped columns, plus RowNumber, which the
 * class map leaves out of the columns.
 */
using System;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.DataMigration.ClientExport
{
    /// <summary>
	///  CSV Model for export client from engagement
	/// </summary>
    public class ExportClientCsvModel
    {
        /// <summary>
        /// Declared first, but written as the last column, at index 11.
        /// </summary>
        public Guid Id { get; set; }

        public string ClientId { get; set; }

        public string ClientName1 { get; set; }

        public string ClientName2 { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string ZipCode { get; set; }

        public string Country { get; set; }

        public string IndustryType { get; set; }

        public string EntityType { get; set; }

        /// <summary>
        /// Not a CSV column, because the class map ignores it.
        /// </summary>
        public int RowNumber { get; set; }
    }
}
