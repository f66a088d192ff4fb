/*
 * Supplies ExportEngine with the Excel exporter, creating a new ExcelExporter for each request.
 */
namespace MELRILIX.CommonUIFramework.Controls.DataGrid.Export
{
    public class ExcelExportEngine : ExportEngine
    {
        public override IExportable GetExporter()
        {
            return new ExcelExporter();
        }
    }
}
