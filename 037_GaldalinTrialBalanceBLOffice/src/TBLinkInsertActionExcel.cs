/*
 * Writes a TBLink formula into an Excel cell and gives the cell a number format. Insert fixes the
 * target cell in _targetCell and opens a sheet-protection scope. Inside it, ReplaceCellContents
 * rejects non-workpapers and trial-balance workpapers, checks the formula length, and sets
 * Request.NumericStyle from the columns' variance types. PasteOnExcel then writes the formula and
 * reads NumericStyle through GetNumberFormat, so it must run after those steps.
 * ErrorMessageException carries a user message up to the caller; Insert traces and swallows any
 * other exception.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.CommonLibrary.Tracing;
using static Galdalin.TrialBalance.BL.Enums.TBLinkInsert;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Infrastructure;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace Galdalin.TrialBalance.BL.Office
{
	public class TBLinkInsertActionExcel
	{

		protected readonly ICommandContextExcel CommandContext;
		protected TBLinkInsertRequest Request;
		private Range _targetCell;

		public TBLinkInsertActionExcel(ICommandContext commandContext, TBLinkInsertRequest request)
		{
			// Any context that is not the Excel variant ends here as ArgumentNullException, not
			// only a null one.
			CommandContext = commandContext as ICommandContextExcel;
			if (CommandContext == null) {
				throw new ArgumentNullException("commandContext");
			}

			Request = request;
		}

		public void Insert(Range targetCell = null)
		{
			try {
				// PasteOnExcel reads this field later instead of taking the cell as a parameter.
				_targetCell = targetCell ?? CommandContext.Cell;
				ProtectionStatus protectionStatus;
				using (new ScopeExcelSheetProtection(CommandContext.Sheet, CommandContext.IsEnhancedReport, true, out protectionStatus)) {
					// Only this protection state stops the insert; every other state continues
					// inside the scope.
					if (protectionStatus == ProtectionStatus.ProtectedCannotUnprotect) {
						throw new ErrorMessageException(MessageId.WorkpaperNotCellContentsInsert, MsgBoxStyle.Critical, Request.Window);
					}

					ReplaceCellContents();
				}
			}
			catch (ErrorMessageException) {
				throw;
			}
			catch (Exception ex) {
				// The caller sees no failure here; the exception is only traced.
				GaldalinTrace.WriteException(ex);
			}
		}

		// 12/10/09 Excel 2007/2010 and 2000/2003 support
		private void ReplaceCellContents()
		{
			try {

				if (!CommandContext.IsWorkpaper) {
					throw  new ErrorMessageException(MessageId.CannotInsertOutsideWorkpaper, MsgBoxStyle.Critical, Request.Window);
				}

				if (CommandContext.Workpaper.IsTrialBalance) {
					throw  new ErrorMessageException(MessageId.TBLinkLinkInTB, MsgBoxStyle.Critical, Request.Window);
				}

				// The TBLink formula should have already been validated by the Request.ValidateTBLinkFormula() --
				// Called from TBLinkInsertForm, but here (since it is a pessimistic validation) we need to
				// account for (ie. gracefully fail) in case the excel wb is opened directly.

				// 1: Validate the formula:
				ValidateFormula(CommandContext, Request.RoundedTbLinkFormula);

				// 2: Determine which currency settings apply:
				List<ITBLink> tbLinks = TBLinkFactory.CreateTBLinks(Request.RoundedTbLinkFormula, CommandContext.Binder);
				// A true value makes GetNumberFormat build a fixed-precision format instead of
				// keeping the request's own NumberFormat.
				bool currencyVariance = false;
				// This is reset on each call so a previous style does not carry over when neither
				// check below matches.
				Request.NumericStyle = NumericStyle.Normal;

				// Currency applies only when every link has a column with a variance or
				// absolute-variance type; with 3 links of which 2 match, 2 != 3 and the style
				// stays Normal.
				if (tbLinks.FindAll(l => l.Column != null && (l.Column.VarianceType == BL.Enums.VarianceType.Variance || l.Column.VarianceType == BL.Enums.VarianceType.AbsoluteVariance)).Count == tbLinks.Count) {
					Request.NumericStyle = NumericStyle.Currency;
					currencyVariance = true;
				}

				// With an empty tbLinks both counts are 0, so both checks pass: the style ends as
				// Percent while currencyVariance stays true.
				if (tbLinks.FindAll(l => l.Column != null && (l.Column.VarianceType == BL.Enums.VarianceType.VariancePercent || l.Column.VarianceType == BL.Enums.VarianceType.AbsoluteVariancePercent)).Count == tbLinks.Count) {
					Request.NumericStyle = NumericStyle.Percent;
				}

				// 3: Insert the formula and set the number format:
				using (new ScopeExcelScreenUpdating(CommandContext.ExcelApp, false)) {
					PasteOnExcel(currencyVariance);
				}

			}
			catch (ErrorMessageException) {
				throw;
			}
			catch (Exception ex) {
				GaldalinTrace.WriteException(ex);
				// Unexpected failures become the general insert message, which Insert then
				// rethrows.
				throw new ErrorMessageException(MessageId.TbLinkInsert, MsgBoxStyle.Critical, Request.Window);
			}
		}

		private void PasteOnExcel(bool currencyVariance)
		{
			try {
				// An empty formula throws here; the catch below turns that into the
				// invalid-formula message.
				var firstChar = Request.RoundedTbLinkFormula[0];
				// "=" is added only when it is missing, so "abc" becomes "=abc" while "=abc" is
				// left as it is.
				string start = String.CompareOrdinal(firstChar.ToString(), "=") == 0 ? String.Empty : "=";

				_targetCell.Formula = start + Request.RoundedTbLinkFormula;
				string numberFormat = GetNumberFormat(Request, currencyVariance);

				// 12/10/09 Excel 2007/2010 and 2000/2003 support
				ExceptionDiscard.Ignore(() => _targetCell.NumberFormat = numberFormat);
			}
			catch (ErrorMessageException) {
				throw;
			}
			catch (Exception ex) {
				GaldalinTrace.WriteException(ex);
				// After the message the method returns normally, so its callers go on as if the
				// paste succeeded.
				ErrorHandler.DisplayMessageBoxWithParent(Galdalin.TrialBalance.Infrastructure.MessageId.TbLinkInvalidFormula, MsgBoxStyle.Critical, Request.Window);
				return;
			}
		}

		// 12/10/09 Excel 2007/2010 and 2000/2003 support
		private void ValidateFormula(ICommandContextExcel commandContext, string linkFormula)
		{
			// Workbooks that are not Open XML use the xls limits. In both branches, a formula over
			// the hard maximum throws, while one only over the freeze threshold shows an
			// information box and continues.
			if (!commandContext.WorkpaperFullPath.IsExcelOpenXml()) {

				if (linkFormula.Length > TBLink.TBLinkOfficeConstants.FormulaMaximumCharForXls) {
					throw new ErrorMessageException(MessageId.TBLinkFormulaTooLong, MsgBoxStyle.Critical, Request.Window);
				}

				if (linkFormula.Length > TBLink.TBLinkOfficeConstants.FormulaMaximumCharToFreezeLinkForXls) {
					ErrorHandler.DisplayMessageBoxWithParent(MessageId.TBLinkFormulaPossiblyTooLong, MsgBoxStyle.Information, Request.Window);
				}
			} else {

				if (linkFormula.Length > TBLink.TBLinkOfficeConstants.FormulaMaximumChar) {
					throw new ErrorMessageException(MessageId.WorkpaperTBLinkFormulaTooLong, MsgBoxStyle.Critical, Request.Window);
				}

				if (linkFormula.Length > TBLink.TBLinkOfficeConstants.FormulaMaximumCharToFreezeLink) {
					ErrorHandler.DisplayMessageBoxWithParent(MessageId.WorkpaperTBLinkFormulaPossiblyTooLong, MsgBoxStyle.Information, Request.Window);
				}
			}
		}

		private static string GetNumberFormat(TBLinkInsertRequest request, bool currencyVariance)
		{
			// ADD UP THE NUMBER OF DIGITS TO THE RIGHT OF THE DECIMAL, BASED ON THE DECIMAL SETTING OF THE ACTIVE WORKPAPER:

			if (!request.Rounding && !currencyVariance && request.NumberFormat.Contains("##")) {
				return request.NumberFormat;
			}

			// Decrease display of currency above 9 decimal places:
			var roundingPrecision = request.Rounding ? request.RoundingPrecision : 2;

			if (roundingPrecision > 9) {
				roundingPrecision = 9;
			}

			var zeroPrecision = roundingPrecision > 0 ? "0." + new string('0', roundingPrecision) : "0";

			return Localizer.IsFrenchCanada
				? GetNumberFormatRoundingPrecisionFrench(request.NumericStyle, zeroPrecision)
				: GetNumberFormatRoundingPrecision(request.NumericStyle, zeroPrecision);
		}

		private static string GetNumberFormatRoundingPrecision(NumericStyle numericStyle, string zeroPrecision)
		{
			switch (numericStyle) {
				case NumericStyle.Currency :
					// With symbol "$" and "0.00" this gives "$#,##0.00_);[Red]($#,##0.00)", which
					// shows negatives in red parentheses.
					return string.Format("{0}#,##{1}_);[Red]({0}#,##{1})", Localizer.CurrencySymbol, zeroPrecision);
				case NumericStyle.Percent :
					return string.Format("_(* #,##{0}%_);[Red]_(* (#,##{0}%);_({0}%_);@", zeroPrecision);
				default :
					return string.Format("#,##{0}_);[Red](#,##{0})", zeroPrecision);
			}
		}

		private static string GetNumberFormatRoundingPrecisionFrench(NumericStyle numericStyle, string zeroPrecision)
		{
			switch (numericStyle) {
				case NumericStyle.Currency :
					// The French Canada layout puts the currency symbol after the number and adds
					// zero and text sections.
					return string.Format("_(* #,##{0}{1}_);[Red]_(* (#,##{0}{1});_({0}{1}_);@", zeroPrecision, Localizer.CurrencySymbol);
				case NumericStyle.Percent :
					return string.Format("_(* #,##{0}%_);[Red]_(* (#,##{0}%);_({0}%_);@", zeroPrecision);
				default :
					return string.Format("_(* #,##{0}_);[Red]_(* (#,##{0});_({0}_);@", zeroPrecision);
			}
		}

	}
}
