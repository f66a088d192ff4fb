// IWorkpaperManager.OpenWorkpaper of the Excel workpaper manager, declared nowhere in the tree. It joins the pieces
// this part holds for it, the way the Word manager (part 104) opens a workpaper: the customization is checked and
// reattached while the file is closed and writable, then the workbook is opened in Excel (shared, or a separate
// instance when the user's SEPARATE_EXCEL_LAUNCH option says so), waited for, refreshed by the add-in's
// RefreshWorkbook macro and shown.
using System;
using Excel = Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.ExcelWorkPaperManager
{
    public partial class ExcelWorkPaperManager
    {
        public void OpenWorkpaper(IBinderInfo binderInfo, string titleId, string workpaperInstanceId,
            string workpaperCaption, bool openPhysicalWorkpaper)
        {
            using (new FunctionTimer(workpaperInstanceId))
            {
                try
                {
                    if (binderInfo == null)
                        return;

                    string fileName = GetFileName(binderInfo.Path, workpaperInstanceId);
                    WorkpaperAttributes wpAttributes = new WorkpaperAttributes(fileName);
                    wpAttributes.ReadFileAttributes();
                    try
                    {
                        wpAttributes.ChangeFileAttributeToNormal();
                        AddExcelCustomization(fileName);
                    }
                    finally
                    {
                        wpAttributes.SetFileAttributes();
                    }

                    if (!openPhysicalWorkpaper)
                        return;

                    Excel.Application excelApp = GetExcelApplication(GetSeparateExcelLaunchFlag());
                    if (excelApp == null)
                    {
                        GaldalinTrace.WriteLine("ERROR : Excel could not be started to open " + fileName);
                        return;
                    }

                    object missing = Type.Missing;
                    Excel.Workbook workBook = excelApp.Workbooks.Open(fileName, missing, missing, missing, missing,
                        missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);
                    WaitForExcelWorkbookToRespond(workBook);
                    RefreshExcelWorkbook(excelApp, fileName);
                    excelApp.Visible = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
    }
}
