namespace Galdalin.Engagement.UI.BinderContentView
{
    partial class AddWorkpaperFailures
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.Panel GridPanel;
        private System.Windows.Forms.Label WorkpapersLabel;
        private DevExpress.XtraGrid.Columns.GridColumn IndexColumn;
        private DevExpress.XtraGrid.Columns.GridColumn WorkpaperNameColumn;
        private DevExpress.XtraGrid.Columns.GridColumn DetailsColumn;
        private DevExpress.XtraGrid.GridControl AddWorkpapersFailureGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView AddWorkpapersFailureGridView;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddWorkpaperFailures));
            this.CloseButton = new System.Windows.Forms.Button();
            this.GridPanel = new System.Windows.Forms.Panel();
            this.WorkpapersLabel = new System.Windows.Forms.Label();
            this.AddWorkpapersFailureGridControl = new DevExpress.XtraGrid.GridControl();
            this.AddWorkpapersFailureGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.IndexColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.WorkpaperNameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.DetailsColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            System.Windows.Forms.TableLayoutPanel FailuresGridTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            FailuresGridTableLayoutPanel.SuspendLayout();
            panel1.SuspendLayout();
            this.GridPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AddWorkpapersFailureGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddWorkpapersFailureGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // FailuresGridTableLayoutPanel
            // 
            FailuresGridTableLayoutPanel.ColumnCount = 1;
            FailuresGridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            FailuresGridTableLayoutPanel.Controls.Add(panel1, 0, 1);
            FailuresGridTableLayoutPanel.Controls.Add(this.GridPanel, 0, 0);
            FailuresGridTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            FailuresGridTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            FailuresGridTableLayoutPanel.Name = "FailuresGridTableLayoutPanel";
            FailuresGridTableLayoutPanel.RowCount = 2;
            FailuresGridTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 85.82375F));
            FailuresGridTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.17624F));
            FailuresGridTableLayoutPanel.Size = new System.Drawing.Size(798, 261);
            FailuresGridTableLayoutPanel.TabIndex = 1;
            // 
            // panel1
            // 
            panel1.Controls.Add(this.CloseButton);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(3, 227);
            panel1.Name = "FooterPanel";
            panel1.Size = new System.Drawing.Size(792, 31);
            panel1.TabIndex = 1;
            // 
            // CloseButton
            // 
            this.CloseButton.AutoSize = true;
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.Location = new System.Drawing.Point(708, 4);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 27);
            this.CloseButton.TabIndex = 0;
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // GridPanel
            // 
            this.GridPanel.Controls.Add(this.WorkpapersLabel);
            this.GridPanel.Controls.Add(this.AddWorkpapersFailureGridControl);
            this.GridPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridPanel.Location = new System.Drawing.Point(3, 3);
            this.GridPanel.Name = "GridPanel";
            this.GridPanel.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.GridPanel.Size = new System.Drawing.Size(792, 218);
            this.GridPanel.TabIndex = 2;
            // 
            // WorkpapersLabel
            // 
            this.WorkpapersLabel.AutoSize = true;
            this.WorkpapersLabel.Location = new System.Drawing.Point(2, 16);
            this.WorkpapersLabel.Name = "WorkpapersLabel";
            this.WorkpapersLabel.Size = new System.Drawing.Size(320, 13);
            this.WorkpapersLabel.TabIndex = 1;
            this.WorkpapersLabel.Text = "The following workpapers were not able to be added to the binder:";
            // 
            // AddWorkpapersFailureGridControl
            // 
            this.AddWorkpapersFailureGridControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.AddWorkpapersFailureGridControl.Location = new System.Drawing.Point(5, 44);
            this.AddWorkpapersFailureGridControl.MainView = this.AddWorkpapersFailureGridView;
            this.AddWorkpapersFailureGridControl.Name = "AddWorkpapersFailureGridControl";
            this.AddWorkpapersFailureGridControl.Size = new System.Drawing.Size(782, 174);
            this.AddWorkpapersFailureGridControl.TabIndex = 0;
            this.AddWorkpapersFailureGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.AddWorkpapersFailureGridView});
            // 
            // AddWorkpapersFailureGridView
            // 
            this.AddWorkpapersFailureGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.IndexColumn,
            this.WorkpaperNameColumn,
            this.DetailsColumn});
            this.AddWorkpapersFailureGridView.GridControl = this.AddWorkpapersFailureGridControl;
            this.AddWorkpapersFailureGridView.Name = "AddWorkpapersFailureGridView";
            this.AddWorkpapersFailureGridView.OptionsBehavior.Editable = false;
            this.AddWorkpapersFailureGridView.OptionsView.ShowGroupPanel = false;
            // 
            // IndexColumn
            // 
            this.IndexColumn.Caption = "Index";
            this.IndexColumn.FieldName = "AsIndex";
            this.IndexColumn.Name = "IndexColumn";
            this.IndexColumn.Visible = true;
            this.IndexColumn.VisibleIndex = 0;
            this.IndexColumn.Width = 66;
            // 
            // WorkpaperNameColumn
            // 
            this.WorkpaperNameColumn.Caption = "Workpaper Name";
            this.WorkpaperNameColumn.FieldName = "AsWorkpaperName";
            this.WorkpaperNameColumn.Name = "WorkpaperNameColumn";
            this.WorkpaperNameColumn.Visible = true;
            this.WorkpaperNameColumn.VisibleIndex = 1;
            this.WorkpaperNameColumn.Width = 247;
            // 
            // DetailsColumn
            // 
            this.DetailsColumn.Caption = "Details";
            this.DetailsColumn.FieldName = "FailureMessage";
            this.DetailsColumn.Name = "DetailsColumn";
            this.DetailsColumn.Visible = true;
            this.DetailsColumn.VisibleIndex = 2;
            this.DetailsColumn.Width = 451;
            // 
            // AddWorkpaperFailures
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(798, 261);
            this.Controls.Add(FailuresGridTableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddWorkpaperFailures";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Add Workpaper Failures";
            this.Load += new System.EventHandler(this.AddWorkpaperFailures_Load);
            FailuresGridTableLayoutPanel.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            this.GridPanel.ResumeLayout(false);
            this.GridPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AddWorkpapersFailureGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddWorkpapersFailureGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
