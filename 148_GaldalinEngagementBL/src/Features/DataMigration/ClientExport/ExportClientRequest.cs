using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Features.DataMigration.ClientExport
{
    /// <summary>
    /// Represents a request to export a client from engagement
    /// </summary>
    public class ExportClientRequest
    {
        /// <summary>
		/// The File Path where the clients will be exported
		/// </summary>
		public string FilePath { get; set; }

        /// <summary>
        ///  Models to export to CSV
        /// </summary>
        public List<ExportClientCsvModel> Models { get; set; }

        /// <summary>
        ///  Result messages of the export. Contains validation messages
        /// </summary>
        public List<string> ResultMessages { get; } = new List<string>();
    }
}
