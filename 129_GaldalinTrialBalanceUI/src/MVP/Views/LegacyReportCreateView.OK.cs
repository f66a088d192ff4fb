// LegacyReportCreateView.cmd_OK_Click: the OK handler the dialog's designer part wires, in no file of the tree. Written
// on the pattern of the neighbouring LegacyReportPropertiesView.cmd_OK_Click (sheet type from the classified box and
// the level option, name and group checks, hidden formula columns, Excel alerts off while the report is built), with
// the create entry points of 103's report classes in place of RefreshWB: the grouping list picked, the groups ticked
// (GetGroupsIntoCollection) and a new workbook (bLSProperty false). Each report class gets its own progress bar
// factory (UnclassifiedSummaryProgressBar to ClassifiedDetailProgressBar). 103's LegacyUnclassifiedDetailReport has no create entry point in the tree (its CreateWB
// answers null), so the unclassified detail choice builds nothing.
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;
using SheetType = Galdalin.TrialBalance.Infrastructure.Enums.SheetType;
using Galdalin.TrialBalance.LegacyReports;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public partial class LegacyReportCreateView
    {
        private void cmd_OK_Click(object eventSender, EventArgs eventArgs)
        {
            using (new FunctionTimer())
            {
                var oXLApp = LegacyReportsGlobalVariables.oxlAPP;
                try
                {
                    // A name is needed unless one report a group is made (detail, not combined).
                    if (txt_Name.Text.Length == 0 && !(opt_Detail.Checked && chk_Combine.CheckState == CheckState.Unchecked))
                    {
                        ErrorHandler.DisplayMessageBox(MessageId.MSG_NO_NAME);
                        return;
                    }
                    if (!IsAtLeastOneSelected())
                    {
                        ErrorHandler.DisplayMessageBox(MessageId.SELECT_GROUP);
                        return;
                    }

                    _presenter.HandleOK();
                    oXLApp.DisplayAlerts = false;

                    _oColumnHiddenCollection = new OrderedDictionary();
                    SetoColumnHiddenCollection(_columnCollection);
                    SetoColumnHiddenCollection(_oColumnHiddenCollection);

                    int iGrouping = Convert.ToInt32(PVC_Grouping.SelectedRow.Cells["UID"].Value);
                    OrderedDictionary groups = GetGroupsIntoCollection();
                    string name = txt_Name.Text;
                    Hide();

                    if (chk_ClassifiedReport.CheckState == CheckState.Checked)
                    {
                        if (opt_Summary.Checked)
                        {
                            var report = new LegacyClassifiedSummaryReport(ClassifiedSummaryProgressBar);
                            report.SetLeadSheetProperty(opt_All.Checked, chk_HideEmptyGroup.CheckState == CheckState.Checked, chk_ZeroAccounts.CheckState == CheckState.Checked, chk_PrintBlackWhite.CheckState == CheckState.Checked);
                            report.CreateLSDetailbyGroups(oXLApp, name, (int)SheetType.ClassifiedSummarySheet, iGrouping, groups, false);
                        }
                        else if (opt_Subgroups.Checked)
                        {
                            new LegacyClassifiedSubgroupReport(ClassifiedSubgroupProgressBar).CreateLSDetailAll(oXLApp, name, (int)SheetType.ClassifiedSubgroupSheet, false, iGrouping, groups);
                        }
                        else
                        {
                            new LegacyClassifiedDetailReport(ClassifiedDetailProgressBar).CreateLSDetailbyGroups(oXLApp, name, LegacyReportsGlobalVariables.TrialBalanceDbfFullName, (int)SheetType.ClassifiedDetailSheet, iGrouping, groups, false);
                        }
                    }
                    else if (opt_Summary.Checked)
                    {
                        var report = new LegacyUnclassifiedSummaryReport(UnclassifiedSummaryProgressBar);
                        report.SetLeadSheetProperty(opt_All.Checked, chk_HideEmptyGroup.CheckState == CheckState.Checked, chk_ZeroAccounts.CheckState == CheckState.Checked, chk_PrintBlackWhite.CheckState == CheckState.Checked);
                        report.CreateLSDetailbyGroups(oXLApp, name, LegacyReportsGlobalVariables.TrialBalanceDbfFullName, (int)SheetType.UnclassifiedSummarySheet, iGrouping, groups, false);
                    }
                    else if (opt_Subgroups.Checked)
                    {
                        new LegacyUnclassifiedSubgroupReport(UnclassifiedSubgroupProgressBar).CreateLSDetailAll(oXLApp, name, (int)SheetType.UnclassifiedSubgroupSheet, false, iGrouping, groups);
                    }

                    Close();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
                finally
                {
                    oXLApp.ScreenUpdating = true;
                    oXLApp.DisplayAlerts = true;
                }
            }
        }
    }
}
