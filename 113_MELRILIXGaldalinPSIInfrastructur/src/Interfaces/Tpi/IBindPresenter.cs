/*
 * Presenter for binding imports. It can be initialised plainly, from an Excel file path or from
 * XML, exposes the worksheet names, and saves.
 */
namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IBindPresenter : IPresenter
    {
        bool IsFirstTimeLoaded { get; set; }

        string ExcelFilePath { get; set; }

        System.Collections.Generic.List<string> WorkSheets { get; }

        bool Initialize();

        bool InitializeExcel(string excelFilePath);

        bool InitializeXml();

        void BrowseExcelToImport();

        void Save();
    }
}
