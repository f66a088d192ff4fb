/*
 * Builds g_oMatrixSheet1Dictionary, mapping each numeric header in row 11 of the first sheet to
 * the column holding it, scanning right from column 5 to the first empty cell. Any failure is
 * traced and shown to the user, and entries added before it stay in place.
 */
using System;
using PostSharp.Aspects;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Encryption;
using Galdalin.CommonLibrary.Enum;
using Galdalin.CommonLibrary.Folder;
using Galdalin.CommonLibrary.WindowsAPIs.Structures;

using Galdalin.TrialBalance;
using Galdalin.TrialBalance.Data; 
using Galdalin.TrialBalance.LegacyReports; 
using Galdalin.TrialBalance.Infrastructure; 
using Galdalin.TrialBalance.BL; 
using Galdalin.TrialBalance.DAL;
using Galdalin.CommonLibrary.Office.Excel; 
using Galdalin.CommonLibrary.Tracing;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedDetailReport : LegacyReport
	{

		object CreateMatrixSheet1Dictionary()
		{
			try
			{
				int i = 0;
				//set the object to dectionary type
				g_oMatrixSheet1Dictionary = new Scripting.Dictionary();
				// The scan stops at the first blank header; e.g. headers 101, Total, 205 in
				// columns 5–7 with column 8 empty give 101→5 and 205→7.
				for (i = 5; !String.IsNullOrEmpty(Convert.ToString(((Excel.Range)((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Cells[11, i]).Value)); i++)
				{
					double m_dblTestInt = 0;
					// Non-numeric headers are skipped rather than ending the scan.
					if (Double.TryParse(Convert.ToString(((Excel.Range)((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Cells[11, i]).Value), 
                        System.Globalization.NumberStyles.Any, 
                        System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out m_dblTestInt))
					{
						int iColumnKey = Convert.ToInt32(
							((Excel.Range)((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Cells[11, i]).Value);
						// A repeated header value makes Add fail, which ends the scan in the
						// catch.
						g_oMatrixSheet1Dictionary.Add(iColumnKey, i);
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
			}
			// Callers get default; the result lives only in the shared dictionary.
			return default;
		}
	}
}
