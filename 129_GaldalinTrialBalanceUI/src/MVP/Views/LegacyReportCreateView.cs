/*
 * Backs the dialog that creates legacy leadsheet reports. It stores values handed in by callers
 * (binder GUID, consolidate flag, default grouping ID) and keeps the report-name textbox in step
 * with the leadsheet type, the classified and combine options, and the number of checked groups.
 * It also ties dependent checkboxes to the classified option. Both checkbox handlers end in
 * SetTextNameState, which builds a name from the trial balance combo text and passes it to
 * GetUniqueName with the binder GUID stored by SetInputParameter. SetoColumnHiddenCollection reads
 * column formulas through the trial balance search and adds each referenced column missing from
 * both collections to the hidden collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using Galdalin.TrialBalance.BL.Helpers;
using Galdalin.TrialBalance.BL.UI.Helpers;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Interfaces;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.LegacyReports;
using Galdalin.Engagement.DataAccess;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.DAL.COMInterop;
namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public partial class LegacyReportCreateView : LegacyReportCreateView_Base, ILegacyReportCreateView, IGenericBaseView<LegacyReportCreatePresenter>
    {
        // These are the offsets of the columns in the datatable that return the DTGroups
        private const int con_DataTableUIDCol = 0;
        /// <summary>
        /// Index of the checkbox cell in each DTGroups row; getDTGroupsSelectedItemCount reads it
        /// to count the checked groups.
        /// </summary>
        private const int con_DataTableCheckCol = 1;
        private const int con_DataTableAccount = 2;
        private const int con_DataTableName = 3;

        private const string FileName = "AOTemp.xls";
        /// <summary>
        /// Shown in txt_Name, with the box disabled, when a detail report is not combined and more
        /// than one group is checked, since no single name fits the several outputs.
        /// </summary>
        private const string con_MultipleFileName = "<Various>";
        /// <summary>
        /// Form identifier passed to Localizer.GetFormText together with a string identifier to
        /// fetch the window title.
        /// </summary>
        private const int _formId = 4100;

        /// <summary>
        /// Ordered collections of CellInfo whose Name holds a column UID as text;
        /// bFindInColumnCollection scans them by that UID, and the hidden one grows in
        /// SetoColumnHiddenCollection.
        /// </summary>
        private OrderedDictionary _columnCollection = null;
        private OrderedDictionary _oColumnHiddenCollection = null;
        /// <summary>
        /// Binder GUID kept as text and cast to BinderGuid whenever a report name is generated.
        /// </summary>
        private string _binderGuid = string.Empty;
        private string _tbGuidCurrent = string.Empty;
        #region structures
        private AccessDataLayer _connectionObject = null;
        #endregion
        /// <summary>
        /// Consolidated versus regular layout flag, written by both SetConOrTBReport and
        /// SetConsolidateTBReport; only the latter also changes the window title.
        /// </summary>
        private bool _bConsolidateTBReport = false;
        private int _iOldPVCGroupingListIndex = 0;
        /// <summary>
        /// While true, SetTextNameState leaves a typed name alone instead of generating one; it is
        /// cleared when the textbox is empty or when the multiple-file case takes over.
        /// </summary>
        private bool _bTxtNameKeyPress = false;
        /// <summary>
        /// Grouping list ID supplied through SetGroupingListID.
        /// </summary>
        private int iDefaultGroupingID = 0;

        #region -Default Instance Stuff-

        /// <summary>
        /// Static default instance, set by the constructor for the first form created under the
        /// conditions checked there.
        /// </summary>
        private static LegacyReportCreateView _defInstance;
        private static bool m_InitializingDefInstance;
        #endregion

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTipMain;
        public System.Windows.Forms.CheckBox chk_Combine;
        public System.Windows.Forms.RadioButton opt_Detail;
        public System.Windows.Forms.RadioButton opt_Summary;
        public System.Windows.Forms.RadioButton opt_Subgroups;
        public System.Windows.Forms.GroupBox frm_LeadsheetType;
        public System.Windows.Forms.TextBox txt_Name;
        public System.Windows.Forms.CheckBox chk_ShowWPRef;
        public System.Windows.Forms.CheckBox chk_HideEmptyGroup;
        public System.Windows.Forms.CheckBox chk_ZeroAccounts;
        public System.Windows.Forms.CheckBox chk_PrintBlackWhite;
        public System.Windows.Forms.CheckBox chk_IncludeSumAcc;
        public System.Windows.Forms.CheckBox chk_IncludeNI;
        public System.Windows.Forms.GroupBox frm_Settings;
        public System.Windows.Forms.Button Command1;
        public Infragistics.Win.UltraWinGrid.UltraCombo PVC_Grouping;
        public System.Windows.Forms.GroupBox frame_GrpList;
        public Infragistics.Win.UltraWinGrid.UltraCombo PVCmbTB;
        public System.Windows.Forms.GroupBox frm_tb;
        public Infragistics.Win.UltraWinGrid.UltraGrid DTGroups;
        public System.Windows.Forms.CheckBox chk_ClassifiedReport;
        public System.Windows.Forms.RadioButton opt_Specify;
        public System.Windows.Forms.RadioButton opt_All;
        public System.Windows.Forms.Button cmdSelectAll;
        public System.Windows.Forms.Button cmdUnselectAll;
        public System.Windows.Forms.GroupBox frm_Lead;
        public System.Windows.Forms.Button cmd_Format;
        public System.Windows.Forms.Button cmd_Cancel;
        public System.Windows.Forms.Button cmd_OK;
        public System.Windows.Forms.Label lbl_Name;

        #region -Constructors and Destructors-

        public LegacyReportCreateView()
            : base()
        {
            try
            {
                // Only the first qualifying instance becomes the default; later constructions
                // leave _defInstance unchanged.
                if (_defInstance == null)
                {
                    // Because the value of m_InitializingDefInstance may be set by a static constructor, we
                    // can only reset its value to false after Inherited().InitializeDefInstance.
                    if (m_InitializingDefInstance)
                    {
                        _defInstance = this;
                    }
                    else
                    {
                        // Assembly.EntryPoint is null when the executing assembly has no entry
                        // point, so the comparison then throws; the exception is only traced and
                        // _defInstance stays unset.
                        try
                        {
                            // For the start-up form, the first instance created is the default instance.
                            if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                            {
                                _defInstance = this;
                            }
                        }
                        catch (Exception exc)
                        {
                            GaldalinTrace.WriteException(exc);
                        }
                    }
                }

                // The controls are built after the default-instance check, so any failure from
                // InitializeComponent reaches the caller through the outer rethrow.
                InitializeComponent();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion
        #region -Methods-
        /// <summary>
        /// Records the consolidate flag without touching the window title; use
        /// SetConsolidateTBReport when the title should follow the flag.
        /// </summary>
        public void SetConOrTBReport(bool bIsConsolidate)
        {
            try
            {
                _bConsolidateTBReport = bIsConsolidate;
            }
            catch (Exception exc)
            {
                throw;
            }

        }

        private void ResetGlobalRS()
        {
            try
            {
            }
            catch (Exception exc)
            {
                throw;
            }

        }

        public void SetInputParameter(string binderGuid)
        {
            try
            {
                _binderGuid = binderGuid;
            }
            catch (Exception exc)
            {
                throw;
            }

        }

        /// <summary>
        /// Stores the grouping ID and always returns null; callers get nothing back from the object
        /// result.
        /// </summary>
        public object SetGroupingListID(int iGroupID)
        {
            object functionReturnValue = null;
            try
            {
                //5th March 07 To set the selected grouping list for Grouping 
                iDefaultGroupingID = iGroupID;

                return functionReturnValue;
            }
            catch (Exception exc)
            {
                throw;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Stores the flag and sets the Text of DefInstance to the localized title for the chosen
        /// layout, using string 2555 for consolidated and 2560 for regular; always returns null.
        /// </summary>
        public object SetConsolidateTBReport(bool bSet)
        {
            object functionReturnValue = null;
            try
            {
                _bConsolidateTBReport = bSet;
                if (_bConsolidateTBReport)
                {
                    // This is the Consolidated TB Lead, if not, then it is the Regular layout, this is also set in the frmReportsCreate
                    DefInstance.Text = Localizer.GetFormText(_formId, 2555);
                }
                else
                {
                    DefInstance.Text = Localizer.GetFormText(_formId, 2560);
                }
                return functionReturnValue;
            }
            catch (Exception exc)
            {
                throw;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// This is used for processing of Layout:UIDs to keep track of hidden columns in the filter.
        /// The ability to hide a column From the User (isVisible) does not change the number of columns in leadsheets,
        /// and these columns must remain in their original ratio.  These columns are hidden in the filter, and if the
        /// formulas include these columns, we must pull them from the processing.
        /// </summary>
        /// <param name="myCollection"></param>
        /// <remarks></remarks>
        private void SetoColumnHiddenCollection(OrderedDictionary myCollection)
        {
            try
            {

                // The result dictionaries are passed by ref on every Search call, so whatever one
                // search leaves in them is handed to the next search on the same variable.
                TBSearchResultDictionary oColResultDic = null;
                TBSearchResultDictionary oTempResultDic = null;
                TBSearchResult oTBSearchResult = null;
                TBSearchResult oTempSearchResult = null;
                TBSearchController m_core = null;

                try
                {
                    string TempStr = string.Empty;
                    CellInfo CellInfoCol = null;

                    m_core = new TBSearchController();

                    // Walks the given collection 1-based and reads entry Col - 1; each entry's
                    // Name is converted to an integer and used as the column primary key for the
                    // trial balance lookup.
                    for (int Col = 1, loopTo = myCollection.Count; Col <= loopTo; Col++)
                    {
                        string CurrentEntityType = "Columns";
                        oTBSearchResult = m_core.Search(ref oColResultDic, CurrentEntityType, "PrimaryKey", GaldalinConvert.ToInt32(((CellInfo)myCollection[Col - 1]).Name), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                        // Only columns that the search finds and that carry a non-empty formula
                        // contribute referenced columns; others are skipped.
                        if (oTBSearchResult != null)
                        {
                            for (int maxFormParam = 1, loopTo1 = myCollection.Count; maxFormParam <= loopTo1; maxFormParam++)
                            {
                                if (oTBSearchResult.Formula.Length > 0)
                                {
                                    // MaxFormulaPara gives the number of parameter positions in
                                    // the formula, and each position 1..count is read as an
                                    // integer column UID.
                                    int count = LegacyReportsStaticFunctions.MaxFormulaPara(oTBSearchResult.Formula);
                                    for (int i = 1, loopTo2 = count; i <= loopTo2; i++)
                                    {
                                        // The UID travels as text and back through Val, so a
                                        // parameter of 12 becomes "12" and then 12 before the
                                        // lookups.
                                        TempStr = Galdalin.TrialBalance.BL.TBLink.FormulaHelper.GetParameterAsInt(oTBSearchResult.Formula, i).ToString();

                                        // A referenced column is added only if it is in neither
                                        // the visible nor the hidden collection, so repeated
                                        // references to the same UID produce one hidden entry.
                                        if (!bFindInColumnCollection(Convert.ToInt32(Microsoft.VisualBasic.Conversion.Val(TempStr)), _columnCollection))
                                        {
                                            if (!bFindInColumnCollection(Convert.ToInt32(Microsoft.VisualBasic.Conversion.Val(TempStr)), _oColumnHiddenCollection))
                                            {
                                                CellInfoCol = new CellInfo();

                                                string TempEntityType = "Columns";
                                                oTempSearchResult = m_core.Search(ref oTempResultDic, TempEntityType, "PrimaryKey", GaldalinConvert.ToInt32(TempStr), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);

                                                if (oTempSearchResult != null)
                                                {
                                                    CellInfoCol.Abbrev = oTempSearchResult.Abbrev;
                                                    // Hidden columns are given column position 0 and a
                                                    // null formula when the stored one is blank or
                                                    // whitespace, keeping the CellInfo shape used by the
                                                    // visible collection.
                                                    CellInfoCol.Column = 0;
                                                    CellInfoCol.ColumnType = oTempSearchResult.Type;
                                                    CellInfoCol.Formula = (string.IsNullOrWhiteSpace(oTempSearchResult.Formula) ? null : oTempSearchResult.Formula);
                                                    CellInfoCol.Name = oTempSearchResult.UID.ToString();

                                                    // Keys are fresh GUIDs, so the key never collides;
                                                    // duplicates are kept out by the UID check above
                                                    // rather than by the key.
                                                    _oColumnHiddenCollection.Add(Guid.NewGuid().ToString(), CellInfoCol);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure during the lookups is traced and shown in an error box instead
                    // of propagating, so the hidden collection may keep the entries added before
                    // the failure.
                    GaldalinTrace.WriteException(ex);
                    CommonLibrary.AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
                finally
                {
                    if (oTBSearchResult != null)
                        oTBSearchResult = null;
                    if (oTempSearchResult != null)
                        oTempSearchResult = null;
                    if (m_core != null)
                        m_core = null;
                }

            }
            catch (Exception exc)
            {
                throw;
            }

        }

        /// <summary>
        /// This function is used when processing hidden columns to determine if the uid is  already present in the DTColumns.
        /// </summary>
        /// <param name="iUID"></param>
        /// <param name="myCollection"></param>
        /// <returns></returns>
        /// <remarks></remarks>
        private bool bFindInColumnCollection(int iUID, OrderedDictionary myCollection)
        {
            bool functionReturnValue = default;
            try
            {
                bool bFound = false;

                // Linear scan comparing each entry's Name, converted to a double, against the UID;
                // an empty collection returns false.
                for (int Col = 1, loopTo = myCollection.Count; Col <= loopTo; Col++)
                {
                    if (GaldalinConvert.ToDouble(((CellInfo)myCollection[Col - 1]).Name) == iUID)
                    {
                        bFound = true;
                        break;
                    }
                }
                return bFound;
            }
            catch (Exception exc)
            {
                throw;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Get how many items are selected in the GroupList grid.
        /// </summary>
        /// <returns>integer</returns>
        /// <remarks></remarks>
        private int getDTGroupsSelectedItemCount()
        {
            int functionReturnValue = default;
            try
            {
                int iCounter = 0;
                for (int i = 0, loopTo = DTGroups.Rows.Count - 1; i <= loopTo; i++)
                {
                    // DBNull cells are skipped explicitly, and Convert.ToBoolean returns false for
                    // a null reference, so only cells holding true are counted.
                    if (DTGroups.Rows[i].Cells[con_DataTableCheckCol].Value != DBNull.Value && (Convert.ToBoolean(DTGroups.Rows[i].Cells[con_DataTableCheckCol].Value) == true))
                        iCounter += 1;
                }
                return iCounter;
            }
            catch (Exception exc)
            {
                throw;
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Set textbox name state enable or disable.
        /// </summary>
        /// <remarks></remarks>
        private void SetTextNameState()
        {
            try
            {
                string myName;

                using (FunctionTimer timer = new FunctionTimer())
                {
                    myName = string.Empty;
                    // Clearing the textbox re-enables automatic naming on this and later calls.
                    if (txt_Name.Text == string.Empty)
                    {
                        _bTxtNameKeyPress = false;
                    }

                    // The multiple-file case is tested first and applies even after the user has
                    // typed a name; it also clears the typed-name flag so a generated name returns
                    // once fewer groups are checked or Combine is ticked.
                    if (opt_Detail.Checked && (chk_Combine.CheckState == CheckState.Unchecked) && (getDTGroupsSelectedItemCount() > 1))
                    {
                        txt_Name.Enabled = false;
                        txt_Name.Text = con_MultipleFileName;

                        if (_bTxtNameKeyPress)
                            _bTxtNameKeyPress = false;
                    }
                    else if (opt_Summary.Checked && !_bTxtNameKeyPress)
                    {
                        txt_Name.Enabled = true;

                        // For example, combo text "Current Year" with Summary selected and
                        // Classified unchecked gives "Current Year Summary LS" before
                        // GetUniqueName is applied for the binder.
                        myName = PVCmbTB.Text + new string(' ', 1) + ((chk_ClassifiedReport.CheckState != CheckState.Checked) ? "Summary LS" : "Summary Classified LS");
                        myName = WorkpaperEntityQueries.GetUniqueName((BinderGuid)_binderGuid, myName);
                        txt_Name.Text = myName;
                    }
                    else if (opt_Subgroups.Checked && !_bTxtNameKeyPress)
                    {
                        txt_Name.Enabled = true;

                        myName = PVCmbTB.Text + new string(' ', 1) + ((chk_ClassifiedReport.CheckState != CheckState.Checked) ? "Subgroup LS" : "Subgroup Classified LS");
                        myName = WorkpaperEntityQueries.GetUniqueName((BinderGuid)_binderGuid, myName);
                        txt_Name.Text = myName;
                    }
                    else if (!_bTxtNameKeyPress) // meaning = opt_Detail.Value && 1) chk_Combine.Checked, 2) getDTGroupsSelectItemCount() <= 1
                    {
                        txt_Name.Enabled = true;

                        myName = PVCmbTB.Text + new string(' ', 1) + ((chk_ClassifiedReport.CheckState != CheckState.Checked) ? "Combined Detail LS" : "Combined Detail Classified LS");
                        myName = WorkpaperEntityQueries.GetUniqueName((BinderGuid)_binderGuid, myName);
                        txt_Name.Text = myName;
                    }
                }
            }
            catch (Exception exc)
            {
                throw;
            }

        }

        private void chk_ClassifiedReport_CheckStateChanged(object eventSender, EventArgs eventArgs)
        {
            try
            {
                // A classified report forces Include NI on and locks it; unticking Classified
                // unlocks Include NI but leaves it checked.
                if (chk_ClassifiedReport.CheckState == CheckState.Checked)
                {
                    chk_IncludeNI.Enabled = false;
                    chk_IncludeNI.CheckState = CheckState.Checked;
                }
                else
                {
                    chk_IncludeNI.Enabled = true;
                }

                // In summary mode only, the classified option controls summary accounts:
                // classified lets the user choose, while unclassified forces them on and locks the
                // box.
                if (opt_Summary.Checked == true)
                {
                    if (chk_ClassifiedReport.CheckState == CheckState.Checked)
                    {
                        chk_IncludeSumAcc.Enabled = true;
                    }
                    else
                    {
                        chk_IncludeSumAcc.CheckState = CheckState.Checked;
                        chk_IncludeSumAcc.Enabled = false;
                    }
                }
                // The generated name's suffix depends on the classified option, so the name is
                // rebuilt after every change.
                SetTextNameState();
            }
            catch (Exception exc)
            {
                throw;
            }

        }

        private void chk_Combine_CheckStateChanged(object eventSender, EventArgs eventArgs)
        {
            try
            {
                // Combine decides whether a multi-group detail report shows "<Various>" or a
                // generated combined name, so the name is rebuilt.
                SetTextNameState();
            }
            catch (Exception exc)
            {
                throw;
            }

        }
        #endregion Methods
    }
}
