/*
 * Builds the ordered list of header columns for the pivot and cube sheets from a column view, and
 * works out cell values for those columns. SetHeaderCollectionFromDBTB walks the view's columns
 * and calls GetCollectionForFormulaVal, which recurses through SUM and DIF operands so that
 * operand headers are added before the column built from them. It then reorders the result into
 * view order, hiding anything left over. The value helpers read pivot fields or query group
 * balances, adding operand pairs looked up through the matrix sheet 4 dictionary. The remaining
 * helpers copy subgroup fields and build sum formula text.
 */
using System.Collections.Specialized;
using Excel = Microsoft.Office.Interop.Excel;
using System;
using System.Data;
using Microsoft.VisualBasic;
using UpgradeHelpers.VB6.Utils;
using DAL = Galdalin.TrialBalance.DAL;
using BL = Galdalin.TrialBalance.BL;
using Galdalin.CommonLibrary;
namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedSubgroupReport : LegacyReport
	{
		/// <summary>
		/// Replaces HeaderCollection with the sorted, Excel-ready header list for the current
		/// column view; myWPType does not affect the result.
		/// </summary>
		void SetHeaderCollectionFromDBTB(int myWPType)
		{
			UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rsPivot = null;
			int iColIndex = 0;
			CellInfo oCellInfo = null;
			OrderedDictionary oSortHeaders = new OrderedDictionary();
			bool bExist = false;
			try
			{
				HeaderCollection = new OrderedDictionary();

				iColIndex = 5; //Column E is start in pivot and cube sheet
				// Each row of the view names one column UID; the recordset is walked twice, once
				// to build headers and once to order them.
				rsPivot = LegacyReportsGlobalVariables.gConnectionObject.GetViewColumnByViewID(LegacyReportsGlobalVariables.gTrialBalanceIntID, iColumnViewID);
				// Add Account and Description headers
				oCellInfo = new CellInfo();
				oCellInfo.Column = iColIndex;
				oCellInfo.Name = "Account";
				oCellInfo.Abbrev = "Account";
				// GUID keys only keep entries unique; entries are read back by position, so
				// insertion order is what matters.
				HeaderCollection.Add(System.Guid.NewGuid().ToString(), oCellInfo);
				iColIndex++;
				oCellInfo = new CellInfo();
				oCellInfo.Column = iColIndex;
				oCellInfo.Name = "Description";
				oCellInfo.Abbrev = "Account";
				HeaderCollection.Add(System.Guid.NewGuid().ToString(), oCellInfo);
				iColIndex++;

				while (!(rsPivot.EOF))
				{
					// An unknown UID returns null, so the collection built so far is kept rather
					// than lost.
					HeaderCollection = GetCollectionForFormulaVal(Convert.ToInt32(rsPivot["UID"]), HeaderCollection, ref iColIndex) ?? HeaderCollection;
					rsPivot.MoveNext();
				}
				// Rewinds for the second pass; an empty recordset has both BOF and EOF set and is
				// left alone.
				if (rsPivot.EOF && !(rsPivot.BOF))
				{
					rsPivot.MoveFirst();
				}
				// Account and Description always lead the sorted list.
				oSortHeaders.Add(System.Guid.NewGuid().ToString(), (CellInfo)HeaderCollection[0]);
				oSortHeaders.Add(System.Guid.NewGuid().ToString(), (CellInfo)HeaderCollection[1]);
				while (!(rsPivot.EOF))
				{

					// i is 1-based and starts at 3 to skip Account and Description, so
					// HeaderCollection[i - 1] is the current entry.
					for (var i = 3; i <= HeaderCollection.Count; i++)
					{
						if (((CellInfo)HeaderCollection[i - 1]).Name.Trim().IndexOf("ID") >= 0)
						{
							// Conversion.Str puts a leading space before a non-negative number, so
							// UID 42 becomes " 42" and Trim turns it into "42" to match "ID-42". A
							// match takes that header and the two entries after it as one group.
							if (((CellInfo)HeaderCollection[i - 1]).Name.Trim() == "ID-" + Conversion.Str(rsPivot["UID"]).Trim())
							{
								oSortHeaders.Add(Guid.NewGuid().ToString(), (CellInfo)HeaderCollection[i - 1]);
								oSortHeaders.Add(Guid.NewGuid().ToString(), (CellInfo)HeaderCollection[i]);
								oSortHeaders.Add(Guid.NewGuid().ToString(), (CellInfo)HeaderCollection[i + 1]);
								break;
							}
						}
						else
						{
							if (((CellInfo)HeaderCollection[i - 1]).Name.Trim() == Conversion.Str(rsPivot["UID"]).Trim())
							{
								oSortHeaders.Add(Guid.NewGuid().ToString(), (CellInfo)HeaderCollection[i - 1]);
								break;
							}
						}
					}
					rsPivot.MoveNext();
				}
				bExist = false;
				// Any header not placed by view order is appended after the ordered ones, keeps
				// its original relative order and is marked hidden.
				for (var i = 1; i <= HeaderCollection.Count; i++)
				{
					for (var j = 1; j <= oSortHeaders.Count; j++)
					{
						if (((CellInfo)HeaderCollection[i - 1]).Name.Trim() == Convert.ToString(((CellInfo)oSortHeaders[j - 1]).Name).Trim())
						{
							bExist = true;
							break;
						}
					}
					if (!bExist)
					{
						((CellInfo)HeaderCollection[i - 1]).bHidden = true;
						oSortHeaders.Add(Guid.NewGuid().ToString(), (CellInfo)HeaderCollection[i - 1]);
					}
					bExist = false;
				}
				HeaderCollection = oSortHeaders;
				rsPivot.Close();
				rsPivot = null;
				oCellInfo = null;
				oSortHeaders = null;
			}
			catch (Exception excep)
			{
				CommonLibrary.Tracing.GaldalinTrace.WriteException(excep);
			}
		}




		/// <summary>
		/// Adds headers for one column to oHeadercollection, advancing iColumn past each column
		/// used, and returns the collection, or null when the UID is not found. Operand columns are
		/// placed first, so a formula column always sits to the right of at least its first
		/// operand.
		/// </summary>
		OrderedDictionary GetCollectionForFormulaVal(int ColumnUID, OrderedDictionary oHeadercollection, ref int iColumn)
		{
			//let us first retrieve the column information - first we need to find out if this is a sum or difference, if so we call the routine recursively to aggregate the sub totals
			OrderedDictionary oReturnCollection = null;
			string sAggregateKey = "";
			int iDisplayCount = 0;
			CellInfo oCell = null;
			String sTbl = "Columns";
			// Looks the column up by primary key; g_oColumnsRS is passed by reference and shared
			// with GetColumnFormula.
			DAL.TBSearchResult objTBColumn = g_GlobalTBSearch.Search(ref g_oColumnsRS, sTbl, "PrimaryKey", ColumnUID, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
			if (objTBColumn != null)
			{
				// Only SUM or DIF formulas on columns that are not type 6 are expanded; a type 6
				// column with such a formula is added as a plain column below.
				if (((objTBColumn.Formula.IndexOf("SUM") >= 0) || (objTBColumn.Formula.IndexOf("DIF") >= 0)) && (objTBColumn.Type != 6))
				{
					if (objTBColumn.Formula.Length > 0)
					{
						// One pass per formula parameter, each resolved recursively, so nested
						// sums expand depth first.
						int iChildrenCount = LegacyReportsStaticFunctions.MaxFormulaPara(objTBColumn.Formula);
						iDisplayCount = 1;

						for (; iDisplayCount <= iChildrenCount; iDisplayCount++)
						{
							sAggregateKey = BL.TBLink.FormulaHelper.GetParameterAsInt(objTBColumn.Formula, iDisplayCount).ToString();
							oReturnCollection = GetCollectionForFormulaVal(GaldalinConvert.ToInt32(sAggregateKey), oHeadercollection, ref iColumn);
							if (objTBColumn.Type == 2 || objTBColumn.Type == 4)
							{
								// Type 2 and 4 formula columns take their place after the first
								// operand, and later passes find them present and skip them. With
								// two plain type 2 operands and iColumn at 7, operand one takes 7,
								// this column 8 and operand two 9, and iColumn ends at 11 because
								// it also advances after the second operand.
								if (!(LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, ColumnUID.ToString()) > 0))
								{
									oCell = new CellInfo();
									oCell.Column = iColumn;
									oCell.Name = objTBColumn.UID.ToString();
									oCell.ColumnType = objTBColumn.Type;
									oCell.Abbrev = objTBColumn.Abbrev;
									oCell.Formula = objTBColumn.Formula;
									oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), oCell);
								}
							}
							else if (objTBColumn.Type == 3)
							{
								oHeadercollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(oHeadercollection, ref iColumn);
							}
							// Advances once per operand, even when nothing new was added in this
							// pass.
							iColumn = iColumn + 1;
						}
					}
				}
				else
				{
					// A column already listed adds nothing and leaves iColumn unchanged.
					iDisplayCount = LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, objTBColumn.UID.ToString());
					if (!(iDisplayCount > 0))
					{
						if ((objTBColumn.Type == 2 || objTBColumn.Type == 5) || objTBColumn.Type == 6)
						{
							oCell = new CellInfo();
							oCell.Column = iColumn;
							oCell.Name = objTBColumn.UID.ToString();
							oCell.ColumnType = objTBColumn.Type;
							oCell.Abbrev = objTBColumn.Abbrev;
							oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), oCell);
						}
						else if (objTBColumn.Type == 3)
						{
							// The journal entry helper supplies the new header; its last entry is
							// then retyped and renamed to this column's UID so later lookups by
							// UID find it.
							oHeadercollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(oHeadercollection, ref iColumn);
							((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).ColumnType = objTBColumn.Type;
							((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).Name = objTBColumn.UID.ToString();
						}
						iColumn = iColumn + 1;
					}
				}
				objTBColumn = null;
				return oHeadercollection;
			}
			else
			{
				// An unknown UID gives null. The caller then keeps the collection it is
				// building.
				return null;
			}
		}

		/// <summary>
		/// Cells[3, 6] on the fourth worksheet (1-based) is cell F3.
		/// </summary>
		public void SetDateFormat(Excel._Application myApp)
		{
			((Excel.Range)((Excel.Worksheet)myApp.Sheets[4]).Cells[3, 6]).NumberFormat = m_sDateFormat;
		}

		/// <summary>
		/// Returns 0 when the read fails; only COM errors also show a message box.
		/// </summary>
		double TBMatrix(UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rsPivot, int iCurrentHeader)
		{
			double dValue = 0;

			try
			{
				dValue = GetTBMatrixValue(rsPivot, iCurrentHeader);
			}
			catch (Exception excep)
			{
				CommonLibrary.Tracing.GaldalinTrace.WriteException(excep);

				System.Runtime.InteropServices.COMException ex = (System.Runtime.InteropServices.COMException)(excep as System.Runtime.InteropServices.COMException);
				if (ex != null)
				{
					CommonLibrary.AppMessageBox.ShowError(Reflector.GetFunctionName(true), excep);
				}
			}
			return dValue;
		}

		/// <summary>
		/// For type 2 with operands, the result is the first operand (still type 2, with its own
		/// operands looked up from the matrix sheet 4 dictionary) plus the second operand read
		/// directly. Otherwise the value is read straight from the pivot. Recursion stops when both
		/// operands are 0.
		/// </summary>
		public double CalculateTbMatrix(UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rsPivot, int iType, int iCurrentHeader, int iFirstSumHeader, int iSecondSumHeader)
		{
			double calTbMatrix = 0;
			int nFirstSumHeader = 0;
			int nSecondSumHeader = 0;
			try
			{
				if (iType == 2 && (iFirstSumHeader != 0 || iSecondSumHeader != 0))
				{
					nFirstSumHeader = GetMatrixSheet4FirstSum(iFirstSumHeader);
					nSecondSumHeader = GetMatrixSheet4SecondSum(iFirstSumHeader);
					calTbMatrix = CalculateTbMatrix(rsPivot, iType, iFirstSumHeader, nFirstSumHeader, nSecondSumHeader) + CalculateTbMatrix(rsPivot, 0, iSecondSumHeader, 0, 0);
				}
				else
				{
					calTbMatrix = GetTBMatrixValue(rsPivot, iCurrentHeader);
				}
			}
			catch (Exception excep)
			{
				CommonLibrary.Tracing.GaldalinTrace.WriteException(excep);
				throw;
			}
			return calTbMatrix;
		}
		double GetTBMatrixValue(UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rsPivot, int iCurrentHeader)
		{
			double dValue = 0;
			try
			{
				// Pivot fields are named by column number, so header 12 reads field "12". A DBNull
				// or missing field throws and gives 0.
				dValue = Convert.ToDouble(rsPivot[iCurrentHeader.ToString()]);
			}
			catch (Exception excep)
			{
				CommonLibrary.Tracing.GaldalinTrace.WriteException(excep);
			}
			return dValue;
		}

		/// <summary>
		/// Returns the formula only for type 2 columns; other types, unknown columns, null formulas
		/// and errors all give an empty string.
		/// </summary>
		public string GetColumnFormula(int iCurrentHeader)
		{
			string sReturnVal = string.Empty;
			try
			{
				DAL.TBSearchResult objTBColumn = null;
				string columnFormula = string.Empty;

				String sTbl = "Columns";
				objTBColumn = g_GlobalTBSearch.Search(ref g_oColumnsRS, sTbl, "PrimaryKey", iCurrentHeader, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
				if (objTBColumn != null)
				{
					if (objTBColumn.Type == 2)
					{
						if (objTBColumn.Formula != null)
						{
							columnFormula = objTBColumn.Formula;
						}
					}
				}
				sReturnVal = columnFormula;

			}
			catch (Exception excep)
			{
				CommonLibrary.Tracing.GaldalinTrace.WriteException(excep);
				CommonLibrary.AppMessageBox.ShowError(Reflector.GetFunctionName(true), excep);
			}
			return sReturnVal;
		}
		/// <summary>
		/// Returns 0 when the matrix sheet 4 dictionary has not been set up. A header not in it has
		/// no operands and is queried directly.
		/// </summary>
		double CalculateTAG(int iCurrentHeader)
		{
			double dValue = 0;

			try
			{
				int iFirstSumHeader = 0;
				int iSecondSumHeader = 0;
				//We use this routine to calculate TAG values only for sums and differences
				if (g_oMatrixSheet4Dictionary == null)
				{
					return dValue;
				}
				if (g_oMatrixSheet4Dictionary.Contains(iCurrentHeader))
				{
					iFirstSumHeader = GetMatrixSheet4FirstSum(iCurrentHeader);
					iSecondSumHeader = GetMatrixSheet4SecondSum(iCurrentHeader);
				}
				dValue = CalcTAGFormula(iCurrentHeader, iFirstSumHeader, iSecondSumHeader);
			}
			catch (Exception excep)
			{
				CommonLibrary.Tracing.GaldalinTrace.WriteException(excep);
				CommonLibrary.AppMessageBox.ShowError(Reflector.GetFunctionName(true), excep);
				dValue = 0;
			}
			return dValue;
		}

		/// <summary>
		/// Both operands are summed, whether the column is a SUM or a DIF, and each one's own
		/// operands come from the matrix sheet 4 dictionary.
		/// </summary>
		double CalcTAGFormula(int iCurrentHeader, int iFirstSumHeader, int iSecondSumHeader)
		{
			double dValue = 0;

			try
			{
				int nFirstSumHeader = 0;
				int nSecondSumHeader = 0;

				// With no operands the value comes straight from the database. Otherwise it is the
				// first operand plus the second operand, each resolved recursively.
				if (iFirstSumHeader == 0 && iSecondSumHeader == 0)
				{
					dValue = CalcTAGQueryValue(iCurrentHeader);
				}
				else
				{
					nFirstSumHeader = GetMatrixSheet4FirstSum(iFirstSumHeader);
					nSecondSumHeader = GetMatrixSheet4SecondSum(iFirstSumHeader);
					dValue = CalcTAGFormula(iFirstSumHeader, nFirstSumHeader, nSecondSumHeader) + CalcTAGFormula(iSecondSumHeader, GetMatrixSheet4FirstSum(iSecondSumHeader), GetMatrixSheet4SecondSum(iSecondSumHeader));
				}
			}
			catch (Exception excep)
			{
				CommonLibrary.Tracing.GaldalinTrace.WriteException(excep);
				throw;
			}
			return dValue;
		}
		/// <summary>
		/// Returns the Balance of the first row for this column, grouping and trial balance type,
		/// or 0 when there are no rows, the balance is DBNull or anything fails.
		/// </summary>
		double CalcTAGQueryValue(int nColumnID)
		{
			double dCalcTAGQueryValue = 0;
			try
			{
				if (nColumnID == 0)
				{
					return dCalcTAGQueryValue;
				}
				// When the trial balance type is numerically zero, column 1 is queried as column
				// 3.
				if (StringsHelper.ToDoubleSafe(mTbType) == 0)
				{
					if (nColumnID == 1)
					{
						nColumnID = 3;
					}
				}
				try
				{
					int iTbType;
					// A type such as "0.0" passes the zero check above but fails int parsing, so
					// it returns 0 without querying.
					if (!int.TryParse(mTbType, out iTbType))
					{
						return dCalcTAGQueryValue;
					}
					string strSQL = "EXEC " + "[dbo].[USP_TB_Bin_GetTotalGroupBalanceByColumnID]  " + "@i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + " ," + "@i_iTrialBalanceTypeIntID =" + iTbType.ToString() + " ," + "@i_iGroupingListIntID = " +
								GroupingID.ToString() + " ," +
								"@i_iColumnIntID = " + nColumnID.ToString();

					DataSet rsPivot = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCIForNesting(strSQL);
					// An empty result or a DBNull balance leaves the value at 0.
					if (rsPivot.Tables[0].Rows.Count > 0 && !Convert.IsDBNull(rsPivot.Tables[0].Rows[0]["Balance"]))
					{
						dCalcTAGQueryValue = Convert.ToDouble(rsPivot.Tables[0].Rows[0]["Balance"]);
					}
				}
				catch (Exception excep)
				{
					CommonLibrary.Tracing.GaldalinTrace.WriteException(excep);
				}

			}
			catch (Exception excep)
			{
				CommonLibrary.Tracing.GaldalinTrace.WriteException(excep);
			}

			return dCalcTAGQueryValue;
		}
		/// <summary>
		/// DBNull becomes an empty string, so callers never see DBNull.
		/// </summary>
		string GetStringFromRs(UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rsPivot, string sField)
		{
			string sReturnVal = (Convert.IsDBNull(rsPivot[sField])) ? string.Empty : Convert.ToString(rsPivot[sField]);
			return sReturnVal;
		}
		/// <summary>
		/// Copies the current row into tGrp; with no rows tGrp is left unchanged.
		/// </summary>
		void ReadReportSubGrpInfo(UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rsPivot, ref ReportSubGrp tGrp)
		{

			if (rsPivot.Tables[0].Rows.Count == 0)
			{
				return;
			}

			tGrp.sRootID1 = GetStringFromRs(rsPivot, "FirstLevelIndex");
			tGrp.sRootID2 = GetStringFromRs(rsPivot, "SecondLevelIndex");
			tGrp.sGrpUID = GetStringFromRs(rsPivot, "GroupingIntID");
			tGrp.sGrpName = GetStringFromRs(rsPivot, "GroupingName");
			tGrp.sGrpAccTypeName = GetStringFromRs(rsPivot, "AccountTypeName");
			tGrp.sGrpAC = GetStringFromRs(rsPivot, "GroupingAccountClassIntID");
			tGrp.sUID = GetStringFromRs(rsPivot, "SubGroupingIntID");
			tGrp.sSGrpName = GetStringFromRs(rsPivot, "SubGroupingName");
			// GroupLevel goes through double before Int16, so Convert.ToInt16 rounds a fractional
			// level and throws outside the Int16 range.
			tGrp.iGrpLevel = Convert.ToInt16(GaldalinConvert.ToDouble(GetStringFromRs(rsPivot, "GroupLevel")));
			tGrp.sAccClassUID = GetStringFromRs(rsPivot, "SubGroupingAccountClassIntID");
			tGrp.sAccClassName = GetStringFromRs(rsPivot, "SubGroupingAccountClassName");
			tGrp.sAccTypeName = GetStringFromRs(rsPivot, "SubGroupingAccoutType");
			tGrp.sAccTypeDesc = GetStringFromRs(rsPivot, "SubGroupingAccoutTypeDescription");

		}
		/// <summary>
		/// Appends the column marker and number to the given prefix, so "R3C12:R9" with lCurRow 12
		/// gives "=Sum(R3C12:R9C12)".
		/// </summary>
		string EncodeTotRowRange(string sRowTotGrp, int lCurRow)
		{
			string sReturnVal = "=Sum(" + sRowTotGrp + "C" + lCurRow.ToString().Trim() + ")";
			return sReturnVal;
		}
		/// <summary>
		/// Drops the last character of the accumulated text and makes it a formula, so "A1*B1*"
		/// gives "=A1*B1". Empty input gives an empty string; null is not treated as empty and
		/// throws at Length.
		/// </summary>
		string EncodeTotRowMultValue(string sSumRowAC)
		{
			string sReturnVal = string.Empty;

			string sMultVal = string.Empty;
			if (sSumRowAC == string.Empty)
			{
				return sReturnVal;
			}
			else
				return "=" + Strings.Left(sSumRowAC, sSumRowAC.Length - 1);
		}
	}
}
