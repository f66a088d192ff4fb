/*
 * Shows staff records in a read-only grid inside a modal window and passes user actions to a
 * presenter. The presenter must be attached before the form is shown, because the Shown handler,
 * the export button and the filter combo all call into it. Most presenter-facing methods use
 * Invoke so their UI changes run on the form's thread. SetFilter fills the combo, SetMode selects
 * an entry (which calls back into ChangeGridPresenter), and SetStaff replaces the grid rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Galdalin.Engagement.Infrastructure;
using SharedResource = Galdalin.Engagement.UI.Properties.Resources;

namespace Galdalin.Engagement.UI.DataMigration.Staff;

public class StaffExportView : Form, IStaffExportView
{
    private IStaffExportPresenter _presenter;
    private IContainer components;
    private Button buttonHelp;
    private Button buttonExport;
    private BindingSource bindingSourceStaff;
    private GridControl gcExportStaff;
    private GridView gvExportStaff;
    private BindingSource exportStaffViewModelBindingSource;
    private SaveFileDialog saveFileDialog;
    private Button buttonClose;
    private Label labelInfo;
    private GridColumn colId;
    private GridColumn colActive;
    private GridColumn colLogin;
    private GridColumn colWorkEmail;
    private GridColumn colLastName;
    private GridColumn colFirstName;
    private GridColumn colMiddleName;
    private GridColumn colInitials;
    private GridColumn colDepartment;
    private GridColumn colPosition;
    private GridColumn colStaffGroup;
    private GridColumn colDeleted;
    private ComboBox comboBoxGridPresenter;

    public StaffExportView()
    {
        InitializeComponent();
    }

    public void AttachToPresenter(IStaffExportPresenter presenter)
    {
        // The handlers use this field without a null check, so it must be set before the form is
        // shown or any control is clicked.
        _presenter = presenter;
    }

    void IStaffExportView.ShowDialog()
    {
        ShowDialog();
    }

    void IStaffExportView.Close()
    {
        // Invoke blocks until Close has run on the form's thread.
        Invoke(new Action(Close));
    }

    public void SetFilter(List<string> options)
    {
        Invoke(
            new Action(() =>
            {
                // Each call wraps the options in a new BindingSource. Replacing the list can
                // change the selection, which leads to OnGridPresenterChanged.
                comboBoxGridPresenter.DataSource = new BindingSource
                {
                    DataSource = options
                };
            })
        );
    }

    public void SetMode(string mode)
    {
        Invoke(
            new Action(() =>
            {
                // Picks the list entry matching the mode; this raises SelectedIndexChanged when the
                // selected entry changes.
                comboBoxGridPresenter.SelectedIndex = comboBoxGridPresenter.FindStringExact(mode);
            })
        );
    }

    public void EnableExport()
    {
        Invoke(
            new Action(() =>
            {
                buttonExport.Enabled = true;
            })
        );
    }

    public void DisableExport()
    {
        Invoke(
            new Action(() =>
            {
                buttonExport.Enabled = false;
            })
        );
    }

    public string GetExportFilePath(string defaultExportFileName)
    {
        saveFileDialog.FileName = defaultExportFileName;
        // Unlike the setters, this shows the dialog on the calling thread without Invoke.
        var dialogResult = saveFileDialog.ShowDialog();
        if (dialogResult == DialogResult.OK)
        {
            // Cancel, or an empty or null name, returns string.Empty, so callers treat an empty
            // string as no path chosen.
            return !string.IsNullOrEmpty(saveFileDialog.FileName) ? saveFileDialog.FileName : string.Empty;
        }
        return string.Empty;
    }

    public void ShowWaitCursor()
    {
        Invoke(
            new Action(() =>
            {
                UseWaitCursor = true;
            })
        );
    }

    public void HideWaitCursor()
    {
        Invoke(
           new Action(() =>
            {
                UseWaitCursor = false;
            })
        );
    }

    public void ShowMessage(string message, string caption, MessageBoxIcon icon, MessageBoxButtons buttons)
    {
        // MessageBox.Show takes the buttons before the icon, so the order differs from this
        // method's parameters.
        MessageBox.Show(message, caption, buttons, icon);
    }

    public void SetStaff(List<ExportStaffGridModel> staff)
    {
        gcExportStaff.Invoke(
            new Action(() =>
            {
                // The old filter is cleared first so it is not applied to the new list.
                bindingSourceStaff.Filter = null;
                bindingSourceStaff.DataSource = staff;
            })
        );
    }

    private void OnExportButtonClick(object sender, EventArgs e)
    {
        _presenter.ExportStaff();
    }

    private void OnFormShown(object sender, EventArgs e)
    {
        // Shown fires after the form is first displayed, so the presenter loads the filter options
        // and rows only once the window is up.
        _presenter.RefreshView();
    }

    private void OnHelpClick(object sender, EventArgs e)
    {
        // The help button and F1, through OnHelpRequested, open the same help context, 0.
        ChmHelper.DisplayContextHelp(Handle, ChmHelper.EeAdminChmPath, 0);
    }

    private void buttonClose_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void OnGridPresenterChanged(object sender, EventArgs e)
    {
        // With DropDownList style, SelectedItem can be null while the data source is being
        // replaced, so the change is ignored then.
        if (comboBoxGridPresenter.SelectedItem == null)
        {
            return;
        }
        // The selected item is one of the option strings from SetFilter, and it is passed back as
        // text.
        _presenter.ChangeGridPresenter(comboBoxGridPresenter.SelectedItem.ToString());
    }

    private void OnHelpRequested(object sender, HelpEventArgs hlpevent)
    {
        ChmHelper.DisplayContextHelp(Handle, ChmHelper.EeAdminChmPath, 0);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            // components owns the two binding sources created with it in InitializeComponent.
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The grid is bound to bindingSourceStaff, and rows are sorted ascending by StaffGroup with a
    /// count in the footer. The export button starts disabled until the presenter calls
    /// EnableExport. The BeginInit and EndInit calls bracket the configuration of the grid and
    /// binding sources.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        buttonHelp = new Button();
        buttonClose = new Button();
        gcExportStaff = new GridControl();
        bindingSourceStaff = new BindingSource(components);
        gvExportStaff = new GridView();
        colActive = new GridColumn();
        colDeleted = new GridColumn();
        colLogin = new GridColumn();
        colWorkEmail = new GridColumn();
        colLastName = new GridColumn();
        colFirstName = new GridColumn();
        colMiddleName = new GridColumn();
        colInitials = new GridColumn();
        colDepartment = new GridColumn();
        colPosition = new GridColumn();
        colStaffGroup = new GridColumn();
        colId = new GridColumn();
        buttonExport = new Button();
        exportStaffViewModelBindingSource = new BindingSource(components);
        saveFileDialog = new SaveFileDialog();
        labelInfo = new Label();
        comboBoxGridPresenter = new ComboBox();
        ((ISupportInitialize)gcExportStaff).BeginInit();
        ((ISupportInitialize)bindingSourceStaff).BeginInit();
        ((ISupportInitialize)gvExportStaff).BeginInit();
        ((ISupportInitialize)exportStaffViewModelBindingSource).BeginInit();
        SuspendLayout();
        //
        // buttonHelp
        //
        buttonHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        buttonHelp.BackgroundImage = Properties.Resources.help_button_16;
        buttonHelp.BackgroundImageLayout = ImageLayout.Zoom;
        buttonHelp.FlatAppearance.BorderSize = 0;
        buttonHelp.FlatStyle = FlatStyle.Flat;
        buttonHelp.Font = new Font("Segoe UI", 0.25f);
        buttonHelp.Location = new Point(1537, 13);
        buttonHelp.Margin = new Padding(3, 4, 3, 4);
        buttonHelp.Name = "buttonHelp";
        buttonHelp.Size = new Size(24, 24);
        buttonHelp.TabIndex = 0;
        buttonHelp.Text = "&H";
        buttonHelp.UseVisualStyleBackColor = true;
        buttonHelp.Click += OnHelpClick;
        //
        // buttonClose
        //
        buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        buttonClose.FlatStyle = FlatStyle.Flat;
        buttonClose.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
        buttonClose.Location = new Point(1481, 622);
        buttonClose.Margin = new Padding(1);
        buttonClose.Name = "buttonClose";
        buttonClose.Size = new Size(83, 34);
        buttonClose.TabIndex = 12;
        buttonClose.Text = "Close";
        buttonClose.UseVisualStyleBackColor = true;
        buttonClose.Click += buttonClose_Click;
        //
        // gcExportStaff
        //
        gcExportStaff.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        gcExportStaff.DataSource = bindingSourceStaff;
        gcExportStaff.EmbeddedNavigator.Margin = new Padding(3, 4, 3, 4);
        gcExportStaff.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
        gcExportStaff.Location = new Point(13, 119);
        gcExportStaff.LookAndFeel.Style = LookAndFeelStyle.Flat;
        gcExportStaff.MainView = gvExportStaff;
        gcExportStaff.Margin = new Padding(3, 4, 3, 4);
        gcExportStaff.Name = "gcExportStaff";
        gcExportStaff.Size = new Size(1548, 483);
        gcExportStaff.TabIndex = 10;
        gcExportStaff.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvExportStaff });
        //
        // bindingSourceStaff
        //
        bindingSourceStaff.AllowNew = false;
        bindingSourceStaff.DataSource = typeof(ExportStaffGridModel);
        //
        // gvExportStaff
        //
        gvExportStaff.Appearance.ColumnFilterButton.Font = new Font("Segoe UI", 9f);
        gvExportStaff.Appearance.ColumnFilterButton.Options.UseFont = true;
        gvExportStaff.Appearance.FilterCloseButton.Font = new Font("Segoe UI", 9f);
        gvExportStaff.Appearance.FilterCloseButton.Options.UseFont = true;
        gvExportStaff.Appearance.FilterPanel.Font = new Font("Segoe UI", 9f);
        gvExportStaff.Appearance.FilterPanel.Options.UseFont = true;
        gvExportStaff.Appearance.FooterPanel.Font = new Font("Segoe UI", 9f);
        gvExportStaff.Appearance.FooterPanel.Options.UseFont = true;
        gvExportStaff.Appearance.HeaderPanel.Font = new Font("Segoe UI", 9f);
        gvExportStaff.Appearance.HeaderPanel.Options.UseFont = true;
        gvExportStaff.Columns.AddRange(new GridColumn[]
        {
            colActive,
            colDeleted,
            colLogin,
            colWorkEmail,
            colLastName,
            colFirstName,
            colMiddleName,
            colInitials,
            colDepartment,
            colPosition,
            colStaffGroup,
            colId
        });
        gvExportStaff.GridControl = gcExportStaff;
        gvExportStaff.Name = "gvExportStaff";
        gvExportStaff.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
        gvExportStaff.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
        gvExportStaff.OptionsBehavior.AllowFixedGroups = DefaultBoolean.False;
        gvExportStaff.OptionsBehavior.AllowPartialGroups = DefaultBoolean.False;
        gvExportStaff.OptionsBehavior.Editable = false;
        gvExportStaff.OptionsBehavior.ReadOnly = true;
        gvExportStaff.OptionsCustomization.AllowGroup = false;
        gvExportStaff.OptionsMenu.EnableGroupPanelMenu = false;
        gvExportStaff.OptionsView.EnableAppearanceEvenRow = true;
        gvExportStaff.OptionsView.ShowFooter = true;
        gvExportStaff.OptionsView.ShowGroupPanel = false;
        gvExportStaff.OptionsView.ShowIndicator = false;
        gvExportStaff.SortInfo.AddRange(new GridColumnSortInfo[]
        {
            new GridColumnSortInfo(colStaffGroup, ColumnSortOrder.Ascending)
        });
        //
        // colActive
        //
        colActive.AppearanceCell.Font = new Font("Segoe UI", 9f);
        colActive.AppearanceCell.Options.UseFont = true;
        colActive.AppearanceHeader.Font = new Font("Segoe UI", 9f);
        colActive.AppearanceHeader.Options.UseFont = true;
        colActive.FieldName = "Active";
        colActive.Name = "colActive";
        colActive.Visible = true;
        colActive.VisibleIndex = 0;
        colActive.Width = 60;
        //
        // colDeleted
        //
        colDeleted.AppearanceCell.Font = new Font("Segoe UI", 9f);
        colDeleted.AppearanceCell.Options.UseFont = true;
        colDeleted.AppearanceHeader.Font = new Font("Segoe UI", 9f);
        colDeleted.AppearanceHeader.Options.UseFont = true;
        colDeleted.FieldName = "Deleted";
        colDeleted.Name = "colDeleted";
        colDeleted.Visible = true;
        colDeleted.VisibleIndex = 1;
        //
        // colLogin
        //
        colLogin.AppearanceCell.Font = new Font("Segoe UI", 9f);
        colLogin.AppearanceCell.Options.UseFont = true;
        colLogin.AppearanceHeader.Font = new Font("Segoe UI", 9f);
        colLogin.AppearanceHeader.Options.UseFont = true;
        colLogin.FieldName = "Login";
        colLogin.Name = "colLogin";
        colLogin.Visible = true;
        colLogin.VisibleIndex = 2;
        colLogin.Width = 115;
        //
        // colWorkEmail
        //
        colWorkEmail.AppearanceCell.Font = new Font("Segoe UI", 9f);
        colWorkEmail.AppearanceCell.Options.UseFont = true;
        colWorkEmail.AppearanceHeader.Font = new Font("Segoe UI", 9f);
        colWorkEmail.AppearanceHeader.Options.UseFont = true;
        colWorkEmail.Caption = "Work Email";
        colWorkEmail.FieldName = "WorkEmail";
        colWorkEmail.Name = "colWorkEmail";
        colWorkEmail.Visible = true;
        colWorkEmail.VisibleIndex = 3;
        colWorkEmail.Width = 115;
        //
        // colLastName
        //
        colLastName.AppearanceCell.Font = new Font("Segoe UI", 9f);
        colLastName.AppearanceCell.Options.UseFont = true;
        colLastName.AppearanceHeader.Font = new Font("Segoe UI", 9f);
        colLastName.AppearanceHeader.Options.UseFont = true;
        colLastName.Caption = "Last name";
        colLastName.FieldName = "LastName";
        colLastName.Name = "colLastName";
        colLastName.Visible = true;
        colLastName.VisibleIndex = 4;
        colLastName.Width = 115;
        //
        // colFirstName
        //
        colFirstName.AppearanceCell.Font = new Font("Segoe UI", 9f);
        colFirstName.AppearanceCell.Options.UseFont = true;
        colFirstName.AppearanceHeader.Font = new Font("Segoe UI", 9f);
        colFirstName.AppearanceHeader.Options.UseFont = true;
        colFirstName.Caption = "First name";
        colFirstName.FieldName = "FirstName";
        colFirstName.Name = "colFirstName";
        colFirstName.Visible = true;
        colFirstName.VisibleIndex = 5;
        colFirstName.Width = 115;
        //
        // colMiddleName
        //
        colMiddleName.AppearanceCell.Font = new Font("Segoe UI", 9f);
        colMiddleName.AppearanceCell.Options.UseFont = true;
        colMiddleName.AppearanceHeader.Font = new Font("Segoe UI", 9f);
        colMiddleName.AppearanceHeader.Options.UseFont = true;
        colMiddleName.Caption = "Middle Name";
        colMiddleName.FieldName = "MiddleName";
        colMiddleName.Name = "colMiddleName";
        colMiddleName.Visible = true;
        colMiddleName.VisibleIndex = 6;
        colMiddleName.Width = 115;
        //
        // colInitials
        //
        colInitials.AppearanceCell.Font = new Font("Segoe UI", 9f);
        colInitials.AppearanceCell.Options.UseFont = true;
        colInitials.AppearanceHeader.Font = new Font("Segoe UI", 9f);
        colInitials.AppearanceHeader.Options.UseFont = true;
        colInitials.Caption = "Initials";
        colInitials.FieldName = "Initials";
        colInitials.Name = "colInitials";
        colInitials.Visible = true;
        colInitials.VisibleIndex = 7;
        colInitials.Width = 115;
        //
        // colDepartment
        //
        colDepartment.AppearanceCell.Font = new Font("Segoe UI", 9f);
        colDepartment.AppearanceCell.Options.UseFont = true;
        colDepartment.AppearanceHeader.Font = new Font("Segoe UI", 9f);
        colDepartment.AppearanceHeader.Options.UseFont = true;
        colDepartment.Caption = "Department";
        colDepartment.FieldName = "Department";
        colDepartment.Name = "colDepartment";
        colDepartment.Visible = true;
        colDepartment.VisibleIndex = 8;
        colDepartment.Width = 115;
        //
        // colPosition
        //
        colPosition.AppearanceCell.Font = new Font("Segoe UI", 9f);
        colPosition.AppearanceCell.Options.UseFont = true;
        colPosition.AppearanceHeader.Font = new Font("Segoe UI", 9f);
        colPosition.AppearanceHeader.Options.UseFont = true;
        colPosition.Caption = "Position";
        colPosition.FieldName = "Position";
        colPosition.Name = "colPosition";
        colPosition.Visible = true;
        colPosition.VisibleIndex = 9;
        colPosition.Width = 119;
        //
        // colStaffGroup
        //
        colStaffGroup.AppearanceCell.Font = new Font("Segoe UI", 9f);
        colStaffGroup.AppearanceCell.Options.UseFont = true;
        colStaffGroup.AppearanceHeader.Font = new Font("Segoe UI", 9f);
        colStaffGroup.AppearanceHeader.Options.UseFont = true;
        colStaffGroup.Caption = "Staff Group";
        colStaffGroup.FieldName = "StaffGroup";
        colStaffGroup.Name = "colStaffGroup";
        colStaffGroup.Summary.AddRange(new GridSummaryItem[]
        {
            new GridColumnSummaryItem(SummaryItemType.Count, "StaffGroup", "Count={0}")
        });
        colStaffGroup.Visible = true;
        colStaffGroup.VisibleIndex = 10;
        colStaffGroup.Width = 146;
        //
        // colId
        //
        colId.AppearanceCell.Font = new Font("Segoe UI", 9f);
        colId.AppearanceCell.Options.UseFont = true;
        colId.AppearanceHeader.Font = new Font("Segoe UI", 9f);
        colId.AppearanceHeader.Options.UseFont = true;
        colId.Caption = "Id";
        colId.FieldName = "Id";
        colId.Name = "colId";
        //
        // buttonExport
        //
        buttonExport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        buttonExport.BackColor = SystemColors.Control;
        buttonExport.Enabled = false;
        buttonExport.FlatAppearance.BorderSize = 0;
        buttonExport.FlatStyle = FlatStyle.Flat;
        buttonExport.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
        buttonExport.Image = Properties.Resources.export_16;
        buttonExport.Location = new Point(1380, 53);
        buttonExport.Margin = new Padding(0);
        buttonExport.Name = "buttonExport";
        buttonExport.Size = new Size(181, 34);
        buttonExport.TabIndex = 0;
        buttonExport.Text = "Export Staff Data";
        buttonExport.TextImageRelation = TextImageRelation.ImageBeforeText;
        buttonExport.UseVisualStyleBackColor = false;
        buttonExport.Click += OnExportButtonClick;
        //
        // exportStaffViewModelBindingSource
        //
        exportStaffViewModelBindingSource.DataSource = typeof(ExportStaffGridModel);
        //
        // labelInfo
        //
        labelInfo.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
        labelInfo.Location = new Point(13, 58);
        labelInfo.Name = "labelInfo";
        labelInfo.Size = new Size(1047, 33);
        labelInfo.TabIndex = 13;
        labelInfo.Text = "For the migration to be successful, each staff must have a unique work email address. Select filter condition to see list of staff with: ";
        //
        // comboBoxGridPresenter
        //
        comboBoxGridPresenter.AutoCompleteMode = AutoCompleteMode.Suggest;
        comboBoxGridPresenter.AutoCompleteSource = AutoCompleteSource.ListItems;
        comboBoxGridPresenter.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBoxGridPresenter.FormattingEnabled = true;
        comboBoxGridPresenter.Location = new Point(1066, 53);
        comboBoxGridPresenter.Name = "comboBoxGridPresenter";
        comboBoxGridPresenter.Size = new Size(252, 33);
        comboBoxGridPresenter.TabIndex = 14;
        comboBoxGridPresenter.SelectedIndexChanged += OnGridPresenterChanged;
        //
        // StaffExportView
        //
        AutoScaleDimensions = new SizeF(144f, 144f);
        AutoScaleMode = AutoScaleMode.Dpi;
        ClientSize = new Size(1574, 666);
        Controls.Add(comboBoxGridPresenter);
        Controls.Add(labelInfo);
        Controls.Add(buttonClose);
        Controls.Add(buttonHelp);
        Controls.Add(gcExportStaff);
        Controls.Add(buttonExport);
        Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
        Icon = SharedResource.GaldalinEngagement_Icon;
        Margin = new Padding(3, 4, 3, 4);
        Name = "StaffExportView";
        Text = "Staff Diagnostics – Export Staff Data";
        WindowState = FormWindowState.Maximized;
        Shown += OnFormShown;
        HelpRequested += OnHelpRequested;
        ((ISupportInitialize)gcExportStaff).EndInit();
        ((ISupportInitialize)bindingSourceStaff).EndInit();
        ((ISupportInitialize)gvExportStaff).EndInit();
        ((ISupportInitialize)exportStaffViewModelBindingSource).EndInit();
        ResumeLayout(false);
    }
}
