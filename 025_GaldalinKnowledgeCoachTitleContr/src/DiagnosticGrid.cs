/*
 * Shows one workpaper's diagnostics in a DataGridView, where the user can filter them by type,
 * delete them, insert missing workpapers and drill into the source of a diagnostic. SetParameter
 * must be called first. It stores the binder, title and workpaper IDs and builds the three display
 * columns. It also starts a file-based notification helper whose Notified event leads to
 * RefreshDiagnostics, and binds an empty list. RefreshDiagnostics fetches the list from
 * ClientServices and rebinds it through RefreshGrid, using Invoke when called off the grid's
 * thread. RefreshGrid then either reapplies the stored filterOptions or rebuilds them from the
 * data, and raises DiagnosticRefreshed. Deletion, insertion and drill-down read each row's
 * DataBoundItem, cast to DiagnosticData or DiagnosticInfo, so the bound items must support those
 * casts.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Drawing;
using System.Collections.Generic;

using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.ControlLibrary;

using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach;
using Galdalin.KnowledgeCoach.DataObjects;
using DevComponents.DotNetBar;
using Galdalin.CommonLibrary.Tracing;
using System.Xml;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    #region Diagnostic Grid
    /// <summary>
    /// Serves as both the diagnostic pane helper and a generic pane helper; UI hands the host this
    /// control itself.
    /// </summary>
    public class DiagnosticGrid : UserControl, IDiagnosticPaneHelper, IPaneHelper
    {
        /// <summary>
        /// The list bound to the grid. It stays null until SetParameter, and RefreshDiagnostics
        /// replaces the whole instance rather than editing it.
        /// </summary>
        private DiagnosticDataList diagnosticDataList = null;
        /// <summary>
        /// Used both as column names and as DataPropertyName, so the Type and Description names
        /// must match properties of the bound items; the Image column is unbound.
        /// </summary>
        private const string colType = "Type";
        private const string colDescription = "Description";
        private const string colImage = "Image";
        /// <summary>
        /// Suffix appended to the total count by AdjustColumnOrder; a list of 3 items gives a label
        /// starting with "3" followed by this text.
        /// </summary>
        private const string lblDiagnosticText = "  Diagnostics";

        /// <summary>
        /// Context fields set by SetParameter and read by the delete, insert, drill-down and
        /// notification paths.
        /// </summary>
        private string m_workPaperName = string.Empty;
        private string m_workPaperInstanceID = string.Empty;
        private string m_BinderID = string.Empty;
        private string m_TitleID = String.Empty;
        private string m_workPaperPath = string.Empty;
        /// <summary>
        /// Watches the per-workpaper notification file; its Notified event leads to
        /// RefreshDiagnostics.
        /// </summary>
        private NotificationHelper m_notificationHelper;

        /// <summary>
        /// Current filter choices. SetRowVisibility stores them when the filter control reports a
        /// change, and PopulateTypeList rebuilds them from the data.
        /// </summary>
        private OptionDataList filterOptions;
        /// <summary>
        /// Set to true by DeleteDiagnosticSelected and not reset anywhere in this class, so after
        /// the first delete attempt every RefreshGrid reapplies the stored filter instead of
        /// rebuilding it.
        /// </summary>
        private bool isDiagnosticDeleted = false;
        /// <summary>
        /// True only while RefreshDiagnostics is inside its RefreshGrid call, which makes that
        /// rebind keep the user's filter.
        /// </summary>
        private bool isDiagnosticsRefreshed = false;
        /// <summary>
        /// Re-entry guard: a RefreshDiagnostics call that starts while another is in progress
        /// returns at once.
        /// </summary>
        private bool m_refreshing;

        private IInfoToDiagnosticPane m_InfoForDiagnosticPane;
        /// <summary>
        /// Created in SetParameter; used after a delete to announce the change for the workpaper
        /// path.
        /// </summary>
        NotificationDiagnosticDispatcher m_notificationDiagnosticDispatcher = null;
        /// <summary>
        /// Last factor passed to ScaleControl; it stays zero until scaling happens, and
        /// CreateColumns then treats it as 1.
        /// </summary>
        private SizeF _scaleFactor;

        public event DiagnosticGridMouseEventHandler DiagnosticGrid_MouseDblClick;
        public event DiagnosticRefreshHandler DiagnosticRefreshed;
        public event DiagnosticGridMouseDoubleClickEventHandler OnDiagnosticGridMouseDoubleClick;

        public System.Windows.Forms.Control UI
        {
            get { return this; }
        }

        /// <summary>
        /// Only stores the pane context; any exception is traced and rethrown to the caller.
        /// </summary>
        public void SetContext(IInfoToDiagnosticPane infoToPane)
        {
            using (var _p_ = new FunctionTimer())
            {
                try
                {
                    this.m_InfoForDiagnosticPane = infoToPane;
                }
                catch (Exception ex)
                {

                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        #region Constructor
        /// <summary>
        /// Builds the designer layout; a failure here is shown in a message box and not passed to
        /// the caller.
        /// </summary>
        public DiagnosticGrid()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Sets the selected parameter. This method helps to call the other method from extranl
        /// </summary>
        /// <param name="binderID">The INSTANCE ID of Binder</param>
        /// <param name="titleID">The titleID</param>
        /// <param name="workPaperInstanceID">The INSTANCE ID of WorkPaper</param>
        /// <param name="workPaperPath">The workPaperPath.</param>
        /// <param name="workPaperName">The workPaperName.</param>
        public void SetParameter(string binderID, string titleID, string workPaperInstanceID, string workPaperPath, string workPaperName)
        {
            // The order matters: CreateColumns must run before binding, because AdjustColumnOrder
            // looks up the Image, Type and Description columns by name. The list is replaced with
            // an empty one, so this first bind shows no rows until RefreshDiagnostics loads data.
            try
            {
                // Set the Lable of Tabs
                SetControlText();
                diagnosticDataList = new DiagnosticDataList();
                m_BinderID = binderID;
                m_TitleID = titleID;
                m_workPaperName = workPaperName;
                m_workPaperInstanceID = workPaperInstanceID;
                CreateColumns();
                
                m_workPaperPath = workPaperPath;
                // Builds the watched file name and folder from the instance ID and path; instance
                // "W1" with path "C:\B" gives "DG_W1.xml" in "C:\B\AutoRefreshNotification".
                m_notificationHelper = new NotificationHelper("DG_" + m_workPaperInstanceID + ".xml",
                                                              m_workPaperPath + "\\" + "AutoRefreshNotification");
                m_notificationHelper.InitializeNotification();

                // Each notification leads through m_notificationHelper_Notified to
                // RefreshDiagnostics.
                m_notificationHelper.Notified += new NotificationHelper.NotifiedDelegate(m_notificationHelper_Notified);

                // Wires the filter-opening header click, the drill-down double click and the
                // Delete key handler.
                gridDiagnostics.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(gridDiagnostics_ColumnHeaderMouseClick);
                gridDiagnostics.MouseDoubleClick += new MouseEventHandler(gridDiagnostics_MouseDoubleClick);
                gridDiagnostics.KeyDown += new KeyEventHandler(gridDiagnostics_KeyDown);

                m_notificationDiagnosticDispatcher = null;
                m_notificationDiagnosticDispatcher = new NotificationDiagnosticDispatcher();

                // Bind the grid.
                if (gridDiagnostics.InvokeRequired)
                {
                    // Binding must happen on the grid's thread; Invoke blocks until RefreshGrid
                    // has finished there.
                    gridDiagnostics.Invoke(new MethodInvoker(this.RefreshGrid));
                }
                else
                {
                    RefreshGrid();
                }
            }
            catch (Exception exception)
            {
                // Any setup failure is only reported in a message box, so later calls may see a
                // partly set-up control.
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Sets the text of the control.
        /// </summary>
        private void SetControlText()
        {
            // Replaces designer texts with localized resource strings.
            tabAll.Text = ResourceHelper.GetString("Cntl_All");
            tabStatus.Text = ResourceHelper.GetString("Cntl_Status");
            tabItem1.Text = ResourceHelper.GetString("Cntl_Change_Audit");
            bar1.Text = ResourceHelper.GetString("Cntl_Bar1");
            // The "{0}" placeholder is not formatted here; AdjustColumnOrder overwrites this text
            // with the real count once the grid is bound.
            this.lblDiagnostics.Text = "   {0} " + ResourceHelper.GetString("Cntl_Diagnostics_Caption");
            btnRefresh.Text = ResourceHelper.GetString("Cntl_Refresh");
            mnuItemDeleteDiagnostics.Text = ResourceHelper.GetString("Cntl_Delete_Diagnostics");
            mnuItemInsertMissingWorkpaper.Text = ResourceHelper.GetString("Cntl_Insert_MissingWP");
        }

        /// <summary>
        /// Gets or sets the full display name
        /// </summary>
        /// <value>The full display name.</value>
        public string WorkPaperName
        {
            get { return m_workPaperName; }
            set { m_workPaperName = value; }
        }

        /// <summary>
        /// Delete selected Diagnostic through delete confirmation or delete all Diagnostic through delete confirmation.
        /// </summary>
        public void DeleteDiagnosticSelected()
        {
            // Three gates must pass before anything is deleted: the licence module check, the
            // current editor right on this workpaper, and CanUserDeleteDiagnostics.
            try
            {
                if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.AuditPlanSelectedDiagnosticDelete, true))
                    return;

                //if the user doesn't have curret editor right, then don't let him delete the diagnostic.
                if (!BinderServices.IsUserHasCurrentEditorRight(m_BinderID, this.m_workPaperInstanceID))
                {
                    MessageBox.Show("You must be current editor right of the workpaper to delete diagnostics.",
                                    ResourceHelper.GetString("Msg_Caption_Diagnostic_Delele_Confirmation"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                    return;
                }

                // Before Deletion, First Need to check that the License of the Customer, Specify the User is able to delete or not.
                if (Factory.GetLicenceCheck().CanUserDeleteDiagnostics())
                {
                   
                    DiagnosticData diagnosticRow;
                    string diagnosticIdlist = string.Empty;
                    // single 
                    if (gridDiagnostics.SelectedRows != null && gridDiagnostics.SelectedRows.Count == 1)
                    {
                        // With exactly one row selected, the confirmation names the workpaper and
                        // the type; WorkPaperName "Cash" with type "Workpaper Missing" ends the
                        // message with "Cash - Workpaper Missing?".
                        diagnosticRow = (DiagnosticData)(gridDiagnostics.SelectedRows[0].DataBoundItem);
                        // Message Box 'Are you sure you want to delete the [Type of the Diagnostic]'?
                        string diagnosticType = diagnosticRow.Type + "?";                        

                        if (MessageBox.Show(ResourceHelper.GetString("Msg_Diagnostic_Delele_Confirmation") + "\n" + this.WorkPaperName+ " - " + diagnosticType, ResourceHelper.GetString("Msg_Caption_Diagnostic_Delele_Confirmation"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                            ClientServices.DeleteDiagnostic(m_BinderID, m_workPaperInstanceID, diagnosticRow.ID);
                    }
                    // multiple
                    if (gridDiagnostics.SelectedRows != null && gridDiagnostics.SelectedRows.Count > 1)
                    {                        
                        // With several rows selected, one confirmation covers them all and the IDs
                        // are sent in a single call.
                        if (MessageBox.Show(ResourceHelper.GetString("Msg_Diagnostic_Multi_Delele_Confirmation"),
                                            ResourceHelper.GetString("Msg_Caption_Diagnostic_Delele_Confirmation"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            for (int index = 0; index < gridDiagnostics.SelectedRows.Count; index++)
                            {
                                diagnosticRow = (DiagnosticData)(gridDiagnostics.SelectedRows[index].DataBoundItem);
                                // Each ID is followed by ';', so IDs 4 and 9 in selection order
                                // give "4;9;".
                                diagnosticIdlist += diagnosticRow.ID + ";";                                
                            }
                            ClientServices.DeleteDiagnostic(m_BinderID, m_workPaperInstanceID, diagnosticIdlist);
                        }
                    }
                    // Runs whether or not the user confirmed, so the flag and the dispatcher
                    // notice follow any passed licence check. The grid itself is not rebound here.
                    isDiagnosticDeleted = true;
                    if (m_notificationDiagnosticDispatcher != null)
                        this.m_notificationDiagnosticDispatcher.NotifyDiagnosticSummaryDelete(m_workPaperPath);
                }
            }
            catch (Exception exception)
            {
                // Delete failures are only traced; the user sees no message.
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Gets a value indicating whether [has any selected diagnostics].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [has any selected diagnostics]; otherwise, <c>false</c>.
        /// </value>
        public bool HasAnySelectedDiagnostics
        {
            // True when at least one whole row is selected; the grid uses full-row selection.
            get { return gridDiagnostics.SelectedRows != null && gridDiagnostics.SelectedRows.Count > 0; }
        }

        /// <summary>
        /// Insert the Missing Wp
        /// </summary>
        /// <param name="missingWPDefID">The Workpapaer Defination IDs separated by '|'</param>
        public void InsertMissingWP(string missingWPDefID)
        {
            try
            {
                // A value such as "A|B" gives two IDs and two insert calls; a null argument throws
                // inside the try and is only traced.
                string[] arrMissingWpDefID = missingWPDefID.Split('|');
                if (arrMissingWpDefID != null && arrMissingWpDefID.Length > 0)
                {
                    foreach (var oneMissingWp in arrMissingWpDefID)
                    {
                        // A new BinderServices instance is created for each definition ID, and
                        // every insert goes under this control's binder and title.
                        new BinderServices().InsertMissingWorkpaper(this.m_BinderID, oneMissingWp,
                                         this.m_TitleID);
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the row visibility.
        /// </summary>
        private void SetRowVisibility(OptionDataList selectedItems)
        {
            try
            {
                int rowID = 0;

                // DataGridView does not allow hiding the row that holds the current cell, so the
                // current cell is cleared before any row is hidden.
                gridDiagnostics.CurrentCell = null;
                // Stored so that RefreshGrid can reapply the same filter after a refresh or a
                // delete.
                filterOptions = selectedItems;

                foreach (DataGridViewRow dr in gridDiagnostics.Rows)
                {
                    // An empty selection means no filter, and every row is shown.
                    if (selectedItems != null && selectedItems.Count == 0)
                    {
                        dr.Visible = true;
                    }
                    else
                    {
                        // A row stays visible if any option Text matches its Type cell exactly,
                        // case included. With options {A, B}, a row of type B is hidden by A and
                        // then shown by B; a row of type C ends hidden.
                        foreach (OptionData op in selectedItems)
                        {
                            if (op.Text == dr.Cells[colType].Value.ToString())
                            {
                                dr.Visible = true;
                                break;
                            }
                            else
                            {
                                dr.Visible = false;
                            }
                        }
                    }
                    // Counts the rows left visible for the caption.
                    if (dr.Visible)
                    {
                        rowID++;
                    }
                }

                // The caption shows the visible count, unlike AdjustColumnOrder, which shows the
                // total list count.
                lblDiagnostics.Text =
                    rowID.ToString() + "  " + ResourceHelper.GetString("Cntl_Diagnostics_Caption");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Refresh the Grid
        /// </summary>
        private void RefreshGrid()
        {
            try
            {
                // Clearing DataSource first forces a full rebind, even when the same list instance
                // is assigned again.
                gridDiagnostics.DataSource = null;
                if (diagnosticDataList == null)
                    diagnosticDataList = new DiagnosticDataList();
                gridDiagnostics.DataSource = diagnosticDataList;
                // Runs after binding, because binding generates a column for every public property
                // of the items and those extra columns must be hidden again.
                AdjustColumnOrder();
                gridDiagnostics.EndEdit();
                // After a refresh or a delete the user's filter is reapplied. Only on the first
                // bind from SetParameter are the filter options rebuilt from the data.
                if (isDiagnosticDeleted || isDiagnosticsRefreshed)
                {
                    SetRowVisibility(filterOptions);
                }
                else
                {
                    PopulateTypeList();
                }

                gridDiagnostics.Refresh();

                // Subscribers receive the bound list, so they see the same data the grid shows.
                if (DiagnosticRefreshed != null)
                    DiagnosticRefreshed(this,
                                        new DiagnosticRefreshArgs(diagnosticDataList));
            }
            catch (Exception ex)
            {
                // Any binding or layout error ends up here and is only traced.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Refreshes the diagnostics.
        /// </summary>
        public void RefreshDiagnostics()
        {
            using (var functionLogger = new FunctionTimer())
            {
                try
                {
                    // The flag is a plain bool with no lock; it only stops overlapping calls that
                    // see it already set.
                    if (m_refreshing)
                        return;
                    m_refreshing = true;

                    // Fetches the full diagnostic list for this binder and workpaper and replaces
                    // the bound list.
                    var result = ClientServices.GetWorkPaperDiagnostics(this.m_BinderID, this.m_workPaperInstanceID);
                    diagnosticDataList = result;

                    // Because Invoke is synchronous, the flag is still set while RefreshGrid runs
                    // on the grid's thread, and it is cleared only after RefreshGrid returns.
                    isDiagnosticsRefreshed = true;
                    if (gridDiagnostics.InvokeRequired)
                    {
                        gridDiagnostics.Invoke(new MethodInvoker(this.RefreshGrid));
                    }
                    else
                    {
                        RefreshGrid();
                    }
                    isDiagnosticsRefreshed = false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Ignore the exception as we Cannot do much here.
                }
                finally
                {
                    // Cleared in finally so that a failed fetch does not block every later
                    // refresh.
                    m_refreshing = false;
                }
            }
        }

        /// <summary>
        /// Adjusts the column order.
        /// </summary>
        private void AdjustColumnOrder()
        {
            try
            {
                ((DataGridViewImageColumn)gridDiagnostics.Columns[DiagnosticGrid.colImage]).Image = ResourceHelper.GetImage("drill_down_no_dropshadow");
                // The bound items must expose a DiagnosticText property; without it this lookup
                // returns null and the layout step fails into RefreshGrid's handler.
                gridDiagnostics.Columns["DiagnosticText"].Visible = false;
                // The display order is Image (0), Type (1), Description (2), whatever order
                // binding created the columns in.
                gridDiagnostics.Columns[DiagnosticGrid.colType].DisplayIndex = 1;
                gridDiagnostics.Columns[DiagnosticGrid.colType].ReadOnly = true;
                gridDiagnostics.Columns[DiagnosticGrid.colImage].DisplayIndex = 0;
                gridDiagnostics.Columns[DiagnosticGrid.colDescription].DisplayIndex = 2;
                gridDiagnostics.Columns[DiagnosticGrid.colDescription].ReadOnly = true;
                gridDiagnostics.Columns[DiagnosticGrid.colDescription].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

                // Description fills the remaining width when there are no rows or its content is
                // narrower than the space left. With a grid 715 wide, Type 250 and Image 20, a
                // 300-wide Description gets Fill and a 600-wide one keeps AllCells and scrolls.
                gridDiagnostics.Columns[DiagnosticGrid.colDescription].AutoSizeMode =
                    gridDiagnostics.Rows.Count == 0 || gridDiagnostics.Columns[DiagnosticGrid.colDescription].Width <
                    (gridDiagnostics.Width - gridDiagnostics.Columns[DiagnosticGrid.colType].Width -
                     gridDiagnostics.Columns[DiagnosticGrid.colImage].Width) ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.AllCells;

                // Shows the total number of items, not the number left visible by a filter.
                this.lblDiagnostics.Text = this.diagnosticDataList.Count + lblDiagnosticText;

                // Hides and zero-widths every other generated column, comparing names
                // case-insensitively after trimming.
                for (int index = 0; index < gridDiagnostics.ColumnCount; index++)
                {
                    if (gridDiagnostics.Columns[index].Name.Trim().ToUpper() != colType.Trim().ToUpper()
                        && gridDiagnostics.Columns[index].Name.Trim().ToUpper() != colDescription.Trim().ToUpper() &&
                        gridDiagnostics.Columns[index].Name.Trim().ToUpper() != colImage.Trim().ToUpper())
                    {
                        gridDiagnostics.Columns[index].Visible = false;
                        gridDiagnostics.Columns[index].Width = 0;
                    }
                }
                // Set after the Fill decision above, which used the earlier Type width; integer
                // division makes a 715-wide grid give Type 238.
                gridDiagnostics.Columns[colType].Width = gridDiagnostics.Width / 3;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Populates the type list.
        /// </summary>
        private void PopulateTypeList()
        {
            try
            {
                // Rebuilt from scratch on each call, so earlier IsSelected choices are replaced by
                // the current row visibility.
                filterOptions = new OptionDataList();
                OptionData od = null;
                od = new OptionData();
                bool alreadyExist = false;
                int rowId = -1;

                // rowId walks gridDiagnostics.Rows in step with the list, which holds only while
                // the grid is bound to this list in the same order.
                foreach (DiagnosticData dr in diagnosticDataList)
                {
                    alreadyExist = false;
                    rowId++;
                    if (filterOptions.Count == 0)
                    {
                        od = new OptionData();
                        od.Text = dr.Type;
                        od.Id = dr.Type;
                        // An option starts selected when the row that introduced it is visible.
                        od.IsSelected = gridDiagnostics.Rows[rowId].Visible ? true : false;
                        filterOptions.Add(od);
                    }
                    else
                    {
                        foreach (OptionData op in filterOptions)
                        {
                            // Duplicate types are detected case-insensitively after trimming, and
                            // the first spelling is kept: "Error", "error " and "Warning" give the
                            // two options "Error" and "Warning".
                            if (dr.Type.ToUpper().Trim() == op.Text.ToUpper().Trim())
                            {
                                alreadyExist = true;
                                break;
                            }
                        }
                        if (!alreadyExist)
                        {
                            od = new OptionData();
                            od.Text = dr.Type;
                            od.Id = dr.Type;
                            od.IsSelected = gridDiagnostics.Rows[rowId].Visible ? true : false;
                            filterOptions.Add(od);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Records the factor so that CreateColumns can scale its fixed pixel widths.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            _scaleFactor = factor;
        }

        /// <summary>
        /// Create the coloumn
        /// </summary>
        private void CreateColumns()
        {
            try
            {
                DataGridViewTextBoxColumn diagnosticColumn = null;
                // A factor of zero, meaning no scaling yet, is treated as 1; factor 1.5 gives
                // widths 30, 375 and 600 for Image, Type and Description.
                float scaleWidth = _scaleFactor.Width == 0 ? 1f : _scaleFactor.Width;

                DataGridViewImageColumn imageColumn = new DataGridViewImageColumn();
                imageColumn.Name = colImage;
                imageColumn.HeaderText = "";
                imageColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                // A null NullValue makes cells with no value draw nothing instead of a placeholder
                // image.
                imageColumn.DefaultCellStyle.NullValue = null;
                imageColumn.Width = (int)Math.Round(20 * scaleWidth);
                imageColumn.ReadOnly = true;
                // The unbound image column shows this same drill-down icon in every row.
                imageColumn.Image = ResourceHelper.GetImage("drill_down_no_dropshadow");
                imageColumn.Resizable = DataGridViewTriState.False;
                gridDiagnostics.Columns.Add(imageColumn);

                diagnosticColumn = new DataGridViewTextBoxColumn();
                diagnosticColumn.Name = colType;
                diagnosticColumn.HeaderText = colType;
                diagnosticColumn.ReadOnly = true;
                diagnosticColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                diagnosticColumn.Width = (int)Math.Round(250 * scaleWidth);
                // DataPropertyName ties this column to the Type property of the bound items, so
                // binding fills it rather than generating a duplicate.
                diagnosticColumn.DataPropertyName = colType;
                gridDiagnostics.Columns.Add(diagnosticColumn);

                diagnosticColumn = new DataGridViewTextBoxColumn();
                diagnosticColumn.Name = colDescription;
                diagnosticColumn.HeaderText = colDescription;
                diagnosticColumn.ReadOnly = true;
                diagnosticColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                diagnosticColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
                diagnosticColumn.Width = (int)Math.Round(400 * scaleWidth);
                diagnosticColumn.DataPropertyName = colDescription;
                gridDiagnostics.Columns.Add(diagnosticColumn);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Initializes the filter.
        /// </summary>
        private void InitializeFilter()
        {
            try
            {
                // A new filter control is created each time it is opened, with options rebuilt
                // from the current data and row visibility.
                FilterControl diagnosticsFilter = new FilterControl();
                PopulateTypeList();
                diagnosticsFilter.OptionList = filterOptions;
                // Each change the user makes in the filter comes back through SetRowVisibility,
                // which also stores the new selections.
                diagnosticsFilter.OnUpdateItems += new UpdateItems(SetRowVisibility);
                diagnosticsFilter.OnFilterActivated += new FilterActivated(diagnosticsFilter_OnFilterActivated);
                // When the grid is shorter than 140 pixels, the filter opens 60 pixels above the
                // cursor.
                diagnosticsFilter.Location = gridDiagnostics.Height < 140 ? new Point(Cursor.Position.X, Cursor.Position.Y - 60) : Cursor.Position;
                diagnosticsFilter.Show();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Locate the diagnostic
        /// </summary>
        /// <param name="elementID">The element ID.</param>
        /// <param name="rowID">The row ID.</param>
        /// <param name="cellID">The cell ID.</param>
        public void LocateDiagnostic(string elementID, string rowID, string cellID)
        {
            try
            {
                // Nothing happens if any part of the location is null.
                if (elementID == null || rowID == null || cellID == null)
                    return;

                // Clears the current selection so that only the located row ends up selected.
                if (gridDiagnostics.SelectedRows != null && gridDiagnostics.SelectedRows.Count > 0)
                {
                    foreach (var dgr in gridDiagnostics.SelectedRows)
                    {
                        ((DataGridViewRow)dgr).Selected = false;
                    }
                }
                // Matches CellID and ElementID exactly and RowID by prefix, all trimmed and
                // case-insensitive, and takes the first hit; rowID "R12" matches a row "R12_3". A
                // null ID on a bound item throws, and the error is only traced.
                var diagnosticRow = gridDiagnostics.Rows.OfType<DataGridViewRow>().FirstOrDefault(
                     pred => ((DiagnosticInfo)(pred.DataBoundItem)).CellID.Trim().ToUpper() == cellID.Trim().ToUpper()
                     && ((DiagnosticInfo)(pred.DataBoundItem)).RowID.Trim().ToUpper().StartsWith(rowID.Trim().ToUpper())
                     && ((DiagnosticInfo)(pred.DataBoundItem)).ElementID.Trim().ToUpper() == elementID.Trim().ToUpper());

                if (diagnosticRow != null)
                {
                    // The row is made visible even if the current filter hid it, then scrolled to
                    // the top.
                    diagnosticRow.Visible = true;
                    diagnosticRow.Selected = true;
                    gridDiagnostics.Focus();
                    gridDiagnostics.FirstDisplayedScrollingRowIndex = diagnosticRow.Index;
                    gridDiagnostics.Update();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Processes the dialog key.
        /// </summary>
        /// <param name="keyData">The key data.</param>
        /// <returns></returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            try
            {
                // Tab on the Description cell of the last row wraps focus to the first visible row
                // instead of leaving the grid.
                if (gridDiagnostics != null && gridDiagnostics.Rows.Count > 0 && keyData == Keys.Tab &&
                    gridDiagnostics.Rows[gridDiagnostics.Rows.Count - 1].Cells[colDescription].Selected)
                {
                    // This statement prevents the tab key from leaving the grid
                    int firstVisibleRow = gridDiagnostics.Rows.GetFirstRow(DataGridViewElementStates.Visible);
                    if (firstVisibleRow >= 0)
                    {
                        // Column index 0 is the first column in the collection, which is not
                        // necessarily the one displayed first.
                        gridDiagnostics.CurrentCell = gridDiagnostics[0, firstVisibleRow];
                        gridDiagnostics.Rows[firstVisibleRow].Cells[colType].Selected = true;
                    }
                }
                // The base processing still runs for every key, including after the wrap.
                return base.ProcessDialogKey(keyData);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Public methods ..

        /// <summary>
        /// Gets the column settings.
        /// </summary>
        /// <returns></returns>
        public XmlNode GetColumnSettings(ref XmlDocument xmlDoc)
        {
            Galdalin.CommonControls.ColumnSettingList configColumnSetting = new Galdalin.CommonControls.ColumnSettingList();
            try
            {
                Galdalin.CommonControls.ColumnSettings columnSetting = null;
                // Saves only visible columns, by name and width; hidden generated columns are left
                // out.
                foreach (DataGridViewColumn dgvc in this.gridDiagnostics.Columns)
                {
                    if (dgvc.Visible)
                    {
                        columnSetting = new Galdalin.CommonControls.ColumnSettings();
                        columnSetting.ColumnName = dgvc.Name;
                        columnSetting.Width = dgvc.Width;
                        configColumnSetting.Add(columnSetting);
                    }
                }
            }
            catch (Exception exception)
            {
                // On error, the settings collected so far are still serialized and returned.
                GaldalinTrace.WriteException(exception);
            }

            return configColumnSetting.Serialize(ref xmlDoc);
        }

        /// <summary>
        /// Sets the column setting.
        /// </summary>
        /// <param name="columnSettingList">The column setting list.</param>
        public void SetColumnSettings(Galdalin.CommonControls.ColumnSettingList columnSettingList)
        {
            try
            {
                // A null or empty list leaves the widths unchanged.
                if (columnSettingList == null || columnSettingList.Count == 0)
                    return;

                foreach (Galdalin.CommonControls.ColumnSettings setting in columnSettingList)
                {
                    // An unknown column name yields a null column here; the exception is traced
                    // and the remaining settings are skipped.
                    gridDiagnostics.Columns[setting.ColumnName].Width = setting.Width;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region Events triggered by the control..
        /// <summary>
        /// Event triggers when Filter is Activated
        /// </summary>
        private void diagnosticsFilter_OnFilterActivated()
        {
            try
            {
                // Activating the filter turns sorting on for the Type column and shows a
                // descending glyph.
                gridDiagnostics.Columns[colType].SortMode = DataGridViewColumnSortMode.Automatic;
                gridDiagnostics.Columns[colType].HeaderCell.SortGlyphDirection = SortOrder.Descending;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Event triggers when Mouse Moves Out of the cell
        /// </summary>
        private void gridDiagnostics_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Leaving the Type header keeps sorting on; leaving any other cell turns Type
                // sorting off again.
                if (e.ColumnIndex == gridDiagnostics.Columns[colType].Index && e.RowIndex == -1)
                    return;
                gridDiagnostics.Columns[colType].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Event triggers when Mouse Moves under a cell
        /// </summary>
        private void gridDiagnostics_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Sorting on Type is enabled only while the pointer is over its header.
                if (e.ColumnIndex == gridDiagnostics.Columns[colType].Index && e.RowIndex == -1)
                {
                    gridDiagnostics.Columns[colType].SortMode = DataGridViewColumnSortMode.Automatic;
                    gridDiagnostics.Columns[colType].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Event triggers when Mouse Clicked on Grid to initialize the information for context menu
        /// </summary>
        private void gridDiagnostics_Click(object sender, EventArgs e)
        {
            try
            {
                // A click on the Type header is handled by the filter path instead.
                if (sender is DataGridView)
                {
                    DataGridView.HitTestInfo hits = gridDiagnostics.HitTest(((MouseEventArgs)e).X, ((MouseEventArgs)e).Y);
                    if (hits.Type == DataGridViewHitTestType.ColumnHeader && gridDiagnostics.Columns[colType].Index == hits.ColumnIndex && hits.RowIndex == -1)
                        return;
                }
                // A right click builds event arguments carrying the hit row's type and
                // OtherInformation, but only when exactly one row is selected.
                if (((MouseEventArgs)e).Button == MouseButtons.Right)
                {
                    DiagnosticEventArgs meArgs = new DiagnosticEventArgs(((MouseEventArgs)e).Button,
                                                                         ((MouseEventArgs)e).Clicks,
                                                                         ((MouseEventArgs)e).X, ((MouseEventArgs)e).Y,
                                                                         ((MouseEventArgs)e).Delta);
                    // Converts the click point to screen coordinates, relative to this control.
                    Point point = this.PointToScreen(new Point(((MouseEventArgs)e).X, ((MouseEventArgs)e).Y));
                    if (sender is DataGridView && gridDiagnostics.SelectedRows.Count == 1)
                    {
                        DataGridView.HitTestInfo hits = gridDiagnostics.HitTest(((MouseEventArgs)e).X,
                                                                                ((MouseEventArgs)e).Y);
                        if (hits.RowIndex >= 0)
                        {
                            DiagnosticData dgMouseEvent = ((DiagnosticData)
                                                           (gridDiagnostics.Rows[hits.RowIndex].DataBoundItem));
                            meArgs.DiagnosticType = dgMouseEvent.Type;
                            meArgs.OtherInformation = dgMouseEvent.OtherInformation;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Handles the ColumnHeaderMouseClick event of the gridDiagnostics control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        void gridDiagnostics_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Only a left click on the Type header opens the filter, and only on its right
                // part: for width 250, 125 + 83 = 208, so X beyond 208 counts.
                if (e.Button == MouseButtons.Left && gridDiagnostics.Columns[colType].Index == e.ColumnIndex && e.RowIndex == -1)
                {
                    if (e.Location.X > ((gridDiagnostics.Columns[e.ColumnIndex].Width / 2) + (gridDiagnostics.Columns[e.ColumnIndex].Width / 3)))
                        InitializeFilter();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void DiagnosticGrid_Load(object sender, EventArgs e)
        {
            try
            {
                // Clears the default first-row selection when the control loads.
                gridDiagnostics.ClearSelection();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region Event Handling

        /// <summary>
        /// Handles the KeyDown event of the gridDiagnostics control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void gridDiagnostics_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // The Delete key repeats the licence checks; DeleteDiagnosticSelected checks them
                // again along with the editor right.
                if (e.KeyCode == Keys.Delete)
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.AuditPlanSelectedDiagnosticDelete, true))
                        return;

                    // Before Deletion, First Need to check that the License of the Customer, Specify the User is able to delete or not.
                    if (Factory.GetLicenceCheck().CanUserDeleteDiagnostics())
                    {
                        DeleteDiagnosticSelected();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the Delete key path are shown to the user instead of traced.
                MessageBox.Show(ex.Message);
            }
        }

        private void gridDiagnostics_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (sender is DataGridView)
            {
                using (var functionLogger = new FunctionTimer())
                {
                    try
                    {
                        DiagnosticEventArgs meArgs = new DiagnosticEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
                        DataGridView.HitTestInfo hits = gridDiagnostics.HitTest(e.X, e.Y);
                        // A hit on the header or empty space gives a negative row index and is
                        // ignored.
                        if (hits.RowIndex >= 0)
                        {
                            // Drill-down reads the row as DiagnosticInfo, while delete and the
                            // context menu read it as DiagnosticData.
                            DiagnosticInfo dg = (DiagnosticInfo)gridDiagnostics.Rows[hits.RowIndex].DataBoundItem;
                            DrillDownActionData drilldownActionData = new DrillDownActionData();
                            DrillDownInfo drillDownInfo = new DrillDownInfo();
                            GaldalinTrace.WriteLine("Double Clicked Info : Row ID : " + dg.RowID + ", CellID : " + dg.CellID +
                                               ", ElementID : " + dg.ElementID + ", TableIndex : " + dg.TableIndex);
                            // Only the part of the row ID before the first '_' is used. "R12_3"
                            // becomes "R12". A null RowID is passed on as null.
                            drillDownInfo.RowId = dg.RowID == null ? null : dg.RowID.Split('_')[0];
                            drillDownInfo.CellId = dg.CellID;
                            drillDownInfo.TableId = dg.ElementID;
                            drillDownInfo.WorkpaperInstanceId = m_workPaperInstanceID;
                            drillDownInfo.TableIndex = dg.TableIndex;
                            // This default is replaced by the target type chosen below.
                            drillDownInfo.TargetType = DrillDownTargetType.SingleCell;
                            
                            // A CellID gives a single-cell target; otherwise a RowID gives a row
                            // target, and otherwise the header is the target. CellID "" with RowID
                            // "R5_2" gives a Row target with RowId "R5".
                            if (!string.IsNullOrEmpty(dg.CellID))
                            {
                                drillDownInfo.TargetType = DrillDownTargetType.SingleCell;
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(dg.RowID) && string.IsNullOrEmpty(dg.CellID))
                                {
                                    drillDownInfo.TargetType = DrillDownTargetType.Row;
                                }
                                else
                                {
                                    drillDownInfo.TargetType = DrillDownTargetType.Header;
                                }
                            }
                            // One drill-down entry per double click.
                            drilldownActionData.DrillDownInfoList.Add(drillDownInfo);
                            meArgs.DiagnosticType = dg.Type;
                            // The two events are raised in order: first
                            // DiagnosticGrid_MouseDblClick, with the grid as sender, then
                            // OnDiagnosticGridMouseDoubleClick.
                            meArgs.DrillDownActionData = drilldownActionData;

                            // evnet will only delagate to the container component, we cant add here since it brekas the 
                            // encapsulation for this library
                            if (null != DiagnosticGrid_MouseDblClick)
                                DiagnosticGrid_MouseDblClick(gridDiagnostics, meArgs);

                            // To handle cutsom design 
                            if (OnDiagnosticGridMouseDoubleClick != null)
                                OnDiagnosticGridMouseDoubleClick(meArgs);
                        }
                    }
                    catch (Exception exception)
                    {
                        GaldalinTrace.WriteException(exception);
                    }
                }
            }
        }

        /// <summary>
        /// Event occurs when Notification is recived in Notification Dispatcher.   
        /// </summary>		 
        private void m_notificationHelper_Notified()
        {
            using (var functionLogger = new FunctionTimer())
            {
                try
                {
                    // RefreshDiagnostics switches to the grid's thread itself when called from
                    // another thread.
                    RefreshDiagnostics();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion

        private void DiagnosticGrid_Resize(object sender, EventArgs e)
        {
            try
            {
                // The grid takes the height left between the help panel and the bottom bar: 168 -
                // (30 + 18) = 120 with the designer sizes.
                this.gridDiagnostics.Height = this.Height - (this.bar1.Height + this.pnlHelp.Height);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void picImage_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the help topic keyed "DIAGNOSTICS"; a failure is traced and then rethrown.
                HelpManager.DisplayHelp("DIAGNOSTICS");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        #region Context menu items

        private void diagnosticsContextMenu_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                // Both items need at least one selected row.
                mnuItemDeleteDiagnostics.Enabled = mnuItemInsertMissingWorkpaper.Enabled = (gridDiagnostics.SelectedRows != null && gridDiagnostics.SelectedRows.Count > 0);

                if (!mnuItemInsertMissingWorkpaper.Enabled)
                    return;

                // Insert stays enabled only if some selected row has the exact type "Workpaper
                // Missing"; the loop stops at the first match.
                foreach (DataGridViewRow row in gridDiagnostics.SelectedRows)
                {
                    mnuItemInsertMissingWorkpaper.Enabled = ((DiagnosticData)row.DataBoundItem != null && ((DiagnosticData)row.DataBoundItem).Type == "Workpaper Missing" ? true : false);
                    if (mnuItemInsertMissingWorkpaper.Enabled)
                        break;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Any error cancels the menu instead of showing it with unknown item states.
                e.Cancel = true;
            }
        }

        private void mnuItemDeleteDiagnostics_Click(object sender, EventArgs e)
        {
            try
            {
                // Goes through the same licence and editor-right checks as the Delete key.
                this.DeleteDiagnosticSelected();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void mnuItemInsertMissingWorkpaper_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the first selected "Workpaper Missing" row is used; its OtherInformation is
                // the '|'-separated list passed to InsertMissingWP.
                foreach (DataGridViewRow row in gridDiagnostics.SelectedRows)
                {
                    if ((DiagnosticData)row.DataBoundItem != null && ((DiagnosticData)row.DataBoundItem).Type == "Workpaper Missing")
                    {
                        this.InsertMissingWP(((DiagnosticData)row.DataBoundItem).OtherInformation);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Owns the components created with it, such as the tabs and the context menu; Dispose
        /// releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItem1;
        private DevComponents.DotNetBar.TabItem tabItem1;
        private DevComponents.DotNetBar.TabItem tabAll;
        private DevComponents.DotNetBar.TabItem tabStatus;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.LabelX lblDiagnostics;
        private System.Windows.Forms.PictureBox picStethoscope;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.DataGridView gridDiagnostics;
        private DevComponents.DotNetBar.PanelEx pnlHelp;
        private System.Windows.Forms.PictureBox picImage;
        private System.Windows.Forms.ContextMenuStrip diagnosticsContextMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuItemDeleteDiagnostics;
        private System.Windows.Forms.ToolStripMenuItem mnuItemInsertMissingWorkpaper;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the owned components only on an explicit dispose, then lets the base class
            // release the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the help panel docks at the top and the grid and bar dock at the
        /// bottom, and the Resize handler keeps the grid filling the space between them.
        /// AutoScaleMode.Inherit takes the parent's scaling, which reaches ScaleControl.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabAll = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabStatus = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabItem1 = new DevComponents.DotNetBar.TabItem(this.components);
            this.controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.lblDiagnostics = new DevComponents.DotNetBar.LabelX();
            this.picStethoscope = new System.Windows.Forms.PictureBox();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.gridDiagnostics = new System.Windows.Forms.DataGridView();
            this.pnlHelp = new DevComponents.DotNetBar.PanelEx();
            this.picImage = new System.Windows.Forms.PictureBox();
            this.diagnosticsContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuItemDeleteDiagnostics = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemInsertMissingWorkpaper = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.bar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picStethoscope)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDiagnostics)).BeginInit();
            this.pnlHelp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
            this.diagnosticsContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabAll
            // 
            this.tabAll.Name = "tabAll";
            this.tabAll.Text = "All";
            // 
            // tabStatus
            // 
            this.tabStatus.Name = "tabStatus";
            this.tabStatus.Text = "Status";
            // 
            // tabItem1
            // 
            this.tabItem1.BackColor = System.Drawing.Color.Transparent;
            this.tabItem1.BackColor2 = System.Drawing.Color.Transparent;
            this.tabItem1.Name = "tabItem1";
            this.tabItem1.Text = "Change in Audit Plan";
            // 
            // controlContainerItem1
            // 
            this.controlContainerItem1.AllowItemResize = false;
            this.controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem1.Name = "controlContainerItem1";
            // 
            // bar1
            // 
            this.bar1.Controls.Add(this.lblDiagnostics);
            this.bar1.Controls.Add(this.picStethoscope);
            this.bar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bar1.Location = new System.Drawing.Point(0, 138);
            this.bar1.MinimumSize = new System.Drawing.Size(0, 30);
            this.bar1.Name = "bar1";
            this.bar1.RoundCorners = false;
            this.bar1.Size = new System.Drawing.Size(715, 30);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar1.TabIndex = 3;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // lblDiagnostics
            // 
            this.lblDiagnostics.BackColor = System.Drawing.Color.Transparent;
            this.lblDiagnostics.ForeColor = System.Drawing.Color.Black;
            this.lblDiagnostics.Location = new System.Drawing.Point(24, 3);
            this.lblDiagnostics.Name = "lblDiagnostics";
            this.lblDiagnostics.Size = new System.Drawing.Size(114, 19);
            this.lblDiagnostics.TabIndex = 1;
            this.lblDiagnostics.Text = "  {0} Diagnostics ";
            // 
            // picStethoscope
            // 
            this.picStethoscope.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picStethoscope.BackColor = System.Drawing.Color.FromArgb(199, 223, 255);
            this.picStethoscope.Image = ResourceHelper.GetImage("diagnostics_pane_binder");
            this.picStethoscope.Location = new System.Drawing.Point(5, 5);
            this.picStethoscope.Name = "picStethoscope";
            this.picStethoscope.Size = new System.Drawing.Size(18, 18);
            this.picStethoscope.TabIndex = 0;
            this.picStethoscope.TabStop = false;
            // 
            // btnRefresh
            // 
            this.btnRefresh.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.ForeColor = System.Drawing.Color.Black;
            this.btnRefresh.Location = new System.Drawing.Point(637, 2);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(65, 23);
            this.btnRefresh.TabIndex = 2;
            this.btnRefresh.Text = "Refresh";
            // 
            // gridDiagnostics
            // 
            this.gridDiagnostics.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gridDiagnostics.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridDiagnostics.ContextMenuStrip = this.diagnosticsContextMenu;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(208, 215, 229);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridDiagnostics.DefaultCellStyle = dataGridViewCellStyle1;
            this.gridDiagnostics.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gridDiagnostics.Location = new System.Drawing.Point(0, 18);
            this.gridDiagnostics.Name = "gridDiagnostics";
            this.gridDiagnostics.RowHeadersVisible = false;
            this.gridDiagnostics.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridDiagnostics.Size = new System.Drawing.Size(715, 120);
            this.gridDiagnostics.TabIndex = 4;
            this.gridDiagnostics.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridDiagnostics_CellMouseLeave);
            this.gridDiagnostics.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridDiagnostics_CellMouseEnter);
            // 
            // pnlHelp
            // 
            this.pnlHelp.CanvasColor = System.Drawing.SystemColors.Control;
            this.pnlHelp.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.pnlHelp.Controls.Add(this.picImage);
            this.pnlHelp.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHelp.Location = new System.Drawing.Point(0, 0);
            this.pnlHelp.Name = "pnlHelp";
            this.pnlHelp.Size = new System.Drawing.Size(715, 18);
            this.pnlHelp.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.pnlHelp.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.pnlHelp.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.pnlHelp.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.pnlHelp.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.pnlHelp.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pnlHelp.Style.GradientAngle = 90;
            this.pnlHelp.TabIndex = 5;
            // 
            // picImage
            // 
            this.picImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picImage.Image = ResourceHelper.GetImage("ps_help");
            this.picImage.Location = new System.Drawing.Point(696, 2);
            this.picImage.Name = "picImage";
            this.picImage.Size = new System.Drawing.Size(18, 16);
            this.picImage.TabIndex = 10;
            this.picImage.TabStop = false;
            this.picImage.Click += new System.EventHandler(this.picImage_Click);
            // 
            // diagnosticsContextMenu
            // 
            this.diagnosticsContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuItemDeleteDiagnostics,
            this.mnuItemInsertMissingWorkpaper});
            this.diagnosticsContextMenu.Name = "diagnosticsContextMenu";
            this.diagnosticsContextMenu.Size = new System.Drawing.Size(163, 48);
            this.diagnosticsContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.diagnosticsContextMenu_Opening);
            // 
            // mnuItemDeleteDiagnostics
            // 
            this.mnuItemDeleteDiagnostics.Name = "mnuItemDeleteDiagnostics";
            this.mnuItemDeleteDiagnostics.Size = new System.Drawing.Size(162, 22);
            this.mnuItemDeleteDiagnostics.Text = "Delete Diagnostics";
            this.mnuItemDeleteDiagnostics.Click += new System.EventHandler(this.mnuItemDeleteDiagnostics_Click);
            this.mnuItemDeleteDiagnostics.Image = ResourceHelper.GetImage("delete_diagnostic");
            // 
            // mnuItemInsertMissingWorkpaper
            // 
            this.mnuItemInsertMissingWorkpaper.Name = "mnuItemInsertMissingWorkpaper";
            this.mnuItemInsertMissingWorkpaper.Size = new System.Drawing.Size(162, 22);
            this.mnuItemInsertMissingWorkpaper.Text = "Insert Missing Workpaper";
            this.mnuItemInsertMissingWorkpaper.Click += new System.EventHandler(this.mnuItemInsertMissingWorkpaper_Click);
            this.mnuItemInsertMissingWorkpaper.Image = ResourceHelper.GetImage("insert_missing_workpaper");
            // 
            // DiagnosticGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.pnlHelp);
            this.Controls.Add(this.gridDiagnostics);
            this.Controls.Add(this.bar1);
            this.Name = "DiagnosticGrid";
            this.Size = new System.Drawing.Size(715, 168);
            this.Load += new System.EventHandler(this.DiagnosticGrid_Load);
            this.Resize += new System.EventHandler(this.DiagnosticGrid_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.bar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picStethoscope)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridDiagnostics)).EndInit();
            this.pnlHelp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
            this.diagnosticsContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
    #endregion
}
