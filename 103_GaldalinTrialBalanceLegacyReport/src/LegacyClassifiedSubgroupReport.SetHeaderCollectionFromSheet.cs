/*
 * Reads the header rows of the active Excel worksheet to classify its report columns, deletes
 * columns flagged as legacy, and prepares the first worksheet from database subgroups. Both column
 * scans start at column 5 and walk right along row 10 until they reach a cell holding -1. Numeric
 * headers are looked up as primary keys in the Columns table through g_GlobalTBSearch.
 * SetHeaderCollectionFromSheet stores the Excel application in LegacyReportsGlobalVariables.oxlAPP
 * and rebuilds HeaderCollection and JeColumnCollection. RemoveWPRefcolumns and SetSheet1 work
 * through that same shared application object, so it must be assigned before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.BL.Office;
using UpgradeHelpers.VB6.Interfaces;
using UpgradeHelpers.VB6.Extensions;
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.Data;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Framework;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


namespace Galdalin.TrialBalance.LegacyReports
{
public partial class LegacyClassifiedSubgroupReport : LegacyReport
{
/// <summary>
/// Deletes each column whose row 10 header is a numeric key that the Columns table reports with
/// Type LegacyColumn. The Account and Description headers and any non-numeric text are passed over,
/// and the loop ends only at a -1 header.
/// </summary>
OrderedDictionary RemoveWPRefcolumns()
{
	OrderedDictionary returnValue=null;
	try
	{
		string sHeaderName=String.Empty;
		Galdalin.TrialBalance.DAL.TBSearchResult g_TBSearchResult=null;
		int iActiveColumn=5;
		while(true)
		{
            sHeaderName=Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10,iActiveColumn]).Value);		
            if(sHeaderName=="-1")
            {
                break;
            }
			else
			{
                if ((sHeaderName != "Account")&&(sHeaderName!="Description"))
				{
					double a=0;
					bool isNumber=double.TryParse(sHeaderName,NumberStyles.Any,System.Globalization.CultureInfo.CurrentCulture.NumberFormat,out a);
					if(isNumber==true)
					{
						string sTableName="Columns";
						string sKeyField="PrimaryKey";
						g_TBSearchResult=g_GlobalTBSearch.Search(ref g_oColumnsRS,sTableName,sKeyField,sHeaderName,LegacyReportsGlobalVariables.gTrialBalanceIntID2,LegacyReportsGlobalVariables.gConnectionObject2);
						if(g_TBSearchResult!=null)
						{
							if(g_TBSearchResult.Type==(int)ColumnType.LegacyColumn)
							{
                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iActiveColumn,Type.Missing]).Delete();
								// Deleting shifts the later columns left, so stepping back makes
								// the increment below read the same index again. For example,
								// deleting column 7 moves the old column 8 into 7, and column 7 is
								// checked next.
								iActiveColumn--;
							}
						}
					}
				}
			}
			iActiveColumn++;
		}
		g_TBSearchResult=null;
		return returnValue;
	}
	catch(Exception ex)
	{
		throw;
	}
}

void SetHeaderCollectionFromSheet(Microsoft.Office.Interop.Excel._Application myApp)
{
	try
	{
		OrderedDictionary oReturnValue=null;
		Galdalin.TrialBalance.DAL.TBSearchResult g_TBSearchResult=null;
		CellInfo g_HeaderNameObject=null;
		int iActiveColumn=0;
		string sHeaderName=string.Empty;
		string sAbbrev=string.Empty;
		string sInput=string.Empty;

		LegacyReportsGlobalVariables.oxlAPP=(Microsoft.Office.Interop.Excel.Application)myApp;
		HeaderCollection=new OrderedDictionary();
		JeColumnCollection=new OrderedDictionary();
		iActiveColumn=5;
        // Column 5 is given the text number format "@" before the scan, and it is only rewritten
        // when its format differs.
        if (((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[5, Type.Missing]).NumberFormat != "@")
        {
            ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[5, Type.Missing]).NumberFormat = "@";
        }
        while(true)
            {           
                // Row 9 holds input or formula text, row 10 holds the column key and row 11 holds
                // the abbreviation for that column.
                sInput = ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[9,iActiveColumn]).Text.ToString();
                sHeaderName=Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10,iActiveColumn]).Value);
                sAbbrev=((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11,iActiveColumn]).Text.ToString();
                if(sHeaderName=="-1")
                {
                    oReturnValue = HeaderCollection;
                    break;
                }
                else
                {
                    if((sHeaderName != "Account")&&(sHeaderName!="Description"))
                    {
                        double a=0;
                        bool isNumber=double.TryParse(sHeaderName,NumberStyles.Any,System.Globalization.CultureInfo.CurrentCulture.NumberFormat,out a);
                        if(isNumber==true)
                        {
                            string sTableName="Columns";
                            string sKeyField="PrimaryKey";
                            g_TBSearchResult=g_GlobalTBSearch.Search(ref g_oColumnsRS,sTableName,sKeyField,GaldalinConvert.ToInt32(sHeaderName),LegacyReportsGlobalVariables.gTrialBalanceIntID2,LegacyReportsGlobalVariables.gConnectionObject2);
                            if(g_TBSearchResult!=null)
                            {
                                // Major title columns are also recorded in JeColumnCollection
                                // under a fresh GUID key, so their entries never collide with each
                                // other.
                                if(g_TBSearchResult.Type==(int)TBSearchResultType.MajorTitleColumn)
                                {
                                    g_HeaderNameObject=new CellInfo();
                                    g_HeaderNameObject.Column=iActiveColumn;
                                    g_HeaderNameObject.Name=sHeaderName;
                                    g_HeaderNameObject.Abbrev=sAbbrev;
                                    JeColumnCollection.Add(Guid.NewGuid().ToString(),g_HeaderNameObject);
                                }							

                                // Every column whose key is found gets a HeaderCollection entry,
                                // including the major title columns already added above.
                                g_HeaderNameObject=new CellInfo();
                                g_HeaderNameObject.Column=iActiveColumn;
                                g_HeaderNameObject.Name=sHeaderName;
                                g_HeaderNameObject.Abbrev=sAbbrev;
                                // Any row 9 text containing DIF marks the column as a difference
                                // column and keeps that text as its formula, overriding the type
                                // that came from the database.
                                bool b=sInput.IndexOf("DIF") >= 0;
                                if (b)
                                {
                                    g_HeaderNameObject.ColumnType=(int)TBSearchResultType.DifferenceColumn;
                                    g_HeaderNameObject.Formula=sInput;
                                }
                                else
                                {
                                    g_HeaderNameObject.ColumnType=g_TBSearchResult.Type;
                                    g_HeaderNameObject.Formula=null;
                                }
                                // The key is the column number as text. Conversion.Str(12) gives "
                                // 12", with a leading space for the sign, and trimming leaves
                                // "12". Each column is visited once, so the keys stay unique.
                                HeaderCollection.Add(Conversion.Str(iActiveColumn).Trim().ToLower(),g_HeaderNameObject);
                            }
                        }
                    }
                }
                iActiveColumn++;
            }
    }
    catch
    {
        throw;
    }
}

/// <summary>
/// Selects the first worksheet, removes combo boxes from sheet iTHSheet+1, then builds the pivot
/// subgroups from the database, passing oLeadGroups through, and returns the resulting recordset.
/// </summary>
UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper SetSheet1(int iTHSheet,OrderedDictionary oLeadGroups=null)
{
	try
	{
		UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper returnRS=null;

        ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Select();
        LegacyReportsStaticFunctions.DeleteAllComboBoxes(iTHSheet+1);
        returnRS=SetPivotReportSubGroupsFromDB(oLeadGroups);
        GlobalFunctions.CallDoEvents();
        return returnRS;
	}
	catch(Exception ex)
	{
		// Rethrowing with a bare throw keeps the original stack trace for the caller.
		throw;
	}
}
}
}
