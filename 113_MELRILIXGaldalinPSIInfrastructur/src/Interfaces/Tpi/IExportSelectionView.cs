/*
 * Export view with a content grid, Excel and XML export calls, and a settable total record count.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IExportSelectionView : IView
    {
        IBaseDataGrid ContentGrid { get; }

        void ExportToExcel();

        void ExportToXML();

        int TotalRecordCount { get; set; }
    }
}
