/*
 * A dialog that lists journal entries for a chosen trial balance, sorted into journal entry types
 * shown as icons on a side bar. RefreshView copies the ViewModel into the combo, the type bar, the
 * entry list and the buttons. User actions go through the presenter in _presenter, which is
 * expected to update the ViewModel and call the refresh methods again. Refresh_JournalEntries
 * writes ViewModel.SelectedEntries, and Refresh_Buttons reads it, so the entries must be refreshed
 * first. Entries can be dragged onto a type icon, which is found by pixel hit-testing, to move
 * them to that type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinListBar;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.Helpers;
using Galdalin.TrialBalance.UI.MVP.JournalEntrySummary.ViewModel;
using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.JournalEntrySummary
{
    public class JournalEntrySummaryView : JournalEntrySummaryViewBase, IJournalEntrySummaryView
    {
        /// <summary>
        /// Stays false until Refresh_Buttons runs, so a drag before the first refresh only shows
        /// the read-only message.
        /// </summary>
        private bool _dragDropEnabled = false;

        private string[] visualControls = new string[] { "components", "_toolTip", "_helpButton", "_newButton", "_deleteButton", "_journalEntryList", "_journalEntryTypeImageList", "_journalEntryTypeList", "_closeButton", "_openButton", "_journalEntryTypeLabel", "_journalEntryTypeLabelGroup", "_trialBalanceCombo", "_trialBalanceLabel" };

        /// <summary>
        /// Must be set before RefreshView or any Refresh_ method is called, because each one reads
        /// it without a null check.
        /// </summary>
        public JournalEntrySummaryViewModel ViewModel { get; set; }

        public JournalEntrySummaryView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The presenter is disposed before base.Dispose releases the designer components. It is
        /// set to null so that a second Dispose call skips it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                {
                    _presenter.Dispose();
                    _presenter = null;
                }
            }

            base.Dispose(disposing);
        }

        #region RefreshView

        /// <summary>
        /// The order matters: Refresh_JournalEntries stores the effective selection that
        /// Refresh_Buttons then uses to enable Open, Delete and dragging.
        /// </summary>
        public void RefreshView()
        {
            Refresh_TrialBalance();
            Refresh_JournalEntryType();
            Refresh_JournalEntries();
            Refresh_Buttons();
        }

        public void Refresh_TrialBalance()
        {
            // The list is bound first and the current trial balance is selected afterwards, so the
            // combo shows the ViewModel's choice instead of the first bound item.
            _trialBalanceCombo.DataSource = ViewModel.TrialBalances;
            _trialBalanceCombo.SelectedItem = ViewModel.TrialBalance;
        }

        public void Refresh_JournalEntryType()
        {
            // Group 0 is the only group, added in InitializeComponent. It is rebuilt from scratch
            // on every refresh.
            _journalEntryTypeList.Groups[0].Items.Clear();
            foreach (var jeType in ViewModel.JournalEntryTypes)
            {
                var item = _journalEntryTypeList.Groups[0].Items.Add(jeType.Id.ToString(), jeType.Abbreviation);
                // The Tag keeps the type view model so that item selection and drop hit-testing
                // can return it.
                item.Tag = jeType;
                // The current type gets image 0. The closing type gets image 1 unless it is the
                // current type. Every other type gets image 2.
                if (jeType == ViewModel.JournalEntryType)
                {
                    item.LargeImageIndex = 0; //"JESummary_OpenFolder.bmp"
                }
                else if (jeType.Id == (int)JournalEntryType.Closing)
                {
                    item.LargeImageIndex = 1; //"JESummary_PaperClip.bmp"
                }
                else
                {
                    item.LargeImageIndex = 2;
                }
            }

            _journalEntryTypeLabel.Text = ViewModel.JournalEntryType.Description;
        }

        public void Refresh_JournalEntries()
        {
            // save selection
            var selectedJournalEntries = ViewModel.SelectedEntries ?? new List<JournalEntryViewModel>();
            // The selection is read from the ViewModel before Clear. Entries are matched by
            // JournalEntryGuid below, so the rebuilt items stay selected even if the view model
            // objects are new instances.
            _journalEntryList.Items.Clear();

            foreach (var journalEntry in ViewModel.Entries)
            {
                // The number is zero-padded so that text sorting follows numeric order: 7 becomes
                // "0007" and sorts before "0012". A five-digit number such as 12345 is not padded
                // and sorts before "9999" as text.
                var item = _journalEntryList.Items.Add(journalEntry.Number.ToString().PadLeft(4, '0'));
                item.Tag = journalEntry;
                item.SubItems.Add(journalEntry.Description);
                item.SubItems.Add(journalEntry.WorkpaperReference);
                item.SubItems.Add(journalEntry.Recurring);
                item.SubItems.Add(journalEntry.Reversing);
                item.SubItems.Add(journalEntry.HasLinks);
                if (selectedJournalEntries.Any(je => je.JournalEntryGuid == journalEntry.JournalEntryGuid))
                {
                    item.Selected = true;
                }
            }

            // Reapplies the sorter that JournalEntryList_ColumnClick installed, so a refresh keeps
            // the user's column order.
            _journalEntryList.Sort();

            // set selection
            if (ViewModel.Entries.Any() && !_journalEntryList.SelectedItems.OfType<ListViewItem>().Any())
            {
                // When nothing from the old selection survives but entries exist, the top row
                // after sorting is selected, so a non-empty list always has a selection.
                _journalEntryList.TopItem.Selected = true;
            }

            // The selection actually shown is written back, so the presenter and Refresh_Buttons
            // see the same entries. The list is empty when there are no entries.
            ViewModel.SelectedEntries = _journalEntryList.SelectedItems.OfType<ListViewItem>().Select(i => i.Tag as JournalEntryViewModel).ToList();
        }

        public void Refresh_Buttons()
        {
            _newButton.Enabled = !ViewModel.IsReadOnly;
            // Open needs only a selection, so read-only entries can still be viewed. Delete and
            // dragging need both a selection and a writable ViewModel.
            _openButton.Enabled = ViewModel.SelectedEntries.Any();
            _deleteButton.Enabled = ViewModel.SelectedEntries.Any() && !ViewModel.IsReadOnly;
            _dragDropEnabled = ViewModel.SelectedEntries.Any() && !ViewModel.IsReadOnly;
        }
        #endregion

        #region GUIEvents

        private void NewButton_Click(object eventSender, System.EventArgs eventArgs)
        {
            _presenter.HandleNew();
        }

        private void OpenButton_Click(object eventSender, System.EventArgs eventArgs)
        {
            _presenter.HandleOpen();
        }

        private void DeleteButton_Click(object eventSender, System.EventArgs eventArgs)
        {
            _presenter.HandleDelete();
        }

        private void HelpButton_Click(object eventSender, System.EventArgs eventArgs)
        {
            Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, (int)FormHelpTopid.ProposedJournalEntries);
        }

        /// <summary>
        /// F1 opens the same help topic as the Help button.
        /// </summary>
        private void Form_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, (int)FormHelpTopid.ProposedJournalEntries);
        }

        private void TrialBalanceCombo_SelectedIndexChanged(object eventSender, System.EventArgs eventArgs)
        {
            using (new ScopeWaitCursor(this))
            {
                _presenter.HandleTrialBalanceChanged(_trialBalanceCombo.SelectedItem as TrialBalanceViewModel);
            }
        }

        private void JournalEntryTypeList_SelectedIndexChanged(object sender, ItemEventArgs e)
        {
            using (new ScopeWaitCursor(this))
            {
                _presenter.HandleJournalEntryTypeChanged(e.Item.Tag as JournalEntryTypeViewModel);
            }
        }

        private void JournalEntryList_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (new ScopeWaitCursor(this))
            {
                // The Tags hold the JournalEntryViewModel set in Refresh_JournalEntries. The full
                // multi-selection is passed to the presenter.
                _presenter.HandleJournalEntryChanged(_journalEntryList.SelectedItems.OfType<ListViewItem>().Select(i => i.Tag as JournalEntryViewModel).ToList());
            }
        }

        private void JournalEntryList_DoubleClick(object sender, EventArgs e)
        {
            _presenter.HandleOpen();
        }

        private void JournalEntryList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The first click creates an ascending sorter on the clicked column. Clicking the same
            // column again flips the direction. A different column switches to that column in
            // ascending order. Example: clicking Description twice sorts A to Z, then Z to A.
            var sorter = _journalEntryList.ListViewItemSorter as ListViewColumnSorter;
            if (sorter == null)
            {
                sorter = new ListViewColumnSorter(e.Column, true) {Order = SortOrder.Ascending};
                _journalEntryList.ListViewItemSorter = sorter;
            }
            else if (e.Column == sorter.SortColumn)
            {
                if (sorter.Order == SortOrder.Ascending)
                {
                    sorter.Order = SortOrder.Descending;
                }
                else
                {
                    sorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                sorter.SortColumn = e.Column;
                sorter.Order = SortOrder.Ascending;
            }
            _journalEntryList.Sort();
        }

        private void JournalEntryList_KeyUp(object sender, KeyEventArgs e)
        {
            // Checks the Delete button's state, so the Delete key follows the same selection and
            // read-only rule as the button.
            if (_deleteButton.Enabled && e.KeyCode == Keys.Delete)
            {
                _presenter.HandleDelete();
            }
        }

        private void JournalEntryList_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // When dragging is disabled, the read-only message replaces the drag, so no drop can
            // reach the type bar.
            if (!_dragDropEnabled)
            {
                ErrorHandler.DisplayMessageBox(MessageId.JournalEntryReadOnly);
            }
            else
            {
                List<JournalEntryViewModel> selectedJournalEntries = _journalEntryList.SelectedItems.OfType<ListViewItem>().Select(i => i.Tag as JournalEntryViewModel).ToList();
                // The payload is a List<JournalEntryViewModel>. DragEnter and DragDrop look for
                // exactly this type.
                _journalEntryList.DoDragDrop(selectedJournalEntries, DragDropEffects.All);
            }
        }

        private void JournalEntryTypeList_DragEnter(object sender, DragEventArgs e)
        {
            // Leaving Effect at None for any other data blocks the drop, so foreign drags never
            // reach JournalEntryTypeList_DragDrop.
            if (e.Data.GetDataPresent(typeof(List<JournalEntryViewModel>)))
            {
                e.Effect = DragDropEffects.All;
            }
        }

        private void JournalEntryTypeList_DragDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(List<JournalEntryViewModel>))) return;
            var selectedJournalEntries = e.Data.GetData(typeof(List<JournalEntryViewModel>)) as List<JournalEntryViewModel>;
            var journalEntryType = GetJournalEntryTypeFromScreenPoint(new Point(e.X, e.Y));
            // A drop that misses a type icon is ignored silently. The read-only check happens only
            // after a real target is found.
            if (journalEntryType == null) return;
            if (!_dragDropEnabled)
            {
                ErrorHandler.DisplayMessageBox(MessageId.JournalEntryReadOnly);
            }
            else _presenter.HandleDrapDropJournalEntry(selectedJournalEntries, journalEntryType);
        }

        /// <summary>
        /// Maps a screen point to the type icon under it, using fixed pixel sizes for the bar's
        /// layout. Example: with a width of 136, iconOffset is (136-28)/2 = 54, so X must be
        /// between 54 and 82. A client Y of 100 gives y = 66; 66 % 58 = 8 is at most 42, so row 1,
        /// the second visible item, is the target.
        /// </summary>
        private JournalEntryTypeViewModel GetJournalEntryTypeFromScreenPoint(Point point)
        {
            const int iconSize = 28;
            const int groupTitleHeight = 34;
            const int itemHeight = 42;

            // find horizontal position, must be between iconOffset and iconOffset+iconSize.
            var clientPoint = _journalEntryTypeList.PointToClient(point);
            var iconOffset = (_journalEntryTypeList.Width - iconSize) / 2;
            if (clientPoint.X < iconOffset || clientPoint.X > iconOffset + iconSize) return null;

            // find vertical position, must be in group or between items.
            var y = clientPoint.Y - groupTitleHeight;
            if (y < 0) return null;
            
            const int spacing = 16;
            // A remainder above 42 falls in the 16-pixel gap between icons. For example, y = 46
            // gives 46 % 58 = 46, so no item is hit.
            if (y % (itemHeight + spacing) > itemHeight) return null;
            
            var row = y / (itemHeight + spacing);

            // find item under cursor
            var visibleIndex = -1;
            foreach (var item in _journalEntryTypeList.Groups[0].Items)
            {
                // Hidden items take no row, so row counts only visible items.
                if (!item.IsVisible) continue;
                visibleIndex++;
                if (visibleIndex == row)
                {
                    return item.Tag as JournalEntryTypeViewModel;
                }
            }

            return null;
        }
        #endregion

        #region Load/Localization/Scaling

        private void ScaleListViewColumns(ListView listview, SizeF factor)
        {
            foreach (ColumnHeader column in listview.Columns)
            {
                // Rounds each width. For example, 169 at a factor of 1.25 gives 211.25, which
                // becomes 211.
                column.Width = (int)Math.Round(column.Width * factor.Width);
            }
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // The base call scales the controls but not ListView column widths, so the columns are
            // scaled separately afterwards.
            base.ScaleControl(factor, specified);
            ScaleListViewColumns(_journalEntryList, factor);
        }

        private void Form_Load(object sender, EventArgs e)
        {
            Icon = GlobalResources.MainIcon;
            // Designer texts are replaced by localized ones when the form loads.
            LoadLocale();
        }

        private void LoadLocale()
        {
            Text = Localizer.GetFormText(FormTopid.ProposedJournalEntries, ControlTopid.ProposedJournalEntries_Title);
            _trialBalanceLabel.Text = Localizer.GetFormText(FormTopid.ProposedJournalEntries, ControlTopid.ProposedJournalEntries_TrialBalanceLabel);
            _newButton.Text = Localizer.GetFormText(FormTopid.ProposedJournalEntries, ControlTopid.ProposedJournalEntries_NewButton);
            _openButton.Text = Localizer.GetFormText(FormTopid.ProposedJournalEntries, ControlTopid.ProposedJournalEntries_OpenButton);
            _deleteButton.Text = Localizer.GetFormText(FormTopid.ProposedJournalEntries, ControlTopid.ProposedJournalEntries_DeleteButton);
            _closeButton.Text = Localizer.GetFormText(FormTopid.ProposedJournalEntries, ControlTopid.ProposedJournalEntries_CloseButton);
            _helpButton.Text = Localizer.GetFormText(FormTopid.ProposedJournalEntries, ControlTopid.ProposedJournalEntries_HelpButton);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required by the Windows.Forms Designer
        /// </summary>
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Button _helpButton;
        public System.Windows.Forms.Button _newButton;
        public System.Windows.Forms.Button _deleteButton;
        public System.Windows.Forms.ImageList _journalEntryTypeImageList;
        public System.Windows.Forms.ListView _journalEntryList;
        /// <summary>
        /// This button is both AcceptButton and CancelButton with DialogResult Cancel, so Enter or
        /// Escape can close the dialog with a Cancel result.
        /// </summary>
        public System.Windows.Forms.Button _closeButton;
        public System.Windows.Forms.Button _openButton;
        public System.Windows.Forms.Label _journalEntryTypeLabel;
        public System.Windows.Forms.Label _trialBalanceLabel;
        /// <summary>
        /// Holds the single group at index 0 that Refresh_JournalEntryType fills. AllowDrop lets it
        /// receive dragged entries.
        /// </summary>
        private Infragistics.Win.UltraWinListBar.UltraListBar _journalEntryTypeList;
        private Galdalin.TrialBalance.UI.UserControls.ComboBoxEx _trialBalanceCombo;
        /// <summary>
        /// Required by the Windows.Forms Designer
        /// </summary>
        /// <remarks>
        /// Do not modify this method using the code editor.
        /// </remarks>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinListBar.Group journalEntryTypeGroup = new Infragistics.Win.UltraWinListBar.Group(true);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JournalEntrySummaryView));
            System.Windows.Forms.GroupBox journalEntryTypeLabelGroup = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Panel journalEntryTypePanel = new System.Windows.Forms.Panel();
            this._journalEntryTypeLabel = new System.Windows.Forms.Label();
            this._journalEntryTypeList = new Infragistics.Win.UltraWinListBar.UltraListBar();
            this._journalEntryTypeImageList = new System.Windows.Forms.ImageList(this.components);
            System.Windows.Forms.ColumnHeader columnNumber = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnDescription = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnWpReference = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnRecurring = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnReversing = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnJENote = new System.Windows.Forms.ColumnHeader();
            this._helpButton = new System.Windows.Forms.Button();
            this._newButton = new System.Windows.Forms.Button();
            this._deleteButton = new System.Windows.Forms.Button();
            this._journalEntryList = new System.Windows.Forms.ListView();
            this._closeButton = new System.Windows.Forms.Button();
            this._openButton = new System.Windows.Forms.Button();
            this._trialBalanceLabel = new System.Windows.Forms.Label();
            this._trialBalanceCombo = new Galdalin.TrialBalance.UI.UserControls.ComboBoxEx();
            System.Windows.Forms.Panel panelJESummary = new System.Windows.Forms.Panel();
            journalEntryTypeLabelGroup.SuspendLayout();
            journalEntryTypePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._journalEntryTypeList)).BeginInit();
            panelJESummary.SuspendLayout();
            this.SuspendLayout();
            // 
            // _journalEntryTypeLabelGroup
            // 
            journalEntryTypeLabelGroup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            journalEntryTypeLabelGroup.BackColor = System.Drawing.SystemColors.Control;
            journalEntryTypeLabelGroup.Controls.Add(this._journalEntryTypeLabel);
            journalEntryTypeLabelGroup.ForeColor = System.Drawing.SystemColors.ControlText;
            journalEntryTypeLabelGroup.Location = new System.Drawing.Point(144, -5);
            journalEntryTypeLabelGroup.Name = "_journalEntryTypeLabelGroup";
            journalEntryTypeLabelGroup.Size = new System.Drawing.Size(414, 45);
            journalEntryTypeLabelGroup.TabIndex = 9;
            journalEntryTypeLabelGroup.TabStop = false;
            // 
            // _journalEntryTypeLabel
            // 
            this._journalEntryTypeLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._journalEntryTypeLabel.BackColor = System.Drawing.Color.Gray;
            this._journalEntryTypeLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this._journalEntryTypeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 13.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._journalEntryTypeLabel.ForeColor = System.Drawing.SystemColors.HighlightText;
            this._journalEntryTypeLabel.Location = new System.Drawing.Point(6, 8);
            this._journalEntryTypeLabel.Name = "_journalEntryTypeLabel";
            this._journalEntryTypeLabel.Size = new System.Drawing.Size(400, 26);
            this._journalEntryTypeLabel.TabIndex = 0;
            this._journalEntryTypeLabel.Text = "Proposed Journal Entries";
            // 
            // _journalEntryTypePanel
            // 
            journalEntryTypePanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            journalEntryTypePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            journalEntryTypePanel.Controls.Add(this._journalEntryTypeList);
            journalEntryTypePanel.ForeColor = System.Drawing.SystemColors.ControlText;
            journalEntryTypePanel.Location = new System.Drawing.Point(0, 43);
            journalEntryTypePanel.Name = "_journalEntryTypePanel";
            journalEntryTypePanel.Size = new System.Drawing.Size(138, 309);
            journalEntryTypePanel.TabIndex = 2;
            // 
            // _journalEntryTypeList
            // 
            this._journalEntryTypeList.AllowDrop = true;
            this._journalEntryTypeList.Dock = System.Windows.Forms.DockStyle.Fill;
            journalEntryTypeGroup.Text = "";
            this._journalEntryTypeList.Groups.Add(journalEntryTypeGroup);
            this._journalEntryTypeList.LargeImageList = this._journalEntryTypeImageList;
            this._journalEntryTypeList.Location = new System.Drawing.Point(0, 0);
            this._journalEntryTypeList.Name = "_journalEntryTypeList";
            this._journalEntryTypeList.ShowContextMenus = false;
            this._journalEntryTypeList.Size = new System.Drawing.Size(136, 307);
            this._journalEntryTypeList.ItemSelected += new Infragistics.Win.UltraWinListBar.ItemEventHandler(this.JournalEntryTypeList_SelectedIndexChanged);
            this._journalEntryTypeList.DragDrop += JournalEntryTypeList_DragDrop;
            this._journalEntryTypeList.DragEnter += JournalEntryTypeList_DragEnter;
            // 
            // _journalEntryTypeImageList
            // 
            this._journalEntryTypeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_journalEntryTypeImageList.ImageStream")));
            this._journalEntryTypeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this._journalEntryTypeImageList.Images.SetKeyName(0, "JESummary_OpenFolder.bmp");
            this._journalEntryTypeImageList.Images.SetKeyName(1, "JESummary_PaperClip.bmp");
            // 
            // _columnNumber
            // 
            columnNumber.Text = "#";
            columnNumber.Width = 45;
            // 
            // _columnDescription
            // 
            columnDescription.Text = "Description";
            columnDescription.Width = 169;
            // 
            // _columnWpReference
            // 
            columnWpReference.Text = "W/P Ref";
            columnWpReference.Width = 95;
            // 
            // _columnRecurring
            // 
            columnRecurring.Text = "Recurring";
            columnRecurring.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _columnReversing
            // 
            columnReversing.Text = "Reversing";
            columnReversing.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _columnJENote
            // 
            columnJENote.Text = "JE Links";
            columnJENote.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // _helpButton
            // 
            this._helpButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._helpButton.BackColor = System.Drawing.SystemColors.Control;
            this._helpButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._helpButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._helpButton.Location = new System.Drawing.Point(485, 329);
            this._helpButton.Name = "_helpButton";
            this._helpButton.Size = new System.Drawing.Size(73, 25);
            this._helpButton.TabIndex = 8;
            this._helpButton.Text = "&Help";
            this._helpButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._helpButton.UseVisualStyleBackColor = false;
            this._helpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // _newButton
            // 
            this._newButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this._newButton.BackColor = System.Drawing.SystemColors.Control;
            this._newButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._newButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._newButton.Location = new System.Drawing.Point(144, 329);
            this._newButton.Name = "_newButton";
            this._newButton.Size = new System.Drawing.Size(73, 25);
            this._newButton.TabIndex = 4;
            this._newButton.Text = "&New";
            this._newButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._newButton.UseVisualStyleBackColor = false;
            this._newButton.Click += new System.EventHandler(this.NewButton_Click);
            // 
            // _deleteButton
            // 
            this._deleteButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._deleteButton.BackColor = System.Drawing.SystemColors.Control;
            this._deleteButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._deleteButton.Enabled = false;
            this._deleteButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._deleteButton.Location = new System.Drawing.Point(302, 329);
            this._deleteButton.Name = "_deleteButton";
            this._deleteButton.Size = new System.Drawing.Size(73, 25);
            this._deleteButton.TabIndex = 6;
            this._deleteButton.Text = "&Delete";
            this._deleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._deleteButton.UseVisualStyleBackColor = false;
            this._deleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // _journalEntryList
            // 
            this._journalEntryList.AllowDrop = true;
            this._journalEntryList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._journalEntryList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnNumber,
            columnDescription,
            columnWpReference,
            columnRecurring,
            columnReversing,
            columnJENote});
            this._journalEntryList.FullRowSelect = true;
            this._journalEntryList.HideSelection = false;
            this._journalEntryList.Location = new System.Drawing.Point(144, 43);
            this._journalEntryList.Name = "_journalEntryList";
            this._journalEntryList.Size = new System.Drawing.Size(413, 280);
            this._journalEntryList.TabIndex = 3;
            this._journalEntryList.UseCompatibleStateImageBehavior = false;
            this._journalEntryList.View = System.Windows.Forms.View.Details;
            this._journalEntryList.ColumnClick += JournalEntryList_ColumnClick;
            this._journalEntryList.ItemDrag += this.JournalEntryList_ItemDrag;
            this._journalEntryList.SelectedIndexChanged += new System.EventHandler(this.JournalEntryList_SelectedIndexChanged);
            this._journalEntryList.DoubleClick += new System.EventHandler(this.JournalEntryList_DoubleClick);
            this._journalEntryList.KeyUp += JournalEntryList_KeyUp;
            // 
            // _closeButton
            // 
            this._closeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this._closeButton.BackColor = System.Drawing.SystemColors.Control;
            this._closeButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._closeButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._closeButton.Location = new System.Drawing.Point(406, 329);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(73, 25);
            this._closeButton.TabIndex = 7;
            this._closeButton.Text = "Close";
            this._closeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._closeButton.UseVisualStyleBackColor = false;
            // 
            // _openButton
            // 
            this._openButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this._openButton.BackColor = System.Drawing.SystemColors.Control;
            this._openButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._openButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._openButton.Location = new System.Drawing.Point(223, 329);
            this._openButton.Name = "_openButton";
            this._openButton.Size = new System.Drawing.Size(73, 25);
            this._openButton.TabIndex = 5;
            this._openButton.Text = "&Open";
            this._openButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._openButton.UseVisualStyleBackColor = false;
            this._openButton.Click += new System.EventHandler(this.OpenButton_Click);
            // 
            // _trialBalanceLabel
            // 
            this._trialBalanceLabel.BackColor = System.Drawing.SystemColors.Control;
            this._trialBalanceLabel.Cursor = System.Windows.Forms.Cursors.Default;
            this._trialBalanceLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._trialBalanceLabel.Location = new System.Drawing.Point(0, 0);
            this._trialBalanceLabel.Name = "_trialBalanceLabel";
            this._trialBalanceLabel.Size = new System.Drawing.Size(74, 14);
            this._trialBalanceLabel.TabIndex = 0;
            this._trialBalanceLabel.Text = "&Trial Balance:";
            // 
            // _trialBalanceCombo
            // 
            this._trialBalanceCombo.DisplayMember = "Display";
            this._trialBalanceCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._trialBalanceCombo.DropDownWidth = 200;
            this._trialBalanceCombo.FormattingEnabled = true;
            this._trialBalanceCombo.IntegralHeight = false;
            this._trialBalanceCombo.Location = new System.Drawing.Point(1, 17);
            this._trialBalanceCombo.MaxDropDownItems = 10;
            this._trialBalanceCombo.Name = "_trialBalanceCombo";
            this._trialBalanceCombo.ShowToolTip = false;
            this._trialBalanceCombo.Size = new System.Drawing.Size(137, 21);
            this._trialBalanceCombo.TabIndex = 1;
            this._trialBalanceCombo.SelectedIndexChanged += new System.EventHandler(this.TrialBalanceCombo_SelectedIndexChanged);
            // 
            // _panelJESummary
            // 
            panelJESummary.Controls.Add(this._journalEntryList);
            panelJESummary.Controls.Add(this._trialBalanceCombo);
            panelJESummary.Controls.Add(journalEntryTypePanel);
            panelJESummary.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            panelJESummary.Controls.Add(this._newButton);
            panelJESummary.Controls.Add(this._trialBalanceLabel);
            panelJESummary.Controls.Add(this._closeButton);
            panelJESummary.Controls.Add(journalEntryTypeLabelGroup);
            panelJESummary.Controls.Add(this._openButton);
            panelJESummary.Controls.Add(this._helpButton);
            panelJESummary.Controls.Add(this._deleteButton);
            panelJESummary.Location = new System.Drawing.Point(12, 9);
            panelJESummary.Name = "_panelJESummary";
            panelJESummary.Size = new System.Drawing.Size(565, 362);
            panelJESummary.TabIndex = 10;
            // 
            // JournalEntrySummaryView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this._closeButton;
            this.ClientSize = new System.Drawing.Size(582, 373);
            this.Controls.Add(panelJESummary);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(3, 19);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(598, 411);
            this.Name = "JournalEntrySummaryView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Journal Entry Summary";
            this.ShowInTaskbar = false;
            this.AcceptButton = this._closeButton;
            this.Load += new System.EventHandler(this.Form_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Form_HelpRequested);
            journalEntryTypeLabelGroup.ResumeLayout(false);
            journalEntryTypePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._journalEntryTypeList)).EndInit();
            panelJESummary.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
