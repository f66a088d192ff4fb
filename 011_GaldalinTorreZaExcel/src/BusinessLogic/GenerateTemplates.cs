using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.GenerateTemplates;

namespace Galdalin.TorreZa.Excel.BusinessLogic
{
    /// <summary>
    /// Prepares this workbook as a template for the template generator (ThisWorkbook.PrepareTemplate, reached through
    /// the CCW). The Word workbook (118) has its Word steps; the Excel workbook's own steps are not in the tree (its
    /// caller says template generation through the CCW is not implemented yet): what both share is writing the
    /// template's metadata into the workpaper.
    /// </summary>
    internal static class GenerateTemplates
    {
        public static bool Prepare(PrepareTemplateTask task)
        {
            using (FunctionTimer f = new FunctionTimer(task.TemplateFilename))
            {
                return task.SaveMetaDataUsingDAL(Globals.ThisWorkbook.KTDataAccess.GetWorkpaperMetaData());
            }
        }
    }
}
