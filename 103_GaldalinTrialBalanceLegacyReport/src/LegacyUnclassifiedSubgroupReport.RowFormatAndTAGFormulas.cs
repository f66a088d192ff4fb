/*
 * Builds the report's numeric header columns and formats and fills its summary rows on an Excel
 * worksheet. GetCollectionForFormulaVal turns a stored column record into header entries,
 * recursing through the column ids named in a SUM or DIF formula so that operand columns get
 * positions before the column that uses them, all numbered by the shared iColumn counter.
 * FillInRowFormat and FillInTotalAllGroup then walk HeaderCollection, skip Account and
 * Description, and pass variance, WpRef and numerically named columns to ProcessRowFormat, which
 * picks number format, alignment and borders from the column type. FillInNIRow hands each such
 * column to FillInNetIncomeRowExtracted instead. FillInTotalAllGroup also writes each cell, using
 * CalculateTAG to sum query values along the sum headers held in g_oMatrixSheet4Dictionary.
 * InsertOldRow moves a row, found by its code in column 1, to a target row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;

using Galdalin.TrialBalance.Infrastructure;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.UpgradeHelpers.VB6.DB;

using System.Runtime.CompilerServices;
using Galdalin.Common.UpgradeHelpers.WinAPI;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using System.Collections.Specialized;
using Galdalin.TrialBalance.BL;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
	{
		#region Private Methods
		/// <summary>
		/// Looks up ColumnUID in the Columns table, adds header entries for it to
		/// oHeadercollection, and returns the collection, or null when the lookup finds nothing.
		/// iColumn is the next free sheet column, and the calls advance it for the caller to read
		/// back. For a SUM or DIF column the operands are added first by recursion, then the column
		/// itself. Entries are keyed by Conversion.Str of the position, which puts a leading space
		/// before a non-negative number, so position 5 is stored under " 5".
		/// </summary>
		private OrderedDictionary GetCollectionForFormulaVal(int ColumnUID, OrderedDictionary oHeadercollection, ref int iColumn)
		{
			try
			{
				OrderedDictionary functionReturnValue = null;
				string sTemp = string.Empty;
				int i = 0;
				CellInfo cellObject = null;
				string sTableName = "Columns";
                TBSearchResult curResult = null;
				curResult = this.g_GlobalTBSearch.Search(ref g_oColumnsRS, sTableName,
                       "PrimaryKey", ColumnUID, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);


				// A missing column record returns null rather than the collection, so a recursive
				// call for an unknown operand only puts null in the caller's functionReturnValue
				// and leaves oHeadercollection unchanged.
				if (curResult == null)
				{
					return functionReturnValue;
				}
				else
				{
					// Any formula containing SUM or DIF text, which also matches PDIFF, is
					// expanded operand by operand unless the column is itself a Formula column.
					// Formula columns and columns without such text take the plain path below.
					if ((curResult.Formula.IndexOf("SUM") >= 0 || curResult.Formula.IndexOf("DIF") >= 0) && (curResult.Type != (int)Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.FormulaColumnType))
					{
						//Fix for ADO.net error
                        if (curResult.Formula.Length > 0)
						{
							// MaxFormulaPara gives the parameter count and GetParameterAsInt reads
							// parameters by 1-based index, so the loop runs from 1 to maxVal
							// inclusive.
							int maxVal = LegacyReportsStaticFunctions.MaxFormulaPara(curResult.Formula);
                            

							for (i = 1; i <= maxVal; i++)
							{
								sTemp = FormulaHelper.GetParameterAsInt(curResult.Formula, i).ToString();
								//Fix for ADO.net error
								functionReturnValue = GetCollectionForFormulaVal(GaldalinConvert.ToInt32(sTemp), oHeadercollection, ref iColumn);
								// Only Normal and Variance columns get their own entry here. Once
								// IsColumnInCollection reports the UID present, later iterations
								// skip the add, so the column lands at the position reached after
								// its first operand. Example: with iColumn at 5 and a SUM of new
								// Normal columns 3 and 4, column 3 takes 5, this column takes 6,
								// column 4 takes 7, and iColumn ends at 9.
								if ((curResult.Type == (int)Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.NormalColumnType) || (curResult.Type == (int)Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.VarianceColumnType))
								{
									//Same function used to verify insertion of column
									if (!(LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection,ColumnUID.ToString()) > 0))
									{
										//Fix for ADO.net error
										cellObject = new CellInfo();
										// Unlike the plain path, the Formula text is stored here.
										// ProcessRowFormat reads it to tell a PDIFF percentage
										// column from an amount column, and FillInTotalAllGroup
										// converts it into an Excel formula.
										cellObject.Column = iColumn;
                                        //Fix for ADO.net error
                                        cellObject.Name = curResult.UID.ToString();
										cellObject.ColumnType = curResult.Type;
										cellObject.Abbrev = curResult.Abbrev;
										cellObject.Formula = curResult.Formula;
										oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), cellObject);
									}

								}
								else if (curResult.Type == (int)Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.JeColumnType)
								{
									// A JE column is handed to SetHeaderCollectionForJE, which
									// gets iColumn by ref; its returned collection replaces the
									// local reference.
									oHeadercollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(oHeadercollection, ref iColumn);
								}

								// The counter moves on once per operand, whether or not this
								// iteration added an entry.
								iColumn = iColumn + 1;
							}
						}

					}
					else
					{
						//Same function used to verify insertion of column
						i = LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, curResult.UID.ToString());
						// The plain path adds an entry and advances iColumn only when the UID is
						// not yet in the collection, so a column that several formulas reference
						// keeps its first position.
						if (!(i > 0))
						{
							//Fix for ADO.net error
							if (!((curResult.Type != (int)Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.NormalColumnType) && (curResult.Type != (int)Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.WpRefColumnType)) || curResult.Type == (int)Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.FormulaColumnType)
							{
								// The negated test above holds for Normal and WpRef columns, and
								// the extra clause adds Formula columns. Each gets one entry at
								// iColumn, with no Formula text.
								cellObject = new CellInfo();
								cellObject.Column = iColumn;
								cellObject.Name = curResult.UID.ToString();

								cellObject.ColumnType = curResult.Type;
								cellObject.Abbrev = curResult.Abbrev;
								oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), cellObject);
							}
							else if (curResult.Type == (int)Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.JeColumnType)
							{
								// After the helper runs, the collection's last entry is stamped
								// with this column's type and its UID as its Name.
								oHeadercollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(oHeadercollection, ref iColumn);
								((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).ColumnType = curResult.Type;
								//Fix for ADO.net error
								((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).Name = curResult.UID.ToString();
							}

							// Advanced only when a column was handled on this path.
							iColumn = iColumn + 1;
						}
					}
					//Fix for ADO.net error
                    curResult = null;
					// Both paths return the same collection object, even when nothing was added.
					functionReturnValue = oHeadercollection;
					return functionReturnValue;
				}
				
			}
			catch (Exception)
			{
				throw;
			}
		}


		/// <summary>
		/// Applies m_sDateFormat as the number format of row 3, column 6 on the fourth sheet.
		/// Excel's Sheets and Cells collections are 1-based.
		/// </summary>
		public void SetDateFormat(Excel._Application myApp)
		{
			try
			{
                ((Excel.Range)((Excel.Worksheet)myApp.Sheets[4]).Cells[3, 6]).NumberFormat = this.m_sDateFormat;
			}
			catch (Exception)
			{
				throw;
			}
		}
       

		/// <summary>
		/// Formats row iRowEnd for the header columns without writing any values. Variance columns
		/// always get border code 0, which means no border. WpRef and numerically named columns get
		/// the nUnderline border code. Other columns are left untouched, and the method always
		/// returns null.
		/// </summary>
		private object FillInRowFormat(Microsoft.Office.Interop.Excel.Worksheet Sheet4, int iRowEnd, bool bApplyFormat, int nUnderline = 1)
		{
			try
			{
				int i = 0;
				int iColumn = 0;
				string sTemp = string.Empty;
				double varVal = 0;
				Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType coltype = Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.Undefined;
				for (i = 1; i <= this.HeaderCollection.Count; i++)
				{
					sTemp = ((CellInfo)HeaderCollection[i - 1]).Name;
					// Names are compared in upper case, so any casing of Account or Description is
					// skipped.
					if (sTemp.ToUpper() != "ACCOUNT" & sTemp.ToUpper() != "DESCRIPTION")
					{
						iColumn = ((CellInfo)HeaderCollection[i - 1]).Column;
						coltype = (Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType)((CellInfo)HeaderCollection[i - 1]).ColumnType;

						varVal = 0;
						if (coltype == Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.VarianceColumnType)
						{
							ProcessRowFormat(Sheet4, iRowEnd, ref iColumn, (CellInfo)HeaderCollection[i - 1], bApplyFormat, 0, Galdalin.TrialBalance.LegacyReports.Enums.FormatShowZeroOrBlank.ShowZero);
						}
						else if (coltype == Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.WpRefColumnType)
						{
							ProcessRowFormat(Sheet4, iRowEnd, ref iColumn, (CellInfo)HeaderCollection[i - 1], bApplyFormat, nUnderline, Galdalin.TrialBalance.LegacyReports.Enums.FormatShowZeroOrBlank.ShowZero);
						}
						else if (double.TryParse(sTemp, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out varVal))
						{
							// The numeric-name test identifies data columns, since the entries
							// built above store the column UID as their Name. The parsed value is
							// not used further.
							ProcessRowFormat(Sheet4, iRowEnd, ref iColumn, (CellInfo)HeaderCollection[i - 1], bApplyFormat, nUnderline, Galdalin.TrialBalance.LegacyReports.Enums.FormatShowZeroOrBlank.ShowZero);
						}
					}
				}
				return null;
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Calls FillInNetIncomeRowExtracted once per header column other than Account and
		/// Description, on row iRowEnd, passing the 1-based header position i and GroupingID.
		/// sTemp, sTemp1, sTemp2, oiCharNI, varVal and varValTotalAllGroup are declared outside the
		/// loop and passed by ref, so whatever the helper leaves in them carries over to the next
		/// column. varColumnValue starts at 0 for each column. Always returns null.
		/// </summary>
		private object FillInNIRow(Microsoft.Office.Interop.Excel.Worksheet Sheet4, int iRowEnd, bool bApplyFormat, int nUnderline = 1)
		{

			try
			{
				int i = 0;
				int iColumn = 0;
				string sTemp = string.Empty;
				string sTempCol = string.Empty;
				string sTemp1 = string.Empty;
				string sTemp2 = string.Empty;
				string oiCharNI = string.Empty;
				double varVal = 0;
				double varValTotalAllGroup = 0;
				Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType coltype = Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.Undefined;
				for (i = 1; i <= this.HeaderCollection.Count; i++)
				{
					sTempCol = ((CellInfo)HeaderCollection[i - 1]).Name;
					if (sTempCol.ToUpper() != "ACCOUNT" & sTempCol.ToUpper() != "DESCRIPTION")
					{
						iColumn = ((CellInfo)HeaderCollection[i - 1]).Column;
						coltype = (Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType)((CellInfo)HeaderCollection[i - 1]).ColumnType;

                        double varColumnValue = 0;
						//This function will fill the Net Income , change in retain earning and difference
                        FillInNetIncomeRowExtracted(Sheet4, bApplyFormat, nUnderline, coltype, ref iColumn, ref sTemp, sTempCol, ref sTemp1, ref sTemp2, ref oiCharNI, ref varVal, ref varValTotalAllGroup, iRowEnd, i, ref varColumnValue, GroupingID);
					}
				}
				return null;
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Formats one cell at (iRow, oHeaderCell.Column) by column type. nUnderline selects the
		/// border: 1 thin bottom, 2 double bottom, 3 thin top and bottom, 4 thin top; any other
		/// value adds none. The format strings use Excel's positive;negative;zero;text sections.
		/// Negatives show in red and in parentheses, and the _( ... _) padding lines positive
		/// figures up with bracketed negatives.
		/// </summary>
		protected override void ProcessRowFormat(Microsoft.Office.Interop.Excel.Worksheet sheet, int iRow, ref int iColumn, CellInfo oHeaderCell, bool bApplyFormat, int nUnderline = 0, Galdalin.TrialBalance.LegacyReports.Enums.FormatShowZeroOrBlank eShowZeroOrBlank = Galdalin.TrialBalance.LegacyReports.Enums.FormatShowZeroOrBlank.ShowZero)
		{
			try
			{
				string sTemp = oHeaderCell.Name;
				string sFormula = oHeaderCell.Formula;
				// iColumn is a ref parameter, so callers get back the position stored on the
				// header cell, not the value they passed in.
				iColumn = oHeaderCell.Column;
                int coltype = oHeaderCell.ColumnType;
				Microsoft.Office.Interop.Excel.Range CellCurrRange = null;
				double dVarVal = 0;
				CellCurrRange = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[iRow, iColumn];
				// Variance cells get only a number format, with no alignment or borders, whatever
				// nUnderline is.
				if (coltype == (int)Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.VarianceColumnType)
				{
					// PDIFF marks a percentage difference. Its format shows the value times 100
					// with a % sign, keeping the red bracketed negatives.
					if (!(sFormula.IndexOf( "PDIFF") < 0))
					{
						// IT IS DIFFERENCE IN %
						CellCurrRange.NumberFormat =  "_(* #,##0.00%_);[Red]_(* (#,##0.00%);_(0.00%_);@";
					}
					else
					{
						// IT IS DIFFERENCE IN AMOUNT
						if (Localizer.IsFrenchCanada)
						{
							// French Canada uses the four-section layout with padded zero and text
							// sections. Other cultures get a two-section format, in which zero
							// uses the positive section.
							CellCurrRange.NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
						}
						else
						{
							CellCurrRange.NumberFormat = "#,##0.00_);[Red](#,##0.00)";
						}
					}
				}
				else if (coltype == (int)Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.WpRefColumnType)
				{
					//For WPInd
					CellCurrRange.NumberFormat =  "@";
					// WpRef cells use text format "@", so the reference is shown as entered,
					// right-aligned like the figures beside it.
					CellCurrRange.HorizontalAlignment = Excel.Constants.xlRight;
					if (nUnderline == 1)
					{
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = Excel.XlBorderWeight.xlThin;
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].ColorIndex = Excel.Constants.xlAutomatic;

					}
					else if (nUnderline == 2)
					{
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlDouble;
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = Excel.XlBorderWeight.xlThick;
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].ColorIndex = Excel.Constants.xlAutomatic;
					}
					else if (nUnderline == 3)
					{
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeTop].Weight = Excel.XlBorderWeight.xlThin;
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeTop].ColorIndex = Excel.Constants.xlAutomatic;

						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = Excel.XlBorderWeight.xlThin;
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].ColorIndex = Excel.Constants.xlAutomatic;

					}
					else if (nUnderline == 4)
					{
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeTop].Weight = Excel.XlBorderWeight.xlThin;
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeTop].ColorIndex = Excel.Constants.xlAutomatic;
					}
					//For WPInd
				}
				// adjusted condition for 1865 - for french fix
				else if (double.TryParse(sTemp, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dVarVal))
				{
                    // A header whose Name parses as a number in the current culture is treated as
                    // an amount column. It gets the same two format choices as the variance amount
                    // case, plus right alignment and borders.
                    if (Localizer.IsFrenchCanada)
					{
						//for French as per 1865 fix
						CellCurrRange.NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
					}
					else
					{
						CellCurrRange.NumberFormat = "#,##0.00_);[Red](#,##0.00)";
					}
					CellCurrRange.HorizontalAlignment = Excel.Constants.xlRight;
					// Same border codes as the WpRef branch; code 2 draws a double line at thick
					// weight.
					if (nUnderline == 1)
					{
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = Excel.XlBorderWeight.xlThin;
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].ColorIndex = Excel.Constants.xlAutomatic;

					}
					else if (nUnderline == 2)
					{
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlDouble;
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = Excel.XlBorderWeight.xlThick;
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].ColorIndex = Excel.Constants.xlAutomatic;
					}
					else if (nUnderline == 3)
					{
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeTop].Weight = Excel.XlBorderWeight.xlThin;
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeTop].ColorIndex = Excel.Constants.xlAutomatic;

						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = Excel.XlLineStyle.xlContinuous;
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = Excel.XlBorderWeight.xlThin;
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].ColorIndex = Excel.Constants.xlAutomatic;

					}
					else if (nUnderline == 4)
					{
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = Excel.XlLineStyle.xlContinuous;
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeTop].Weight = Excel.XlBorderWeight.xlThin;
						CellCurrRange.Borders[Excel.XlBordersIndex.xlEdgeTop].ColorIndex = Excel.Constants.xlAutomatic;
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
		}


        //Function to move a row found in the Excel Sheet
        //@RowB : Row at which the found row is inserted
        private int InsertOldRow(Microsoft.Office.Interop.Excel.Worksheet Sheet4, ref int RowB, string sRowCode)
		{

			// Moves the row whose column 1 holds sRowCode so it sits at RowB, and returns
			// r.Rows.Count after a move. It returns 0 when the code is not found or the move
			// fails, and 1, without moving anything, when the row is already at RowB.
			try
			{
				int functionReturnValue = 0;
				int iInsertedRows = 0;
				Microsoft.Office.Interop.Excel.Range r = null;

				//Fix for logging not working
				try
				{
					// Fetching the row 
					r = LegacyReportsStaticFunctions.FindRowInColumn1(Sheet4, 1, sRowCode);
					// No matching row returns 0 and leaves RowB unchanged.
					if (r == null)
					{
						return functionReturnValue;
					}
					// if row is equal to the row picked to move down return
					if (r.Row == RowB)
					{
						return 1;
					}
					// Cut the row fetched from and move it to down
					r = (Microsoft.Office.Interop.Excel.Range)Sheet4.Rows[r.Row];

                    // The whole sheet row is cut, and Insert with xlDown places it at RowB,
                    // shifting the rows below down. RowB is then reassigned from r.Row, and the
                    // count is taken from r.Rows.Count, which is 1 for a single sheet row.
                    r.Cut();
                    ((Microsoft.Office.Interop.Excel.Range)Sheet4.Rows[RowB]).Insert(Microsoft.Office.Interop.Excel.XlDirection.xlDown);

					//Assigning values from picked to new row 
					RowB = r.Row;

					//set the rows inserted 
					iInsertedRows = r.Rows.Count;

				}
				catch (Exception oEx)
				{
					//in case of exception Log it 
					GaldalinTrace.WriteException(oEx);
				}

				// The inner catch traces errors and swallows them, so a failed move returns
				// whatever iInsertedRows held: 0 unless the failure came after it was set.
				functionReturnValue = iInsertedRows;
				return functionReturnValue;
			}
			catch (Exception)
			{
				throw;
			}
		}


        //This function will totalise all the header columns to display as TAG
		private object FillInTotalAllGroup(Microsoft.Office.Interop.Excel.Worksheet Sheet4, int iRowEnd, bool bApplyFormat, int nUnderline = 1)
		{
            

			// Formats row iRowEnd for each header column other than Account and Description, as
			// FillInRowFormat does, and also writes each cell. Variance columns get their stored
			// formula converted to an Excel formula for this row and column. WpRef cells are
			// cleared. Numerically named columns receive CalculateTAG of their UID. Always returns
			// null.
			try
			{
				int i = 0;
				int iColumn = 0;
                string sTemp = string.Empty;
                string sTempCol = string.Empty;
				double varVal = 0;
				Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType coltype = Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.Undefined;

				for (i = 1; i <= this.HeaderCollection.Count; i++)
				{
					sTempCol = ((CellInfo)HeaderCollection[i - 1]).Name;
					if (sTempCol.ToUpper() != "ACCOUNT" & sTempCol.ToUpper() != "DESCRIPTION")
					{
						iColumn = ((CellInfo)HeaderCollection[i - 1]).Column;
						coltype = (Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType)((CellInfo)HeaderCollection[i - 1]).ColumnType;
						varVal = 0;
						if (coltype == Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.VarianceColumnType)
						{
							// ProcessRowFormat runs first and resets iColumn from the header, so
							// the formula goes into the same cell that was just formatted.
							ProcessRowFormat(Sheet4, iRowEnd, ref iColumn, (CellInfo)HeaderCollection[i - 1], bApplyFormat, 0, Galdalin.TrialBalance.LegacyReports.Enums.FormatShowZeroOrBlank.ShowZero);
							// fetching the formula i.e.  PREVIOUSCOLUMN-ACCOUNTINGCOLUMN : Formula for first column set as this
							// we can directly apply this formula
							sTemp = ((CellInfo)HeaderCollection[i - 1]).Formula;
							((Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[iRowEnd, iColumn]).Formula = LegacyReportsStaticFunctions.EPFormulaToExcelFormula( iRowEnd,  iColumn, sTemp);
						}
						else if (coltype == Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.WpRefColumnType)
						{
							ProcessRowFormat(Sheet4, iRowEnd, ref iColumn, (CellInfo)HeaderCollection[i - 1], bApplyFormat, nUnderline, Galdalin.TrialBalance.LegacyReports.Enums.FormatShowZeroOrBlank.ShowZero);
							((Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[iRowEnd, iColumn]).Formula = string.Empty;
						}
						else if (double.TryParse(sTempCol, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out varVal))
						{
							// CalculateTAG returns a double, so the cell gets the total as a
							// constant, not as a live Excel formula. The value is 0 when the
							// matrix data is missing or the calculation fails.
							ProcessRowFormat(Sheet4, iRowEnd, ref iColumn, (CellInfo)HeaderCollection[i - 1], bApplyFormat, nUnderline, Galdalin.TrialBalance.LegacyReports.Enums.FormatShowZeroOrBlank.ShowZero);
							((Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[iRowEnd, iColumn]).Formula = CalculateTAG( GaldalinConvert.ToInt32(sTempCol));
						}
					}

				}



				return null;
			}
			catch (Exception)
			{
				throw;
			}
		}

        //This function will the formula in Matrix SHeet to evaluate the formula and display TAG value
		private double CalculateTAG(int iCurrentHeader)
		{
			double functionReturnValue = 0;

			// Resolves a header's TAG total. A null g_oMatrixSheet4Dictionary gives 0. A header
			// with an entry passes its two sum headers to CalcTAGFormula. Otherwise both stay 0,
			// so CalcTAGFormula reads the header's query value directly.
			try
			{
				int iFirstSumHeader = 0;
				int iSecondSumHeader = 0;
				//Fix for logging not working
				// if sheet does not have the data then return 0
				if ((g_oMatrixSheet4Dictionary == null))
				{
					return functionReturnValue;
				}
				//Check if current Header exists in the MatrixSheet4 dictionary
				if ((g_oMatrixSheet4Dictionary.Contains(iCurrentHeader)))
				{
					//If exists get the First and Second Sum headers for iCurrentHeader from dictionary
					iFirstSumHeader = GetMatrixSheet4FirstSum(iCurrentHeader);
					//If exists get the First and Second Sum headers for iCurrentHeader from dictionary
					iSecondSumHeader = GetMatrixSheet4SecondSum(iCurrentHeader);
				}
				//Calculate the TAG formula for First Sum and Second Sum headers
				functionReturnValue = CalcTAGFormula(iCurrentHeader, iFirstSumHeader, iSecondSumHeader);
			}
			catch (Exception oEx)
			{
				// Errors rethrown from anywhere in the CalcTAGFormula recursion land here and are
				// shown in an error box. One failing branch therefore makes the whole total 0
				// rather than a partial sum.
				GaldalinTrace.WriteException(oEx);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), oEx);
				functionReturnValue = 0;
			}
			return functionReturnValue;
		}
        //This function will evaluate the value from the MatrixSHeet
		private double CalcTAGFormula(int iCurrentHeader, int iFirstSumHeader, int iSecondSumHeader)
		{
			double functionReturnValue = 0;
			try
			{
				int iTempFirstSumHeader = 0;
				int iTempSecondSumHeader = 0;
				int iSecondTempFirstSumHeader = 0;
				int iSecondTempSecondSumHeader = 0;

				// The recursion stops only where both sum headers are 0. A header with just one of
				// them set is still split into two branches.
				if (iFirstSumHeader == 0 && iSecondSumHeader == 0)
				{
					functionReturnValue = CalcTAGQueryValue(iCurrentHeader);
				}
				else
				{
					// Each sum header's own operands are looked up before recursing, the same
					// lookup CalculateTAG does for the top header.
					iTempFirstSumHeader = GetMatrixSheet4FirstSum(iFirstSumHeader);
					//If exists get the First and Second Sum headers for iCurrentHeader from dictionary
					iTempSecondSumHeader = GetMatrixSheet4SecondSum(iFirstSumHeader);
					iSecondTempFirstSumHeader = GetMatrixSheet4FirstSum(iSecondSumHeader);
					iSecondTempSecondSumHeader = GetMatrixSheet4SecondSum(iSecondSumHeader);

					// Both the first-sum and the second-sum branches are resolved recursively
					// through their own matrix entries; a header without an entry is read straight
					// from the query value. For example, if header 7 sums 3 and 5, and 3 sums 1
					// and 2, the result is query(1) + query(2) + query(5). A cycle among sum
					// headers would recurse without end.
					functionReturnValue = CalcTAGFormula(iFirstSumHeader, iTempFirstSumHeader, iTempSecondSumHeader) + CalcTAGFormula(iSecondSumHeader, iSecondTempFirstSumHeader, iSecondTempSecondSumHeader);
				}
			}
			catch (Exception oEx)
			{
				// Every recursion level traces the exception and rethrows it, so one deep failure
				// is logged once per level before CalculateTAG handles it.
				GaldalinTrace.WriteException(oEx);
				throw;
			}
			return functionReturnValue;
		}

		#endregion
	}
}
