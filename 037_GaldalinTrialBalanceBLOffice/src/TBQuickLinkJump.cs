/*
 * Links rows of an Excel trial balance workbook with lines of a tax return in both directions, and
 * checks whether a tax link code maps to any grouping. Each public method first calls Configure on
 * the shared TBQuickLinkInfo with the binder and workpaper ids. Every helper then reads the
 * grouping list and the trial balance from it, so that call must come first. Jumping from tax
 * turns a link code into a grouping index and selects the matching cell in the column headed
 * "Account". Jumping to tax reads the Account value on the active row and resolves the group and
 * subgroup by the sheet's position. It then builds a link code and asks the tax application to
 * highlight that field, or, for the CAN vendor, hands the index to a separate COM component.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Helpers;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Tax;
using CommonErrorHandler = Galdalin.TrialBalance.Infrastructure.ErrorHandler;
using MsgBoxStyle = Microsoft.VisualBasic.MsgBoxStyle;
using MsgBoxResult = Microsoft.VisualBasic.MsgBoxResult;

namespace Galdalin.TrialBalance.BL.Office
{
    /// <summary>
    /// Holds one TBQuickLinkInfo that every public method reconfigures, so each call works on the
    /// binder and workpaper it passed most recently.
    /// </summary>
    public class TBQuickLinkJump
    {
        /// <summary>
        /// Header text that both lookups use to find the column holding account or grouping
        /// indexes.
        /// </summary>
        private const string con_sACCOUNTHEADER = "Account";

        /// <summary>
        /// Row number, 1-based, that GetHeaderColumn scans for column headers.
        /// </summary>
        private const int con_iCOLUMNHEADERROW = 10;

        /// <summary>
        /// Created once and reloaded by Configure on each public call; the helpers rely on its
        /// GroupingList and TrialBalance.
        /// </summary>
        private readonly TBQuickLinkInfo _info;

        public TBQuickLinkJump()
        {
            _info = new TBQuickLinkInfo();
        }

        #region Check Tax Link

        /// <summary>
        /// Returns true when a group's tax line carries the code exactly. It also returns true when
        /// a group sits on the root code "xxx.00" and has a subgroup whose return line number
        /// equals the part after the dot. Returns false when no grouping list is loaded.
        /// </summary>
        public bool HasTaxLine(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, string quikLinkCode)
        {
            try
            {
                string checkQuikLinkCode = quikLinkCode;
                _info.Configure(binderGuid, workpaperGuid);
                if (_info.GroupingList == null)
                {
                    return false;
                }

                var group = _info.GroupingList.Groups.FirstOrDefault(g => (g.TaxLine != null) && (g.TaxLine.QuikLinkCode == checkQuikLinkCode));

                if (group != null)
                {
                    return true;
                }

                // Example: "123.05" has no exact match, so the root "123.00" is tried next. The
                // code needs at least three characters, or Substring throws.
                string quikLinkCodeRoot = checkQuikLinkCode.Substring(0, 3) + ".00";
                group = _info.GroupingList.Groups.FirstOrDefault(g => (g.TaxLine != null) && (g.TaxLine.QuikLinkCode == quikLinkCodeRoot));

                if (group == null)
                {
                    return false;
                }
                // For "123.05" the suffix is "05", which is parsed as 5 and compared with each
                // subgroup's line number. A code without a dot uses the whole string, and a
                // non-numeric suffix makes int.Parse throw, which the catch rethrows.
                string quikLinkCodeSuffix = checkQuikLinkCode.Substring(checkQuikLinkCode.IndexOf('.') + 1);
                return group.Subgroups.Any(sg => sg.LineNumInTaxReturn == int.Parse(quikLinkCodeSuffix));
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion

        #region Jump From Tax

        /// <summary>
        /// Moves the worksheet selection to the row for a tax link code. Returns false without
        /// moving when nothing is configured or the code is blank, and returns false with the first
        /// data cell selected when no row is found.
        /// </summary>
        public bool JumpFromTax(ICommandContextExcel commandContext, string quikLinkCode)
        {
            try
            {
                _info.Configure(commandContext.BinderGuid, commandContext.WorkpaperGuid);
                if (_info.GroupingList == null || String.IsNullOrWhiteSpace(quikLinkCode))
                {
                    return false;
                }
                string index;
                // For the CAN vendor the code itself is the search value. For other vendors AOPTX
                // may swap in a property-specific code first, and the result is turned into a
                // group index.
                if (_info.TrialBalance.TaxSoftwareInterface.TaxVendor.TaxVendorId == (int) TaxVendorType.CAN)
                {
                    index = quikLinkCode;
                }
                else
                {
                    bool bIsPropertyTax;
                    var newQuikLinkCode = AOPTX.GetPropertyQuikLinkCode((int) _info.TrialBalance.TaxSoftwareInterface.GroupingList.TaxEntityNumber, quikLinkCode, out bIsPropertyTax);
                    index = GetGroupIndex(bIsPropertyTax ? newQuikLinkCode : quikLinkCode);
                }

                // On failure the selection is reset to the first data row in the
                // Reports.TrialBalanceWorkbook index column.
                if (!SwitchToRow(commandContext.ExcelApp, index))
                {
                    ((Range)commandContext.ExcelApp.Cells[Reports.TrialBalanceWorkbook.RowDataStart, Reports.TrialBalanceWorkbook.ColumnIndex]).Select();
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the FirstLevelIndex of the group whose tax line has the code, else that of the
        /// group on the root "xxx.00" code, else an empty string. Unlike HasTaxLine it ignores
        /// subgroups, so "123.05" resolves to the index of the "123.00" group.
        /// </summary>
        private string GetGroupIndex(string quikLinkCode)
        {
            try
            {
                if (_info.GroupingList == null)
                {
                    return string.Empty;
                }

                var group = _info.GroupingList.Groups.FirstOrDefault(g => (g.TaxLine != null) && (g.TaxLine.QuikLinkCode == quikLinkCode));

                if (group != null)
                {
                    return group.FirstLevelIndex;
                }
                string quikLinkCodeRoot = quikLinkCode.Substring(0, 3) + ".00";
                group = _info.GroupingList.Groups.FirstOrDefault(g => (g.TaxLine != null) && (g.TaxLine.QuikLinkCode == quikLinkCodeRoot));

                return group == null ? string.Empty : group.FirstLevelIndex;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Searches only the Account column for the index and, when found, selects it and scrolls
        /// it into view with Show. An empty index or no match returns false.
        /// </summary>
        private static bool SwitchToRow(_Application application, string index)
        {
            try
            {
                if (String.IsNullOrEmpty(index))
                {
                    return false;
                }

                int columnIndex = GetHeaderColumn(application, con_sACCOUNTHEADER);
                // Find is called with MatchCase false, so case differences still match; the other
                // numeric options are passed as they stand.
                Range rFound = application.Columns[columnIndex].Find(index, Type.Missing, -4163, 1, 2, XlSearchDirection.xlNext, false, Type.Missing, Type.Missing);

                if (rFound == null)
                {
                    return false;
                }

                rFound.Select();
                rFound.Show();
                return true;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion

        #region Jump To Tax

        /// <summary>
        /// Returns false only when ValidateJumpCriteria fails. Every other completed path returns
        /// true, including the case where no tax line could be resolved and nothing is highlighted.
        /// </summary>
        public bool JumpToTax(ICommandContextExcel commandContext)
        {
            try
            {
                _info.Configure(commandContext.BinderGuid, commandContext.WorkpaperGuid);
                if (!ValidateJumpCriteria())
                {
                    return false;
                }

                int iClientId = -1;
                AccessDataLayer accessDataLayer = null;

                // AoDB.Configure fills the client id and data layer by ref; they start at -1 and
                // null and are used only for the tax suffix check and fill below.
                AoDB.Configure(commandContext.BinderGuid, commandContext.WorkpaperGuid, ref iClientId, ref accessDataLayer);
                // Tax suffixes are filled into the grouping only when AoDBTax reports they are
                // needed, using the current user's document path.
                if (AoDBTax.NeedTaxSuffixFilled(accessDataLayer, _info.GroupingList.Id, iClientId))
                {
                    AoDBTax.FillTaxSuffixInGrouping(accessDataLayer, _info.GroupingList.Id, CurrentUserEntity.DocPath, iClientId);
                }

                IGroupEntity group;
                ISubgroupEntity subgroup;
                GetSelectedGroupAndSubgroup(commandContext, out group, out subgroup);

                // "-1" marks that no target line was found; it is passed unchanged to the CAN
                // component but stops the highlight for other vendors.
                string sGifiLine = "-1";
                if (_info.TrialBalance.TaxSoftwareInterface.TaxVendor.TaxVendorId == (int) TaxVendorType.CAN)
                {
                    if (group != null)
                    {
                        sGifiLine = group.FirstLevelIndex;
                    }
                    JumpToCanTax(commandContext, sGifiLine);
                    return true;
                }

                // For other vendors a target is built only when the selected group has a tax line.
                if ((group != null) && (group.TaxLine != null))
                {
                    if (subgroup != null) // Detailed
                    {
                        var newQuikLinkCode = AOPTX.GetPropertyQuikLinkCode(group.TaxLine,
                                                 group.TaxLine.Detail ? subgroup.LineNumInTaxReturn : group.LineNumInTaxReturn, out var bIsPropertyTax, out var bIsTaxNotPrepared);
                        sGifiLine = bIsPropertyTax ? newQuikLinkCode : GetDetailQuikLinkCode(group.TaxLine.QuikLinkCode,
                                                                     group.TaxLine.Detail ? subgroup.LineNumInTaxReturn : group.LineNumInTaxReturn);
                        // A tax line that AOPTX marks as not prepared resets the target to "-1".
                        if (bIsTaxNotPrepared)
                        {
                            sGifiLine = "-1";
                        }
                    }
                    else
                    {
                        var newQuikLinkCode = AOPTX.GetPropertyQuikLinkCode(group.TaxLine, group.LineNumInTaxReturn, out var bIsPropertyTax, out var bIsTaxNotPrepared);
                        sGifiLine = bIsPropertyTax ? newQuikLinkCode : GetDetailQuikLinkCode(group.TaxLine.QuikLinkCode,
                                                                     group.LineNumInTaxReturn);
                        if (bIsTaxNotPrepared)
                        {
                            sGifiLine = "-1";
                        }
                    }
                }

                if (sGifiLine == "-1")
                {
                    return true;
                }

                // Gets the tax application and then the return by its id and year; the field is
                // highlighted only if that return is found.
                ITaxApplicationWrapper taxApplicationWrapper = TaxApplicationWrapperFactory.CreateTaxApplication(_info.TrialBalance);
                object taxApplication = taxApplicationWrapper.GetTaxApplication();
                object taxReturn = taxApplicationWrapper.GetTaxReturn(taxApplication,
                                                                 _info.TrialBalance.TaxSoftwareInterface.TaxReturnId,
                                                                 _info.TrialBalance.TaxSoftwareInterface.TaxVendorYear.Year);
                if (taxReturn != null)
                {
                    taxApplicationWrapper.HighlightInterViewField(taxReturn, sGifiLine);
                }

                return true;
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// Creates the COM component by ProgID, logs in, and calls JumpToTax with the upper-cased
        /// binder and workpaper GUIDs and the index. Returns without action if the component or the
        /// session cannot be created.
        /// </summary>
        private static void JumpToCanTax(ICommandContext commandContext, string sGifiLine)
        {
            try
            {
                dynamic oShellApp = Activator.CreateInstance(ProgIdHelper.GetTypeFromProgID("CANDYNALINK.GaldalinCANDynalink"));
                if (oShellApp == null)
                {
                    return;
                }
                dynamic oSession = oShellApp.Login("{00000000-0000-0000-0000-000000000000}", string.Empty);
                if (oSession == null)
                {
                    return;
                }

                string strBinderGuid = commandContext.BinderGuid.ToString().ToUpper();
                string strworkpaperGuid = commandContext.WorkpaperGuid.ToString().ToUpper();

                // A result of 2 shows the link-not-found message and retries the same jump until
                // the user answers Cancel; any other result ends the loop.
                while (true)
                {
                    if (
                        Convert.ToInt32(oSession.JumpToTax("CAN", strBinderGuid, strworkpaperGuid, sGifiLine)) ==
                        2)
                    {
                        if (
                            ErrorHandler.HandleError(
                                MessageId.SelectedLinkIsNotFound, MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question | MsgBoxStyle.OkCancel,"","",false,3) ==
                            (int)MsgBoxResult.Cancel)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Checks in order: a Globalfx interface is rejected, then a grouping list and a tax return
        /// id must both exist, each failure showing its own message and returning false. CAN needs
        /// no open return; for other vendors the result of BreakOrRetryIfTaxReturnNotOpen decides.
        /// </summary>
        private bool ValidateJumpCriteria()
        {
            try
            {
                if (_info.TrialBalance.TaxSoftwareInterface.IsGlobalfx)
                {
                    CommonErrorHandler.HandleError(MessageId.TaxTBIsNotSupported, MsgBoxStyle.Information, "", "", false, 3);
                    return false;
                }
                if ((_info.GroupingList == null) || (String.IsNullOrEmpty(_info.TrialBalance.TaxSoftwareInterface.TaxReturnId)))
                {
                    CommonErrorHandler.HandleError(MessageId.TBIsNotLinkedToRBK, MsgBoxStyle.Critical, "", "", false, 3);
                    return false;
                }
                if (_info.TrialBalance.TaxSoftwareInterface.TaxVendor.TaxVendorId == (int) TaxVendorType.CAN)
                {
                    return true;
                }
                return _info.BreakOrRetryIfTaxReturnNotOpen(false);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the Account column of the active row, upper-cased, and interprets it by the active
        /// sheet's position in the workbook. Any other sheet yields no group and no subgroup.
        /// </summary>
        private void GetSelectedGroupAndSubgroup(ICommandContextExcel commandContext, out IGroupEntity group, out ISubgroupEntity subgroup)
        {
            try
            {
                int columnIndex = GetHeaderColumn(commandContext.ExcelApp, con_sACCOUNTHEADER);
                string index = Convert.ToString((object)commandContext.ExcelApp.Cells[commandContext.ExcelApp.ActiveCell.Row, columnIndex].Value).ToUpper();

                switch (((Worksheet)commandContext.ExcelApp.ActiveSheet).Index)
                {
                    // Sheet 1 holds accounts: the group is the first that maps the account
                    // directly or through a subgroup, and the subgroup is the one mapping it, if
                    // any.
                    case 1:
                        var account = _info.TrialBalance.Accounts.FirstOrDefault(a => a.AccountCharNo.ToUpper() == index);
                        group =
                            _info.GroupingList.Groups.FirstOrDefault(
                                g => g.MappedAccounts.Contains(account) || g.Subgroups.Any(sg => sg.MappedAccounts.Contains(account)));

                        subgroup = group == null ? null : group.Subgroups.FirstOrDefault(sg => sg.MappedAccounts.Contains(account));
                        break;

                    // Sheet 2 lists groups only, so the value is matched against FirstLevelIndex
                    // and no subgroup is set.
                    case 2:
                        group = _info.GroupingList.Groups.FirstOrDefault(g => g.FirstLevelIndex.ToUpper() == index);
                        subgroup = null;
                        break;

                    // Sheet 3 cells hold "group|subgroup"; for example "A1|B2" gives group "A1"
                    // and subgroup "B2". A value without '|' uses the same text for both.
                    case 3:
                        string[] indexes = index.Split('|');
                        group = _info.GroupingList.Groups.FirstOrDefault(g => g.FirstLevelIndex.ToUpper() == indexes.FirstOrDefault());
                        subgroup = group == null ? null : group.Subgroups.FirstOrDefault(sg => sg.SecondLevelIndex.ToUpper() == indexes.LastOrDefault());
                        break;
                    default:
                        group = null;
                        subgroup = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds "prefix.NN" from the first three characters and the line number, padded to two
        /// digits; for example "123.00" with 7 gives "123.07". A line number of 0 returns the code
        /// unchanged.
        /// </summary>
        private static string GetDetailQuikLinkCode(string quikLinkCode, int lineNumInTaxReturn)
        {
            try
            {
                string sTempTaxLine;
                if (lineNumInTaxReturn == 0)
                {
                    sTempTaxLine = quikLinkCode;
                }
                else
                {
                    string prefix = quikLinkCode.Substring(0, 3);
                    sTempTaxLine = string.Format("{0}.{1:00}", prefix, lineNumInTaxReturn);
                }
                return sTempTaxLine;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Scans header row 10 rightward from column 1 and returns the first column whose text
        /// equals the header. Columns 1 to 7 are always checked; from column 7 on, an empty header
        /// cell ends the scan and 0 is returned.
        /// </summary>
        private static int GetHeaderColumn(_Application application, string columnHeader)
        {
            try
            {
                int iRetCol = 0;
                for (int iCol = 1; true; iCol++)
                {
                    object objCurCell = application.Cells[con_iCOLUMNHEADERROW, iCol].Value;
                    if ((objCurCell != null) && (objCurCell.ToString() == columnHeader))
                    {
                        iRetCol = iCol;
                        break;
                    }
                    if (iCol > 6)
                    {
                        if (String.IsNullOrEmpty(application.Cells[con_iCOLUMNHEADERROW, iCol].Value))
                        {
                            break;
                        }
                    }
                }
                return iRetCol;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion
    }
}
