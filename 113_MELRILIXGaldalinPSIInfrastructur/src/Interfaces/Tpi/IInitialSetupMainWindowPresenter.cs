/*
 * Base setup-window presenter. It saves template data to a named file in a folder, and runs
 * diagnostics on a schema validation result through an ImportEventHandler callback.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IInitialSetupMainWindowPresenter : IPresenter
    {
        bool SaveTemplate(ITemplateDataCommon templateData, string targetFileName, string targetFolderPath);

        IImportResult RunDiagnostics(IValidationResult schemaValidationResult, ImportEventHandler importCallBack);
    }
}
