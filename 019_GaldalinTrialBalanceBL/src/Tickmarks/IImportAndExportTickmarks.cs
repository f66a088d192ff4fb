/*
 * Imports tickmarks from a file path or exports them to one.
 */
namespace Galdalin.TrialBalance.BL.Tickmarks
{
    public interface IImportAndExportTickmarks
    {
        void ImportTickmarks(string importFilePath);

        void ExportTickmarks(string exportFilePath);
    }
}
