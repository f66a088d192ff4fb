/*
 * A fixed-size WinForms dialog that lists trial balances so the user can pick one. The presenter
 * must be attached before the form loads, because Form_Load asks it for icon paths and keys, and
 * the OK and selection handlers call back into it. ApplyTrialBalances fills the list from
 * ViewModel and tags each row with its TrialBalanceViewModel. A selection change writes the chosen
 * row into ViewModel.SelectedTrialBalance and notifies the presenter, which can then use
 * ApplyEnablements to turn OK on or off. Cancel only closes the form, while OK leaves the decision
 * to the presenter.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Patterns.Diagnostics;
using UpgradeHelpers.VB6.Gui;

namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement
{
    public class ImportSourceTbChangesView : Form, IImportSourceTbChangesView
    {
        /// <summary>
        /// Combined with the numeric keys in LoadLocale to look up this form's localized strings.
        /// </summary>
        private const int FormId = 6300;
        private IImportSourceTbChangesPresenter _presenter;

        public ImportSourceTbChangesView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Explicit interface members forward to Form's own Close and ShowDialog, so the presenter
        /// can drive the form through the interface alone.
        /// </summary>
        void IImportSourceTbChangesView.Close()
        {
            Close();
        }

        public ImportSourceTbChangesViewModel ViewModel { get; set; }

        public void ApplyTrialBalances()
        {
            if (_importTrialBalanceListView == null)
                return;

            if (ViewModel == null || ViewModel.TrialBalances == null)
                return;

            // Clearing first lets repeated calls replace the rows instead of appending duplicates.
            _importTrialBalanceListView.Items.Clear();

            foreach (var tb in ViewModel.TrialBalances)
            {
                // The Tag holds the view model so the selection handler can recover it without a
                // lookup. ImageKey must match a key registered in Form_Load for the row to show an
                // icon.
                var lvi = new ListViewItem
                {
                    Tag = tb,
                    ImageKey = tb.ImageListIndex,
                    Text = tb.Index
                };

                lvi.SubItems.Add(tb.Name);

                _importTrialBalanceListView.Items.Add(lvi);
            }

            _importTrialBalanceListView.Items[0].Selected = true;

            // The columns are resized only when both exist, since indices 0 and 1 are addressed
            // directly.
            if (_importTrialBalanceListView.Columns.Count < 2)
                return;

            _importTrialBalanceListView.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.HeaderSize);
            _importTrialBalanceListView.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.HeaderSize);
        }

        public void ApplyEnablements()
        {
            // Relies on ViewModel having been set; the presenter decides EnableOk.
            _okButton.Enabled = ViewModel.EnableOk;
        }

        public void Attach(IImportSourceTbChangesPresenter presenter)
        {
            _presenter = presenter;
        }

        void IImportSourceTbChangesView.ShowDialog()
        {
            ShowDialog();
        }

        [Log(AttributeExclude = true)]
        private void CancelButton_Click(Object eventSender, EventArgs eventArgs)
        {
            Close();
        }

        [Log(AttributeExclude = true)]
        private void OkButton_Click(Object eventSender, EventArgs eventArgs)
        {
            _presenter.HandleOk();
        }

        public void LoadLocale()
        {
            // These lookups replace the English defaults set in InitializeComponent.
            Text = Localizer.GetFormText(FormId, 3715);
            _trialBalanceLabel.Text = Localizer.GetFormText(FormId, 3720);
            _okButton.Text = Localizer.GetFormText(FormId, 3725);
            _cancelButton.Text = Localizer.GetFormText(FormId, 3730);
        }

        [Log(AttributeExclude = true)]
        public void Form_Load(Object sender, EventArgs e)
        {
            LoadLocale();
            Icon = GlobalResources.MainIcon;

            var activeImagePath = _presenter.GetActiveImageFilePath();
            var activeImageKey = _presenter.GetActiveImageKey();
            var writeupImagePath = _presenter.GetWriteupImagePath();
            var writeupImageKey = _presenter.GetWriteupActiveImageKey();

            // Images are registered under the keys the presenter supplies, and rows whose ImageKey
            // matches neither key appear without an icon.
            _trialBalanceImageList.Images.Add(activeImageKey, Image.FromFile(activeImagePath));
            _trialBalanceImageList.Images.Add(writeupImageKey, Image.FromFile(writeupImagePath));

            _importTrialBalanceListView.SmallImageList = _trialBalanceImageList;
        }

        private void ListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selection is reset first, so any state other than exactly one selected row
            // leaves SelectedTrialBalance null. An example is the empty moment during a change of
            // row. The presenter is notified in every case.
            ViewModel.SelectedTrialBalance = null;
            if (_importTrialBalanceListView.SelectedItems.Count == 1)
            {
                ViewModel.SelectedTrialBalance = (TrialBalanceViewModel)_importTrialBalanceListView.SelectedItems[0].Tag;
            }

            _presenter.TrialBalanceChanged();
        }

        #region Warm-up Code

        private IContainer components;
        /// <summary>
        /// Public, unlike the other controls, and filled at load time with the presenter's two
        /// icons.
        /// </summary>
        public ImageList _trialBalanceImageList;
        private ListViewHelper _listViewHelper;
        private ListView _importTrialBalanceListView;
        private Button _okButton;
        private Button _cancelButton;
        private ToolTip _toolTip;
        private Label _trialBalanceLabel;
        private ColumnHeader index;
        private ColumnHeader name;

        /// <summary>
        /// Lays out the dialog: a single-select list in Details view with Index and Name columns,
        /// OK and Cancel buttons to its right, and the Load, Click and SelectedIndexChanged
        /// handlers wired up.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new Container();
            this._toolTip = new ToolTip(components);
            this._cancelButton = new Button();
            this._okButton = new Button();
            this._trialBalanceImageList = new ImageList(components);
            this._importTrialBalanceListView = new ListView();
            this.index = new ColumnHeader();
            this.name = new ColumnHeader();
            this._trialBalanceLabel = new Label();
            this._listViewHelper = new ListViewHelper(components);

            this._listViewHelper.BeginInit();
            this.SuspendLayout();

            this._cancelButton.BackColor = SystemColors.Control;
            this._cancelButton.Cursor = Cursors.Default;
            this._cancelButton.ForeColor = SystemColors.ControlText;
            this._cancelButton.Location = new Point(272, 56);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.RightToLeft = RightToLeft.No;
            this._cancelButton.Size = new Size(81, 25);
            this._cancelButton.TabIndex = 3;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.TextImageRelation = TextImageRelation.ImageAboveText;
            this._cancelButton.UseVisualStyleBackColor = false;
            this._cancelButton.Click += new EventHandler(this.CancelButton_Click);

            this._okButton.BackColor = SystemColors.Control;
            this._okButton.Cursor = Cursors.Default;
            this._okButton.ForeColor = SystemColors.ControlText;
            this._okButton.Location = new Point(272, 24);
            this._okButton.Name = "_okButton";
            this._okButton.RightToLeft = RightToLeft.No;
            this._okButton.Size = new Size(81, 25);
            this._okButton.TabIndex = 2;
            this._okButton.Text = "OK";
            this._okButton.TextImageRelation = TextImageRelation.ImageAboveText;
            this._okButton.UseVisualStyleBackColor = false;
            this._okButton.Click += new EventHandler(this.OkButton_Click);

            this._trialBalanceImageList.ColorDepth = ColorDepth.Depth8Bit;
            this._trialBalanceImageList.ImageSize = new Size(16, 16);
            this._trialBalanceImageList.TransparentColor = Color.Silver;

            this._importTrialBalanceListView.BackColor = SystemColors.Window;
            this._listViewHelper.SetColumnHeaderIcons(this._importTrialBalanceListView, "");
            this._importTrialBalanceListView.Columns.AddRange(new ColumnHeader[] { this.index, this.name });
            this._listViewHelper.SetCorrectEventsBehavior(this._importTrialBalanceListView, false);
            this._importTrialBalanceListView.ForeColor = SystemColors.WindowText;
            this._importTrialBalanceListView.FullRowSelect = true;
            this._importTrialBalanceListView.GridLines = true;
            this._importTrialBalanceListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this._listViewHelper.SetItemClickMethod(this._importTrialBalanceListView, "");
            this._listViewHelper.SetLargeIcons(this._importTrialBalanceListView, "");
            this._importTrialBalanceListView.Location = new Point(8, 24);
            this._importTrialBalanceListView.MultiSelect = false;
            this._importTrialBalanceListView.Name = "_importTrialBalanceListView";
            this._importTrialBalanceListView.Size = new Size(257, 234);
            this._listViewHelper.SetSmallIcons(this._importTrialBalanceListView, "");
            this._listViewHelper.SetSorted(this._importTrialBalanceListView, false);
            this._listViewHelper.SetSortKey(this._importTrialBalanceListView, 0);
            this._listViewHelper.SetSortOrder(this._importTrialBalanceListView, SortOrder.Ascending);
            this._importTrialBalanceListView.TabIndex = 0;
            this._importTrialBalanceListView.UseCompatibleStateImageBehavior = false;
            this._importTrialBalanceListView.View = View.Details;
            this._importTrialBalanceListView.SelectedIndexChanged += new EventHandler(this.ListView_SelectedIndexChanged);

            this.index.Text = "Index";
            this.index.Width = 66;
            this.name.Text = "Name";
            this.name.Width = 213;

            this._trialBalanceLabel.BackColor = SystemColors.Control;
            this._trialBalanceLabel.Cursor = Cursors.Default;
            this._trialBalanceLabel.ForeColor = SystemColors.ControlText;
            this._trialBalanceLabel.Location = new Point(8, 8);
            this._trialBalanceLabel.Name = "_trialBalanceLabel";
            this._trialBalanceLabel.RightToLeft = RightToLeft.No;
            this._trialBalanceLabel.Size = new Size(241, 17);
            this._trialBalanceLabel.TabIndex = 1;
            this._trialBalanceLabel.Text = "Please select the target trial balance:";

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(365, 268);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._importTrialBalanceListView);
            this.Controls.Add(this._trialBalanceLabel);
            this.Cursor = Cursors.Default;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Location = new Point(3, 29);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportSourceTbChangesView";
            this.RightToLeft = RightToLeft.No;
            this.ShowInTaskbar = false;
            this.Text = "Select Target Trial Balance";
            this.Load += new EventHandler(this.Form_Load);
            this._listViewHelper.EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
