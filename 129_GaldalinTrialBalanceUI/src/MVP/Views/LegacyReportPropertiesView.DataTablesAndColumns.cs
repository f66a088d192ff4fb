/*
 * Sets up the report properties form's groups grid (DTGroups) and grouping combo (PVC_Grouping),
 * fills the combo from the data layer, clears form state when the form closes, and finds report
 * columns in the open Excel sheet. The grid and combo methods change only control state, and the
 * ones returning object always return null. Column lookups go through
 * LegacyReportsStaticFunctions.FindColumnInRow10 and the shared
 * LegacyReportsGlobalVariables.oxlAPP, so a worksheet must be open in that application before
 * GetColumnPosition or GetStartCol is called.
 */
using Infragistics.Win.UltraWinGrid;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Interfaces;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.LegacyReports;
using Galdalin.TrialBalance.UI.MVP.IViewManagers;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public partial class LegacyReportPropertiesView : LegacyReportPropertiesView_Base,
        ILegacyReportPropertiesView
    {
        /// <summary>
        /// Sizes the first four DTGroups columns as fractions of the grid's width. For a 600-pixel
        /// grid, column 0 gets 0 (out of view), column 1 gets 100, column 2 gets 75 and column 3
        /// gets 400. Multiplying by 4 before dividing by 6 keeps integer division from losing
        /// precision. Always returns null.
        /// </summary>
        private object SetDataTableListProperty()
        {
            object result;

            // Column sizing runs only when the band already has columns, so it must be called
            // after DataSource is bound.
            if (DTGroups.DisplayLayout.Bands[0].Columns.Count > 0)
            {
                if (DTGroups.DisplayLayout.Bands[0].Columns.GetItem(0) != null)
                {
                    DTGroups.DisplayLayout.Bands[0].Columns[0].CellAppearance.BackColor = Color.White;
                    DTGroups.DisplayLayout.Bands[0].Columns[0].Width = 0;
                }

                if (DTGroups.DisplayLayout.Bands[0].Columns.GetItem(1) != null)
                {
                    DTGroups.DisplayLayout.Bands[0].Columns[1].Width = DTGroups.Width / 6;
                    DTGroups.DisplayLayout.Bands[0].Columns[1].CellAppearance.BackColor = Color.White;
                }

                if (DTGroups.DisplayLayout.Bands[0].Columns.GetItem(2) != null)
                {
                    DTGroups.DisplayLayout.Bands[0].Columns[2].Width = DTGroups.Width / 8;
                    DTGroups.DisplayLayout.Bands[0].Columns[2].CellClickAction = CellClickAction.CellSelect;
                }

                if (DTGroups.DisplayLayout.Bands[0].Columns.GetItem(3) != null)
                {
                    DTGroups.DisplayLayout.Bands[0].Columns[3].Width = DTGroups.Width * 4 / 6;
                    DTGroups.DisplayLayout.Bands[0].Columns[3].CellClickAction = CellClickAction.CellSelect;
                }
            }

            // These settings apply even when the grid has no columns. With row and column
            // selection turned off, clicking only selects single cells in columns 2 and 3. Tab
            // moves focus to the next control instead of through the cells.
            DTGroups.DisplayLayout.Scrollbars = Scrollbars.Both;
            DTGroups.DisplayLayout.Bands[0].Override.SelectTypeCol = SelectType.None;

            DTGroups.DisplayLayout.Bands[0].Override.SelectTypeRow = SelectType.None;
            DTGroups.DisplayLayout.TabNavigation = TabNavigation.NextControl;

            result = null;

            return result;
        }

        /// <summary>
        /// Selects the first PVC_Grouping row whose second cell equals iGroupingID. If no row
        /// matches, the current selection stays as it is. The (int) cast unboxes, so that cell must
        /// hold a boxed int.
        /// </summary>
        private object SetPVCGroupingID(int iGroupingID)
        {
            object result;

            int iCount = PVC_Grouping.Rows.Count;
            int i = 0;

            while (i < iCount)
            {
                if ((int)PVC_Grouping.Rows[i].Cells[1].Value == iGroupingID)
                {
                    PVC_Grouping.SelectedRow = PVC_Grouping.Rows[i];
                    break;
                }

                i++;
            }

            result = null;

            return result;
        }

        /// <summary>
        /// Loads the grouping list for trial balance lTBInt. When the global connection is null,
        /// the combo is left unchanged. Always returns null.
        /// </summary>
        private object SetPVC_Grouping(AccessDataLayer oCOMTB, int lTBInt)
        {
            object result;

            ADORecordSetHelper oRS = null;
            int iRowRequired = -1;

            if (LegacyReportsGlobalVariables.gConnectionObject != null)
            {
                oRS = oCOMTB.SelectAllGroupingList(lTBInt);

                // Unbinding first drops any earlier list before the new recordset is attached.
                PVC_Grouping.DataSource = null;

                // DataSource is set again on every record, and the row index advances with each
                // record, so the default is matched to the current record's row.
                while (!oRS.EOF)
                {
                    PVC_Grouping.DataSource = oRS;
                    PVC_Grouping.DisplayMember = "GrpName";
                    PVC_Grouping.ValueMember = "UID";
                    // The counter starts at -1, so the first record maps to row 0. If the third
                    // record's UID equals iDefaultGroupingID, Rows[2] is selected.
                    iRowRequired++;

                    // The comparison is done as double, so a UID stored as any numeric type can
                    // match the int default.
                    if (iDefaultGroupingID == Convert.ToDouble(oRS["UID"]))
                    {
                        // iOldPVCGroupingListIndex is reset to -1 before each programmatic
                        // selection, both here and in the fallback below.
                        iOldPVCGroupingListIndex = -1;
                        PVC_Grouping.SelectedRow = PVC_Grouping.Rows[iRowRequired];
                    }

                    oRS.MoveNext();
                }

                // If no record matched the default, the first row is selected. An empty recordset
                // leaves nothing selected.
                if (PVC_Grouping.SelectedRow == null)
                {
                    if (PVC_Grouping.Rows.Count > 0)
                    {
                        iOldPVCGroupingListIndex = -1;
                        PVC_Grouping.SelectedRow = PVC_Grouping.Rows[0];
                    }
                }
            }
            result = null;

            return result;
        }

        /// <summary>
        /// Drops column collections, data sources, combo items, child controls and identifiers so
        /// the form keeps no references. Cancel is read and written back unchanged, so this handler
        /// never cancels the close. Any exception is logged and swallowed, and closing goes on.
        /// </summary>
        private void frm_LeadsheetProperty_FormClosing(object eventSender, FormClosingEventArgs eventArgs)
        {
            int Cancel = eventArgs.Cancel ? 1 : 0;
            try
            {
                _oColumnCollection = null;
                oColumnHiddenCollection = null;
                DTGroups.DataSource = null;
                PVCmbTB.Items.Clear();
                PVC_Grouping.DataSource = null;
                Controls.Clear();
                _binderGuid = null;
                cur_TB_GUID = null;
                _sheetType = 0;
                bConsolidateTBReport = false;
                eventArgs.Cancel = Cancel !=0;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }

        /// <summary>
        /// Runs the same cleanup again after the form has closed, this time clearing Controls
        /// before unbinding. The inner try makes sure a failure in ResetGlobalRS or in clearing
        /// g_GlobalTBSearch is logged without skipping the rest.
        /// </summary>
        private void frm_LeadsheetProperty_Closed(object eventSender, EventArgs eventArgs)
        {
            try
            {
                try
                {
                    ResetGlobalRS();
                    g_GlobalTBSearch = null;
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }

                _oColumnCollection = null;
                oColumnHiddenCollection = null;
                Controls.Clear();
                DTGroups.DataSource = null;
                PVCmbTB.Items.Clear();
                PVC_Grouping.DataSource = null;
                _binderGuid = null;
                cur_TB_GUID = null;
                _sheetType = 0;
                bConsolidateTBReport = false;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }

        /// <summary>
        /// Stops at the first DTGroups row whose check column converts to true. An empty grid gives
        /// false, and a null cell value counts as unchecked.
        /// </summary>
        private bool IsAtLeastOneSelected()
        {
            bool result;

            bool bCellSelected = false;
            int i;

            for (i = 0; i <= DTGroups.Rows.Count - 1; i++)
            {
                if (Convert.ToBoolean(DTGroups.Rows[i].Cells[con_DataTableCheckCol].Value))
                {
                    bCellSelected = true;
                    break;
                }
            }

            result = bCellSelected;

            return result;
        }

        /// <summary>
        /// Returns the worksheet column for the given CellInfo, or 0 when it is not found or any
        /// exception is thrown and logged.
        /// </summary>
        private int GetColumnPosition(object oColumnCell)
        {
            int result;

            int FirstOne = 0;
            int iLastColumn = 0;

            //6/10/2009: For percentage and amount columns this could potentially 
            //             cause a problem, as a search would be done on the Effective Range of the great-grandparent 
            // Here the percentage columns should have their upline look search just on their own name
            try
            {
                // Names 72 and 73 are not looked up by name alone. Instead the loop scans columns
                // 1 to iLastColumn - 1 and takes the first column whose header row matches the
                // name and whose row 9 value equals the cell's Formula.
                if (Convert.ToDouble(((CellInfo)oColumnCell).Name) == 72 || Convert.ToDouble(((CellInfo)oColumnCell).Name) == 73)
                {
                    FirstOne = 0;
                    // The column holding "-1" in the lookup row bounds the scan, and that column
                    // itself is not checked.
                    iLastColumn = LegacyReportsStaticFunctions.FindColumnInRow10("-1");

                    int j = 1;

                    while (j <= iLastColumn - 1)
                    {
                        double dDub = 0;

                        if (double.TryParse(Convert.ToString(((CellInfo)oColumnCell).Name), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dDub))
                        {
                            if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[con_RowHeader, j]).get_Value()) == Convert.ToString(((CellInfo)oColumnCell).Name))
                            {
                                if (((CellInfo)oColumnCell).Formula == ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[9, j]).get_Value())
                                {
                                    FirstOne = j;
                                    break;
                                }
                            }
                        }
                        j++;
                    }
                }
                else
                {
                    // For all other names, the result is whatever FindColumnInRow10 returns for
                    // the trimmed name.
                    FirstOne = LegacyReportsStaticFunctions.FindColumnInRow10(Convert.ToString(((CellInfo)oColumnCell).Name).Trim());
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }

            result = FirstOne;

            return result;
        }

        /// <summary>
        /// Finds where data columns begin for report type iType. Balance sheet, income, tax and
        /// other reports start after the "HIDDEN" column, and every other type starts after
        /// "Description".
        /// </summary>
        private int GetStartCol(int iType)
        {
            int result;

            int iStartColumn = 0;

            //Based on report type - find out the position of the description and hidden column
            switch (iType)
            {
                case (int)ReportType.ctBS:
                case (int)ReportType.ctInc:
                case (int)ReportType.ctTax:
                case (int)ReportType.ctOther:
                    iStartColumn = LegacyReportsStaticFunctions.FindColumnInRow10("HIDDEN");
                    break;
                default:
                    iStartColumn = LegacyReportsStaticFunctions.FindColumnInRow10("Description");
                    break;
            }
            //Starting position of the columns start from the next column
            iStartColumn++;
            result = iStartColumn;

            return result;
        }
    }
}
