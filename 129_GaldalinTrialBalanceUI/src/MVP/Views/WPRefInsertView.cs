/*
 * Shows a dialog listing workpapers, each as an index and a name, so the user can pick one, then
 * passes Insert or Close to the WPRefInsertPresenter held in _presenter. The presenter fills the
 * list through PopulateListView and reads the choice through WorkpaperIndex or the Workpapers*
 * accessors. Clicking a column header sorts through a shared ListViewColumnSorter. Typing in the
 * list jumps to the first row whose index starts with the typed prefix. Row highlighting is
 * painted by hand with BackColor on top of normal selection.
 */
using System;
using System.Collections;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
	public class WPRefInsertView : InsertWPRefView_Base, IWPRefInsertView, IGenericBaseView<WPRefInsertPresenter>
	{
		private string[] visualControls = new string[] {"components", "ToolTipMain", "ListView1", "cmdHelp", "cmdInsert", "cmdCancel", "Label1"};

		/// <summary>
		/// Insert is the AcceptButton with DialogResult OK and Close is the CancelButton with
		/// DialogResult Cancel, so Enter and Escape reach them. The list is anchored on all four
		/// sides so it resizes with the form, while the buttons stay at the bottom right.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WPRefInsertView));
			this.ToolTipMain = new System.Windows.Forms.ToolTip(this.components);
			this._helpButton = new System.Windows.Forms.Button();
			this._insertButton = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this._selectWorkpaperLabel = new System.Windows.Forms.Label();
			this._selectWorkpaperListView = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			this._helpButton.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this._helpButton.BackColor = System.Drawing.SystemColors.Control;
			this._helpButton.Cursor = System.Windows.Forms.Cursors.Default;
			this._helpButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this._helpButton.Location = new System.Drawing.Point(237, 288);
			this._helpButton.Name = "_helpButton";
			this._helpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._helpButton.Size = new System.Drawing.Size(72, 25);
			this._helpButton.TabIndex = 3;
			this._helpButton.Text = "&Help";
			this._helpButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._helpButton.UseVisualStyleBackColor = false;
			this._helpButton.Click += new System.EventHandler(this.HelpButton_Click);
			this._insertButton.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this._insertButton.BackColor = System.Drawing.SystemColors.Control;
			this._insertButton.Cursor = System.Windows.Forms.Cursors.Default;
			this._insertButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._insertButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this._insertButton.Location = new System.Drawing.Point(80, 288);
			this._insertButton.Name = "_insertButton";
			this._insertButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._insertButton.Size = new System.Drawing.Size(72, 25);
			this._insertButton.TabIndex = 1;
			this._insertButton.Text = "&Insert";
			this._insertButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._insertButton.UseVisualStyleBackColor = false;
			this._insertButton.Click += new System.EventHandler(this.InsertButton_Click);
			this._cancelButton.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this._cancelButton.BackColor = System.Drawing.SystemColors.Control;
			this._cancelButton.Cursor = System.Windows.Forms.Cursors.Default;
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this._cancelButton.Location = new System.Drawing.Point(159, 288);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._cancelButton.Size = new System.Drawing.Size(72, 25);
			this._cancelButton.TabIndex = 2;
			this._cancelButton.Text = "&Close";
			this._cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._cancelButton.UseVisualStyleBackColor = false;
			this._cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
			this._selectWorkpaperLabel.BackColor = System.Drawing.SystemColors.Control;
			this._selectWorkpaperLabel.Cursor = System.Windows.Forms.Cursors.Default;
			this._selectWorkpaperLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this._selectWorkpaperLabel.Location = new System.Drawing.Point(5, 2);
			this._selectWorkpaperLabel.Name = "_selectWorkpaperLabel";
			this._selectWorkpaperLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._selectWorkpaperLabel.Size = new System.Drawing.Size(111, 19);
			this._selectWorkpaperLabel.TabIndex = 4;
			this._selectWorkpaperLabel.Text = "Select workpaper:";
			this._selectWorkpaperListView.Anchor = (System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
			this._selectWorkpaperListView.FullRowSelect = true;
			this._selectWorkpaperListView.GridLines = true;
			this._selectWorkpaperListView.Location = new System.Drawing.Point(4, 26);
			this._selectWorkpaperListView.MultiSelect = false;
			this._selectWorkpaperListView.Name = "_selectWorkpaperListView";
			this._selectWorkpaperListView.Size = new System.Drawing.Size(308, 259);
			this._selectWorkpaperListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this._selectWorkpaperListView.TabIndex = 0;
			this._selectWorkpaperListView.UseCompatibleStateImageBehavior = false;
			this._selectWorkpaperListView.View = System.Windows.Forms.View.Details;
			this._selectWorkpaperListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListView1_ColumnClick);
			this._selectWorkpaperListView.SelectedIndexChanged += new System.EventHandler(this.ListView1_SelectedIndexChanged);
			this._selectWorkpaperListView.DoubleClick += new System.EventHandler(this.ListView1_DoubleClick);
			this._selectWorkpaperListView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ListView1_KeyPress);
			this._selectWorkpaperListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ListView1_MouseClick);
			this.AcceptButton = this._insertButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this._cancelButton;
			this.ClientSize = new System.Drawing.Size(315, 319);
			this.Controls.Add(this._selectWorkpaperListView);
			this.Controls.Add(this._helpButton);
			this.Controls.Add(this._insertButton);
			this.Controls.Add(this._cancelButton);
			this.Controls.Add(this._selectWorkpaperLabel);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(4, 23);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(331, 357);
			this.Name = "WPRefInsertView";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text = "Insert Workpaper Reference";
			this.Load += new System.EventHandler(this.InsertWPRefView_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.HelpButton_HelpRequested);
			this.ResumeLayout(false);
		}

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTipMain;
		private System.Windows.Forms.Button _helpButton;
		private System.Windows.Forms.Button _insertButton;
		private System.Windows.Forms.Button _cancelButton;
		private System.Windows.Forms.ListView _selectWorkpaperListView;
		private System.Windows.Forms.Label _selectWorkpaperLabel;

		/// <summary>
		/// Key passed to Localizer with each text id in LoadLocale.
		/// </summary>
		private const int FormId = 3400;
		private readonly Galdalin.TrialBalance.UI.Helpers.ListViewColumnSorter _columnSorter;
		/// <summary>
		/// A zero OA date marks "no key pressed yet" for the type-ahead timing in
		/// ListView1_KeyPress.
		/// </summary>
		private DateTime _previousKeyPress = DateTime.FromOADate(0E0d);
		/// <summary>
		/// Prefix typed so far for type-ahead search in the list.
		/// </summary>
		private string _index = string.Empty;
		public WPRefInsertView() : base()
		{
			//This call is required by the Windows Form Designer.
			this.InitializeComponent();

			//Add any initialization after the InitializeComponent() call
			_columnSorter = new Galdalin.TrialBalance.UI.Helpers.ListViewColumnSorter(false);
			// Both calls below touch controls, so they must follow InitializeComponent;
			// _columnSorter must also exist before InitializeListView assigns it.
			LoadLocale();
			InitializeListView();
		}

		public string WorkpaperIndex
		{
			get
			{
				// Falls back to row 0 when nothing is selected, because
				// WorkpapersGetIndexOfSelectedRow starts at 0.
				return WorkpapersGetItemText(WorkpapersGetIndexOfSelectedRow());
			}
		}

		public System.Windows.Forms.IWin32Window Window
		{
			get
			{
				return this;
			}
		}

		private void LoadLocale()
		{
			try
			{
				// Any lookup failure is traced and swallowed, so the designer texts stay in place.
				Text = Localizer.GetFormText(FormId, 2140);
				_selectWorkpaperLabel.Text = Localizer.GetFormText(FormId, 2145);
				_insertButton.Text = Localizer.GetFormText(FormId, 2150);
				_cancelButton.Text = Localizer.GetFormText(FormId, 2155);
				_helpButton.Text = Localizer.GetFormText(FormId, 2160);
			}
			catch (System.Exception exc)
			{
				CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
			}
		}

		/// <summary>
		/// Method to populate the listview with WP from the sorted dictionary
		/// </summary>
		/// <param name="sortedDict">lExisting list of Existing WP</param>
		/// <remarks></remarks>
		public void PopulateListView(System.Linq.IOrderedEnumerable<System.Collections.DictionaryEntry> sortedDict)
		{
			//populate the listview
			_selectWorkpaperListView.Items.Clear();
			// Entries with a null or empty key are skipped by WorkpapersAddItem, so the item count
			// can be lower than the number of entries.
			foreach (DictionaryEntry entry in sortedDict)
			{
				WorkpapersAddItem(entry);
			}
			//throw error message for No workpapers in db
			if (_selectWorkpaperListView.Items.Count == 0)
			{
				// Raised only when no usable entry was added; it propagates to whoever called
				// PopulateListView.
				throw new Galdalin.TrialBalance.Infrastructure.ErrorMessageException(Galdalin.TrialBalance.Infrastructure.MessageId.WPRFNORecordsFound, Microsoft.VisualBasic.MsgBoxStyle.Critical);
			}
		}

		private void InitializeListView()
		{
			// The sorter is set before any items are added, so later additions and Sort calls use
			// it.
			_selectWorkpaperListView.ListViewItemSorter = _columnSorter;

			if (_selectWorkpaperListView.Columns.Count > 0)
			{
				_selectWorkpaperListView.Columns.Clear();
			}
			if (WorkpapersItemsCount > 0)
			{
				_selectWorkpaperListView.Items.Clear();
			}
			//Setting view column values
			//1st columns ---> index
			//2nd column ----> heading
			_selectWorkpaperListView.Columns.Add("Index", _selectWorkpaperListView.Width / 4);
			// The index column takes a quarter of the width and the name column the rest; at the
			// designer width of 308 that gives 77 and 231.
			_selectWorkpaperListView.Columns.Add("Name", _selectWorkpaperListView.Width * 3 / 4);
			_selectWorkpaperListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			_selectWorkpaperListView.Sort();
		}

		public int WorkpapersItemsCount
		{
			get
			{
				return _selectWorkpaperListView.Items.Count;
			}
		}

		public void WorkpapersSelectFirstItem()
		{
			if (WorkpapersItemsCount > 0)
			{
				_selectWorkpaperListView.Focus();
				// The manual highlight makes row 0 look selected; ListView1_SelectedIndexChanged
				// and ListView1_MouseClick later reset it.
				_selectWorkpaperListView.Items[0].BackColor = System.Drawing.Color.LightGray;
				_selectWorkpaperListView.Select();
				WorkpapersSelectItem(0);
			}
		}

		public bool WorkpapersIsItemSelected(int index)
		{
			return _selectWorkpaperListView.Items[index].Selected;
		}

		public void WorkpapersSelectItem(int index)
		{
			_selectWorkpaperListView.Items[index].Selected = true;
		}

		public string WorkpapersGetItemText(int index)
		{
			return _selectWorkpaperListView.Items[index].Text;
		}

		public string WorkpapersGetSelectedItemText()
		{
			string sltText = string.Empty;
			if (_selectWorkpaperListView.SelectedItems.Count > 0)
			{
				// Returns the value of the selected item's 1st column
				sltText = _selectWorkpaperListView.SelectedItems[0].Text;
			}
			return sltText;
		}

		public int WorkpapersGetIndexOfSelectedRow()
		{
			int index = 0;
			// Returns the first selected row; MultiSelect is false, so there is at most one.
			for (int i = 0; i <= WorkpapersItemsCount - 1; i++)
			{
				if (_selectWorkpaperListView.Items[i].Selected)
				{
					index = i;
					break;
				}
			}
			return index;
		}

		public void WorkpapersAddItem(DictionaryEntry entry)
		{
			// add the wpref entry in the select WP listview
			if (((entry.Key != null) && (entry.Key.ToString() != string.Empty)))
			{
				System.Windows.Forms.ListViewItem tmpEntry = _selectWorkpaperListView.Items.Add(entry.Key.ToString());
				// The value becomes the second column, the name.
				tmpEntry.SubItems.Add(entry.Value.ToString());
			}
		}

		private void CancelButton_Click(object eventSender, System.EventArgs eventArgs)
		{
			// The presenter is told about the close with this window's handle before the form
			// closes.
			_presenter.HandleClose(Handle);
			Close();
		}

		private void HelpButton_Click(object eventSender, System.EventArgs eventArgs)
		{
			// The Help button and F1 (HelpRequested) open the same help topic.
			CommonLibrary.HTML5Help.Html5Help.GetHelpTopic(CommonLibrary.HTML5Help.Html5Help.GetMainHelpPath, 223);
		}

		private void HelpButton_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			CommonLibrary.HTML5Help.Html5Help.GetHelpTopic(CommonLibrary.HTML5Help.Html5Help.GetMainHelpPath, 223);
		}

		private void InsertButton_Click(object eventSender, System.EventArgs eventArgs)
		{
			try
			{
				// Errors are traced and shown to the user, and the dialog stays open.
				_presenter.HandleInsert();
			}
			catch (System.Exception exc)
			{
				CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
				CommonLibrary.AppMessageBox.ShowError(CommonLibrary.Reflector.GetFunctionName(true), exc);
			}
		}

		private void InsertWPRefView_Load(object sender, System.EventArgs e)
		{
			try
			{
                // Any failure while setting up the window is traced, shown, and closes the dialog.
                GlobalFunctions.SetTopMostWindow(Handle.ToInt32(), true);
				CenterToScreen();
				_selectWorkpaperListView.Focus();
                Icon = CommonLibrary.CommonUI.GlobalResources.MainIcon;
			}
			catch (System.Exception exc)
			{
				CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
				CommonLibrary.AppMessageBox.ShowError(CommonLibrary.Reflector.GetFunctionName(true), exc);
                Close();
			}
		}

		private void ListView1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			System.Windows.Forms.ListView lvSender = sender as System.Windows.Forms.ListView;
			for (int i = 0; i <= lvSender.Items.Count - 1; i++)
			{
				// Paints only the row under the click point light gray and resets every other row
				// to the window colour.
				lvSender.Items[i].BackColor = lvSender.Items[i].Bounds.Contains(e.Location) ? System.Drawing.Color.LightGray : System.Drawing.SystemColors.Window;
			}
		}

		private void ListView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			for (int i = 0; i <= WorkpapersItemsCount - 1; i++)
			{
				_selectWorkpaperListView.Items[i].BackColor = System.Drawing.Color.White;
			}
		}

		private void ListView1_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-click inserts directly, with the same error handling used by the Insert
			// button.
			try
			{
				_presenter.HandleInsert();
			}
			catch (System.Exception exc)
			{
				CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
				CommonLibrary.AppMessageBox.ShowError(CommonLibrary.Reflector.GetFunctionName(true), exc);
			}
		}

		private void ListView1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Builds a type-ahead prefix. For example, typing A then B within two seconds gives
			// "AB" and selects the first row whose trimmed index starts with "AB". Typing C three
			// seconds later restarts the prefix as "C".
			_index = _index + Strings.Chr(e.KeyChar).ToString();
			//Exit sub if user press the space key
			if (_index.Trim() == string.Empty)
				return;
			//Initializing date time variable 'previousTime' if its not set and calculates
			//the diffrence between first key press and last key press
			if (!(_previousKeyPress.ToOADate() == 0.0d))
			{
				//Setting search key to 'index' if time duration is more than 2 seconds
				int secondsDiff = (int) DateAndTime.DateDiff("s", _previousKeyPress, DateTime.Now, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1);
				// On the first key press the timing check is skipped because the stored time is
				// still zero.
				_previousKeyPress = DateTime.Now;
				if (secondsDiff > 2)
				{
					_index = Strings.Chr(e.KeyChar).ToString();
				}
			}
			//Setting the current time to 'previousTime'
			_previousKeyPress = DateTime.FromOADate(DateTime.Now.ToOADate());
			//searching the Key in listview
			for (int i = 0; i <= WorkpapersItemsCount - 1; i++)
			{
				// Rows are scanned in their current display order, so the match depends on the
				// active sort.
				int hold = Strings.Left(WorkpapersGetItemText(i).Trim(), _index.Length) == _index.Trim() ? i : -1;
				if (hold > -1)
				{
					WorkpapersSelectItem(i);
					break;
				}
			}
		}

		private void ListView1_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			string seltedItem = string.Empty;
			// The current selection is remembered by its index text so it can be found again after
			// the sort moves rows.
			System.Windows.Forms.ListView listView = (System.Windows.Forms.ListView) sender;
			if (listView.SelectedItems.Count > 0)
			{
				seltedItem = listView.SelectedItems[0].Text;
			}
			// Determine if clicked column is already the column that is being sorted.
			if (e.Column == _columnSorter.SortColumn)
			{
				// Reverse the current sort direction for this column.
				_columnSorter.Order = _columnSorter.Order == System.Windows.Forms.SortOrder.Ascending ? System.Windows.Forms.SortOrder.Descending : System.Windows.Forms.SortOrder.Ascending;
			}
			else
			{
				// Set the column number that is to be sorted; default to ascending.
				_columnSorter.SortColumn = e.Column;
				// Clicking a new column always starts in ascending order; clicking the same column
				// again flips the order.
				_columnSorter.Order = System.Windows.Forms.SortOrder.Ascending;
			}
			// Perform the sort with these new sort options.
			listView.Sort();
			if (seltedItem != string.Empty)
			{
				// FindItemWithText matches the whole index text in the first column only, so the
				// same row is reselected.
				listView.FindItemWithText(seltedItem, false, 0, false).Selected = true;
			}
		}


		void IWPRefInsertView.Close()
		{
			// Sends the interface's Close to Form.Close.
			Close();
		}
	}
}
