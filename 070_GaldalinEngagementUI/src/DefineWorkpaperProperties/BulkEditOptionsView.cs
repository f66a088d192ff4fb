/*
 * Shows a modal dialog for choosing a tab location from a tree lookup and a roll-forward option
 * from a radio group. The caller sets ViewModel, attaches a presenter and calls DataBind, which
 * copies captions, the OK button's enabled state, the tab tree and the option list from the view
 * model into the controls. User choices flow back the other way: event handlers write the choice
 * into the view model and then notify the presenter. OK, Cancel and every help request are passed
 * to the presenter, so a presenter must be attached before the dialog is shown.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
    public class BulkEditOptionsView : Form, IBulkEditOptionsView
    {
        public BulkEditOptionsView()
        {
            InitializeComponent();
        }

        public void Attach(IBulkEditOptionsPresenter presenter)
        {
            _presenter = presenter;
        }

        /// <summary>
        /// Implemented explicitly so the presenter can open the form modally through the interface;
        /// the call returns only once the form closes.
        /// </summary>
        void IBulkEditOptionsView.ShowDialog()
        {
            ShowDialog();
        }

        private IBulkEditOptionsPresenter _presenter;

        private BulkEditOptionsViewModel _viewModel;

        /// <summary>
        /// Must be set before DataBind. The bindings keep this instance, so assigning a new view
        /// model needs another DataBind call.
        /// </summary>
        public BulkEditOptionsViewModel ViewModel {

            get { return _viewModel; }

            set { _viewModel = value; }
        }

        public void DataBind()
        {
            DataBindings.Clear();
            DataBindings.Add("Text", this.ViewModel, "FormText");

            DataBindRollforwardOptions();
            DataBindOkButton();
            DataBindCancelButton();
            DataBindHelpButtom();
            DataBindTabLocationLookup();
        }

        void IBulkEditOptionsView.Close()
        {
            Close();
        }

        private void DataBindHelpButtom()
        {
            _helpButton.DataBindings.Clear();
            _helpButton.DataBindings.Add("Text", ViewModel, "HelpButtonText");
            _helpButton.DataBindings.DefaultDataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
        }

        private void DataBindCancelButton()
        {
            _cancelButton.DataBindings.Clear();
            _cancelButton.DataBindings.Add("Text", ViewModel, "CancelButtonText");
            _cancelButton.DataBindings.DefaultDataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
        }

        private void DataBindOkButton()
        {
            _okButton.DataBindings.Clear();
            _okButton.DataBindings.Add("Text", ViewModel, "OkButtonText");
            _okButton.DataBindings.Add("Enabled", ViewModel, "EnableOk");
            _okButton.DataBindings.DefaultDataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
        }

        private void DataBindTabLocationLookup()
        {
            _tabLocationLabel.DataBindings.Clear();
            _tabLocationLabel.DataBindings.Add("Text", ViewModel, "TabLocationLabelText");
            _tabLocationLabel.DataBindings.DefaultDataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;

            // Clearing the data source first makes the tree drop its old nodes before it binds
            // TabRoot.
            this._tabLocationLookup.Properties.TreeList.DataSource = null;
            this._tabLocationLookup.Properties.TreeList.DataSource = ViewModel.TabRoot;
            this._tabLocationLookup.Properties.TreeList.Selection.Clear();
            // Only root-level nodes are walked, and records are compared by reference. A tab is
            // highlighted only when it is the same object as a top-level record.
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in this._tabLocationLookup.Properties.TreeList.Nodes)
            {
                if ((object)ViewModel.SelectedTab == _tabLocationLookup.Properties.TreeList.GetDataRecordByNode(node))
                {
                    this._tabLocationLookup.Properties.TreeList.Selection.Add(node);
                }
            }

            _tabLocationLookup.DataBindings.Clear();
            // Binding with DataSourceUpdateMode.Never lets the lookup show the view model's tab Id
            // without writing back. TabLookup_EditValueChanged stores the whole row object
            // instead.
            _tabLocationLookup.DataBindings.Add("EditValue", ViewModel, "SelectedTab.Id", true, DataSourceUpdateMode.Never);
        }

        private void DataBindRollforwardOptions()
        {
            _rollForwardOptionsLabel.DataBindings.Clear();
            _rollForwardOptionsLabel.DataBindings.Add("Text", ViewModel, "RollForwardOptionsText");
            _rollForwardOptionsLabel.DataBindings.DefaultDataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;

            // Removes the designer's fixed items so the list matches RollForwardOptions item for
            // item.
            _rollForwardOptionsRadioGroup.Properties.Items.Clear();
            // Counts positions so that item i matches RollForwardOptions[i];
            // RollForwardRadioGroup_SelectedIndexChanged relies on that mapping. If no Id matches
            // SelectedRollForward, SelectedIndex is left unset.
            int i = 0;
            foreach (var option in ViewModel.RollForwardOptions)
            {
                var item = new DevExpress.XtraEditors.Controls.RadioGroupItem
                {
                    Description = option.Description,
                    Value = option.Id
                };
                _rollForwardOptionsRadioGroup.Properties.Items.Add(item);

                if (option.Id == ViewModel.SelectedRollForward)
                {
                    // Setting SelectedIndex can raise SelectedIndexChanged, whose handler calls
                    // the presenter.
                    _rollForwardOptionsRadioGroup.SelectedIndex = i;
                }

                i++;
            }
        }

        private void TabLookup_EditValueChanged(object sender, EventArgs e)
        {
            // The as cast gives null when no row is selected or the row is of another type, and
            // the presenter is told either way.
            ViewModel.SelectedTab = _tabLocationLookup.GetSelectedDataRow() as Shared.SimpleTabViewModel;
            _presenter.SelectedTabChanged();
        }

        private void RollForwardRadioGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            var radioGroup = sender as RadioGroup;
            // SelectedIndex is -1 when nothing is chosen. Returning early avoids an out-of-range
            // lookup.
            if (radioGroup is null || radioGroup.SelectedIndex < 0)
                return;

            ViewModel.SelectedRollForward =
                ViewModel.RollForwardOptions[radioGroup.SelectedIndex].Id;

            _presenter.SelectedRollForwardChanged();
        }

        /// <summary>
        /// F1, the form's caption help button and the help button all open help the same way,
        /// passing the window handle.
        /// </summary>
        private void Form_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            _presenter.ShowHelp(Handle);
        }

        private void HelpButton_Click(object eventSender, EventArgs eventArgs)
        {
            _presenter.ShowHelp(Handle);
        }

        private void Form_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            _presenter.ShowHelp(Handle);
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            _presenter.SetResultsOk();
        }

        /// <summary>
        /// The designer gives this button DialogResult.Cancel and makes it the form's CancelButton.
        /// Pressing Esc or clicking it calls the presenter, and then the form closes. The OK button
        /// has no DialogResult.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            _presenter.SetResultsCancel();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button _cancelButton;
        private DevExpress.XtraEditors.SimpleButton _helpButton;
        private DevExpress.XtraEditors.LabelControl _tabLocationLabel;
        private DevExpress.XtraEditors.RadioGroup _rollForwardOptionsRadioGroup;
        private DevExpress.XtraEditors.TreeListLookUpEdit _tabLocationLookup;
        private DevExpress.XtraTreeList.TreeList treeListLookUpEdit1TreeList;
        private DevExpress.XtraEditors.LabelControl _rollForwardOptionsLabel;
        private DevExpress.XtraTreeList.Columns.TreeListColumn _indexColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn _nameColumn;
        private System.Windows.Forms.Button _okButton;

        /// <summary>
        /// KeyFieldName Id and ParentFieldName ParentId build the tab hierarchy from flat records.
        /// ValueMember Id ties EditValue to the binding made in DataBindTabLocationLookup. The
        /// texts and radio items set here are replaced once DataBind runs.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BulkEditOptionsView));
            this._cancelButton = new System.Windows.Forms.Button();
            this._helpButton = new DevExpress.XtraEditors.SimpleButton();
            this._tabLocationLabel = new DevExpress.XtraEditors.LabelControl();
            this._rollForwardOptionsRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this._tabLocationLookup = new DevExpress.XtraEditors.TreeListLookUpEdit();
            this.treeListLookUpEdit1TreeList = new DevExpress.XtraTreeList.TreeList();
            this._indexColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this._nameColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this._rollForwardOptionsLabel = new DevExpress.XtraEditors.LabelControl();
            this._okButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._rollForwardOptionsRadioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._tabLocationLookup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListLookUpEdit1TreeList)).BeginInit();
            this.SuspendLayout();
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cancelButton.Location = new System.Drawing.Point(250, 198);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 5;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // _helpButton
            // 
            this._helpButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this._helpButton.Appearance.Font = new System.Drawing.Font("Tahoma", 1F);
            this._helpButton.Appearance.ForeColor = System.Drawing.Color.Transparent;
            this._helpButton.Appearance.Options.UseFont = true;
            this._helpButton.Appearance.Options.UseForeColor = true;
            this._helpButton.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._helpButton.Image = Galdalin.Engagement.UI.Properties.Resources.help_button_16;
            this._helpButton.Location = new System.Drawing.Point(301, 8);
            this._helpButton.Name = "_helpButton";
            this._helpButton.Size = new System.Drawing.Size(22, 23);
            this._helpButton.TabIndex = 6;
            this._helpButton.ToolTip = "Help";
            this._helpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // _tabLocationLabel
            // 
            this._tabLocationLabel.Location = new System.Drawing.Point(10, 27);
            this._tabLocationLabel.Name = "_tabLocationLabel";
            this._tabLocationLabel.Size = new System.Drawing.Size(62, 13);
            this._tabLocationLabel.TabIndex = 0;
            this._tabLocationLabel.Text = "Tab location:";
            // 
            // _rollForwardOptionsRadioGroup
            // 
            this._rollForwardOptionsRadioGroup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._rollForwardOptionsRadioGroup.Location = new System.Drawing.Point(10, 101);
            this._rollForwardOptionsRadioGroup.Name = "_rollForwardOptionsRadioGroup";
            this._rollForwardOptionsRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
                new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Do not include int the roll forward"),
                new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Include in the roll forward"),
                new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Replace in the roll forward with placeholder")});
            this._rollForwardOptionsRadioGroup.Size = new System.Drawing.Size(315, 87);
            this._rollForwardOptionsRadioGroup.TabIndex = 3;
            this._rollForwardOptionsRadioGroup.SelectedIndexChanged += new System.EventHandler(this.RollForwardRadioGroup_SelectedIndexChanged);
            // 
            // _tabLocationLookup
            // 
            this._tabLocationLookup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._tabLocationLookup.EditValue = "&T";
            this._tabLocationLookup.Location = new System.Drawing.Point(10, 46);
            this._tabLocationLookup.Name = "_tabLocationLookup";
            this._tabLocationLookup.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this._tabLocationLookup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._tabLocationLookup.Properties.DisplayMember = "DisplayText";
            this._tabLocationLookup.Properties.NullText = "";
            this._tabLocationLookup.Properties.TreeList = this.treeListLookUpEdit1TreeList;
            this._tabLocationLookup.Properties.ValueMember = "Id";
            this._tabLocationLookup.Size = new System.Drawing.Size(315, 20);
            this._tabLocationLookup.TabIndex = 1;
            this._tabLocationLookup.EditValueChanged += new System.EventHandler(this.TabLookup_EditValueChanged);
            // 
            // treeListLookUpEdit1TreeList
            // 
            this.treeListLookUpEdit1TreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
                this._indexColumn,
                this._nameColumn});
            this.treeListLookUpEdit1TreeList.KeyFieldName = "Id";
            this.treeListLookUpEdit1TreeList.Location = new System.Drawing.Point(0, 0);
            this.treeListLookUpEdit1TreeList.Name = "treeListLookUpEdit1TreeList";
            this.treeListLookUpEdit1TreeList.OptionsBehavior.EnableFiltering = true;
            this.treeListLookUpEdit1TreeList.OptionsView.ShowIndentAsRowStyle = true;
            this.treeListLookUpEdit1TreeList.ParentFieldName = "ParentId";
            this.treeListLookUpEdit1TreeList.Size = new System.Drawing.Size(400, 200);
            this.treeListLookUpEdit1TreeList.TabIndex = 0;
            // 
            // _indexColumn
            // 
            this._indexColumn.Caption = "Index";
            this._indexColumn.FieldName = "Index";
            this._indexColumn.Name = "_indexColumn";
            this._indexColumn.Visible = true;
            this._indexColumn.VisibleIndex = 0;
            // 
            // _nameColumn
            // 
            this._nameColumn.Caption = "Name";
            this._nameColumn.FieldName = "Name";
            this._nameColumn.Name = "_nameColumn";
            this._nameColumn.Visible = true;
            this._nameColumn.VisibleIndex = 1;
            // 
            // _rollForwardOptionsLabel
            // 
            this._rollForwardOptionsLabel.Location = new System.Drawing.Point(13, 82);
            this._rollForwardOptionsLabel.Name = "_rollForwardOptionsLabel";
            this._rollForwardOptionsLabel.Size = new System.Drawing.Size(100, 13);
            this._rollForwardOptionsLabel.TabIndex = 2;
            this._rollForwardOptionsLabel.Text = "&Roll forward options:";
            // 
            // _okButton
            // 
            this._okButton.FlatAppearance.BorderSize = 0;
            this._okButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._okButton.Location = new System.Drawing.Point(169, 198);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 7;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // BulkEditOptionsView
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(332, 228);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._rollForwardOptionsLabel);
            this.Controls.Add(this._tabLocationLookup);
            this.Controls.Add(this._rollForwardOptionsRadioGroup);
            this.Controls.Add(this._tabLocationLabel);
            this.Controls.Add(this._helpButton);
            this.Controls.Add(this._cancelButton);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BulkEditOptionsView";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Bulk Edit Options";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.Form_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Form_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this._rollForwardOptionsRadioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._tabLocationLookup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListLookUpEdit1TreeList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
