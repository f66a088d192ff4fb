/*
 * Writes starting values into a block of cells in the active Excel application, moving across the
 * columns from column 3. Row 10 of each column holds a key. For a numeric key, the Columns
 * recordset is searched, and if the record has Type 2 or 6, a 0 is written and filled down. A
 * non-numeric key in column 3 gets a label filled down instead. iType sets the start and end rows.
 */
using System;
using Microsoft.Office.Interop;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSummaryReport : LegacyReport
    {
    	/// <summary>
    	/// Always returns null, so the only result is the change to the sheet. Exceptions are
    	/// logged and rethrown.
    	/// </summary>
    	private object SetZeroToColumns(int iType)
    	{
    		object arguments2 = null;

    		try
    		{
    		    DAL.TBSearchResult TBSearch;

    		    string sSearch = string.Empty;
    			int localLeft = 0;
    			int localTop = 0;
    			// Used as the column argument of Cells, not the row.
    			int localRow = 3;
    			string localColumnNumber;
    			double d;

    			//Move to beginning of column data for Columns RS
    			switch (iType)
    			{
    				case 1:
    				case 2:
    				case 3:
    					// localLeft is the last row of the fill, so for example Sheet1Bottom 20
    					// gives rows 13 to 21.
    					localLeft = Sheet1Bottom + 1;
    					localTop = 13;
    					break;
    				case 5:
    				case 6:
    				case 7:
    					// Starts one row lower and ends one row further down, so Sheet1Bottom 20
    					// gives rows 14 to 22.
    					localTop = 14;
    					localLeft = Sheet1Bottom + 2;
    					break;
    				default:
    					// Any other iType, including 4, uses rows 14 to Sheet1Bottom.
    					localLeft = Sheet1Bottom;
    					localTop = 14;
    					break;
    			}

    			localColumnNumber = Convert.ToString(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, localRow]).Value);
    			
    			// Stops at the first -1 marker, or before column 255 if there is no marker.
    			while (localColumnNumber != "-1" && localRow < 255)
    			{
    				d = 0;
    				if (double.TryParse(localColumnNumber, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out d))
    				{
                        String search = "Columns";
    					// The raw row-10 text is the PrimaryKey value, not d.
    					TBSearch = g_GlobalTBSearch.Search(ref g_oColumnsRS, search, "PrimaryKey", localColumnNumber, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);

                            if (TBSearch != null)
                            {
                                if (TBSearch.Type == 2 || TBSearch.Type == 6)
                                {
                                    ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[localTop, localRow]).Value2 = 0;
                                    ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[localTop, localRow]).Select();

                            // The addresses differ only by row, so the fill runs only when
                            // localTop and localLeft differ. Trim strips the leading space that
                            // Conversion.Str puts on positive numbers.
                            if (LegacyReportsStaticFunctions.NumToXlLetter(localRow) + Conversion.Str(localTop).Trim() != LegacyReportsStaticFunctions.NumToXlLetter(localRow) + Conversion.Str(localLeft).Trim())
                            {
                                sSearch = LegacyReportsStaticFunctions.NumToXlLetter(localRow) + Conversion.Str(localTop).Trim() + ":" + LegacyReportsStaticFunctions.NumToXlLetter(localRow) + Conversion.Str(localLeft).Trim();
                                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).AutoFill(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Range[sSearch]), Excel.XlAutoFillType.xlFillDefault);
                            }
                        }
                    }

                            TBSearch = null;
                        }
    				else
    				{
    					// Non-numeric keys are acted on only in the first scanned column.
    					if (localRow == 3)
    					{
    						// For iType outside 1 to 3 no label is written, so the cell's existing
    						// content is copied down.
    						switch (iType)
    						{
    						    case 1:
                                    ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[localTop, localRow]).Value2 = "G3";
                                    break;
    						    case 2:
                                    ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[localTop, localRow]).Value2 = "G1";
                                    break;
    						    case 3:
                                    ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[localTop, localRow]).Value2 = "G2";
                                    break;
    						}

                            ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[localTop, localRow]).Select();
    						if (LegacyReportsStaticFunctions.NumToXlLetter(localRow) + Conversion.Str(localTop).Trim() != LegacyReportsStaticFunctions.NumToXlLetter(localRow) + Conversion.Str(localLeft).Trim())
    						{
    							// xlFillCopy repeats the label unchanged, where the numeric branch
    							// uses xlFillDefault.
    							sSearch = LegacyReportsStaticFunctions.NumToXlLetter(localRow) + Conversion.Str(localTop).Trim() + ":" + LegacyReportsStaticFunctions.NumToXlLetter(localRow) + Conversion.Str(localLeft).Trim();
    				((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).AutoFill(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Range[sSearch]), Excel.XlAutoFillType.xlFillCopy);
    						}
    					}
    				}

                    localRow = localRow + 1;
                    localColumnNumber = Convert.ToString(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, localRow]).Value);
				}
    		}
    		catch (Exception e)
    		{
    		    LogError(e);
    			throw;
    		}

    		return arguments2;
    	}
    }
}
