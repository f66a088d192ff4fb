namespace MELRILIX.CommonUIFramework.Controls.DataGrid.Export
{
    /// <summary>
    /// Interface used to export control
    /// </summary>
    public interface IExportable
    {
        /// <summary>
        /// Export
        /// </summary>
        /// <param name="rec">GALDALIN Records</param>
        /// <returns>true/false</returns>
        bool Export(GALDALINRecords rec);

        /// <summary>
        /// Print
        /// </summary>
        /// <param name="rec">GALDALIN Records</param>
        /// <returns>true/false</returns>
        bool Print(GALDALINRecords rec);

        /// <summary>
        /// Print Preview
        /// </summary>
        /// <param name="rec">GALDALIN Records</param>
        /// <returns>true/false</returns>
        bool PrintPreview(GALDALINRecords rec);

        /// <summary>
        /// Export to the given path
        /// </summary>
        /// <param name="record">GALDALIN Records</param>
        /// <param name="path">string path</param>
        /// <returns>true/false</returns>
        bool Export(GALDALINRecords record, string path);

        /// <summary>
        /// Email Export
        /// </summary>
        /// <param name="record">GALDALIN Records</param>
        /// <param name="path">string path</param>
        /// <returns>true/false</returns>
        bool EmailExport(GALDALINRecords record, string path);   
    }
}
