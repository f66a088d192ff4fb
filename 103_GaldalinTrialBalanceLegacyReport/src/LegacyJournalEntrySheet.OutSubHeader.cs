/*
 * Writes a journal entry's header and subheader rows into the Excel application held in
 * LegacyReportsGlobalVariables.oxlAPP, and formats cell blocks as merged, wrapped text.
 * OutSubHeader picks its two target rows either from the caller's row or from the stored _jeRow
 * positions, fills them from the current recordset row, and returns that entry's number. WrapText
 * works through Excel's selection, so it changes what is selected in the application. Both methods
 * pass any exception to an aspect runtime hook and then rethrow it.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.Common.UpgradeHelpers.VB6.DB.ADO;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Microsoft.VisualBasic;
using Microsoft.Office.Interop.Excel;
using System.ComponentModel;
using PostSharp.Aspects;
using PostSharp.Aspects.Serialization;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.ObjectLibrary;
using Galdalin.TrialBalance;
using Galdalin.TrialBalance.ServiceInterfaces;
using Galdalin.TrialBalance.Infrastructure.Configuration;
using ADODB;
using System.Data;
using Galdalin.CommonLibrary.Office.Excel;
using Constants = Microsoft.Office.Interop.Excel.Constants;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyJournalEntrySheet:ILegacyJournalEntrySheet
	{
		/// <summary>
		/// Reads only the recordset's current row. Returns 0 when the recordset is empty, otherwise
		/// the entry number from con_JE_Num_str, which the caller uses on its next call.
		/// </summary>
		internal static int OutSubHeader(ref int row, UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rs, string mySMuid = "", bool bRefreshTmp = false)
		{
			int je = 0;
			try
			{
				
				//---Local Variables---
				int rowHeaderAttributes, rowSubHeaderAttributes;
				
				je = 0;
				rowSubHeaderAttributes = 0;
				//indicate that we want to refresh the rs
				if (bRefreshTmp == true)
				{
					//-make the subheader and header row attributes stay the same
					rowHeaderAttributes = row;
					// With bRefreshTmp set, the subheader goes directly below the given row; for
					// example, row 10 puts the header on row 10 and the subheader on row 11.
					rowSubHeaderAttributes = row + 1;
				}
				else
				{
					//--get row references for the subheader and header rows
					rowHeaderAttributes = _jeRow.Head;
					// Otherwise the rows come from the shared _jeRow positions, and the row
					// argument is used only for the reference cell's alignment further down.
					rowSubHeaderAttributes = _jeRow.SubHead;
				} //Else
				// Column 1 of the header row gets the JE_ROW marker even when the recordset is
				// empty.
				LegacyReportsGlobalVariables.oxlAPP.Cells[rowHeaderAttributes, 1].Value2 = JE_ROW;
				if (rs.RecordCount > 0)
				{
                    // Types below 9998 show the name and number, 9998 shows a proposed entry, and
                    // anything above 9998 shows a deleted entry.
                    if (Convert.ToDouble(rs[con_Type]) < 9998)
					{
                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[rowHeaderAttributes, 2]).set_Value(Type.Missing, Convert.ToString(rs[con_Name]) + " JE # " + Convert.ToString(rs[con_JE_Num_str]));
						LegacyReportsGlobalVariables.oxlAPP.Cells[rowHeaderAttributes, 2].HorizontalAlignment = Constants.xlLeft;
                    }
                    else if (Convert.ToInt32(rs[con_Type]) == 9998)
					{
                        LegacyReportsGlobalVariables.oxlAPP.Cells[rowHeaderAttributes, 2].Value2 = "Proposed JE # " + Conversion.Str(rs[con_JE_Num_str]);
                    }
					else
					{
                        LegacyReportsGlobalVariables.oxlAPP.Cells[rowHeaderAttributes, 2].Value2 = "Deleted JE # " + Conversion.Str(rs[con_JE_Num_str]);
                    }
                    // The subheader row holds the trimmed description in column 2 and the trimmed
                    // jeId in column 1.
                    LegacyReportsGlobalVariables.oxlAPP.Cells[rowSubHeaderAttributes, 2].Value2 = Convert.ToString(rs["Description"]).Trim();
                    LegacyReportsGlobalVariables.oxlAPP.Cells[rowSubHeaderAttributes, 1].Value2 = Convert.ToString(rs["jeId"]).Trim();
					
					// Row height is raised to at least 24 and never lowered, so taller rows keep
					// their height.
					if (GaldalinConvert.ToDouble(LegacyReportsGlobalVariables.oxlAPP.Rows[rowSubHeaderAttributes].RowHeight) < 24)
					{
                        LegacyReportsGlobalVariables.oxlAPP.Rows[rowSubHeaderAttributes].RowHeight = 24;
                    }
					
					// A column of 0 or less means no reference column, and that step is skipped.
					if (_wpReferenceColumn > 0)
					{

                        // The reference is written only when the header cell is empty or its text
                        // differs from WP_Ref.
                        if (((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[rowHeaderAttributes, _wpReferenceColumn]).get_Value(Type.Missing) == null || ((((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[rowHeaderAttributes, _wpReferenceColumn]).get_Value(Type.Missing) != null && !Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[rowHeaderAttributes, _wpReferenceColumn]).get_Value(Type.Missing)).Equals(rs["WP_Ref"].ToString()))))
						{
                            LegacyReportsGlobalVariables.oxlAPP.Cells[row, _wpReferenceColumn].HorizontalAlignment = Constants.xlCenter;
                            // The leading apostrophe makes Excel keep the reference as text
                            // instead of converting it to a number.
                            LegacyReportsGlobalVariables.oxlAPP.Cells[rowHeaderAttributes, _wpReferenceColumn].Value2 = "'" + rs["WP_Ref"].ToString();
                        }

                    }

                    //This is to fix the 'last' variable for the next call to be correct
                    je = GaldalinConvert.ToInt32(rs[con_JE_Num_str]);
				}
				
				return je;
			}
			catch (Exception ex)
			{
                var args = new MethodExecutionArgs(null, null)
                {
                    Exception = ex
                };
                // The hook receives the exception, and the bare throw then rethrows it with its
                // original stack trace.
                PostSharp.ImplementationDetails_c1efbdb9.AspectRuntimeHooks.a737.OnException(args);
                throw;
			}
		}

        /// <summary>
        /// Takes x as columns and y as rows, so the block runs from (y1, x1) to (y2, x2) and is
        /// merged into one left-aligned, top-aligned cell with wrapped text.
        /// </summary>
        internal static void WrapText(int x1, int x2, int y1, int y2)
        {

            try
            {
                Application oXL = LegacyReportsGlobalVariables.oxlAPP;
                Range range = LegacyReportsGlobalVariables.oxlAPP.Cells[y1, x1];
                // The settings below act on Selection, so this Select must run first.
                oXL.Range[range, LegacyReportsGlobalVariables.oxlAPP.Cells[y2, x2]].Select();
                oXL.Selection.HorizontalAlignment = Constants.xlLeft;
                oXL.Selection.VerticalAlignment = Constants.xlTop;
                oXL.Selection.WrapText = true;
                oXL.Selection.Orientation = 0;
                oXL.Selection.IndentLevel = 0;
                oXL.Selection.ShrinkToFit = false;
                oXL.Selection.MergeCells = true;
            }
            catch (Exception ex)
            {

                var args = new MethodExecutionArgs(null, null)
                {
                    Exception = ex
                };
                PostSharp.ImplementationDetails_c1efbdb9.AspectRuntimeHooks.a738.OnException(args);
                throw;

            }
		}
	}
}
