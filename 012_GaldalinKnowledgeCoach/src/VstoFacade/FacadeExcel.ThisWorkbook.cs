namespace Galdalin.KnowledgeCoach.VstoFacade
{
    public partial class FacadeExcel
    {
        /// <summary>
        /// The knowledge-coach workbook (038's ThisWorkbook, a VSTO workbook host item) that the workbook's Backend hands
        /// over by this name; declared nowhere in the tree.
        /// </summary>
        public Microsoft.Office.Tools.Excel.WorkbookBase ThisWorkbook { get; set; }
    }
}
