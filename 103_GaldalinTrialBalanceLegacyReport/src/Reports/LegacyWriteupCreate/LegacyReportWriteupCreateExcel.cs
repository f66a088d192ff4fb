/*
 * Builds one Excel workbook per selected write-up journal type from the aotick.xlt template in the
 * application folder, fills it with that type's journal entries and saves it as a workpaper.
 * CreateReports loops over the types and calls SaveWorkBook for each one. SaveWorkBook runs these
 * steps in order: SetSelected (header rows, data rows, layout), sheet naming and hiding, custom
 * document properties, black-and-white printing, then SavingWorkBook. Every step works on the
 * shared Excel instance's active workbook and sheet, so the order matters: each step expects the
 * template workbook opened by SaveWorkBook to still be active.
 */
using System;
using System.Globalization;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Entities.ProductBridges;
using Galdalin.TrialBalance.BL.LegacyReportWriteupCreate;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.Infrastructure;
using Constants = Microsoft.Office.Interop.Excel.Constants;



namespace Galdalin.TrialBalance.LegacyReports.Reports.LegacyWriteupCreate
{
	public class LegacyReportWriteupCreateExcel : ILegacyReportWriteupCreateExcel
	{
		/// <summary>
		/// Row of the second column-title row. Row 10 (BaseRow - 1) holds the first title row, and
		/// data rows start at BaseRow + 2, which is row 13.
		/// </summary>
		const int BaseRow = 11;

        const int ContentFontSize = 9;
        const string WorkbookTypeText = "JAOLS";
        /// <summary>
        /// Written into column A of rows 11 and 12 as a numeric cell value.
        /// </summary>
        const int StartingCellValue = -2;
        const string EndOfLineCellValue = "-1";

        /// <summary>
        /// Column numbers for the data grid: C through I. Column B holds the per-row reference text
        /// and is hidden later.
        /// </summary>
        const int DateColumnIndex = 3;
        const int RefColumnIndex = 4;
        const int TransactionColumnIndex = 5;
        const int AccountColumnIndex = 6;
        const int DescriptionColumnIndex = 7;
        const int DebitColumnIndex = 8;
        const int CreditColumnIndex = 9;

        private const string FileName = "AOTemp.xls";
        private const string AotickFileName = "aotick.xlt";

        private readonly IBinderEntity _binder;
        private readonly IErrorHandler _errorHandler;
        private readonly _Application _excel;
        /// <summary>
        /// Called once per PopulateData call to get the sheet helper that writes the subtotal row.
        /// </summary>
        private readonly Func<ILegacyWriteupSheet> _factory;
        private readonly IWrapFileSystem _fileSystem;
        private readonly ILegacyReportWriteupCreateQueries _queries;
        private readonly ILegacyJournalEntrySheet _sheet;
        /// <summary>
        /// Taken once at construction and used for every date cell, so a later change to the
        /// localizer's format does not reach this instance.
        /// </summary>
        private readonly string _shortDateFormat;

		public LegacyReportWriteupCreateExcel
            (
			Func<ILegacyWriteupSheet> writeUpSheetFactory,
			IBinderEntity binder,
			ILegacyReportWriteupCreateQueries queries,
			_Application excel,
            ILegacyJournalEntrySheet sheet,
			IWrapFileSystem fileSystem,
			IErrorHandler errorHandler
			)
		{
		    _factory = writeUpSheetFactory;
		    _binder = binder;
		    _queries = queries;
		    _excel = excel;
            _sheet = sheet;
            _fileSystem = fileSystem;
            _errorHandler = errorHandler;
            _shortDateFormat = Localizer.DateFormatShort;
        }



		/// <summary>
		/// The report name, when given, is reused for every selected type; otherwise each workbook
		/// is named after its journal type. Total counts every type attempted and Success counts
		/// only those whose save returned true. An exception from any type ends the loop and
		/// propagates, but the finally block still makes Excel interactive again. Alerts, screen
		/// updating and events are turned off only for the duration of the using scopes.
		/// </summary>
		public CreateReportResultModel CreateReports(CreateReportsParams reportParameters)
		{
			CreateReportResultModel createReportResult;
			try
			{
				createReportResult = new CreateReportResultModel();

				try
				{
					_excel.Interactive = false;

					using (new ScopeExcelDisplayAlerts(_excel, false))
					using (new ScopeExcelScreenUpdating(_excel, false))
					using (new ScopeExcelEnableEvents(_excel, false))
					{
						foreach (var writeupJournalType in reportParameters.SelectedTypes)
						{
							createReportResult.Total += 1;

							var writeupJournalTypeId = writeupJournalType.Id;
							// Example: with ReportName blank and types "Adjusting" and "Closing",
							// two workbooks are produced with those names.
							var reportName = string.IsNullOrWhiteSpace(reportParameters.ReportName) ? writeupJournalType.Name : reportParameters.ReportName;

							var parameters = new SaveWorkBookParams(reportParameters.TrialBalanceGuid, writeupJournalTypeId, reportName, reportParameters.InBlackAndWhite);
							var saveWorkBook = SaveWorkBook(parameters);

							if (saveWorkBook == true)
								createReportResult.Success += 1;

                        }
					}
				}
				finally
				{
					_excel.Interactive = true;
				}
			}
			catch (Exception exception)

			{
				throw;
			}
			return createReportResult;
        }


		/// <summary>
		/// Returns true, after showing the could-not-create-file message, when the active workbook
		/// is open in place; otherwise returns false with no message.
		/// </summary>
		public bool ExcelIsInPlace(_Application excel)
		{
			bool excelIsInPlace;
			try
			{
				if (excel.ActiveWorkbook.IsInplace)
				{
					_errorHandler.DisplayMessageBox(MessageId.COULD_NOT_CREATE_FILE, MsgBoxStyle.OkOnly);
					excelIsInPlace = true;
				}
				else
				{
					excelIsInPlace = false;
				}
			}
			catch (Exception exception)

			{
				throw;
			}
			return excelIsInPlace;
		}

        /// <summary>
        /// Checks for aotick.xlt in the application folder. When it is missing, shows the
        /// could-not-find message with the full path and returns false.
        /// </summary>
        public bool AotickTemplateExists()
        {
            var fullPath = _fileSystem.CombinePath(GlobalPaths.AppPath, AotickFileName);
            var exists = _fileSystem.Exists(fullPath);
            bool functionReturnValue;

            if (exists)
            {
                functionReturnValue = true;
            }
            else
            {
                var pathName = fullPath;
                _errorHandler.DisplayMessageBox(MessageId.CouldNotFindFileX, MsgBoxStyle.OkOnly, pathName);

                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Opens a new workbook from the template, fills and formats it, and returns
        /// SavingWorkBook's result. The template is unprotected first so its sheets can be written,
        /// then protected again in SavingWorkBook.
        /// </summary>
        private bool SaveWorkBook(SaveWorkBookParams saveWorkBookParams)
        {
            bool functionReturnValue;
            string pathName = GlobalPaths.AppPath + "\\aotick.xlt";

            // The instance is stored in the shared static before any workbook work; the as-cast
            // leaves it null if the instance is not an Application.
            LegacyReportsGlobalVariables.oxlAPP = _excel as Application;

            _excel.ScreenUpdating = false;

            object template = _excel.Workbooks.Add(pathName);

            ((_Workbook)template).Unprotect();

            // Fills the active sheet of the new workbook, which is sheet 1 of the template.
            SetSelected(saveWorkBookParams.TrialBalanceGuid, saveWorkBookParams.WriteupJournalEntryTypeId);

            ((Worksheet)_excel.Sheets[1]).Name = saveWorkBookParams.ReportName.Left(31).Trim();
            ((Worksheet)_excel.Sheets[2]).Visible = XlSheetVisibility.xlSheetHidden;
            ((Worksheet)_excel.Sheets[3]).Visible = XlSheetVisibility.xlSheetHidden;
            ((Worksheet)_excel.Sheets[4]).Visible = XlSheetVisibility.xlSheetHidden;


            SetDocCustomDocumentProperties(saveWorkBookParams);


            LegacyReportsStaticFunctions.PrintSheetAsBlackAndWhite(_excel.ActiveWorkbook, saveWorkBookParams.InBlackAndWhite);

            // An empty index is passed on to the workpaper insertion.
            bool savingWorkBook = SavingWorkBook(saveWorkBookParams.ReportName, string.Empty);

            functionReturnValue = savingWorkBook;

            return functionReturnValue;
        }

		/// <summary>
		/// Writes the header, applies the title colours, writes the entry rows, then fixes the
		/// layout. PopulateData must run before RealLastCell so the last-cell lookup sees the data
		/// rows.
		/// </summary>
		private void SetSelected(TrialBalanceGuid trialBalanceGuid, int journalEntryTypeId)
		{
            try
			{
				SetHeader(journalEntryTypeId, trialBalanceGuid);

                _sheet.ColorMyTitle("B10:I11", "B1:I10");
                _sheet.SetBaseRow(BaseRow);

                PopulateData(trialBalanceGuid, journalEntryTypeId);

                _sheet.HideSheet();
                AutoFitSheet();

                ((Range)_excel.Columns[2, Type.Missing]).Select();
                ((Range)_excel.Selection).EntireColumn.Hidden = true;

                // When a last cell is found, the debit column from row 12 down to that cell's row
                // loses any fill colour, and the cursor ends on A1.
                Range range = LegacyReportsStaticFunctions.RealLastCell((Worksheet)_excel.ActiveSheet);

                if (range != null)
                {
                    _excel[(Range)_excel.Cells[12, 8], (Range)_excel.Cells[range.Row, 8]].Select();
                    ((Range)_excel.Selection).Interior.SetColorIndexSafely(Constants.xlNone);
                    LegacyReportsStaticFunctions.DisplayWorkpaperInfo(3);
                    ((Range)_excel.Cells[1, 1]).Select();
                }

            }
			catch (Exception exception)

			{
				throw;
			}
		}

        /// <summary>
        /// Protects the workbook, asks Insert_Workpaper for a target file name and saves there. An
        /// empty name makes the method return false, and no save is attempted. The active window is
        /// closed in both cases.
        /// </summary>
        private bool SavingWorkBook(string nameRenamed, string index)
		{
			bool functionReturnValue;
			try
			{
				functionReturnValue = true;

				var pathName = GlobalPaths.AppPath + "\\" + FileName;

                ((_Workbook)_excel.ActiveWorkbook).Protect("NoSystem");

				// Any leftover AOTemp.xls in the application folder is removed before saving.
				if (_fileSystem.Exists(pathName))
				{
				    _fileSystem.Delete(pathName);
				}

				string strExcelFileName = LegacyReportsStaticFunctions.Insert_Workpaper(
					nameRenamed, index, string.Empty, "Report", 13, (string)_binder.BinderGuid);

				if (strExcelFileName.Length > 0)
				{
					var version = _excel.Version;
					decimal versionNumeric;
					var versionParsed = decimal.TryParse(version, NumberStyles.Number, CultureInfo.InvariantCulture, out versionNumeric);
					// If the version string cannot be parsed, an exception is thrown instead of
					// guessing a save format.
					if (!versionParsed)
					{
						throw new Exception("Could not determine Excel version");
					}
					// Version strings above 11 get an explicit xlExcel8 format so the file keeps
					// the older binary format; earlier versions save with their default format.
					// The parse uses the invariant culture, so a dotted version like "16.0" parses
					// regardless of the machine's decimal separator.
					if (versionNumeric > 11)
					{
						((_Workbook)_excel.ActiveWorkbook).SaveAs(strExcelFileName, XlFileFormat.xlExcel8);
					}
					else
					{
                        ((_Workbook)_excel.ActiveWorkbook).SaveAs(strExcelFileName);
                    }
				}
				else
				{
					functionReturnValue = false;
				}

                _excel.ActiveWindow.Close();


                GlobalFunctions.CallDoEvents();

			}
			catch (Exception exception)

			{
				throw;
			}
			return functionReturnValue;
		}

        /// <summary>
        /// Removes every existing custom property, then adds four new ones. The loop counts down
        /// from Count to 1 because each Delete shifts the later items down; counting up would skip
        /// every other property.
        /// </summary>
        private void SetDocCustomDocumentProperties(SaveWorkBookParams saveWorkBookParams)
        {
            try
            {
                DocumentProperties documentProperties = (DocumentProperties)_excel.ActiveWorkbook.CustomDocumentProperties;

                for (int i = Convert.ToInt32(((DocumentProperties)_excel.ActiveWorkbook.CustomDocumentProperties).Count); i >= 1; i--)
                {
                    ((DocumentProperties)_excel.ActiveWorkbook.CustomDocumentProperties)[i].Delete();
                }

                documentProperties.Add("Workpaper Type", false, MsoDocProperties.msoPropertyTypeString, "WAOLS");
                documentProperties.Add("WAOLS", false, MsoDocProperties.msoPropertyTypeString, saveWorkBookParams.WriteupJournalEntryTypeId);
                documentProperties.Add("Version", false, MsoDocProperties.msoPropertyTypeNumber, 40);
                // The TBGUID value comes from the binder's trial balance for this report, read
                // through IHostWorkpaperEntity.
                documentProperties.Add("TBGUID", false, MsoDocProperties.msoPropertyTypeString, ((IHostWorkpaperEntity)_binder.GetTrialBalance(saveWorkBookParams.TrialBalanceGuid)).AlternateWorkpaperGuid.ToString());
            }
            catch (Exception exception)

            {
                throw;
            }
        }


		private void AutoFitSheet()

		{
			try
			{
                Range c2 = (Range)_excel.Columns[2, Type.Missing];
                c2.EntireColumn.ColumnWidth = 0;

				Range c3 = (Range)_excel.Columns[3, Type.Missing];
				c3.EntireColumn.ColumnWidth = 15;

                Range c4 = (Range)_excel.Columns[4, Type.Missing];
                c4.EntireColumn.ColumnWidth = 15;

                Range c5 = (Range)_excel.Columns[5, Type.Missing];
                c5.EntireColumn.AutoFit();

				Range c6 = (Range)_excel.Columns[6, Type.Missing];
				c6.EntireColumn.AutoFit();

				if (GaldalinConvert.ToDouble(c6.ColumnWidth) <= 15)
				{
                    Range c6b = (Range)_excel.Columns[6, Type.Missing];
                    c6b.ColumnWidth = 15;
				}

                Range c7 = (Range)_excel.Columns[7, Type.Missing];
				c7.EntireColumn.AutoFit();


				if (GaldalinConvert.ToDouble(c7.ColumnWidth) <= 15)
				{
                    Range c7b = (Range)_excel.Columns[7, Type.Missing];
					c7b.ColumnWidth = 15;
				}

				Range c8 = (Range)_excel.Columns[9, Type.Missing];
				c8.EntireColumn.AutoFit();

				if (GaldalinConvert.ToDouble(c8.ColumnWidth) <= 15)
				{
					Range c8b = (Range)_excel.Columns[9, Type.Missing];
					c8b.ColumnWidth = 15;
				}

				Range c9 = (Range)_excel.Columns[8, Type.Missing];
				c9.EntireColumn.AutoFit();

				if (GaldalinConvert.ToDouble(c9.ColumnWidth) <= 15)
				{
                    Range c9b = (Range)_excel.Columns[8, Type.Missing];
					c9b.ColumnWidth = 15;
				}


                ((Range)_excel["D11:F11", Type.Missing]).Select();
                ((Range)_excel["D:D", Type.Missing]).Select();
                ((Range)_excel["I:I", Type.Missing]).Select();

                ((Range)_excel.Selection).NumberFormat = Localizer.IsFrenchCanada ? @"_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@" : @"#,##0.00_);[Red](#,##0.00)";


                ((Range)_excel["H:H", Type.Missing]).Select();

                ((Range)_excel.Selection).NumberFormat = Localizer.IsFrenchCanada ? @"_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@" : @"#,##0.00_);[Red](#,##0.00)";
            }
			catch (Exception exception)

			{
				throw;
			}
		}

		/// <summary>
		/// Writes the eight column titles into the given row, starting with "Sequence" in column B.
		/// </summary>
		private void SetTitle(int row)
		{
			try
			{
				((Range)_excel.Cells[row, 2]).Value2 = "Sequence";
				((Range)_excel.Cells[row, DateColumnIndex]).Value2 = "Date";
				((Range)_excel.Cells[row, RefColumnIndex]).Value2 = "Ref";
				((Range)_excel.Cells[row, TransactionColumnIndex]).Value2 = "Transaction";
				((Range)_excel.Cells[row, AccountColumnIndex]).Value2 = "Account";
				((Range)_excel.Cells[row, DescriptionColumnIndex]).Value2 = "Description";
				((Range)_excel.Cells[row, DebitColumnIndex]).Value2 = "Debit";
				((Range)_excel.Cells[row, CreditColumnIndex]).Value2 = "Credit";
			}
			catch (Exception exception)

			{
				throw;
			}
		}

        private void SetRow9(string trialBalanceGuidCellText)
        {
            try
            {
                ((Range)_excel.Cells[9, 1]).Value2 = trialBalanceGuidCellText;
            }
            catch (Exception exception)

            {
                throw;
            }
        }

        /// <summary>
        /// Column A of row 10 gets the workbook type text joined to the type id, so type 7 gives
        /// "JAOLS-7". Row 10 also gets the titles, and J10 gets the end-of-line marker.
        /// </summary>
        private void SetRow10(int writeupJournalEntryTypeId)
        {
            try
            {
                var value = writeupJournalEntryTypeId.ToString();

                ((Range)_excel.Cells[10, 1]).Value2 = WorkbookTypeText + "-" + value;

                SetTitle(BaseRow - 1);
                ((Range)_excel.Cells[10, 10]).Value2 = EndOfLineCellValue;
            }
            catch (Exception exception)

            {
                throw;
            }
        }

        /// <summary>
        /// Row 11 repeats the titles and stores the starting value -2 in column A.
        /// </summary>
        private void SetRow11()
        {
            try
            {
                ((Range)_excel.Cells[BaseRow, 1]).Value2 = StartingCellValue;

                SetTitle(BaseRow);
            }
            catch (Exception exception)

            {
                throw;
            }
        }

        private void SetRow12()
        {
            try
            {
                ((Range)_excel.Cells[12, 1]).Value2 = StartingCellValue;
            }
            catch (Exception exception)

            {
                throw;
            }
        }


        /// <summary>
        /// Sets font size 9 on every cell before writing, so all later content uses it. Rows 9 to
        /// 12 are then written in order, with row 9 holding "TBGuid" followed by the trial balance
        /// guid.
        /// </summary>
        private void SetHeader(int writeupJournalTypeId, TrialBalanceGuid trialBalanceGuid)
		{
			try
			{
                ((Range)_excel.Cells).Select();
                ((Range) _excel.Selection).Font.Size = ContentFontSize;

                string trialBalanceGuidCellText = "TBGuid" + (string)trialBalanceGuid;
                SetRow9(trialBalanceGuidCellText);

                SetRow10(writeupJournalTypeId);

                SetRow11();

                SetRow12();
            }
			catch (Exception exception)

			{
				throw;
			}
		}

		/// <summary>
		/// Column A holds the entry id. Column B holds a reference built from the date, workpaper
		/// reference, account number and amount, concatenated with no separators.
		/// </summary>
		private void SetRow(int row, IWriteUpJournalEntryEntity writeupJournalEntryEntity)
		{
			try
			{
				var reference = $"{writeupJournalEntryEntity.TransactionDate}{writeupJournalEntryEntity.WorkpaperReference}{writeupJournalEntryEntity.Account.AccountCharNo}{writeupJournalEntryEntity.Amount}";

                var sequenceCell = (Range)_excel.Cells[row, 1];
                sequenceCell.Value2 = writeupJournalEntryEntity.Id;
                ((Range)_excel.Cells[row, 2]).Value2 = reference;
				((Range)_excel.Cells[row, DateColumnIndex]).Value2 = writeupJournalEntryEntity.TransactionDate;
				((Range)_excel.Cells[row, DateColumnIndex]).NumberFormat = _shortDateFormat;
				((Range)_excel.Cells[row, RefColumnIndex]).Value2 = writeupJournalEntryEntity.JournalEntryCharNo;
				((Range)_excel.Cells[row, TransactionColumnIndex]).Value2 = writeupJournalEntryEntity.Description;
				((Range)_excel.Cells[row, AccountColumnIndex]).Value2 = writeupJournalEntryEntity.Account.AccountCharNo;
				((Range)_excel.Cells[row, DescriptionColumnIndex]).Value2 = writeupJournalEntryEntity.Account.Description;

				// A positive amount goes to Debit. Zero and negative amounts go to Credit with the
				// sign flipped: -125.50 is written as 125.50 in column I, and 0 is written as 0 in
				// Credit.
				if (writeupJournalEntryEntity.Amount > 0)
				{
					((Range)_excel.Cells[row, DebitColumnIndex]).Value2 = writeupJournalEntryEntity.Amount;
				}
				else
				{
					((Range)_excel.Cells[row, CreditColumnIndex]).Value2 = (-1) * writeupJournalEntryEntity.Amount;
				}
			}
			catch (Exception exception)

			{
				throw;
			}
		}

		/// <summary>
		/// Writes one row per entry from row 13 downward. After the loop, row is the first row past
		/// the data, and that row becomes the totals row. Example: three entries fill rows 13 to
		/// 15, the totals go in row 16 and "-4" goes in A17. With no entries, the totals row is 13
		/// and its label is empty.
		/// </summary>
		private void PopulateData(
			TrialBalanceGuid trialBalanceGuid,
			int journalEntryTypeId)
		{

			try
			{
				var journalTypeElementList = string.Empty;
				_excel.ScreenUpdating = false;
                var writeupJournals = _queries.WriteUpJournalEntryEntities(trialBalanceGuid, journalEntryTypeId);

                var row = 13;
				if (writeupJournals.Any())
                {
                    foreach (var writeupJournalEntry in writeupJournals)
                    {
                        // The label is overwritten on every pass, so the totals row carries the
                        // journal type abbreviation of the last entry.
                        journalTypeElementList = writeupJournalEntry.JournalType.Abbreviation + " Journal Totals";
                        SetRow(row, writeupJournalEntry);
                        row++;
                    }
                }


                ((Range)_excel.Cells[row, 2]).Value2 = journalTypeElementList;

				var workSheetMod = _factory();

				// Subtotals run from row 13 down to the totals row, with column 9 passed as credit
				// and column 8 as debit.
				workSheetMod.OutSubTotal(BaseRow + 2, row, CreditColumnIndex, DebitColumnIndex);

                ((Range)_excel.Cells[row, 3]).Value2 = journalTypeElementList;
                ((Range)_excel.Cells[row, 3]).Font.SetBoldSafely(true);

				((Range)_excel.Cells[row + 1, 1]).Value2 = "-4";
            }
			catch (Exception exception)

			{
				throw;
			}
		}

    }
}
