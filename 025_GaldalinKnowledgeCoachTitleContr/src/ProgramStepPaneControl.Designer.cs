using DevComponents.DotNetBar;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    partial class ProgramStepPaneControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Allow the user to filter based on audit
        /// </summary>
        private System.Windows.Forms.Panel panTop;
        private System.Windows.Forms.Panel PanBottom;
        private System.Windows.Forms.Panel PanFill;
        private System.Windows.Forms.Panel panContainer;
        private System.Windows.Forms.Label lblFilter;
        private System.Windows.Forms.TextBox txtFilter;
        private System.Windows.Forms.Button btnUpdateWorkPaper;

        private ButtonX btnExpandAll;
        private ButtonX btnCollapse;

        private System.Windows.Forms.PictureBox picImage;
        private System.Windows.Forms.CheckBox chkShowSteps;
        private System.Windows.Forms.ToolTip toolTipExpandAll;
        private System.Windows.Forms.ToolTip toolTipCollapseAll;

        private Galdalin.CommonControls.ProgressBarControl prgbrPSL;
        #region Component Designer generated code
        private System.Windows.Forms.ContextMenuStrip mnuProgramStepPane;
        private System.Windows.Forms.ToolStripMenuItem mnuAnswerEffects;
        private System.Windows.Forms.Button btnCustomStepLibrary;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgramStepPaneControl));
            this.panTop = new System.Windows.Forms.Panel();
            this.lblFilter = new System.Windows.Forms.Label();
            this.picImage = new System.Windows.Forms.PictureBox();
            this.chkShowSteps = new System.Windows.Forms.CheckBox();
            this.btnCollapse = new DevComponents.DotNetBar.ButtonX();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.btnExpandAll = new DevComponents.DotNetBar.ButtonX();
            this.panContainer = new System.Windows.Forms.Panel();
            this.PanFill = new System.Windows.Forms.Panel();
            this.PanBottom = new System.Windows.Forms.Panel();
            this.btnCustomStepLibrary = new System.Windows.Forms.Button();
            this.btnUpdateWorkPaper = new System.Windows.Forms.Button();
            this.prgbrPSL = new Galdalin.CommonControls.ProgressBarControl();
            this.toolTipExpandAll = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipCollapseAll = new System.Windows.Forms.ToolTip(this.components);
            this.mnuProgramStepPane = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuAnswerEffects = new System.Windows.Forms.ToolStripMenuItem();
            this.panTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
            this.panContainer.SuspendLayout();
            this.PanBottom.SuspendLayout();
            this.mnuProgramStepPane.SuspendLayout();
            this.SuspendLayout();
            // 
            // panTop
            // 
            this.panTop.Controls.Add(this.lblFilter);
            this.panTop.Controls.Add(this.picImage);
            this.panTop.Controls.Add(this.chkShowSteps);
            this.panTop.Controls.Add(this.btnCollapse);
            this.panTop.Controls.Add(this.txtFilter);
            this.panTop.Controls.Add(this.btnExpandAll);
            this.panTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panTop.Location = new System.Drawing.Point(0, 0);
            this.panTop.Name = "panTop";
            this.panTop.Size = new System.Drawing.Size(271, 85);
            this.panTop.TabIndex = 0;
            // 
            // lblFilter
            // 
            this.lblFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilter.ForeColor = System.Drawing.Color.FromArgb(12, 51, 154);
            this.lblFilter.Location = new System.Drawing.Point(-2, 6);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblFilter.Size = new System.Drawing.Size(81, 14);
            this.lblFilter.TabIndex = 1;
            this.lblFilter.Text = "Audit Area:";
            // 
            // picImage
            // 
            this.picImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picImage.Location = new System.Drawing.Point(255, 2);
            this.picImage.Name = "picImage";
            this.picImage.Size = new System.Drawing.Size(22, 20);
            this.picImage.TabIndex = 8;
            this.picImage.TabStop = false;
            this.picImage.Click += new System.EventHandler(this.picImage_Click);
            // 
            // chkShowSteps
            // 
            this.chkShowSteps.ForeColor = System.Drawing.Color.Black;
            this.chkShowSteps.Location = new System.Drawing.Point(1, 47);
            this.chkShowSteps.Name = "chkShowSteps";
            this.chkShowSteps.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkShowSteps.Size = new System.Drawing.Size(180, 18);
            this.chkShowSteps.TabIndex = 1;
            this.chkShowSteps.Text = "&Show only recommended steps";
            this.chkShowSteps.CheckedChanged += new System.EventHandler(this.chkShowRecommendedSteps_CheckedChanged);
            // 
            // btnCollapse
            // 
            this.btnCollapse.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCollapse.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btnCollapse.Enabled = false;
            this.btnCollapse.Image = ((System.Drawing.Image)(resources.GetObject("btnCollapse.Image")));
            this.btnCollapse.Location = new System.Drawing.Point(23, 64);
            this.btnCollapse.Name = "btnCollapse";
            this.btnCollapse.Size = new System.Drawing.Size(17, 17);
            this.btnCollapse.TabIndex = 2;
            this.btnCollapse.TabStop = false;
            this.toolTipExpandAll.SetToolTip(this.btnCollapse, "Collapse all program steps");
            this.btnCollapse.Click += new System.EventHandler(this.btnCollapse_Click);
            // 
            // txtFilter
            // 
            this.txtFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilter.Location = new System.Drawing.Point(1, 24);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.ReadOnly = true;
            this.txtFilter.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtFilter.Size = new System.Drawing.Size(270, 20);
            this.txtFilter.TabIndex = 0;
            // 
            // btnExpandAll
            // 
            this.btnExpandAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnExpandAll.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btnExpandAll.Image = ((System.Drawing.Image)(resources.GetObject("btnExpandAll.Image")));
            this.btnExpandAll.Location = new System.Drawing.Point(3, 64);
            this.btnExpandAll.Name = "btnExpandAll";
            this.btnExpandAll.Size = new System.Drawing.Size(17, 17);
            this.btnExpandAll.TabIndex = 1;
            this.btnExpandAll.TabStop = false;
            this.toolTipExpandAll.SetToolTip(this.btnExpandAll, "Expand all program steps");
            this.btnExpandAll.Click += new System.EventHandler(this.btnExpandAll_Click);
            // 
            // panContainer
            // 
            this.panContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panContainer.Controls.Add(this.PanFill);
            this.panContainer.Controls.Add(this.panTop);
            this.panContainer.Controls.Add(this.PanBottom);
            this.panContainer.Location = new System.Drawing.Point(7, 2);
            this.panContainer.Name = "panContainer";
            this.panContainer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.panContainer.Size = new System.Drawing.Size(271, 499);
            this.panContainer.TabIndex = 0;
            // 
            // PanFill
            // 
            this.PanFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanFill.Location = new System.Drawing.Point(0, 85);
            this.PanFill.Name = "PanFill";
            this.PanFill.Size = new System.Drawing.Size(271, 385);
            this.PanFill.TabIndex = 2;
            // 
            // PanBottom
            // 
            this.PanBottom.Controls.Add(this.btnCustomStepLibrary);
            this.PanBottom.Controls.Add(this.btnUpdateWorkPaper);
            this.PanBottom.Controls.Add(this.prgbrPSL);
            this.PanBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PanBottom.Location = new System.Drawing.Point(0, 470);
            this.PanBottom.Name = "PanBottom";
            this.PanBottom.Size = new System.Drawing.Size(271, 29);
            this.PanBottom.TabIndex = 1;
            // 
            // btnCustomStepLibrary
            // 
            this.btnCustomStepLibrary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCustomStepLibrary.Location = new System.Drawing.Point(36, 4);
            this.btnCustomStepLibrary.Name = "btnCustomStepLibrary";
            this.btnCustomStepLibrary.Size = new System.Drawing.Size(120, 23);
            this.btnCustomStepLibrary.TabIndex = 2;
            this.btnCustomStepLibrary.Text = "&Supplementary Steps";
            this.btnCustomStepLibrary.UseVisualStyleBackColor = true;
            this.btnCustomStepLibrary.Visible = false;
            this.btnCustomStepLibrary.Click += new System.EventHandler(this.btnCustomStepLibrary_Click);
            // 
            // btnUpdateWorkPaper
            // 
            this.btnUpdateWorkPaper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdateWorkPaper.Location = new System.Drawing.Point(159, 4);
            this.btnUpdateWorkPaper.Name = "btnUpdateWorkPaper";
            this.btnUpdateWorkPaper.Size = new System.Drawing.Size(112, 23);
            this.btnUpdateWorkPaper.TabIndex = 2;
            this.btnUpdateWorkPaper.Text = "&Update Workpaper";
            this.btnUpdateWorkPaper.UseVisualStyleBackColor = true;
            this.btnUpdateWorkPaper.Click += new System.EventHandler(this.btnUpdateWorkPaper_Click);
            // 
            // prgbrPSL
            // 
            this.prgbrPSL.Location = new System.Drawing.Point(1, 4);
            this.prgbrPSL.Margin = new System.Windows.Forms.Padding(4);
            this.prgbrPSL.Name = "prgbrPSL";
            this.prgbrPSL.Size = new System.Drawing.Size(100, 23);
            this.prgbrPSL.TabIndex = 3;
            this.prgbrPSL.Visible = false;
            // 
            // mnuProgramStepPane
            // 
            this.mnuProgramStepPane.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAnswerEffects});
            this.mnuProgramStepPane.Name = "mnuProgramStepPane";
            this.mnuProgramStepPane.Size = new System.Drawing.Size(152, 26);
            // 
            // mnuAnswerEffects
            // 
            this.mnuAnswerEffects.Image = ((System.Drawing.Image)(resources.GetObject("mnuAnswerEffects.Image")));
            this.mnuAnswerEffects.Name = "mnuAnswerEffects";
            this.mnuAnswerEffects.Size = new System.Drawing.Size(151, 22);
            this.mnuAnswerEffects.Text = "&Answer Effects";
            this.mnuAnswerEffects.Click += new System.EventHandler(this.mnuAnswerEffects_Click);
            // 
            // ProgramStepPaneControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panContainer);
            this.Name = "ProgramStepPaneControl";
            this.Size = new System.Drawing.Size(285, 504);
            this.panTop.ResumeLayout(false);
            this.panTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
            this.panContainer.ResumeLayout(false);
            this.PanBottom.ResumeLayout(false);
            this.mnuProgramStepPane.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
