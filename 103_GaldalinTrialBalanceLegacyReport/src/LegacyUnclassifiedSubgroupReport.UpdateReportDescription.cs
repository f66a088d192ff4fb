/*
 * Copies the displayed text of columns 5 and 6 from a row on sheet 2 to a row on sheet 4 of the
 * shared Excel application, but only when the rows match. A row qualifies when its column 1 value
 * is not "-4", its column 3 description is non-empty, both rows agree on columns 2 and 3, and the
 * description is G1, G2 or G5. Any exception is traced and shown to the user, and the method
 * always returns null.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using PostSharp.Aspects;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.Common.UpgradeHelpers.WinAPI;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
	{

		/// <summary>
		/// The caller supplies the paired row indexes; this method only checks that they match and
		/// never searches for a match.
		/// </summary>
		private object UpdateReportDescription(int lSheet2Row, int lSheet4Row)
		{
			object result = null;
			try
			{
				string sDescr2 = string.Empty;
				string sDescr4 = string.Empty;
				string sSubgr2 = string.Empty;
				string sSubgr4 = string.Empty;
				string sSubBal2 = string.Empty;
				// Uses the displayed text, trimmed, so cell formatting and stray spaces do not
				// affect the comparisons below.
				sDescr2 = Convert.ToString(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[lSheet2Row, 3].Text).Trim());
				sSubBal2 = Convert.ToString(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[lSheet2Row, 1].Value));
				// A numeric column 1 value of -4 converts to "-4", so that row is skipped.
				if (sSubBal2 != "-4" && sDescr2.Length > 0)
				{
					sDescr4 = Convert.ToString(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Cells[lSheet4Row, 3].Text).Trim());
					sSubgr2 = Convert.ToString(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[lSheet2Row, 2].Text).Trim());
					sSubgr4 = Convert.ToString(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Cells[lSheet4Row, 2].Text).Trim());
					if (sDescr2 == sDescr4 && sSubgr2 == sSubgr4)
					{
						if (sDescr2 == "G1" || sDescr2 == "G2" || sDescr2 == "G5")
						{
							// Writes to sheet 4 only when the text differs, and stores sheet 2's
							// displayed text rather than its underlying value.
							if (Convert.ToString(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Cells[lSheet4Row, 5].Text)) != Convert.ToString(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[lSheet2Row, 5].Text)))
							{ LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Cells[lSheet4Row, 5].Value2 = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[lSheet2Row, 5].Text); }
							if (Convert.ToString(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Cells[lSheet4Row, 6].Text)) != Convert.ToString(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[lSheet2Row, 6].Text)))
							{ LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Cells[lSheet4Row, 6].Value2 = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[lSheet2Row, 6].Text); }

						}
					}
				}

			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
			}
			return result;
		}

	}
}
