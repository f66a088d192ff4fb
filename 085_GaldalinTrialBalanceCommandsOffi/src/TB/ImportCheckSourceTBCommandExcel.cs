/*
 * Checks whether the source of an imported trial balance has changed since it was imported into an
 * Excel workpaper. It reads the import's custom document properties from the active workbook and
 * asks the diff checker whether this binder and trial balance were imported before. If they were
 * not, the user sees an informational message and nothing else happens. Otherwise the translator
 * turns the properties into a CheckForSourceChangesRequest, which is passed to the checker. Excel
 * events stay disabled and the shared context stays open for the whole run.
 */
namespace Galdalin.TrialBalance.Commands.Office.TB;


using System.Windows.Forms;

using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.ImportEngagementTb;
using Galdalin.TrialBalance.BL.Office.ImportEngagementTb;

using Galdalin.CommonLibrary.Office.Excel;

using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Office;

public static class ImportCheckSourceTBCommandExcel
{
    public static void Invoke(ICommandContextExcel commandContext)
    {
        var excelApp = commandContext.ExcelApp;
        // Both using blocks are disposed when Invoke leaves them, including on the early return
        // below, so Excel's event setting is restored on every exit path.
        using (var context = Context.Instance)
            using (var scope = new ScopeExcelEnableEvents(excelApp, false))
            {
                // - Prepare 
                var importEngagementFactory = new ImportEngagementBLFactory(context.EntityQueryFactory);
                var importEngagementOfficeFactory =
                   new ImportEngagementBLOfficeFactory(importEngagementFactory);
                var documentProperties = importEngagementOfficeFactory.GetCustomDocumentProperties();
                var Targetproperties = documentProperties.GetProperties(commandContext.ExcelApp.ActiveWorkbook,
                   commandContext.BinderGuid, commandContext.WorkpaperGuid);


                var checker = importEngagementFactory.GetDiffChecker();
                // The trial balance is looked up by binder and workpaper. Its own GUID, not the
                // workpaper GUID, is what identifies the earlier import.
                var tb = context.GetTrialBalance(commandContext.BinderGuid, commandContext.WorkpaperGuid);
                var tbId = tb.TrialBalanceGuid;

                if (!checker.HasPreviouslyImported(commandContext.BinderGuid, tbId, Targetproperties))
                {
                    MessageBox.Show(Localizer.GetMessage(MessageId.NoSourceTBComparison),
                       Localizer.GetMessage(MessageId.SourceTBChangesAppEx), MessageBoxButtons.OK,
                       MessageBoxIcon.Information);
                    return;
                }

                // This path is reached only after an earlier import was confirmed, so the request
                // is always built from properties that belong to a prior import.
                IImportEngagementBLTranslator translator = importEngagementFactory.GetTranslator();
                CheckForSourceChangesRequest request =
                   translator.ToCheckForSourceChangesRequest(Targetproperties);
                checker.CheckForSourceTrialBalanceChanges(request);
            }
    }
}
