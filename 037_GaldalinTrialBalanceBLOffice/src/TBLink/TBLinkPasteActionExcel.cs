/*
 * Pastes TBLink formulas gathered by a CopyPasteTBLink helper, putting each copied range in its
 * own column, starting at the active cell and moving right. Each link's formula is rebuilt against
 * the current content of its target cell. It is then written through the inherited Insert.
 */
using Microsoft.Office.Interop.Excel;

using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.TBLink;

namespace Galdalin.TrialBalance.BL.Office.TBLink
{
    public class TBLinkPasteActionExcel : TBLinkInsertActionExcel
    {
        public TBLinkPasteActionExcel(ICommandContext commandContext, TBLinkInsertRequest request) : base(commandContext, request)
        {
        }
        private TBLinkPasteRequest PasteRequest { get { return Request as TBLinkPasteRequest; } }

        public void Paste()
        {
            var cellRow = CommandContext.Cell.Row;
            var cellColumn = CommandContext.Cell.Column;

            var copyPasteTBLinkHelper = new CopyPasteTBLink(CommandContext);

            var tbLinkRanges = copyPasteTBLinkHelper.GetTbLinkRanges();
            var linkOptions = new TBLinkOptions(Request, CommandContext);
            var targetColumn = cellColumn;

            // Each range starts again at the active cell's row, and the column advances by one per
            // range.
            foreach (var tbLinkRange in tbLinkRanges)
            {
                // This is set per range on the shared request, so each inserted cell gets the
                // number format of the range it came from.
                PasteRequest.NumberFormat = tbLinkRange.Value.NumberFormat;
                var targetRow = cellRow;
                // RemapRange writes a single cell holding the range's summed link, while any other
                // option writes each link on its own row, going downward.
                if (PasteRequest.PasteOption == TBLinkInsert.PasteOptions.RemapRange)
                {
                    tbLinkRange.Value.UseRange = PasteRequest.UseRange;
                    InsertFormattedFormula(targetRow, targetColumn, tbLinkRange.Value.TbLinksSum, linkOptions, tbLinkRange.Value.FormatableColumn);
                }
                else
                {
                    foreach (var tbLink in tbLinkRange.Value.TBLinkList)
                    {
                        InsertFormattedFormula(targetRow++, targetColumn, tbLink, linkOptions, tbLinkRange.Value.FormatableColumn);
                    }
                }
                targetColumn++;
            }
        }

        private void InsertFormattedFormula(int targetRow, int targetColumn, ITBLinkBase tbLink, ITBLinkOptions linkOptions, bool formatableColumn)
        {
            Range cell = CommandContext.ExcelApp.Cells[targetRow, targetColumn];

            //if the original cell already has a TBLink Formula, we need to replace the TBLink reference with the value to be inserted.
            var modifiedFormula = new TBLinkFormatted(tbLink, linkOptions, formatableColumn, mergeCellValue: cell.Formula.ToString());

            // The formula is handed over through the request rather than as an argument, and it is
            // overwritten for every cell, so it must be set just before Insert.
            PasteRequest.RoundedTbLinkFormula = modifiedFormula.Formula;
            Insert(cell);
        }
    }
}
