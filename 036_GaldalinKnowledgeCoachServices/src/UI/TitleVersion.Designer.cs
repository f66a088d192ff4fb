namespace Galdalin.KnowledgeCoach.Services.UI
{
    partial class TitleVersion
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lnkHelp = new System.Windows.Forms.LinkLabel();
            this.gridPanel = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.progressBar = new Galdalin.CommonControls.ProgressBarUserControl();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.btnUnrelease = new System.Windows.Forms.Button();
            this.btnRelease = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.gridTitleVersions = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.btnClose = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.bgwAddTitle = new System.ComponentModel.BackgroundWorker();
            this.gridPanel.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTitleVersions)).BeginInit();
            this.SuspendLayout();
            // 
            // lnkHelp
            // 
            this.lnkHelp.Location = new System.Drawing.Point(77, 431);
            this.lnkHelp.Name = "lnkHelp";
            this.lnkHelp.Size = new System.Drawing.Size(233, 23);
            this.lnkHelp.TabIndex = 7;
            this.lnkHelp.TabStop = true;
            this.lnkHelp.Text = "Tell me how to get the workpapers into the binder";
            // 
            // gridPanel
            // 
            this.gridPanel.Controls.Add(this.tabPage1);
            this.gridPanel.Location = new System.Drawing.Point(3, 12);
            this.gridPanel.Name = "gridPanel";
            this.gridPanel.SelectedIndex = 0;
            this.gridPanel.Size = new System.Drawing.Size(966, 389);
            this.gridPanel.TabIndex = 8;
            this.gridPanel.Tag = "";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.progressBar);
            this.tabPage1.Controls.Add(this.pictureBox1);
            this.tabPage1.Controls.Add(this.linkLabel1);
            this.tabPage1.Controls.Add(this.btnUnrelease);
            this.tabPage1.Controls.Add(this.btnRelease);
            this.tabPage1.Controls.Add(this.btnAdd);
            this.tabPage1.Controls.Add(this.gridTitleVersions);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(958, 363);
            this.tabPage1.TabIndex = 8;
            this.tabPage1.Text = "Titles";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(298, 328);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(366, 28);
            this.progressBar.TabIndex = 6;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(936, 7);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(26, 22);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(4, 337);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(283, 13);
            this.linkLabel1.TabIndex = 4;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "View other Knowledge Coach titles available for download ";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // btnUnrelease
            // 
            this.btnUnrelease.Location = new System.Drawing.Point(861, 331);
            this.btnUnrelease.Name = "btnUnrelease";
            this.btnUnrelease.Size = new System.Drawing.Size(93, 23);
            this.btnUnrelease.TabIndex = 3;
            this.btnUnrelease.Text = "&Unrelease Title";
            this.btnUnrelease.UseVisualStyleBackColor = true;
            this.btnUnrelease.Click += new System.EventHandler(this.btnUnrelease_Click);
            // 
            // btnRelease
            // 
            this.btnRelease.Location = new System.Drawing.Point(771, 331);
            this.btnRelease.Name = "btnRelease";
            this.btnRelease.Size = new System.Drawing.Size(86, 23);
            this.btnRelease.TabIndex = 2;
            this.btnRelease.Text = "&Release Title";
            this.btnRelease.UseVisualStyleBackColor = true;
            this.btnRelease.Click += new System.EventHandler(this.btnRelease_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(682, 331);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(86, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Add T&itle";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // gridTitleVersions
            // 
            this.gridTitleVersions.AllowUserToAddRows = false;
            this.gridTitleVersions.AllowUserToDeleteRows = false;
            this.gridTitleVersions.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gridTitleVersions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridTitleVersions.DefaultCellStyle = dataGridViewCellStyle1;
            this.gridTitleVersions.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.gridTitleVersions.Location = new System.Drawing.Point(0, 35);
            this.gridTitleVersions.Name = "gridTitleVersions";
            this.gridTitleVersions.RowHeadersVisible = false;
            this.gridTitleVersions.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridTitleVersions.Size = new System.Drawing.Size(956, 285);
            this.gridTitleVersions.TabIndex = 0;
            this.gridTitleVersions.Click += new System.EventHandler(this.gridTitleVersions_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(892, 405);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "*.KCP";
            this.openFileDialog1.Filter = "*.KCP|*.zip";
            this.openFileDialog1.InitialDirectory = "C:\\";
            this.openFileDialog1.Title = "Select Content Package";
            // 
            // bgwAddTitle
            // 
            this.bgwAddTitle.WorkerReportsProgress = true;
            this.bgwAddTitle.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerAddTitle_DoWork);
            this.bgwAddTitle.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerAddTitle_RunWorkerCompleted);
            this.bgwAddTitle.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwAddTitle_ProgressChanged);
            // 
            // TitleVersion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(970, 436);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.gridPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TitleVersion";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Knowledge Coach Titles";
            this.Load += new System.EventHandler(this.TitleVersion_Load);
            this.gridPanel.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTitleVersions)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.LinkLabel lnkHelp;
        private System.Windows.Forms.TabControl gridPanel;
        private DevComponents.DotNetBar.Controls.DataGridViewX gridTitleVersions;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Button btnUnrelease;
        private System.Windows.Forms.Button btnRelease;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.ComponentModel.BackgroundWorker bgwAddTitle;
        private Galdalin.CommonControls.ProgressBarUserControl progressBar;
    }
}
