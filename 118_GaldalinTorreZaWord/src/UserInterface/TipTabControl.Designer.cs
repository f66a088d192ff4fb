namespace Galdalin.TorreZa.Word.UserInterface
{
    /// <summary>
    /// These are the tabs to the left of the information shown
    /// </summary>
    partial class TipTabControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TipTabControl));
            this.m_picTab6 = new System.Windows.Forms.PictureBox();
            this.m_picTab5 = new System.Windows.Forms.PictureBox();
            this.m_picTab4 = new System.Windows.Forms.PictureBox();
            this.m_picTab3 = new System.Windows.Forms.PictureBox();
            this.m_picTab2 = new System.Windows.Forms.PictureBox();
            this.m_picTab1 = new System.Windows.Forms.PictureBox();
            this.m_picTitleHelp = new System.Windows.Forms.PictureBox();
            this.m_lblTop = new System.Windows.Forms.Label();
            this.m_panelTab = new System.Windows.Forms.Panel();
            this.m_panelTop = new System.Windows.Forms.Panel();
            this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_panelTip = new System.Windows.Forms.Panel();
            this.m_lblNoTip = new System.Windows.Forms.Label();
            this.m_wbTip = new System.Windows.Forms.WebBrowser();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTitleHelp)).BeginInit();
            this.m_panelTab.SuspendLayout();
            this.m_panelTop.SuspendLayout();
            this.m_panelTip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_PaneCake
            // 
            this.m_PaneCake.HeaderNonCollapsible = true;
            this.m_PaneCake.HeaderRequired = false;
            this.m_PaneCake.Location = new System.Drawing.Point(38, 3);
            this.m_PaneCake.Size = new System.Drawing.Size(24, 19);
            // 
            // m_picTab6
            // 
            this.m_picTab6.BackColor = System.Drawing.Color.Transparent;
            this.m_picTab6.Location = new System.Drawing.Point(0, 225);
            this.m_picTab6.Name = "m_picTab6";
            this.m_picTab6.Size = new System.Drawing.Size(32, 45);
            this.m_picTab6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_picTab6.TabIndex = 5;
            this.m_picTab6.TabStop = false;
            // 
            // m_picTab5
            // 
            this.m_picTab5.BackColor = System.Drawing.Color.Transparent;
            this.m_picTab5.Location = new System.Drawing.Point(0, 180);
            this.m_picTab5.Name = "m_picTab5";
            this.m_picTab5.Size = new System.Drawing.Size(32, 45);
            this.m_picTab5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_picTab5.TabIndex = 4;
            this.m_picTab5.TabStop = false;
            this.m_picTab5.Tag = "4";
            this.m_picTab5.Click += new System.EventHandler(this.OnTabImageClick);
            // 
            // m_picTab4
            // 
            this.m_picTab4.BackColor = System.Drawing.Color.Transparent;
            this.m_picTab4.Location = new System.Drawing.Point(0, 135);
            this.m_picTab4.Name = "m_picTab4";
            this.m_picTab4.Size = new System.Drawing.Size(32, 45);
            this.m_picTab4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_picTab4.TabIndex = 3;
            this.m_picTab4.TabStop = false;
            this.m_picTab4.Tag = "3";
            this.m_picTab4.Click += new System.EventHandler(this.OnTabImageClick);
            // 
            // m_picTab3
            // 
            this.m_picTab3.BackColor = System.Drawing.Color.Transparent;
            this.m_picTab3.Location = new System.Drawing.Point(0, 90);
            this.m_picTab3.Name = "m_picTab3";
            this.m_picTab3.Size = new System.Drawing.Size(32, 45);
            this.m_picTab3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_picTab3.TabIndex = 2;
            this.m_picTab3.TabStop = false;
            this.m_picTab3.Tag = "2";
            this.m_picTab3.Click += new System.EventHandler(this.OnTabImageClick);
            // 
            // m_picTab2
            // 
            this.m_picTab2.BackColor = System.Drawing.Color.Transparent;
            this.m_picTab2.Location = new System.Drawing.Point(0, 45);
            this.m_picTab2.Name = "m_picTab2";
            this.m_picTab2.Size = new System.Drawing.Size(32, 45);
            this.m_picTab2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_picTab2.TabIndex = 1;
            this.m_picTab2.TabStop = false;
            this.m_picTab2.Tag = "1";
            this.m_picTab2.Click += new System.EventHandler(this.OnTabImageClick);
            // 
            // m_picTab1
            // 
            this.m_picTab1.BackColor = System.Drawing.Color.Transparent;
            this.m_picTab1.Location = new System.Drawing.Point(0, 0);
            this.m_picTab1.Name = "m_picTab1";
            this.m_picTab1.Size = new System.Drawing.Size(32, 45);
            this.m_picTab1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_picTab1.TabIndex = 0;
            this.m_picTab1.TabStop = false;
            this.m_picTab1.Tag = "0";
            this.m_picTab1.Click += new System.EventHandler(this.OnTabImageClick);
            // 
            // m_picTitleHelp
            // 
            this.m_picTitleHelp.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_picTitleHelp.BackColor = System.Drawing.Color.Transparent;
            this.m_picTitleHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_picTitleHelp.Image = ((System.Drawing.Image)(resources.GetObject("m_picTitleHelp.Image")));
            this.m_picTitleHelp.Location = new System.Drawing.Point(177, 4);
            this.m_picTitleHelp.Name = "m_picTitleHelp";
            this.m_picTitleHelp.Size = new System.Drawing.Size(16, 16);
            this.m_picTitleHelp.TabIndex = 1;
            this.m_picTitleHelp.TabStop = false;
            this.m_picTitleHelp.Click += new System.EventHandler(this.OnTitleHelp_Click);
            // 
            // m_lblTop
            // 
            this.m_lblTop.AutoEllipsis = true;
            this.m_lblTop.BackColor = System.Drawing.Color.Transparent;
            this.m_lblTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblTop.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblTop.ForeColor = System.Drawing.Color.White;
            this.m_lblTop.Location = new System.Drawing.Point(0, 0);
            this.m_lblTop.Name = "m_lblTop";
            this.m_lblTop.Size = new System.Drawing.Size(197, 28);
            this.m_lblTop.TabIndex = 10;
            this.m_lblTop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_panelTab
            // 
            this.m_panelTab.BackColor = System.Drawing.Color.Transparent;
            this.m_panelTab.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_panelTab.BackgroundImage")));
            this.m_panelTab.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_panelTab.Controls.Add(this.m_picTab1);
            this.m_panelTab.Controls.Add(this.m_picTab6);
            this.m_panelTab.Controls.Add(this.m_picTab3);
            this.m_panelTab.Controls.Add(this.m_picTab5);
            this.m_panelTab.Controls.Add(this.m_picTab2);
            this.m_panelTab.Controls.Add(this.m_picTab4);
            this.m_panelTab.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_panelTab.Location = new System.Drawing.Point(0, 0);
            this.m_panelTab.Margin = new System.Windows.Forms.Padding(0);
            this.m_panelTab.Name = "m_panelTab";
            this.m_panelTab.Size = new System.Drawing.Size(32, 438);
            this.m_panelTab.TabIndex = 11;
            // 
            // m_panelTop
            // 
            this.m_panelTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_panelTop.BackgroundImage")));
            this.m_panelTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_panelTop.Controls.Add(this.m_picTitleHelp);
            this.m_panelTop.Controls.Add(this.m_lblTop);
            this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTop.Location = new System.Drawing.Point(0, 0);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.Size = new System.Drawing.Size(197, 28);
            this.m_panelTop.TabIndex = 12;
            // 
            // m_ImageList
            // 
            this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
            this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_ImageList.Images.SetKeyName(0, "PracticePoints.Selected");
            this.m_ImageList.Images.SetKeyName(1, "PracticePoints.Top");
            this.m_ImageList.Images.SetKeyName(2, "AuditAlerts.Bottom");
            this.m_ImageList.Images.SetKeyName(3, "AuditAlerts.PreviousSelected");
            this.m_ImageList.Images.SetKeyName(4, "AuditAlerts.Selected");
            this.m_ImageList.Images.SetKeyName(5, "AuditAlerts.Top");
            this.m_ImageList.Images.SetKeyName(6, "Examples.Bottom");
            this.m_ImageList.Images.SetKeyName(7, "Examples.PreviousSelected");
            this.m_ImageList.Images.SetKeyName(8, "Examples.Selected");
            this.m_ImageList.Images.SetKeyName(9, "Examples.Top");
            this.m_ImageList.Images.SetKeyName(10, "OptionalWPs.Bottom");
            this.m_ImageList.Images.SetKeyName(11, "OptionalWPs.PreviousSelected");
            this.m_ImageList.Images.SetKeyName(12, "OptionalWPs.Selected");
            this.m_ImageList.Images.SetKeyName(13, "OptionalWPs.Top");
            this.m_ImageList.Images.SetKeyName(14, "Resources.Bottom");
            this.m_ImageList.Images.SetKeyName(15, "Resources.PreviousSelected");
            this.m_ImageList.Images.SetKeyName(16, "Resources.Selected");
            this.m_ImageList.Images.SetKeyName(17, "TabBottom.Bottom");
            this.m_ImageList.Images.SetKeyName(18, "TabBottom.Selected");
            this.m_ImageList.Images.SetKeyName(19, "NoTab");
            // 
            // m_panelTip
            // 
            this.m_panelTip.Controls.Add(this.m_lblNoTip);
            this.m_panelTip.Controls.Add(this.m_wbTip);
            this.m_panelTip.Controls.Add(this.m_panelTop);
            this.m_panelTip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelTip.Location = new System.Drawing.Point(32, 0);
            this.m_panelTip.Margin = new System.Windows.Forms.Padding(0);
            this.m_panelTip.Name = "m_panelTip";
            this.m_panelTip.Size = new System.Drawing.Size(197, 438);
            this.m_panelTip.TabIndex = 13;
            // 
            // m_lblNoTip
            // 
            this.m_lblNoTip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblNoTip.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblNoTip.Location = new System.Drawing.Point(0, 28);
            this.m_lblNoTip.Name = "m_lblNoTip";
            this.m_lblNoTip.Size = new System.Drawing.Size(197, 410);
            this.m_lblNoTip.TabIndex = 14;
            // 
            // m_wbTip
            // 
            this.m_wbTip.AllowWebBrowserDrop = false;
            this.m_wbTip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wbTip.Location = new System.Drawing.Point(0, 28);
            this.m_wbTip.MinimumSize = new System.Drawing.Size(20, 20);
            this.m_wbTip.Name = "m_wbTip";
            this.m_wbTip.Size = new System.Drawing.Size(197, 410);
            this.m_wbTip.TabIndex = 13;
            this.m_wbTip.WebBrowserShortcutsEnabled = false;
            this.m_wbTip.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.m_wbTip_Navigating);
            this.m_wbTip.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.m_wbTip_PreviewKeyDown);
            // 
            // m_toolTip
            // 
            this.m_toolTip.AutoPopDelay = 3000;
            this.m_toolTip.InitialDelay = 500;
            this.m_toolTip.ReshowDelay = 100;
            // 
            // TipTabControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = false;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_panelTip);
            this.Controls.Add(this.m_panelTab);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "TipTabControl";
            this.Size = new System.Drawing.Size(229, 438);
            this.Controls.SetChildIndex(this.m_PaneCake, 0);
            this.Controls.SetChildIndex(this.m_panelTab, 0);
            this.Controls.SetChildIndex(this.m_panelTip, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTitleHelp)).EndInit();
            this.m_panelTab.ResumeLayout(false);
            this.m_panelTab.PerformLayout();
            this.m_panelTop.ResumeLayout(false);
            this.m_panelTip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox m_picTab1;
        private System.Windows.Forms.PictureBox m_picTab2;
        private System.Windows.Forms.PictureBox m_picTab3;
        private System.Windows.Forms.PictureBox m_picTab4;
        private System.Windows.Forms.PictureBox m_picTab5;
        private System.Windows.Forms.PictureBox m_picTab6;
        private System.Windows.Forms.PictureBox m_picTitleHelp;
        private System.Windows.Forms.Label m_lblTop;
        private System.Windows.Forms.Panel m_panelTab;
        private System.Windows.Forms.Panel m_panelTop;
        private System.Windows.Forms.ImageList m_ImageList;
        private System.Windows.Forms.Panel m_panelTip;
        private System.Windows.Forms.Label m_lblNoTip;
        private System.Windows.Forms.WebBrowser m_wbTip;
        private System.Windows.Forms.ToolTip m_toolTip;
    }
}
