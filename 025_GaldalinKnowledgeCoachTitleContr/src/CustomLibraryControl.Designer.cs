using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    partial class CustomLibraryControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomLibraryControl));
            this.lblLibrary = new System.Windows.Forms.Label();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panTop = new System.Windows.Forms.Panel();
            this.cmbProgram = new Galdalin.CommonControls.ComboBoxHorizontal();
            this.picRefresh = new System.Windows.Forms.PictureBox();
            this.treeListDropdown1 = new TreeListDropdown();
            this.btnCollapse = new DevComponents.DotNetBar.ButtonX();
            this.btnExpandAll = new DevComponents.DotNetBar.ButtonX();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.lblFilter = new System.Windows.Forms.Label();
            this.picImage = new System.Windows.Forms.PictureBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.PanBottom = new System.Windows.Forms.Panel();
            this.btnUpdateWorkPaper = new System.Windows.Forms.Button();
            this.panContainer = new System.Windows.Forms.Panel();
            this.PanFill = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.panTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picRefresh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
            this.PanBottom.SuspendLayout();
            this.panContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblLibrary
            // 
            this.lblLibrary.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLibrary.ForeColor = System.Drawing.Color.FromArgb(12, 51, 154);
            this.lblLibrary.Location = new System.Drawing.Point(30, 635);
            this.lblLibrary.Name = "lblLibrary";
            this.lblLibrary.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblLibrary.Size = new System.Drawing.Size(81, 14);
            this.lblLibrary.TabIndex = 16;
            this.lblLibrary.Text = "Library:";
            // 
            // txtFilter
            // 
            this.txtFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilter.Location = new System.Drawing.Point(33, 653);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.ReadOnly = true;
            this.txtFilter.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtFilter.Size = new System.Drawing.Size(221, 20);
            this.txtFilter.TabIndex = 15;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(12, 51, 154);
            this.label1.Location = new System.Drawing.Point(30, 676);
            this.label1.Name = "label1";
            this.label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label1.Size = new System.Drawing.Size(81, 19);
            this.label1.TabIndex = 18;
            this.label1.Text = "Audit Area:";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(12, 51, 154);
            this.label2.Location = new System.Drawing.Point(30, 720);
            this.label2.Name = "label2";
            this.label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label2.Size = new System.Drawing.Size(81, 14);
            this.label2.TabIndex = 20;
            this.label2.Text = "Category:";
            // 
            // panTop
            // 
            this.panTop.Controls.Add(this.cmbProgram);
            this.panTop.Controls.Add(this.picRefresh);
            this.panTop.Controls.Add(this.treeListDropdown1);
            this.panTop.Controls.Add(this.btnCollapse);
            this.panTop.Controls.Add(this.btnExpandAll);
            this.panTop.Controls.Add(this.label3);
            this.panTop.Controls.Add(this.label4);
            this.panTop.Controls.Add(this.textBox3);
            this.panTop.Controls.Add(this.lblFilter);
            this.panTop.Controls.Add(this.picImage);
            this.panTop.Controls.Add(this.textBox1);
            this.panTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panTop.Location = new System.Drawing.Point(0, 0);
            this.panTop.Name = "panTop";
            this.panTop.Size = new System.Drawing.Size(266, 165);
            this.panTop.TabIndex = 23;
            // 
            // cmbProgram
            // 
            this.cmbProgram.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbProgram.BackColor = System.Drawing.SystemColors.Window;
            this.cmbProgram.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProgram.FormattingEnabled = true;
            this.cmbProgram.Location = new System.Drawing.Point(3, 70);
            this.cmbProgram.Name = "cmbProgram";
            this.cmbProgram.Size = new System.Drawing.Size(264, 21);
            this.cmbProgram.Sorted = true;
            this.cmbProgram.TabIndex = 15;
            this.cmbProgram.SelectedIndexChanged += new System.EventHandler(this.cmbProgram_SelectedIndexChanged);
            this.cmbProgram.MouseHover += new System.EventHandler(this.cmbProgram_MouseHover);
            // 
            // picRefresh
            // 
            this.picRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picRefresh.Location = new System.Drawing.Point(248, 144);
            this.picRefresh.Name = "picRefresh";
            this.picRefresh.Size = new System.Drawing.Size(22, 20);
            this.picRefresh.TabIndex = 20;
            this.picRefresh.TabStop = false;
            this.picRefresh.Click += new System.EventHandler(this.picRefresh_Click);
            this.picRefresh.MouseHover += new System.EventHandler(this.picRefresh_MouseHover);
            // 
            // treeListDropdown1
            // 
            this.treeListDropdown1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeListDropdown1.DataSource = null;
            this.treeListDropdown1.Location = new System.Drawing.Point(5, 121);
            this.treeListDropdown1.Name = "treeListDropdown1";
            this.treeListDropdown1.Size = new System.Drawing.Size(261, 18);
            this.treeListDropdown1.TabIndex = 19;
            // 
            // btnCollapse
            // 
            this.btnCollapse.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCollapse.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCollapse.Enabled = false;
            this.btnCollapse.Image = ((System.Drawing.Image)(resources.GetObject("btnCollapse.Image")));
            this.btnCollapse.Location = new System.Drawing.Point(16, 145);
            this.btnCollapse.Name = "btnCollapse";
            this.btnCollapse.Size = new System.Drawing.Size(17, 17);
            this.btnCollapse.TabIndex = 17;
            this.btnCollapse.TabStop = false;
            this.btnCollapse.Click += new System.EventHandler(this.btnCollapse_Click);
            // 
            // btnExpandAll
            // 
            this.btnExpandAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnExpandAll.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnExpandAll.Image = ((System.Drawing.Image)(resources.GetObject("btnExpandAll.Image")));
            this.btnExpandAll.Location = new System.Drawing.Point(2, 144);
            this.btnExpandAll.Name = "btnExpandAll";
            this.btnExpandAll.Size = new System.Drawing.Size(17, 17);
            this.btnExpandAll.TabIndex = 16;
            this.btnExpandAll.TabStop = false;
            this.btnExpandAll.Click += new System.EventHandler(this.btnExpandAll_Click);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(12, 51, 154);
            this.label3.Location = new System.Drawing.Point(2, 103);
            this.label3.Name = "label3";
            this.label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label3.Size = new System.Drawing.Size(160, 14);
            this.label3.TabIndex = 18;
            this.label3.Text = "Compliance Requirement Type:";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(12, 51, 154);
            this.label4.Location = new System.Drawing.Point(2, 54);
            this.label4.Name = "label4";
            this.label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label4.Size = new System.Drawing.Size(61, 14);
            this.label4.TabIndex = 12;
            this.label4.Text = "Program:";
            // 
            // textBox3
            // 
            this.textBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox3.Enabled = false;
            this.textBox3.Location = new System.Drawing.Point(11, 71);
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.textBox3.Size = new System.Drawing.Size(1, 20);
            this.textBox3.TabIndex = 11;
            // 
            // lblFilter
            // 
            this.lblFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilter.ForeColor = System.Drawing.Color.FromArgb(12, 51, 154);
            this.lblFilter.Location = new System.Drawing.Point(2, 9);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblFilter.Size = new System.Drawing.Size(51, 14);
            this.lblFilter.TabIndex = 1;
            this.lblFilter.Text = "Library:";
            // 
            // picImage
            // 
            this.picImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picImage.Location = new System.Drawing.Point(248, 3);
            this.picImage.Name = "picImage";
            this.picImage.Size = new System.Drawing.Size(22, 20);
            this.picImage.TabIndex = 8;
            this.picImage.TabStop = false;
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.Location = new System.Drawing.Point(2, 25);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.textBox1.Size = new System.Drawing.Size(264, 20);
            this.textBox1.TabIndex = 0;
            this.textBox1.Text = "Single Audit";
            // 
            // PanBottom
            // 
            this.PanBottom.Controls.Add(this.btnUpdateWorkPaper);
            this.PanBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PanBottom.Location = new System.Drawing.Point(0, 297);
            this.PanBottom.Name = "PanBottom";
            this.PanBottom.Size = new System.Drawing.Size(266, 29);
            this.PanBottom.TabIndex = 2;
            // 
            // btnUpdateWorkPaper
            // 
            this.btnUpdateWorkPaper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdateWorkPaper.Location = new System.Drawing.Point(151, 4);
            this.btnUpdateWorkPaper.Name = "btnUpdateWorkPaper";
            this.btnUpdateWorkPaper.Size = new System.Drawing.Size(114, 23);
            this.btnUpdateWorkPaper.TabIndex = 2;
            this.btnUpdateWorkPaper.Text = "Update Workpaper";
            this.btnUpdateWorkPaper.UseVisualStyleBackColor = true;
            this.btnUpdateWorkPaper.Click += new System.EventHandler(this.btnUpdateWorkPaper_Click);
            // 
            // panContainer
            // 
            this.panContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panContainer.Controls.Add(this.PanFill);
            this.panContainer.Controls.Add(this.PanBottom);
            this.panContainer.Controls.Add(this.panTop);
            this.panContainer.Location = new System.Drawing.Point(10, 10);
            this.panContainer.Margin = new System.Windows.Forms.Padding(2);
            this.panContainer.Name = "panContainer";
            this.panContainer.Size = new System.Drawing.Size(266, 326);
            this.panContainer.TabIndex = 25;
            // 
            // PanFill
            // 
            this.PanFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanFill.Location = new System.Drawing.Point(0, 165);
            this.PanFill.Name = "PanFill";
            this.PanFill.Size = new System.Drawing.Size(266, 132);
            this.PanFill.TabIndex = 25;
            // 
            // CustomLibraryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panContainer);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblLibrary);
            this.Controls.Add(this.txtFilter);
            this.Name = "CustomLibraryControl";
            this.Size = new System.Drawing.Size(285, 339);
            this.panTop.ResumeLayout(false);
            this.panTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picRefresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
            this.PanBottom.ResumeLayout(false);
            this.panContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblLibrary;
        private System.Windows.Forms.TextBox txtFilter;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panTop;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblFilter;
        private System.Windows.Forms.PictureBox picImage;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Panel PanBottom;
        private System.Windows.Forms.Button btnUpdateWorkPaper;
        private System.Windows.Forms.TextBox textBox3;
        private DevComponents.DotNetBar.ButtonX btnCollapse;
        private DevComponents.DotNetBar.ButtonX btnExpandAll;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panContainer;
        private System.Windows.Forms.Panel PanFill;
        private TreeListDropdown treeListDropdown1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox picRefresh;
        private Galdalin.CommonControls.ComboBoxHorizontal cmbProgram;
        private System.Windows.Forms.ToolTip toolTip2;
    }
}
