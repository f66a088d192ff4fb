/*
 * Builds a year-to-date general-ledger journal entry report in Excel for a write-up trial balance.
 * CreateYTD turns off Excel events, calculation, screen updating and the status bar for the run,
 * stores the application and binder in shared state, then opens the trial balance's connection,
 * reads its type and formats the CPB date. It then calls SetupGlReport with bCurrent false, which
 * builds a new workbook, writes the header rows and document properties, fills the data and
 * formats the sheets. Afterwards CreateYTD sets printing, saves the workbook and refreshes the
 * binder. Most state passes through LegacyReportsGlobalVariables and instance fields rather than
 * through parameters.
 */
namespace Galdalin.TrialBalance.LegacyReports
{
    using System;
    using System.Data.Common;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Excel;
    using Microsoft.VisualBasic;
    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Office.Excel;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.TrialBalance.BL;
    using Galdalin.TrialBalance.BL.Entities;
    using Galdalin.TrialBalance.BL.Entities.ProductBridges;
    using Galdalin.TrialBalance.Infrastructure;
    using Galdalin.TrialBalance.Infrastructure.Interfaces;

    public partial class LegacyGeneralLedgerReport
    {
        /// <summary>
        /// Errors are traced and shown, not rethrown. An invalid tbGuid or a trial balance that is
        /// not write-up only shows a message and builds nothing.
        /// </summary>
        public void CreateYTD(Microsoft.Office.Interop.Excel.Application oApp, BinderGuid binderGuid,
                              WorkpaperGuid tbGuid, int jeTypeIntId)
        {
            // The using scopes are disposed in reverse order when the block ends, including when
            // an exception is caught inside it.
            using (new ScopeExcelEnableEvents(oApp, false))
            using (new ScopeExcelCalculation(oApp, XlCalculation.xlCalculationManual))
            using (new ScopeExcelScreenUpdating(oApp, false))
            using (new ScopeExcelStatusBar(oApp, false))
            {
                try
                {
                    // Screen updating is on only around CallDoEvents, so Excel can repaint once
                    // before the long run with updating off.
                    oApp.ScreenUpdating = true;
                    GlobalFunctions.CallDoEvents();
                    oApp.ScreenUpdating = false;

                    // SetupGlReport and its helpers reach Excel only through oxlAPP, so it must be
                    // set first.
                    LegacyReportsGlobalVariables.oxlAPP = oApp;
                    _binderGuid = (string)binderGuid;

                    // Report type 2 is stored both on the instance and globally; SetupGlReport
                    // passes the same 2 to DisplayWorkpaperInfo.
                    iReportType = 2;
                    LegacyReportsGlobalVariables.iGReportType = 2;

                    if (tbGuid.IsValid)
                    {
                        if (AoDB.IsWriteUpTrialBalance(binderGuid, tbGuid))
                        {
                            LegacyReportsStaticFunctions.SetGlobalVariables(oApp, binderGuid, tbGuid);
                            connection = UpgradeHelpers.VB6.DB.AdoFactoryManager.GetFactory()
                                .CreateConnection();
                            // The cursor location is set on the new connection before
                            // ConfigureByWorkpaperGuid receives it by ref.
                            UpgradeHelpers.VB6.DB.ADO.ADOConnectionSettingsHelper.SetCursorLocation(connection, (UpgradeHelpers.VB6.DB.ADO.CursorLocationEnum)3);

                            // This fills gTrialBalanceIntID and may replace connection; GetTBType
                            // needs both, so it must run after this call.
                            AoDB.ConfigureByWorkpaperGuid((BinderGuid)_binderGuid, tbGuid,
                                                          ref LegacyReportsGlobalVariables.gTrialBalanceIntID,
                                                          ref connection);

                            mTbType = GetTBType(connection,
                                                LegacyReportsGlobalVariables.gTrialBalanceIntID);

                            using (IContext context = Context.Instance)
                            {
                                IBinderEntity oBrapper = context.GetBinder((BinderGuid)LegacyReportsGlobalVariables.binderGuid);
                                // A missing binder or CPB date falls back to 1899-12-30. In
                                // "MM/dd/yyyy" the slash is the current culture's date separator,
                                // so the text can differ by locale.
                                sCPBDate = (oBrapper == null || !oBrapper.CpbDate.HasValue
                                     ? new DateTime(1899, 12, 30)
                                     : oBrapper.CpbDate.Value).ToString("MM/dd/yyyy");
                                // The journal entry CPB date is the same text as the binder CPB
                                // date.
                                sCPBJEDate = sCPBDate;
                            }

                            sCurDate = DateTime.Now.ToString("yyyy-MM-dd");

                            // false selects YTD. The print setup that follows acts on whichever
                            // sheet is active once setup finishes.
                            SetupGlReport(false, tbGuid);
                            LegacyReportsStaticFunctions.SetPrintArea(((dynamic)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Index);
                            LegacyReportsGlobalVariables.oxlAPP.Sheets[((dynamic)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Index].PageSetup.CenterFooter = null;
                            LegacyReportsStaticFunctions.PrintSheetAsBlackAndWhite(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, true);
                            // The saved name uses the same "<journal entry report> YTD Report"
                            // text that SetupGlReport gives the first sheet.
                            SavingWorkBook(Localizer.GetMessage(MessageId.JournalEntryReport) + " YTD Report", string.Empty, jeTypeIntId);
                            ErrorHandler.DisplayMessageBox(MessageId.ReportComplete, MsgBoxStyle.Information, string.Empty, "Report Creation");
                            // The binder is refreshed only after the save and the completion
                            // message succeed; an exception before this skips it.
                            AutoAppProxy.RefreshBinder((BinderGuid)_binderGuid);
                        }
                        else
                        {
                            ErrorHandler.DisplayMessageBox(MessageId.TBNotWriteup, MsgBoxStyle.OkOnly);
                        }
                    }
                    else
                    {
                        ErrorHandler.DisplayMessageBox(MessageId.TbNotExistInBinderExcel, MsgBoxStyle.Critical);
                    }
                }
                catch (Exception E)
                {
                    GaldalinTrace.WriteException(E);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), E);
                }
            }
        }

        /// <summary>
        /// Clears every custom document property, then writes the workpaper type (CAOGL for
        /// current, YAOGL for YTD), version 40 and the trial balance GUID. Failures are caught
        /// here, so SetupGlReport continues without the properties.
        /// </summary>
        private void SetDocCustomDocumentProperties(bool bCurrent, WorkpaperGuid tbWorkpaperGuid)
        {
            DocumentProperties CustomDocumentProperties = (DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties;
            try
            {
                // Deleting from Count down to 1 keeps the indexes not yet visited valid as items
                // are removed.
                for (int i = CustomDocumentProperties.Count; i >= 1; i--)
                {
                    ((DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)[i].Delete();
                }

                if (bCurrent)
                {
                    CustomDocumentProperties.Add("Workpaper Type", false, MsoDocProperties.msoPropertyTypeString, "CAOGL");
                }
                else
                {
                    CustomDocumentProperties.Add("Workpaper Type", false, MsoDocProperties.msoPropertyTypeString, "YAOGL");
                }

                CustomDocumentProperties.Add("Version", false, MsoDocProperties.msoPropertyTypeNumber, 40);
                using (var context = Context.Instance)
                {
                    // The stored TBGUID is the trial balance's AlternateWorkpaperGuid, not the
                    // tbWorkpaperGuid passed in.
                    var tb = (IHostWorkpaperEntity)context.GetTrialBalance((BinderGuid)_binderGuid, tbWorkpaperGuid);
                    CustomDocumentProperties.Add("TBGUID", false, MsoDocProperties.msoPropertyTypeString, tb.AlternateWorkpaperGuid.ToString());
                }
            }
            catch (Exception E)
            {
                GaldalinTrace.WriteException(E);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), E);
            }
        }

        /// <summary>
        /// bCurrent chooses a current report (0 periods) or a YTD report (GetPeriod). The return
        /// value is always null.
        /// </summary>
        private object SetupGlReport(bool bCurrent, WorkpaperGuid tbWorkpaperGuid)
        {
            object SetupGlReportRet = null;
            // Events are turned off again here so the workbook and header writes below fire no
            // Excel event handlers.
            LegacyReportsGlobalVariables.oxlAPP.EnableEvents = false;
            base_row = con_CreditCol;
            // The new workbook must exist before the header rows and document properties are
            // written into it.
            NewWorkbook();
            SetRow10();
            SetRow11();
            SetRow12();
            SetDocCustomDocumentProperties(bCurrent, tbWorkpaperGuid);
            LegacyJournalEntrySheet.ColorMyTitle("B11:K11", "B1:K10");
            FindAllColumns();
            LegacyReportsStaticFunctions.DisplayWorkpaperInfo(2);
            ((dynamic)LegacyReportsGlobalVariables.oxlAPP.Rows["7:10"]).Hidden = true;

            // The period count chosen here is passed straight to PopulateData.
            if (bCurrent)
            {
                iPeriods = 0;
            }
            else
            {
                iPeriods = GetPeriod();
            }

            PopulateData(iPeriods, _progressBarFactory);

            ((dynamic)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Name = bCurrent ? Localizer.GetMessage(MessageId.JournalEntryReport) + " Current Report" : Localizer.GetMessage(MessageId.JournalEntryReport) + " YTD Report";


            ((dynamic)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Visible = XlSheetVisibility.xlSheetHidden;
            ((dynamic)LegacyReportsGlobalVariables.oxlAPP.Sheets[3]).Visible = XlSheetVisibility.xlSheetHidden;
            ((dynamic)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Visible = XlSheetVisibility.xlSheetHidden;
            // FormatSheet runs before the debit and credit formats below, so those formats are
            // applied last.
            FormatSheet();

            // French Canada uses an accounting-style format whose fourth section formats text.
            // Otherwise -1234.5 shows as a red "(1,234.50)" and 0 shows as "0.00" from the first
            // section.
            if (Localizer.IsFrenchCanada)
            {
                ((dynamic)LegacyReportsGlobalVariables.oxlAPP.Columns[ColDebitCol]).NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                ((dynamic)LegacyReportsGlobalVariables.oxlAPP.Columns[ColCreditCol]).NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
            }
            else
            {
                ((dynamic)LegacyReportsGlobalVariables.oxlAPP.Columns[ColDebitCol]).NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                ((dynamic)LegacyReportsGlobalVariables.oxlAPP.Columns[ColCreditCol]).NumberFormat = "#,##0.00_);[Red](#,##0.00)";
            }

            // Nothing assigns SetupGlReportRet after its declaration, so this returns null.
            return SetupGlReportRet;
        }
    }
}
