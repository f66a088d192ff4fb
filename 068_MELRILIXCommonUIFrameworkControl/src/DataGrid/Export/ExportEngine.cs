/*
 * Base class for exporters of a given format. Every Prepare method wraps the grid in a new
 * ExportHelper, turns it into GALDALINRecords with PrepareData, and passes them to the exporter
 * returned by GetExporter. The bool returned is the exporter's own success flag.
 */
using Infragistics.Windows.DataPresenter;

namespace MELRILIX.CommonUIFramework.Controls.DataGrid.Export
{
    public abstract class ExportEngine
    {
        /// <summary>
        /// Subclasses choose the output format by what they return here; it is called again for
        /// every operation.
        /// </summary>
        public abstract IExportable GetExporter();

        public bool PrepareAndExport(DataPresenterBase grid)
        {
            ExportHelper helper = new ExportHelper(grid);
            GALDALINRecords records = helper.PrepareData();
            return this.GetExporter().Export(records);
        }

        public bool PrepareAndExport(DataPresenterBase grid, string path)
        {
            ExportHelper helper = new ExportHelper(grid);
            GALDALINRecords records = helper.PrepareData();
            return this.GetExporter().Export(records, path);
        }

        /// <summary>
        /// path is passed on unchanged, and EmailExport decides what it means.
        /// </summary>
        public bool PrepareEmailAndExport(DataPresenterBase grid, string path)
        {
            ExportHelper helper = new ExportHelper(grid);
            GALDALINRecords records = helper.PrepareData();
            return this.GetExporter().EmailExport(records, path);
        }

        public bool PrepareAndPrint(DataPresenterBase grid)
        {
            ExportHelper helper = new ExportHelper(grid);
            GALDALINRecords records = helper.PrepareData();
            return this.GetExporter().Print(records);
        }

        public bool PrepareAndPrintPreview(DataPresenterBase grid)
        {
            ExportHelper helper = new ExportHelper(grid);
            GALDALINRecords records = helper.PrepareData();
            return this.GetExporter().PrintPreview(records);

        }
    }
}
