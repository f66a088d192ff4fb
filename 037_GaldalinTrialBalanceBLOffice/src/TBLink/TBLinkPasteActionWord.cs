/*
 * Pastes copied trial-balance links into a Word document at the current selection. Paste reads the
 * copied link ranges through CopyPasteTBLink and, when the selection is a table column selection,
 * fills the selected cells; otherwise it types the links as lines of text. Each mode either
 * inserts every link or, under the SUM paste option, one sum per range or one combined sum. Every
 * insertion goes through InsertFormattedFormula, which writes the formatted formula and value onto
 * the paste request before calling the inherited Insert.
 */
using System.Linq;
using System.Reflection;
using Microsoft.Office.Interop.Word;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Office.TBLink
{
	public class TBLinkPasteActionWord : TBLinkInsertActionWord
	{
		public TBLinkPasteActionWord(ICommandContext commandContext, TBLinkInsertRequest request) : base(commandContext, request)
		{
		}

		/// <summary>
		/// The as cast yields null when the request passed to the constructor is not a
		/// TBLinkPasteRequest.
		/// </summary>
		private TBLinkPasteRequest PasteRequest => _request as TBLinkPasteRequest;

		public void Paste()
		{
			var copyPasteTBLink = new CopyPasteTBLink(_commandContext);
			var tbLinkRangesDictionary = copyPasteTBLink.GetTbLinkRanges();

			var linkOptions = new TBLinkOptions(_request, _commandContext);
			// Only a column-type selection takes the table path, sized by the selection's row and
			// column counts.
			if(_commandContext.WordApp.Selection.Type == WdSelectionType.wdSelectionColumn)
			{
				var colCount = _commandContext.WordApp.Selection.Columns.Count;
				var rowCount = _commandContext.WordApp.Selection.Rows.Count;

				PasteIntoTable(tbLinkRangesDictionary, linkOptions, rowCount, colCount);
			}
			else
			{
				PasteIntoLine(tbLinkRangesDictionary, linkOptions);
			}
		}

		private void PasteIntoLine(System.Collections.Generic.Dictionary<int, ITBLinkRange> tbLinkRangesDictionary, ITBLinkOptions linkOptions)
		{
			if(PasteRequest.PasteOption == TBLinkInsert.PasteOptions.SUM)
			{
				PasteSumIntoLine(tbLinkRangesDictionary, linkOptions);
				return;
			}

			// The row count comes from the first range alone; an empty dictionary gives zero rows,
			// so nothing is typed.
			var rowCount = tbLinkRangesDictionary.Values.Count > 0 ? tbLinkRangesDictionary.Values.First().TBLinkList.Count : 0;
			for(var i = 0; i < rowCount; i++)
			{
				foreach (var keyValuePair in tbLinkRangesDictionary)
				{
					InsertFormattedFormula(linkOptions, keyValuePair.Value.TBLinkList[i], keyValuePair.Value.FormatableColumn);
				}

				_commandContext.WordApp.Selection.TypeParagraph();
			}
		}

		private void PasteSumIntoLine(System.Collections.Generic.Dictionary<int, ITBLinkRange> tbLinkRangesDictionary, ITBLinkOptions linkOptions)
		{
			// Summing on a line is refused when any range is not a formattable column.
			if(tbLinkRangesDictionary.Any(keyValuePair => !keyValuePair.Value.FormatableColumn))
			{
				throw new ErrorMessageException(MessageId.WordPasteError, Microsoft.VisualBasic.MsgBoxStyle.Information);
			}
			
			var tbLinksSumList = new System.Collections.Generic.List<ITBLinksSum>();
			foreach (var keyValuePair in tbLinkRangesDictionary)
			{
				keyValuePair.Value.UseRange = PasteRequest.UseRange;
				tbLinksSumList.Add(keyValuePair.Value.TbLinksSum);
			}

			// A single range's sum is inserted as is; two or more are combined into one
			// TBLinkRowSum.
			var tbLink = tbLinksSumList.Count <= 1 ? tbLinksSumList.First() as ITBLinkBase : new TBLinkRowSum(tbLinksSumList);
			InsertFormattedFormula(linkOptions, tbLink, true);
		}

		private void PasteIntoTable(System.Collections.Generic.Dictionary<int, ITBLinkRange> tbLinkRangesDictionary, ITBLinkOptions linkOptions, int rowsCount, int columnCount)
		{
			// The selected cell contents are cleared before filling.
			_commandContext.WordApp.Selection.Delete(Missing.Value, Missing.Value);
			var columnsLeft = columnCount;
			foreach (var keyValuePair in tbLinkRangesDictionary)
			{
				var rowsLeft = rowsCount;
				
				if(PasteRequest.PasteOption == TBLinkInsert.PasteOptions.SUM)
				{
					// In SUM mode each column gets one value, so the later MoveUp goes back zero
					// lines.
					rowsCount = 1;
					keyValuePair.Value.UseRange = PasteRequest.UseRange;
					InsertFormattedFormula(linkOptions, keyValuePair.Value.TbLinksSum, keyValuePair.Value.FormatableColumn);
				}
				else
				{
					foreach (var tbLink in keyValuePair.Value.TBLinkList)
					{
						InsertFormattedFormula(linkOptions, tbLink, keyValuePair.Value.FormatableColumn);

						// With three selected rows, the cursor moves down after the first and
						// second links but not after the third.
						if(rowsLeft-- > 1)
						{
							_commandContext.WordApp.Selection.MoveDown(WdUnits.wdLine, Missing.Value, Missing.Value);
						}
					}
				}

				if(columnsLeft-- > 1)
				{
					// Returns to the top selected row, then steps one cell right for the next
					// range; the last column does not move.
					_commandContext.WordApp.Selection.MoveUp(WdUnits.wdLine, rowsCount - 1, Missing.Value);
					_commandContext.WordApp.Selection.Move(WdUnits.wdCell, 1);
				}
			}
		}

		private void InsertFormattedFormula(ITBLinkOptions linkOptions, ITBLinkBase tbLink, bool formatableColumn)
		{
			var tbLinkFormatted = new TBLinkFormatted(tbLink, linkOptions, formatableColumn, "");
			PasteRequest.TbLinkFormula = tbLinkFormatted.Formula;
			// The rounded formula is set to the same text as the plain formula.
			PasteRequest.RoundedTbLinkFormula = PasteRequest.TbLinkFormula;
			PasteRequest.TbLinkResultValueText = tbLinkFormatted.Value.ToString();
			Insert(_commandContext.WordApp.Selection.Range);
		}
	}
}
