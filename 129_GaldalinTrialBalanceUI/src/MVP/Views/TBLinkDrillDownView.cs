/*
 * A modal Windows Forms dialog that shows a read-only formula text above a five-column grid of
 * rows supplied as a DataTable. Assigning TBLinkDrillDownDataSource binds the table and then
 * restyles its subtotal and total rows. Resizing the form spreads the grid's width across the
 * columns in fixed ratios. On load, localized captions and the icon are applied. The Help button
 * and F1 open the same help topic.
 */
#region Imports

using System;
using System.ComponentModel;
using PostSharp.Aspects;
using Galdalin.TrialBalance.UI.MVP.Aspects;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Font = System.Drawing.Font;

#endregion


namespace Galdalin.TrialBalance.UI.MVP.Views
{
	public class TBLinkDrillDownView : TBLinkDrillDownView_Base, ITBLinkDrillDownView
	{
        private int _hwndHelp = 0;
        /// <summary>
        /// Form id under which Localizer looks up every caption in LoadLocale.
        /// </summary>
        private const int _formId = 1100;

        string[] visualControls = new string[] { "components", "ToolTipMain", "DataTable1", "Picture2", "Picture1", "cmd_Close", "cmd_Help", "txtFormula", "Label1", "lblFormula" };
		public System.Windows.Forms.ToolTip _toolTipMain;
		public Infragistics.Win.UltraWinGrid.UltraGrid _grid;
		public System.Windows.Forms.Button _closeButton;
		public System.Windows.Forms.Button _helpButton;
		public System.Windows.Forms.TextBox _formulaText;
		public System.Windows.Forms.Label _informationLabel;
		public System.Windows.Forms.Label _formulaLabel;
		
		private Infragistics.Win.UltraWinDataSource.UltraDataSource ultraDataSource1;
		private System.ComponentModel.IContainer components;

        [Exception]
        public DataTable TBLinkDrillDownDataSource
        {
            set
            {
                // This replaces the designer's ultraDataSource1 binding. Formatting has to follow
                // it, because it walks the rows that were just bound.
                _grid.DataSource = value;
                FormatTotalSubtotal();
            }
        }

        [Exception]
        private void FormatTotalSubtotal()
        {
            // The loop assumes at least five cells per row. Only a first cell that reads exactly
            // "Subtotal : " or "Total : ", trailing space included, gets the grey background and
            // bold italic right-aligned label.
            for (int i = 0; i <= _grid.Rows.Count - 1; i++)
            {
                // Amount, the fifth column, is right-aligned on every row, not just on totals.
                _grid.Rows[i].Cells[4].Appearance.TextHAlign = Infragistics.Win.HAlign.Right;

                if (_grid.Rows[i].Cells[0].Value.ToString() == "Subtotal : " || _grid.Rows[i].Cells[0].Value.ToString() == "Total : ")
                {
                    _grid.Rows[i].Appearance.BackColor = System.Drawing.Color.FromArgb(169, 169, 169);
                    _grid.Rows[i].Cells[0].Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
                    _grid.Rows[i].Cells[0].Appearance.FontData.Italic = Infragistics.Win.DefaultableBoolean.True;
                    _grid.Rows[i].Cells[0].Appearance.TextHAlign = Infragistics.Win.HAlign.Right;
                }
            }
        }

        [Exception]
	    public string TBLinkText
		{
			get
			{
				return _formulaText.Text;
			}
			set
			{
                _formulaText.Text = value;
			}
		}

        [Exception]
        public string FormTitle
		{
			get
			{
				return Text;
			}
			set
			{
				Text = value;
			}
		}

		#region Windows Form Designer generated code

        [Exception]
		public TBLinkDrillDownView()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

        [Exception]
		void Form_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
            LaunchHelp();
		}

        [Exception]
		void Help_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // The same help path and topic 269 as LaunchHelp, so the button and F1 behave
            // identically.
            Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, 269);
        }

        [Exception]
        private void LaunchHelp()
        {
            Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, 269);
        }

        [Exception]
        private void DrillDown_SizeChanged(object sender, EventArgs e)
        {
            // Widths are fractions of the grid width in ninths. For example, a 540-pixel grid
            // gives 150, 120, 150, 120 and 120 pixels. Indices 0 to 4 require the band to have
            // five columns.
            _grid.DisplayLayout.Bands[0].Columns[0].Width = (int)(Convert.ToDouble(_grid.Width) / 9 * 2.5);
            _grid.DisplayLayout.Bands[0].Columns[1].Width = (int)(Convert.ToDouble(_grid.Width) / 9 * 2);
            _grid.DisplayLayout.Bands[0].Columns[2].Width = (int)(Convert.ToDouble(_grid.Width) / 9 * 2.5);
            _grid.DisplayLayout.Bands[0].Columns[3].Width = (int)(Convert.ToDouble(_grid.Width) / 9 * 2);
            _grid.DisplayLayout.Bands[0].Columns[4].Width = (int)(Convert.ToDouble(_grid.Width) / 9 * 2);
        }

        [Exception]
		private void Form_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            // This runs after the constructor's InitializeComponent, so the localized texts
            // overwrite the designer captions "&Close" and "&Help".
            LoadLocale();
            SetGraphic();
        }

        [Exception]
        private void LoadLocale()
        {
            _informationLabel.Text = Localizer.GetFormText(_formId, 1015);
            _closeButton.Text = Localizer.GetFormText(_formId, 1030);
            _helpButton.Text = Localizer.GetFormText(_formId, 1035);
        }

        [Exception]
        private void SetGraphic()
        {
            Icon = GlobalResources.MainIcon;
        }

        /// <summary>
        /// All controls sit in one anchored panel. The grid starts bound to a design-time source
        /// with the same five column names. Clicks select whole rows while cell, column and row
        /// selection types are off. The close button is both AcceptButton and CancelButton, so
        /// Enter and Esc both dismiss the dialog.
        /// </summary>
        [Exception]
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Panel panelTBLinkDrillDown;
            Infragistics.Win.UltraWinGrid.UltraGridBand Band = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn UltraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("TB Name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn UltraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Account");
            Infragistics.Win.UltraWinGrid.UltraGridColumn UltraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Description");
            Infragistics.Win.UltraWinGrid.UltraGridColumn UltraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Balance Type");
            Infragistics.Win.UltraWinGrid.UltraGridColumn UltraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Amount");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinDataSource.UltraDataColumn UltraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("TB Name");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn UltraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Account");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn UltraDataColumn3 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Description");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn UltraDataColumn4 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Balance Type");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn UltraDataColumn5 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Amount");
            this._grid = new Infragistics.Win.UltraWinGrid.UltraGrid();            
            this.ultraDataSource1 = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this._formulaLabel = new System.Windows.Forms.Label();
			this._closeButton = new System.Windows.Forms.Button();
			this._formulaText = new System.Windows.Forms.TextBox();
			this._helpButton = new System.Windows.Forms.Button();
			this._informationLabel = new System.Windows.Forms.Label();
			this._toolTipMain = new System.Windows.Forms.ToolTip(this.components);
            panelTBLinkDrillDown = new System.Windows.Forms.Panel();
            panelTBLinkDrillDown.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDataSource1)).BeginInit();
            this.SuspendLayout();
			// 
            // _panelTBLinkDrillDown
            // 
            panelTBLinkDrillDown.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            panelTBLinkDrillDown.Controls.Add(this._grid);
            panelTBLinkDrillDown.Controls.Add(this._formulaLabel);
            panelTBLinkDrillDown.Controls.Add(this._closeButton);
            panelTBLinkDrillDown.Controls.Add(this._formulaText);
            panelTBLinkDrillDown.Controls.Add(this._helpButton);
            panelTBLinkDrillDown.Controls.Add(this._informationLabel);
            panelTBLinkDrillDown.Location = new System.Drawing.Point(8, 6);
            panelTBLinkDrillDown.Name = "_panelTBLinkDrillDown";
            panelTBLinkDrillDown.Size = new System.Drawing.Size(549, 561);
            panelTBLinkDrillDown.TabIndex = 8;
           
            // _grid
            //
            this._grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._grid.DataSource = this.ultraDataSource1;
            UltraGridColumn1.Header.VisiblePosition = 0;
            UltraGridColumn1.Width = 105;
            UltraGridColumn2.Header.VisiblePosition = 1;
            UltraGridColumn2.Width = 80;
            UltraGridColumn3.Header.VisiblePosition = 2;
            UltraGridColumn3.Width = 115;
            UltraGridColumn4.Header.VisiblePosition = 3;
            UltraGridColumn4.Width = 115;
            UltraGridColumn5.Header.VisiblePosition = 4;
            UltraGridColumn5.Width = 115;
            Band.Columns.AddRange(new object[] {
            UltraGridColumn1,
            UltraGridColumn2,
            UltraGridColumn3,
            UltraGridColumn4,
            UltraGridColumn5});
            Band.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            Band.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            Band.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            Band.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            this._grid.DisplayLayout.BandsSerializer.Add(Band);
            this._grid.DisplayLayout.MaxColScrollRegions = 1;
            this._grid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance3.BackColor = System.Drawing.SystemColors.MenuHighlight;
            appearance3.ForeColor = System.Drawing.Color.White;
            this._grid.DisplayLayout.Override.ActiveRowAppearance = appearance3;
            this._grid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.MenuHighlight;
            appearance2.ForeColor = System.Drawing.Color.White;
            this._grid.DisplayLayout.Override.SelectedRowAppearance = appearance2;
            this._grid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            this._grid.Location = new System.Drawing.Point(0, 110);
            this._grid.MinimumSize = new System.Drawing.Size(400, 296);
            this._grid.Name = "_grid";
            this._grid.Size = new System.Drawing.Size(546, 415);
            this._grid.TabIndex = 3;
            this.ultraDataSource1.Band.Columns.AddRange(new object[] {
            UltraDataColumn1,
            UltraDataColumn2,
            UltraDataColumn3,
            UltraDataColumn4,
            UltraDataColumn5});
            // 
            // _formulaLabel
            // 
            this._formulaLabel.BackColor = System.Drawing.SystemColors.Control;
            this._formulaLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._formulaLabel.Location = new System.Drawing.Point(4, 371);
            this._formulaLabel.Name = "_formulaLabel";
            this._formulaLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._formulaLabel.Size = new System.Drawing.Size(162, 20);
            this._formulaLabel.TabIndex = 4;
            // 
            // _closeButton
            //
            this._closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._closeButton.AutoSize = true;
            this._closeButton.BackColor = System.Drawing.SystemColors.Control;
            this._closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._closeButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._closeButton.Location = new System.Drawing.Point(406, 530);
            this._closeButton.MinimumSize = new System.Drawing.Size(67, 27);
            this._closeButton.Name = "_closeButton";
            this._closeButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._closeButton.Size = new System.Drawing.Size(67, 27);
            this._closeButton.TabIndex = 0;
            this._closeButton.Text = "&Close";
            this._closeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._closeButton.UseVisualStyleBackColor = false;
			// 
			// _formulaText
			// 
            this._formulaText.AcceptsReturn = true;
            this._formulaText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._formulaText.BackColor = System.Drawing.SystemColors.Window;
            this._formulaText.ForeColor = System.Drawing.SystemColors.WindowText;
            this._formulaText.Location = new System.Drawing.Point(0, 48);
            this._formulaText.MaxLength = 0;
            this._formulaText.MinimumSize = new System.Drawing.Size(400, 52);
            this._formulaText.Multiline = true;
            this._formulaText.Name = "_formulaText";
            this._formulaText.ReadOnly = true;
            this._formulaText.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._formulaText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._formulaText.Size = new System.Drawing.Size(546, 171);
            this._formulaText.TabIndex = 2;
            this._formulaText.Text = "Text1";
            
            // _helpButton
            //
            this._helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._helpButton.AutoSize = true;
            this._helpButton.BackColor = System.Drawing.SystemColors.Control;
            this._helpButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._helpButton.Location = new System.Drawing.Point(479, 530);
            this._helpButton.MinimumSize = new System.Drawing.Size(67, 27);
            this._helpButton.Name = "_helpButton";
            this._helpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._helpButton.Size = new System.Drawing.Size(67, 27);
            this._helpButton.TabIndex = 1;
            this._helpButton.Text = "&Help";
            this._helpButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._helpButton.UseVisualStyleBackColor = false;
            this._helpButton.Click += new System.EventHandler(this.Help_Click);
            // 
            // _informationLabel
            // 
            this._informationLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._informationLabel.BackColor = System.Drawing.SystemColors.Control;
            this._informationLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this._informationLabel.Location = new System.Drawing.Point(0, 0);
            this._informationLabel.MinimumSize = new System.Drawing.Size(400, 41);
            this._informationLabel.Name = "_informationLabel";
            this._informationLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._informationLabel.Size = new System.Drawing.Size(546, 160);
            this._informationLabel.TabIndex = 7;
            this._informationLabel.Text = "The Total shown may vary from the linked value in the workpaper as a result of fr" +
    "ozen Engagement links or the inclusion of operators other than + and non-TB Link" +
    " formulas.";
            //
            // 
            // TBLinkDrillDownView
            // 
            this.AcceptButton = this._closeButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this._closeButton;
            this.ClientSize = new System.Drawing.Size(564, 567);
            this.Controls.Add(panelTBLinkDrillDown);
            this.Location = new System.Drawing.Point(4, 23);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(580, 605);
            this.Name = "TBLinkDrillDownView";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.Form_Load);
            this.SizeChanged += new System.EventHandler(this.DrillDown_SizeChanged);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Form_HelpRequested);
            panelTBLinkDrillDown.ResumeLayout(false);
            panelTBLinkDrillDown.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDataSource1)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion
	}
}
