/*
 * Reconciles one journal-entry summary record with the Excel sheet by comparing the JE number
 * shown in the sheet's head cell with the record's JE number. The record's type decides which
 * lookup loads its detail rows. The sheet then either has its current entry deleted, or gets a
 * sub-header and the detail rows written. myRow is carried through by reference.
 */
namespace Galdalin.TrialBalance.LegacyReports
{
	using PostSharp.Patterns.Diagnostics;
	using System;
	using UpgradeHelpers.Helpers;
	using UpgradeHelpers.VB6.DB.ADO;
	using Galdalin.CommonLibrary;
	using Galdalin.TrialBalance.Infrastructure;

	using TBModel.SetupData;
	using Microsoft.Office.Interop.Excel;
	using VB___Strings = Microsoft.VisualBasic.Strings;
	using VB___Interaction = Microsoft.VisualBasic.Interaction;
	using Conversion = Microsoft.VisualBasic.Conversion;
	using UpgradeHelpers.VB6;

	public partial class LegacyJournalEntrySheet : ILegacyJournalEntrySheet
	{
		#region ProcessEachJeSum

		/// <summary>
		/// Processes each JE summary.
		/// </summary>
		/// <param name="myRow">My row.</param>
		/// <param name="rsSummary">The summary.</param>
		/// <returns><c>true</c> if [successfully processed], <c>false</c> otherwise</returns>
		private static bool ProcessEachJeSum(
			ref int myRow,
			ADORecordSetHelper rsSummary)
		{
			ADORecordSetHelper rdJe;
			// Val keeps only the leading number of FindAfter's result, so "12 Accrual" becomes 12,
			// and text with no leading number becomes 0.
			int intJeNumOfCurrent = Convert.ToInt32(Conversion.Val(GlobalFunctions.FindAfter(
				LegacyReportsGlobalVariables.oxlAPP.Cells.Default[_jeRow.Head, 2].Text.ToString(),
				"JE # ")));
			string strId = Convert.ToString(rsSummary[UidColumn]);
			// Types 9998 and 9999 use the separate GetRsBy999 lookup, and every other type uses
			// GetRsBy.
			if (Convert.ToInt32(rsSummary[con_Type]) == 9998 ||
				Convert.ToInt32(rsSummary[con_Type]) == 9999)
			{
				rdJe = GetRsBy999(strId);
			}
			else
			{
				rdJe = GetRsBy(strId);
			}

			if (intJeNumOfCurrent > Galdalin.CommonLibrary.GaldalinConvert.ToInt32(rsSummary[con_JE_Num_str])
				|| intJeNumOfCurrent == Galdalin.CommonLibrary.GaldalinConvert.ToInt32(rsSummary[con_JE_Num_str])
				&& string.CompareOrdinal(strId
				, Convert.ToString(rsSummary[UidColumn])) > 0)
			{
				// A false from DeleteJeid stops processing and is passed straight back to the
				// caller.
				if (DeleteJeid(ref myRow) == false)
				{
					return false;
				}
			}
			else
			{
				// The head cell is tested first, while the Propose and Delete tests read the
				// current row instead; when none of them match, no sub-header is written.
				if (LegacyReportsGlobalVariables.oxlAPP.Cells.Default[_jeRow.Head, 2].Text.ToString().IndexOf("JE #", 0) >= 0)
				{
					OutSubHeader(ref myRow, rdJe, strId, false);
				}
				else if (LegacyReportsGlobalVariables.oxlAPP.Cells.Default[myRow, 2].Text.ToString().IndexOf("Propose", 0) >= 0)
				{
					OutSubHeader(ref myRow, rdJe, 9998.ToString(), false);
				}
				else if (LegacyReportsGlobalVariables.oxlAPP.Cells.Default[myRow, 2].Text.ToString().IndexOf("Delete", 0) >= 0)
				{
					OutSubHeader(ref myRow, rdJe, 9999.ToString(), false);
				}
				// A zero FirstContent leaves myRow where the sub-header step left it.
				if (_jeRow.FirstContent != 0)
				{
					myRow = _jeRow.FirstContent;
				}
				// PopulateRange's return value replaces myRow, so the caller sees the row it
				// returns.
				myRow = PopulateRange(rdJe, ref myRow, intJeNumOfCurrent, false);
			}

			return true;
		}

		#endregion ProcessEachJeSum
	}
}
