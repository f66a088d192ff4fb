/*
 * A dialog that lists saved trial-balance link formulas from a DataSet, lets the user pick,
 * rename, describe or delete one, and confirm with OK. Every user action is forwarded to the
 * presenter, which reads the dialog's properties back. Setting FormulaListDataSet stores the
 * DataSet in the list view's Tag and fills one row per data row. Selecting a row copies its name
 * and description, and in open mode its formula, into the text boxes. When OK is refused or fails,
 * a flag vetoes the close that follows, and the closing handler clears that flag.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
	public class TBLinkSavedFormulasView : TBLinkSavedFormulasView_Base, ITBLinkSavedFormulasView, IGenericBaseView<TBLinkSavedFormulasPresenter>
	{
		/// <summary>
		/// When true, selecting a row also loads its formula and the loaded name is kept; when
		/// false, the name and description are blanked once the dialog loads.
		/// </summary>
		private bool _openView = false;
		/// <summary>
		/// Form id passed with each text key to Localizer.GetFormText.
		/// </summary>
		private const int _formId = 1500;
		/// <summary>
		/// Set by the OK handler to veto the next close; OnFormClosing resets it, so only one close
		/// is cancelled.
		/// </summary>
		private bool _cancelClosing = false;

		#region UI Generated Code

		public TBLinkSavedFormulasView() : base()
		{

			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
        public System.Windows.Forms.ToolTip ToolTipMain;
        public System.Windows.Forms.TextBox _trialBalanceTextbox;
        public System.Windows.Forms.Button _deleteButton;
        public System.Windows.Forms.TextBox _formulaTextbox;
        public System.Windows.Forms.Button _cancelButton;
        public System.Windows.Forms.Button _okButton;
        public System.Windows.Forms.TextBox _descriptionTextbox;
        public System.Windows.Forms.TextBox _nameTextBox;
        public System.Windows.Forms.ListView _savedFormulasListview;
        public System.Windows.Forms.Label _trialBalanceLabel;
        public System.Windows.Forms.Label _savedFormulasLabel;
        public System.Windows.Forms.Label _formulaLabel;
        public System.Windows.Forms.Label _descriptionLabel;
        public System.Windows.Forms.Label _nameLabel;
        private ColumnHeader nameHeader;
        private ColumnHeader descriptionHeader;
        /// <summary>
        /// The formula and uid columns have width 0, so they stay hidden while their values are
        /// still read back through SubItems 2 and 3.
        /// </summary>
        private ColumnHeader formulaHeader;
        private ColumnHeader uidHeader;
		//Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Panel _panelSavedTBLinkFormula;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TBLinkSavedFormulasView));
			ToolTipMain = new System.Windows.Forms.ToolTip(this.components);
			_trialBalanceTextbox = new System.Windows.Forms.TextBox();
			_deleteButton = new System.Windows.Forms.Button();
			_formulaTextbox = new System.Windows.Forms.TextBox();
			_cancelButton = new System.Windows.Forms.Button();
			_okButton = new System.Windows.Forms.Button();
			_descriptionTextbox = new System.Windows.Forms.TextBox();
			_nameTextBox = new System.Windows.Forms.TextBox();
			_savedFormulasListview = new System.Windows.Forms.ListView();
			nameHeader = new ColumnHeader();
			descriptionHeader = new ColumnHeader();
			formulaHeader = new ColumnHeader();
			uidHeader = new ColumnHeader();
			_trialBalanceLabel = new System.Windows.Forms.Label();
			_savedFormulasLabel = new System.Windows.Forms.Label();
			_formulaLabel = new System.Windows.Forms.Label();
			_descriptionLabel = new System.Windows.Forms.Label();
			_nameLabel = new System.Windows.Forms.Label();
			_panelSavedTBLinkFormula = new System.Windows.Forms.Panel();
			_panelSavedTBLinkFormula.SuspendLayout();
			this.SuspendLayout();
			//
			//_trialBalanceTextbox
			//
			_trialBalanceTextbox.AcceptsReturn = true;
			_trialBalanceTextbox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			_trialBalanceTextbox.BackColor = System.Drawing.Color.White;
			_trialBalanceTextbox.Cursor = System.Windows.Forms.Cursors.IBeam;
			_trialBalanceTextbox.Enabled = false;
			_trialBalanceTextbox.ForeColor = System.Drawing.SystemColors.ControlText;
            _trialBalanceTextbox.Location = new System.Drawing.Point(85, 8);
			_trialBalanceTextbox.MaxLength = 50;
			_trialBalanceTextbox.Name = "_trialBalanceTextbox";
			_trialBalanceTextbox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _trialBalanceTextbox.Size = new System.Drawing.Size(275, 20);
			_trialBalanceTextbox.TabIndex = 11;
			_trialBalanceTextbox.TabStop = false;
			//
			//_deleteButton
			//
			_deleteButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			_deleteButton.BackColor = System.Drawing.SystemColors.Control;
			_deleteButton.Cursor = System.Windows.Forms.Cursors.Default;
			_deleteButton.ForeColor = System.Drawing.SystemColors.ControlText;
            _deleteButton.Location = new System.Drawing.Point(91, 295);
			_deleteButton.Name = "_deleteButton";
			_deleteButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _deleteButton.Size = new System.Drawing.Size(61, 20);
			_deleteButton.TabIndex = 8;
			_deleteButton.Text = "&Delete";
			_deleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			_deleteButton.UseVisualStyleBackColor = false;
			_deleteButton.Click += new System.EventHandler(DeleteButton_Click);
			//
			//_formulaTextbox
			//
			_formulaTextbox.AcceptsReturn = true;
			_formulaTextbox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _formulaTextbox.BackColor = System.Drawing.Color.White;
			_formulaTextbox.Cursor = System.Windows.Forms.Cursors.IBeam;
			_formulaTextbox.ForeColor = System.Drawing.SystemColors.ControlText;
            _formulaTextbox.Location = new System.Drawing.Point(4, 94);
			_formulaTextbox.MaxLength = 0;
			_formulaTextbox.Multiline = true;
			_formulaTextbox.Name = "_formulaTextbox";
			_formulaTextbox.ReadOnly = true;
			_formulaTextbox.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_formulaTextbox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            _formulaTextbox.Size = new System.Drawing.Size(356, 70);
			_formulaTextbox.TabIndex = 5;
			_formulaTextbox.TextChanged += new System.EventHandler(FormulaTextBox_TextChanged);
			//
			//_cancelButton
			//
			_cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			_cancelButton.BackColor = System.Drawing.SystemColors.Control;
			_cancelButton.Cursor = System.Windows.Forms.Cursors.Default;
			_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			_cancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
            _cancelButton.Location = new System.Drawing.Point(248, 295);
			_cancelButton.Name = "_cancelButton";
			_cancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _cancelButton.Size = new System.Drawing.Size(61, 20);
			_cancelButton.TabIndex = 10;
			_cancelButton.Text = "Cancel";
			_cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			_cancelButton.UseVisualStyleBackColor = false;
			//
			//_okButton
			//
			_okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			_okButton.BackColor = System.Drawing.SystemColors.Control;
			_okButton.Cursor = System.Windows.Forms.Cursors.Default;
			_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			_okButton.ForeColor = System.Drawing.SystemColors.ControlText;
            _okButton.Location = new System.Drawing.Point(186, 295);
			_okButton.Name = "_okButton";
			_okButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _okButton.Size = new System.Drawing.Size(61, 20);
			_okButton.TabIndex = 9;
			_okButton.Text = "OK";
			_okButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			_okButton.UseVisualStyleBackColor = false;
			_okButton.Click += new System.EventHandler(OkButton_Click);
			//
			//_descriptionTextbox
			//
			_descriptionTextbox.AcceptsReturn = true;
			_descriptionTextbox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _descriptionTextbox.BackColor = System.Drawing.Color.White;
			_descriptionTextbox.Cursor = System.Windows.Forms.Cursors.IBeam;
			_descriptionTextbox.ForeColor = System.Drawing.SystemColors.ControlText;
            _descriptionTextbox.Location = new System.Drawing.Point(85, 53);
			_descriptionTextbox.MaxLength = 50;
			_descriptionTextbox.Name = "_descriptionTextbox";
			_descriptionTextbox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _descriptionTextbox.Size = new System.Drawing.Size(275, 20);
			_descriptionTextbox.TabIndex = 3;
			_descriptionTextbox.TextChanged += new System.EventHandler(FormulaDescription_TextChanged);
			//
			//_nameTextBox
			//
			_nameTextBox.AcceptsReturn = true;
			_nameTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _nameTextBox.BackColor = System.Drawing.Color.White;
			_nameTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
			_nameTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
            _nameTextBox.Location = new System.Drawing.Point(85, 31);
			_nameTextBox.MaxLength = 50;
			_nameTextBox.Name = "_nameTextBox";
			_nameTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _nameTextBox.Size = new System.Drawing.Size(275, 20);
			_nameTextBox.TabIndex = 1;
			_nameTextBox.TextChanged += new System.EventHandler(FormulaName_TextChanged);
			//
			//_savedFormulasListview
			//
			_savedFormulasListview.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _savedFormulasListview.BackColor = System.Drawing.Color.White;
			_savedFormulasListview.Columns.AddRange(new ColumnHeader[] {
			nameHeader,
			descriptionHeader,
			formulaHeader,
			uidHeader});
			_savedFormulasListview.ForeColor = System.Drawing.SystemColors.ControlText;
			_savedFormulasListview.FullRowSelect = true;
			_savedFormulasListview.HideSelection = false;
            _savedFormulasListview.Location = new System.Drawing.Point(4, 182);
			_savedFormulasListview.MultiSelect = false;
			_savedFormulasListview.Name = "_savedFormulasListview";
            _savedFormulasListview.Size = new System.Drawing.Size(356, 109);
			_savedFormulasListview.TabIndex = 7;
			_savedFormulasListview.UseCompatibleStateImageBehavior = false;
			_savedFormulasListview.SelectedIndexChanged += new System.EventHandler(FormulaListView_SelectedIndexChanged);
			//
			//nameHeader
			//
			nameHeader.Text = "Name";
			//
			//descriptionHeader
			//
			descriptionHeader.Text = "Description";
			//
			//formulaHeader
			//
			formulaHeader.Text = "Formula";
			formulaHeader.Width = 0;
			//
			//uidHeader
			//
			uidHeader.Text = "Uid";
			uidHeader.Width = 0;
			//
			//_trialBalanceLabel
			//
			_trialBalanceLabel.BackColor = System.Drawing.SystemColors.Control;
			_trialBalanceLabel.Cursor = System.Windows.Forms.Cursors.Default;
			_trialBalanceLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            _trialBalanceLabel.Location = new System.Drawing.Point(4, 9);
			_trialBalanceLabel.Name = "_trialBalanceLabel";
			_trialBalanceLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _trialBalanceLabel.Size = new System.Drawing.Size(100, 19);
			_trialBalanceLabel.TabIndex = 12;
			_trialBalanceLabel.Text = "Trial Balance:";
			//
			//_savedFormulasLabel
			//
			_savedFormulasLabel.BackColor = System.Drawing.SystemColors.Control;
			_savedFormulasLabel.Cursor = System.Windows.Forms.Cursors.Default;
			_savedFormulasLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            _savedFormulasLabel.Location = new System.Drawing.Point(4, 166);
			_savedFormulasLabel.Name = "_savedFormulasLabel";
			_savedFormulasLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _savedFormulasLabel.Size = new System.Drawing.Size(89, 19);
			_savedFormulasLabel.TabIndex = 6;
			_savedFormulasLabel.Text = "&Saved formulas:";
			//
			//_formulaLabel
			//
			_formulaLabel.BackColor = System.Drawing.SystemColors.Control;
			_formulaLabel.Cursor = System.Windows.Forms.Cursors.Default;
			_formulaLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            _formulaLabel.Location = new System.Drawing.Point(4, 76);
			_formulaLabel.Name = "_formulaLabel";
			_formulaLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _formulaLabel.Size = new System.Drawing.Size(61, 19);
			_formulaLabel.TabIndex = 4;
			_formulaLabel.Text = "&Formula:";
			//
			//_descriptionLabel
			//
			_descriptionLabel.BackColor = System.Drawing.SystemColors.Control;
			_descriptionLabel.Cursor = System.Windows.Forms.Cursors.Default;
			_descriptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            _descriptionLabel.Location = new System.Drawing.Point(4, 52);
			_descriptionLabel.Name = "_descriptionLabel";
			_descriptionLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _descriptionLabel.Size = new System.Drawing.Size(75, 19);
			_descriptionLabel.TabIndex = 2;
			_descriptionLabel.Text = "D&escription:";
			//
			//_nameLabel
			//
			_nameLabel.BackColor = System.Drawing.SystemColors.Control;
			_nameLabel.Cursor = System.Windows.Forms.Cursors.Default;
			_nameLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            _nameLabel.Location = new System.Drawing.Point(4, 31);
			_nameLabel.Name = "_nameLabel";
			_nameLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _nameLabel.Size = new System.Drawing.Size(61, 19);
			_nameLabel.TabIndex = 0;
			_nameLabel.Text = "&Name:";
			//
			//_panelSavedTBLinkFormula
			//
			_panelSavedTBLinkFormula.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			_panelSavedTBLinkFormula.Controls.Add(_savedFormulasListview);
			_panelSavedTBLinkFormula.Controls.Add(_trialBalanceTextbox);
			_panelSavedTBLinkFormula.Controls.Add(_trialBalanceLabel);
			_panelSavedTBLinkFormula.Controls.Add(_nameLabel);
			_panelSavedTBLinkFormula.Controls.Add(_deleteButton);
			_panelSavedTBLinkFormula.Controls.Add(_descriptionLabel);
			_panelSavedTBLinkFormula.Controls.Add(_formulaTextbox);
			_panelSavedTBLinkFormula.Controls.Add(_formulaLabel);
			_panelSavedTBLinkFormula.Controls.Add(_cancelButton);
			_panelSavedTBLinkFormula.Controls.Add(_savedFormulasLabel);
			_panelSavedTBLinkFormula.Controls.Add(_okButton);
			_panelSavedTBLinkFormula.Controls.Add(_descriptionTextbox);
			_panelSavedTBLinkFormula.Controls.Add(_nameTextBox);
			_panelSavedTBLinkFormula.Location = new System.Drawing.Point(0, 2);
			_panelSavedTBLinkFormula.Name = "_panelSavedTBLinkFormula";
            _panelSavedTBLinkFormula.Size = new System.Drawing.Size(367, 319);
			_panelSavedTBLinkFormula.TabIndex = 13;
			//
			//TBLinkSavedFormulasView
			//
			this.AcceptButton = _okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = _cancelButton;
            this.ClientSize = new System.Drawing.Size(364, 323);
			this.Controls.Add(_panelSavedTBLinkFormula);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(4, 23);
			this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(380, 361);
			this.Name = "TBLinkSavedFormulasView";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Saved TB Link Formulas";
			this.TopMost = true;
			this.Load += new System.EventHandler(Form_Load);
			this.FormClosing += OnFormClosing;
			_panelSavedTBLinkFormula.ResumeLayout(false);
			_panelSavedTBLinkFormula.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		#region Properties
		/// <summary>
		/// Null unless the form's Owner is a TBLinkInsertView, which OwnerLinkFormula requires.
		/// </summary>
		private TBLinkInsertView InsertView { get { return Owner as TBLinkInsertView; } }
		public string OwnerLinkFormula
		{
			get { return InsertView.TbLinkFormula; }
			set { InsertView.TbLinkFormula = value; }
		}
		public string TrialBalanceName
		{
			get { return _trialBalanceTextbox.Text; }
			set { _trialBalanceTextbox.Text = value; }
		}
		public string FormulaName
		{
			// Trimmed on read but stored raw on write, so the presenter never sees leading or
			// trailing spaces.
			get { return _nameTextBox.Text.Trim(); }
			set { _nameTextBox.Text = value; }
		}
		public string FormulaDescription
		{
			get { return _descriptionTextbox.Text.Trim(); }
			set { _descriptionTextbox.Text = value; }
		}
		public string Formula
		{
			get { return _formulaTextbox.Text.Trim(); }
			set { _formulaTextbox.Text = value; }
		}
		public bool OpenView { set { this._openView = value; } }
	    private ListViewItem SelectedItem
	    {
	        get {
                // MultiSelect is false, so at most one item is selected; null when there is none.
                return _savedFormulasListview.SelectedItems.Count > 0 ? _savedFormulasListview.SelectedItems[0] : null;
            }
	    }
	    public string OldFormulaName
	    {
	        // This and the next three properties read the selected row and return an empty string
	        // with no selection; SubItems 1 to 3 follow the column order description, formula,
	        // uid.
	        get { return  SelectedItem == null ? string.Empty : SelectedItem.Text; }
	    }
        public string OldFormulaDescription
	    {
            get { return  SelectedItem == null ? string.Empty : SelectedItem.SubItems[1].Text; }
	    }
	    public string SelectedFormula
	    {
            get { return SelectedItem == null ? string.Empty : SelectedItem.SubItems[2].Text; }
	    }
	    public string FormulaUid
	    {
            get { return SelectedItem == null ? string.Empty : SelectedItem.SubItems[3].Text; }
	    }
		public DataSet FormulaListDataSet
		{
			set
			{
				// The DataSet lives in the list view's Tag, and each assignment rebuilds the rows.
				this._savedFormulasListview.Tag = value;
				PopulateFormulasList();
			}
			private get { return this._savedFormulasListview.Tag as DataSet; }
		}
		#endregion Properties
		#region Methods
		public bool RemoveSelectedItem()
		{
		    // Removes only the list view item, not the row in the stored DataSet; returns false
		    // when nothing is selected.
		    if (SelectedItem == null) return false;

		    _savedFormulasListview.Items.RemoveAt(SelectedItem.Index);
	        return true;
		}
        #endregion Methods
        #region Events

	    private void Form_Load(System.Object sender, System.EventArgs e)
	    {
	        try {
	            LoadLocale();
	            Icon = GlobalResources.MainIcon;
                // Selecting the first row fills the text boxes through SelectedIndexChanged before
                // the layout call. Outside open mode, the layout call then blanks the name and
                // description again.
                if (_savedFormulasListview.Items.Count > 0)
                {
                   _savedFormulasListview.Items[0].Selected = true;
                }
	            FormulaListView_InitializeLayout();
	        }
	        catch (Exception ex) {
	            ApplicationExceptionHandling.ManageException(this, ex);
	        }
	    }

		private void OkButton_Click(System.Object eventSender, System.EventArgs eventArgs)
	    {
            try
            {
				try
				{
					// The OK button's DialogResult closes the form after this click, so setting
					// the flag here is what keeps the dialog open.
					if (this._presenter.HandleClick_Ok() == DialogResult.No)
					{
						_cancelClosing = true;
					}
				}
				catch (ErrorMessageException ex)
				{
					ex.DisplayErrorMessage();
					_cancelClosing = true;
				}
				// After a refusal, focus returns to the OK button.
				if (_cancelClosing) (eventSender as Button).Focus();
            }
            catch (Exception e)
            {
                ApplicationExceptionHandling.ManageException(this, e);
            }
		}

		public bool FormulaInfoModified()
		{
			using (new FunctionTimer())
			{
				// Case-insensitive comparison of the selected row with the trimmed text boxes. Old
				// "Sales" against typed "SALES " gives false. With no selection the old values are
				// empty, so any non-blank entry counts as modified.
				return
				OldFormulaName.ToUpper().CompareTo(FormulaName.ToUpper()) != 0
				|| OldFormulaDescription.ToUpper().CompareTo(FormulaDescription.ToUpper()) != 0;
			}
		}

		private void DeleteButton_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			try
			{
				using (new FunctionTimer())
				{
					_presenter.HandleClick_Delete();
				}
			}
			catch (Exception e)
			{
				ApplicationExceptionHandling.ManageException(this, e);
			}
		}

		private void PopulateFormulasList()
		{
			using (new FunctionTimer())
			{
				DataSet dsData = FormulaListDataSet;
				_savedFormulasListview.Items.Clear();
				// Reads the first table's Name, Description, Formula and Uid columns in the same
				// order as the list columns; a DBNull description becomes empty text.
				foreach (DataRow row in dsData.Tables[0].Rows)
				{
					ListViewItem li = _savedFormulasListview.Items.Add(Convert.ToString(row["Name"]));
					li.SubItems.Add(Convert.IsDBNull(row["Description"]) ? string.Empty : row["Description"].ToString());
					li.SubItems.Add(Convert.ToString(row["Formula"]));
					li.SubItems.Add(Convert.ToString(row["Uid"]));
				}
			}
		}

		private void FormulaListView_InitializeLayout()
		{
			using (new FunctionTimer())
			{
				_savedFormulasListview.View = View.Details;
				// Splits the visible width 2:5 and 3:5 using integer division; a width of 356
				// gives 142 and 213, and the hidden columns keep width 0.
				_savedFormulasListview.Columns[0].Width = _savedFormulasListview.Width * 2 / 5;
				_savedFormulasListview.Columns[1].Width = _savedFormulasListview.Width * 3 / 5;

				if (_openView)
				{
					// Places the caret after the loaded name.
					_nameTextBox.SelectionStart = _nameTextBox.TextLength;
				}
				else
				{
					FormulaName = string.Empty;
					FormulaDescription = string.Empty;
				}
			}
		}

		private void LoadLocale()
		{
			using (new FunctionTimer())
			{
				// Replaces the designer's default captions with texts looked up by form id and
				// key.
				Text = Localizer.GetFormText(_formId, 1235);
				_trialBalanceLabel.Text = Localizer.GetFormText(_formId, 1240);
				_nameLabel.Text = Localizer.GetFormText(_formId, 1245);
				_descriptionLabel.Text = Localizer.GetFormText(_formId, 1250);
				_formulaLabel.Text = Localizer.GetFormText(_formId, 1255);
				_savedFormulasLabel.Text = Localizer.GetFormText(_formId, 1260);
				_deleteButton.Text = Localizer.GetFormText(_formId, 1265);
				_okButton.Text = Localizer.GetFormText(_formId, 1270);
				_cancelButton.Text = Localizer.GetFormText(_formId, 1275);
			}
		}

		private void FormulaTextBox_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			try
			{
				_presenter.HandleChange_FormulaText();
			}
			catch (Exception e)
			{
				ApplicationExceptionHandling.ManageException(this, e);
			}
		}

		private void FormulaDescription_TextChanged(System.Object sender, System.EventArgs e)
		{
			try
			{
				_presenter.HandleChange_FormulaDescription();
			}
			catch (Exception ex)
			{
				ApplicationExceptionHandling.ManageException(this, ex);
			}
		}

		private void FormulaName_TextChanged(System.Object sender, System.EventArgs e)
		{
			try
			{
				this._presenter.HandleChange_FormulaName();
			}
			catch (Exception ex)
			{
				ApplicationExceptionHandling.ManageException(this, ex);
			}
		}

		public void OkButton_EnableState()
		{
			try
			{
				// OK is enabled only when the formula text is not blank after trimming.
				this._okButton.Enabled = this._formulaTextbox.Text.Trim().Length > 0;
			}
			catch (Exception ex)
			{
				ApplicationExceptionHandling.ManageException(this, ex);
			}
		}

		public void DeleteButton_EnableState()
		{
			try
			{
				// Delete depends only on the list having rows, not on a selection.
				this._deleteButton.Enabled = this._savedFormulasListview.Items.Count > 0;
			}
			catch (Exception ex)
			{
				ApplicationExceptionHandling.ManageException(this, ex);
			}
		}

		private void FormulaListView_SelectedIndexChanged(System.Object sender, System.EventArgs e)
	    {
	        try {
	            // Setting these boxes raises their TextChanged handlers, so the presenter hears
	            // about the name and description changes before HandleChange_SelectedFormula.
	            FormulaName = OldFormulaName;
	            FormulaDescription = OldFormulaDescription;
	            if (_openView) {
	                Formula = SelectedFormula;
	            }
	            _presenter.HandleChange_SelectedFormula();
	        }
	        catch (Exception ex) {
	            ApplicationExceptionHandling.ManageException(this, ex);
	        }
	    }

		private void OnFormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (_cancelClosing)
			{
				// Cancels this close and clears the flag, so the next close goes ahead.
				e.Cancel = _cancelClosing;
				_cancelClosing = false;
			}
		}

		#endregion Events
    }
}
