namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    partial class CollectedRisks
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tvwCollectedRisks = new DevComponents.AdvTree.AdvTree();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.elementStyle2 = new DevComponents.DotNetBar.ElementStyle();
            this.btnEditRisk = new System.Windows.Forms.Button();
            this.btnDeleteRisk = new System.Windows.Forms.Button();
            this.pnlEditDelete = new DevComponents.DotNetBar.PanelEx();
            this.btnRefresh = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.tvwCollectedRisks)).BeginInit();
            this.pnlEditDelete.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvwCollectedRisks
            // 
            this.tvwCollectedRisks.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.tvwCollectedRisks.AllowDrop = true;
            this.tvwCollectedRisks.BackColor = System.Drawing.SystemColors.Window;
            this.tvwCollectedRisks.BackgroundStyle.Class = "TreeBorderKey";
            this.tvwCollectedRisks.Dock = System.Windows.Forms.DockStyle.Top;
            this.tvwCollectedRisks.DoubleClickTogglesNode = false;
            this.tvwCollectedRisks.DragDropEnabled = false;
            this.tvwCollectedRisks.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.tvwCollectedRisks.Location = new System.Drawing.Point(0, 0);
            this.tvwCollectedRisks.Name = "tvwCollectedRisks";
            this.tvwCollectedRisks.NodesConnector = this.nodeConnector1;
            this.tvwCollectedRisks.NodeStyle = this.elementStyle1;
            this.tvwCollectedRisks.NodeStyleMouseOver = this.elementStyle2;
            this.tvwCollectedRisks.NodeStyleSelected = this.elementStyle2;
            this.tvwCollectedRisks.PathSeparator = ";";
            this.tvwCollectedRisks.Size = new System.Drawing.Size(310, 417);
            this.tvwCollectedRisks.TabIndex = 0;
            this.tvwCollectedRisks.Text = "advTree1";
            this.tvwCollectedRisks.SelectionChanged += new System.EventHandler(this.tvwCollectedRisks_SelectionChanged);
            this.tvwCollectedRisks.NodeClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.tvwCollectedRisks_NodeClick);
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle2
            // 
            this.elementStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(217)))), ((int)(((byte)(232)))));
            this.elementStyle2.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(217)))), ((int)(((byte)(232)))));
            this.elementStyle2.Name = "elementStyle2";
            // 
            // btnEditRisk
            // 
            this.btnEditRisk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditRisk.Enabled = false;
            this.btnEditRisk.Location = new System.Drawing.Point(133, 11);
            this.btnEditRisk.Name = "btnEditRisk";
            this.btnEditRisk.Size = new System.Drawing.Size(75, 23);
            this.btnEditRisk.TabIndex = 0;
            this.btnEditRisk.Text = "Edit Risk";
            this.btnEditRisk.UseVisualStyleBackColor = true;
            this.btnEditRisk.Click += new System.EventHandler(this.btnEditRisk_Click);
            // 
            // btnDeleteRisk
            // 
            this.btnDeleteRisk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteRisk.Enabled = false;
            this.btnDeleteRisk.Location = new System.Drawing.Point(223, 11);
            this.btnDeleteRisk.Name = "btnDeleteRisk";
            this.btnDeleteRisk.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteRisk.TabIndex = 1;
            this.btnDeleteRisk.Text = "Delete Risk";
            this.btnDeleteRisk.UseVisualStyleBackColor = true;
            this.btnDeleteRisk.Click += new System.EventHandler(this.btnDeleteRisk_Click);
            // 
            // pnlEditDelete
            // 
            this.pnlEditDelete.CanvasColor = System.Drawing.SystemColors.Control;
            this.pnlEditDelete.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.pnlEditDelete.Controls.Add(this.btnRefresh);
            this.pnlEditDelete.Controls.Add(this.btnDeleteRisk);
            this.pnlEditDelete.Controls.Add(this.btnEditRisk);
            this.pnlEditDelete.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlEditDelete.Location = new System.Drawing.Point(0, 418);
            this.pnlEditDelete.Name = "pnlEditDelete";
            this.pnlEditDelete.Size = new System.Drawing.Size(310, 46);
            this.pnlEditDelete.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.pnlEditDelete.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.pnlEditDelete.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.pnlEditDelete.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.pnlEditDelete.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.pnlEditDelete.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pnlEditDelete.Style.GradientAngle = 90;
            this.pnlEditDelete.TabIndex = 0;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.Location = new System.Drawing.Point(40, 11);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnRefresh.TabIndex = 2;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Visible = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // CollectedRisks
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlEditDelete);
            this.Controls.Add(this.tvwCollectedRisks);
            this.Name = "CollectedRisks";
            this.Size = new System.Drawing.Size(310, 464);
            ((System.ComponentModel.ISupportInitialize)(this.tvwCollectedRisks)).EndInit();
            this.pnlEditDelete.ResumeLayout(false);
            this.ResumeLayout(false);
            this.Resize += new System.EventHandler(this.CollectedRisks_Resize);

        }

        #endregion

        private DevComponents.AdvTree.AdvTree tvwCollectedRisks;
        private DevComponents.DotNetBar.PanelEx pnlEditDelete;
        private System.Windows.Forms.Button btnDeleteRisk;
        private System.Windows.Forms.Button btnEditRisk;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.DotNetBar.ElementStyle elementStyle2;
        private System.Windows.Forms.Button btnRefresh;
    }
}
