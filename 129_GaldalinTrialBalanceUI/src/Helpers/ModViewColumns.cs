/*
 * Keeps a shared selection of views and their columns, keyed per GUID, in the static SelectedRows
 * dictionary. Keys are lower-cased strings: "view, $, guid" marks a whole view and "view, column,
 * guid" marks one column, while each value keeps the original casing. AddIntoSelection and
 * DeleteFromSelection add or remove the view key plus one key for each column row that
 * GetViewColumnByViewID returns. IsViewSelected and IsSelected look up those same keys.
 * SelectedRows must be assigned before any call; otherwise the exception is traced and the checks
 * return false.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Infrastructure.UiShared.BusinessLogic.Exceptions;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.UI.Helpers
{
    internal static class ModViewColumns
    {
        /// <summary>
        /// Keys are lower-cased so GUID lookups ignore case. View 5 with GUID "ABC" is stored under
        /// "5, $, abc", with "5, $, ABC" as the value.
        /// </summary>
        internal static OrderedDictionary SelectedRows;

        internal static bool IsViewSelected(int intViewID, string strGUID)
        {
            try
            {
                if (!SelectedRows.Contains(string.Format("{0}, $, {1}", intViewID, strGUID).ToLower()))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        internal static bool IsSelected(int intViewID, int intColID, string strGUID)
        {
            try
            {
                if (!SelectedRows.Contains(string.Format("{0}, {1}, {2}", intViewID, intColID, strGUID).ToLower()))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        internal static void AddIntoSelection(int intViewID, string strGUID, AccessDataLayer cn, int trialBalanceIntID = 0)
        {
            try
            {

                string strRow = string.Format("{0}, $, {1}", intViewID, strGUID);
                // OrderedDictionary.Add throws on a duplicate key, so the Contains check lets a
                // view be added twice without error.
                if (!SelectedRows.Contains(strRow.ToLower()))
                {
                    SelectedRows.Add(strRow.ToLower(), strRow);
                }
                // The column rows are read for InternalGlobals.TrialBalanceIntId through the
                // passed connection. Each row's ViewID and ColumnID build a column key.
                using (UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rs = cn.GetViewColumnByViewID(InternalGlobals.TrialBalanceIntId, intViewID))
                {
                    while (!rs.EOF)
                    {
                        strRow = string.Format("{0}, {1}, {2}", Convert.ToString(rs["ViewID"]), Convert.ToString(rs["ColumnID"]), strGUID);
                        if (!SelectedRows.Contains(strRow.ToLower()))
                        {
                            SelectedRows.Add(strRow.ToLower(), strRow);
                        }
                        rs.MoveNext();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Unlike DeleteFromSelection, a failure here is also shown to the user after
                // tracing.
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
            }

        }

        internal static void DeleteFromSelection(int intViewID, string strGUID, AccessDataLayer cn, int trialBalanceIntID = 0)
        {
            try
            {

                // Removing the view key has its own try, so a failure there still lets the column
                // keys be removed.
                try
                {
                    string strRow = string.Format("{0}, $, {1}", intViewID, strGUID);
                    SelectedRows.Remove(strRow.ToLower());
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                // This lookup goes through InternalGlobals.AccessDataLayer with the
                // trialBalanceIntID argument, which defaults to 0.
                using (UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rs = InternalGlobals.AccessDataLayer.GetViewColumnByViewID(trialBalanceIntID, intViewID))
                {
                    while (!rs.EOF)
                    {
                        // The per-row try keeps one failed removal from stopping the loop, and
                        // MoveNext still runs for that row.
                        try
                        {
                            string strRow = string.Format("{0}, {1}, {2}", Convert.ToString(rs["ViewID"]), Convert.ToString(rs["ColumnID"]), strGUID);
                            SelectedRows.Remove(strRow.ToLower());
                        }

                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                        }
                        rs.MoveNext();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
