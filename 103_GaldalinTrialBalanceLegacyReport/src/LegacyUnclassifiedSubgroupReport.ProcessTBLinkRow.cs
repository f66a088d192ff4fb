/*
 * Fills the value cells of one report row in the shared Excel application. ProcessTBLinkRow first
 * picks the row's title from the worksheet or from the caller's group name, depending on the
 * grouping level. It then walks HeaderCollection column by column. Each column is cleared, left
 * alone, given a converted formula, filled from TBMatrix for a numeric period header, or filled
 * from a TBLink built for the level, title and header. The method returns the amount from the last
 * column that produced one.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.TBLink;
using static Galdalin.TrialBalance.Infrastructure.GlobalFunctions;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.LegacyReports.Enums;
using System;
using System.Globalization;

namespace Galdalin.TrialBalance.LegacyReports
{
   public partial class LegacyUnclassifiedSubgroupReport : LegacyReport {
      /// <summary>
      /// iLevel is compared with GroupingLevel values and is also cast to TBLinkType, so the two
      /// enums must share numbering. Only iType values -1, 6 and 7 change how variance and WpRef
      /// columns are handled. _amount is never reset between columns, so the result comes from the
      /// last numeric-header or TBLink column, and a row with neither returns 0.
      /// </summary>
      private double ProcessTBLinkRow(int iLevel, int iRow, bool bShowLine, string sGroup="", int iType=-1)
      {
        double mthRetVal = 0;
         double _amount = 0;
         string _header = string.Empty;
         string _formula = string.Empty;
         string sTitle = string.Empty;
         int j = 0;
         int iColumn = 0;
         string sPeriod = string.Empty;
         Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType _dbColumnType = Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.Undefined;
         double dReturn=0;
         // GroupLevel rows take their title from the displayed text of column 5.
         if (iLevel==(int) GroupingLevel.GroupLevel){
            sTitle =((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,5]).Text.ToString();
         }
         else if (iLevel==(int) GroupingLevel.AccountGroupLevel){
            // ToUpper makes the marker test case-insensitive. When column 2 holds the marker, the
            // title is what Find_Before returns for it; otherwise the caller's sGroup is used.
            if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,2]).Value).ToUpper().IndexOf("ZZZZZTOTAL") >=0){
               sTitle =Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,2]).Value);
               sTitle =GlobalFunctions.Find_Before(sTitle,"zzzzzTotal");
            }
            else {
               sTitle =sGroup;
            }
         }
         else          if (iLevel==(int) GroupingLevel.AccountSubGroupLevel){
            // Subgroup rows run Find_Before on the column 2 text without first checking that the
            // marker is present.
            sTitle =((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,2]).Text.ToString();
            sTitle =GlobalFunctions.Find_Before(sTitle,"zzzzzTotal");
         }
         else          if (iLevel==(int) GroupingLevel.UnclassifiedSubGroupLevel){
            sTitle =sGroup;
         }
         for (j = 1; j <= HeaderCollection.Count; j++){
            _header =((CellInfo) HeaderCollection[j-1]).Name;
            // Account and description columns hold labels rather than amounts, so they are
            // skipped; the name match ignores case.
            if ((_header.ToUpper()=="ACCOUNT") || (_header.ToUpper()=="DESCRIPTION")) continue;
            _formula =((CellInfo) HeaderCollection[j-1]).Formula;
            iColumn =((CellInfo) HeaderCollection[j-1]).Column;
            _dbColumnType =(Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType)((CellInfo) HeaderCollection[j-1]).ColumnType;
            // && binds tighter than ||, so variance and WpRef columns are cleared only when iType
            // is -1 at the account group, account subgroup or unclassified levels. With iType 6 at
            // those levels, or iType 7 at subgroup level, the following branch leaves them
            // untouched.
            if ((_dbColumnType==Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.VarianceColumnType) && (iType==-1) && (iLevel==(int) GroupingLevel.AccountGroupLevel || iLevel==(int) GroupingLevel.AccountSubGroupLevel || iLevel==(int) GroupingLevel.UnclassifiedSubGroupLevel) || (_dbColumnType==Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.WpRefColumnType) && (iType==-1) && (iLevel==(int) GroupingLevel.AccountGroupLevel || iLevel==(int) GroupingLevel.AccountSubGroupLevel || iLevel==(int) GroupingLevel.UnclassifiedSubGroupLevel)){
               ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,iColumn]).Value2=string.Empty;
            }
            else if ((_dbColumnType==Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.VarianceColumnType) && (iType==6) && (iLevel==(int) GroupingLevel.AccountGroupLevel || iLevel==(int) GroupingLevel.AccountSubGroupLevel || iLevel==(int) GroupingLevel.UnclassifiedSubGroupLevel) || (_dbColumnType==Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.VarianceColumnType) && (iType==7) && (iLevel==(int) GroupingLevel.AccountSubGroupLevel) || (_dbColumnType==Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.WpRefColumnType) && (iType==6) && (iLevel==(int) GroupingLevel.AccountGroupLevel || iLevel==(int) GroupingLevel.AccountSubGroupLevel || iLevel==(int) GroupingLevel.UnclassifiedSubGroupLevel) || (_dbColumnType==Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.WpRefColumnType) && (iType==7) && (iLevel==(int) GroupingLevel.AccountSubGroupLevel)){
							// do nothing
						}
						else if (_formula !=null && _formula.Length>0){
							if (bShowLine==true){
								// Total-line styling is applied only on levels numbered below
								// GroupLevel.
								if (iLevel<(int) GroupingLevel.GroupLevel){
									LegacyReportsStaticFunctions.SetTotalLine(iLevel, (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,iColumn]);
								}
							}
							LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,iColumn].NumberFormat =mCON_RegionalNumberFormat;
							// The formula is written only when FindAfter on DIFF gives something
							// other than "(,)"; otherwise the cell keeps just its number format.
							if (GlobalFunctions.FindAfter(_formula,"DIFF") !="(,)"){
								LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,iColumn].Formula =LegacyReportsStaticFunctions.EPFormulaToExcelFormula(iRow, iColumn, _formula);
								// A PDIFF formula yields a percentage, so the regional format is
								// replaced with a percent format.
								if ((_formula.IndexOf("PDIFF") >=0)){
									LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,iColumn].NumberFormat ="_(* #,##0.00%_);[Red]_(* (#,##0.00%);_(0.00%_);@";
								}
							}
						}
						else {
						  dReturn=0;
						  // A header that parses as a number in the current culture is treated as
						  // a period. For example, header "12" with Abbrev "X" becomes "X[12]",
						  // and period 12 is passed to TBMatrix.
						  if (double.TryParse(_header, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dReturn)){
							  if (bShowLine==true){
								  if (iLevel<(int) GroupingLevel.GroupLevel){
									  ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iRow]).Select();
								  }
							  }
							  sPeriod =_header;
							  _header =((CellInfo) HeaderCollection[j-1]).Abbrev+"["+_header+"]";
							  // Without the matrix dictionary the amount is 0 and TBMatrix is not
							  // called.
							  if (g_oMatrixSheet4Dictionary==null){
								  _amount=0;
							  }
							  else {
							  	_amount =TBMatrix(iRow, iColumn, GaldalinConvert.ToInt32(sPeriod));
							  }
							  if (_dbColumnType !=Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.WpRefColumnType){
								  // The cell is rewritten only when its current formula text
								  // differs from the amount's string, so unchanged cells are left
								  // alone.
								  if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,iColumn].Formula) !=_amount.ToString()){
									  LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,iColumn].NumberFormat =mCON_RegionalNumberFormat;
									  LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,iColumn].Formula =_amount;
									  LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,iColumn].HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlRight;
								  }
							  }
							  else {
							  	// WpRef cells show a value only on GroupLevel rows, written with
							  	// invariant-culture digits so the formula parses the same in any
							  	// locale. At other levels the cell is emptied.
							  	LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,iColumn].NumberFormat ="@";
							  	if (iLevel==(int) GroupingLevel.GroupLevel){
								  if ((Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,iColumn].Formula) != ("=" + _amount.ToString(CultureInfo.InvariantCulture)))) {
									  LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,iColumn].NumberFormat =mCON_RegionalNumberFormat;
									  LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,iColumn].Formula ="=" + _amount.ToString(CultureInfo.InvariantCulture);
									  LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,iColumn].HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlRight;
								  }
							  	}
							  	else {
							  	  LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,iColumn].Formula ="";
							  	}
							  }
						  }
						  else {
					          // A non-numeric header is resolved through a TBLink created for this
					          // level and binder, and the context is disposed once the value has
					          // been read.
					          using (IContext ctx = Galdalin.TrialBalance.BL.Context.Instance) {
								  ITBLink iTBLink = TBLinkFactory.CreateTBLink((TBLinkType) iLevel,ctx.GetBinder((BinderGuid)LegacyReportsGlobalVariables.binderGuid));
								  iTBLink.TrialBalanceName=LegacyReportsGlobalVariables.TrialBalanceName;
								  iTBLink.GroupingListIntID=GroupingID;
								  iTBLink.BalanceTypePeriodMappingIntID=TBLinkFactory.GetBalanceTypePeriodMappingIntID(_header);
								  iTBLink.Target=sTitle;
								  // The value is unboxed as decimal before conversion, so anything
								  // other than a boxed decimal throws InvalidCastException.
								  _amount=(double)(decimal)(object)((ITBLinkBase) iTBLink).Value;
							  }
							  LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,iColumn].NumberFormat =mCON_RegionalNumberFormat;
							  LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,iColumn].Formula =GaldalinConvert.ToDouble("=") + _amount;
							  LegacyReportsGlobalVariables.oxlAPP.Cells[iRow,iColumn].HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlCenter;
						  }
						}
				}
         mthRetVal=_amount;
				return mthRetVal;
      }
   }
}
