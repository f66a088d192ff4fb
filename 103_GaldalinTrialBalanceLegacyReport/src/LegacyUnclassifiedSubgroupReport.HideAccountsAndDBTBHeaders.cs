/*
 * Writes work-paper notes into a sheet column, hides or shows account group rows, and reorders the
 * report's column headers to follow a database view. PerformHideAccountFunction selects a sheet
 * and stores its right and bottom edges in the Sheet1Right and Sheet1Bottom fields. It then
 * rebuilds the shared HeaderCollection, through SetHeaderCollectionFromDBTB or
 * SetHeaderCollectionFromDBLS, before it walks the data rows. All methods work on the Excel
 * application and the trial balance ids held in LegacyReportsGlobalVariables. The two larger
 * methods log exceptions through GaldalinTrace instead of throwing them.
 */
namespace Galdalin.TrialBalance.LegacyReports
{
	#region Usings
		
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Linq;
	using System.Windows.Forms;
	using Microsoft.VisualBasic;
	using Microsoft.Office.Interop.Excel;
	using System.Collections.Specialized;
	using System.Runtime.InteropServices;
	using Galdalin.TrialBalance.DAL;
	using UpgradeHelpers.VB6.DB.ADO;
	using Galdalin.CommonLibrary.Tracing;
	
	#endregion
	#pragma warning disable
	public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
	{
		#region Methods

		private object WPRefColumnToExcel(int idColumn, int atX, int atY)
		{
			ADORecordSetHelper T001 = new ADORecordSetHelper(string.Empty);
			// Fetches one note per account for a single period mapping id in the current trial
			// balance, sorted by AccountCharNo.
			string myQstr = "SELECT   W.Note " + "FROM   Account AS A LEFT JOIN WorkPaperReferenceText AS W ON   (W.TrialBalanceIntID = A.TrialBalanceIntID " + " AND   W.AccountIntID = A.AccountIntID) " + "WHERE   W.BalanceTypePeriodMappingIntID = " + idColumn.ToString();
			myQstr = myQstr + " AND   A.TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString();
			myQstr = myQstr + " ORDER BY A.AccountCharNo ";
			T001 = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(myQstr);
			// Each record goes one row below the last in column atX, starting at row atY, so the
			// number of rows filled equals the number of records.
			while (!T001.EOF)
			{
				LegacyReportsGlobalVariables.oxlAPP.Cells[atY, atX].Value2 = T001["Note"];
				atY++;
				T001.MoveNext();
			}
			// The method always returns null; its only effect is the cell writes.
			return null;
		}
		private object PerformHideAccountFunction(bool bHide, int iSheet, int iType)
		{
			TBSearchResult kPrimaryKeyRS = null;

			try
			{
				int iXlRow = 0;
				string strSuggestedActionOld = string.Empty;
				string sCellValue = string.Empty;
				int iOldSearchField = 0;
				string sSearchValue = string.Empty;
				(LegacyReportsGlobalVariables.oxlAPP.Sheets[iSheet] as Worksheet).Select();
				// Sheet1Right is kept because HideAccounts uses it for every group row it checks.
				Sheet1Right = LegacyReportsStaticFunctions.EndOfCol(null);
				Sheet1Bottom = LegacyReportsStaticFunctions.EndOfRow2(null);
				// iType values 1 through 4 build headers from the trial balance view; any other
				// value uses SetHeaderCollectionFromDBLS.
				if (iType >= 1 && iType <= 4)
				{
					SetHeaderCollectionFromDBTB(iOldSearchField);
				}
				else
				{
					SetHeaderCollectionFromDBLS();
				}

				// Data rows start at row 13, and a sheet whose bottom row is 10 or less is not
				// changed.
				iXlRow = 13;
				object o = ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iXlRow, 1]).Value;
				strSuggestedActionOld = Convert.ToString(o);
				if (Sheet1Bottom > 10)
				{
					if (bHide)
					{
						// Column 1 is read at the top of each pass, so the row holding "-4" is
						// still processed, and the loop stops before the next row. The loop also
						// ends once it passes Sheet1Bottom.
						while (strSuggestedActionOld != "-4")
						{
							o = ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iXlRow, 1]).Value;
							strSuggestedActionOld = Convert.ToString(o);
							if (Sheet1Bottom < iXlRow)
							{
								break;
							}

							o = ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iXlRow, 3]).Value;
							sCellValue = Convert.ToString(o);
							o = ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iXlRow, 5]).Value;
							sSearchValue = Convert.ToString(o);

							string searchfield = "AccountDetail";
							// The value in column 5 is looked up as an account detail primary key.
							// A match writes its UID into column 1, after column 1 was already
							// read for the stop test.
							kPrimaryKeyRS = g_GlobalTBSearch.Search(ref g_oAccountDetailRS, searchfield, "PrimaryKey", sSearchValue, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
							if (kPrimaryKeyRS != null)
							{
								((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iXlRow, 1]).Value2 = kPrimaryKeyRS.UID;
							}
							// Only rows marked G1, G2 or G3 in column 3 change visibility, and
							// HideAccounts decides hidden or shown for each one.
							if (sCellValue == "G1" || sCellValue == "G2" || sCellValue == "G3")
							{
								if (LegacyReportsStaticFunctions.HideAccounts(iXlRow, Sheet1Right))
								{
									Range rngRows = LegacyReportsGlobalVariables.oxlAPP.Rows[iXlRow];
									rngRows.Hidden =  true;
								}
								else
								{
									Range rngRows = LegacyReportsGlobalVariables.oxlAPP.Rows[iXlRow];
									rngRows.Hidden =  false;
								}
							}


							iXlRow++;

						}
					}
					else
					{
						// Showing selects every cell on the active sheet and unhides all of its
						// rows, not only those hidden earlier.
						LegacyReportsGlobalVariables.oxlAPP.Cells.Select();
						Range rngCol = LegacyReportsGlobalVariables.oxlAPP.Selection;
						rngCol.EntireRow.Hidden =  false;

					}
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
			}


			finally
			{
				kPrimaryKeyRS = null;
			}

			return null;
		}
		private void SetHeaderCollectionFromDBTB(int myWPType)
		{
			ADORecordSetHelper rs = null;
			int i = 0;
			CellInfo kCellInfo = null;
			OrderedDictionary tmpHeaderCollection = new OrderedDictionary();
			bool bInCollection = false;

			try
			{
				// The field is replaced at once, so if a later step throws, the partly built
				// collection stays in place after logging.
				HeaderCollection = new OrderedDictionary();
				// Headers are numbered from sheet column 5. Account takes 5 and Description 6, and
				// GetCollectionForFormulaVal carries on from 7, advancing i by reference.
				i = 5;

				rs = LegacyReportsGlobalVariables.gConnectionObject.GetViewColumnByViewID(LegacyReportsGlobalVariables.gTrialBalanceIntID, iColumnViewID);
				kCellInfo = new CellInfo();
				kCellInfo.Column = i;
				kCellInfo.Name = "Account";
				kCellInfo.Abbrev = "Account";
				HeaderCollection.Add(Guid.NewGuid().ToString(), kCellInfo);
				i++;
				kCellInfo = new CellInfo();
				kCellInfo.Column = i;
				kCellInfo.Name = "Description";
				kCellInfo.Abbrev = "Account";
				HeaderCollection.Add(Guid.NewGuid().ToString(), kCellInfo);
				i++;

				while (!rs.EOF)
				{

					// A null result keeps the collection built so far.
					HeaderCollection = GetCollectionForFormulaVal(Convert.ToInt32(rs["UID"]), HeaderCollection, ref i) ?? HeaderCollection;
					rs.MoveNext();
				}

				// Rewinds for the second pass, and an empty recordset, where EOF and BOF are both
				// true, is left alone.
				if (rs.EOF && !rs.BOF)
				{
					rs.MoveFirst();
				}
				tmpHeaderCollection.Add(Guid.NewGuid().ToString(), HeaderCollection[0] as CellInfo);
				tmpHeaderCollection.Add(Guid.NewGuid().ToString(), HeaderCollection[1] as CellInfo);
				while (!rs.EOF)
				{
					// Scanning starts at index 2, after Account and Description. Conversion.Str
					// puts a space before positive numbers, hence Trim: UID 42 gives " 42", which
					// then matches "ID-42" or "42".
					for (int j = 3; j <= HeaderCollection.Count; j++)
					{
						if ((((CellInfo)HeaderCollection[j - 1]).Name.Trim().IndexOf("ID") >= 0))
						{
							// An "ID-" header moves together with the two entries after it, as a
							// group of three.
							if (((CellInfo)HeaderCollection[j - 1]).Name.Trim() == "ID-" + Conversion.Str(rs["UID"]).Trim())
							{
								tmpHeaderCollection.Add(Guid.NewGuid().ToString(), HeaderCollection[j - 1] as CellInfo);
								tmpHeaderCollection.Add(Guid.NewGuid().ToString(), HeaderCollection[j] as CellInfo);
								tmpHeaderCollection.Add(Guid.NewGuid().ToString(), HeaderCollection[j + 1] as CellInfo);
								break;
							}
						}
						else
						{
							if (((CellInfo)HeaderCollection[j - 1]).Name.Trim() == Conversion.Str(rs["UID"]).Trim())
							{
								tmpHeaderCollection.Add(Guid.NewGuid().ToString(), HeaderCollection[j - 1] as CellInfo);
								break;
							}
						}
					}
					rs.MoveNext();
				}
				bInCollection = false;
				// Any header that no view column picked up, matched by trimmed name, is flagged
				// bHidden and appended at the end, so no entry is dropped.
				for (int x = 1; x <= HeaderCollection.Count; x++)
				{
					for (int y = 1; y <= tmpHeaderCollection.Count; y++)
					{
						if (((CellInfo)HeaderCollection[x - 1]).Name.Trim() == Convert.ToString((((CellInfo)tmpHeaderCollection[y - 1]).Name)).Trim())
						{
							bInCollection = true;
							break;
						}
					}
					if (!bInCollection)
					{
						((CellInfo)HeaderCollection[x - 1]).bHidden = true;
						tmpHeaderCollection.Add(Guid.NewGuid().ToString(), HeaderCollection[x - 1] as CellInfo);
					}
					bInCollection = false;
				}

				HeaderCollection = tmpHeaderCollection;

				rs.Close();
				rs = null;
				kCellInfo = null;
				tmpHeaderCollection = null;


			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
			}
		}
		#endregion



	}
}
#pragma warning restore
