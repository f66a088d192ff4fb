namespace Galdalin.TorreZa.Word.UserInterface
{
    partial class KtActionsPane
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

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KtActionsPane));
            m_TabControl = new System.Windows.Forms.TabControl();
            m_tpTagging = new System.Windows.Forms.TabPage();
            m_tpTipAssociation = new System.Windows.Forms.TabPage();
            m_tpTip = new System.Windows.Forms.TabPage();
            m_tpViewValidate = new System.Windows.Forms.TabPage();
            m_imageList = new System.Windows.Forms.ImageList(this.components);
            m_TabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TabControl
            // 
            m_TabControl.Controls.Add(m_tpTagging);
            m_TabControl.Controls.Add(m_tpTipAssociation);
            m_TabControl.Controls.Add(m_tpTip);
            m_TabControl.Controls.Add(m_tpViewValidate);
            m_TabControl.HotTrack = true;
            m_TabControl.ImageList = m_imageList;
            m_TabControl.ItemSize = new System.Drawing.Size(45, 30);
            m_TabControl.Location = new System.Drawing.Point(0, 0);
            m_TabControl.Margin = new System.Windows.Forms.Padding(0);
            m_TabControl.Multiline = true;
            m_TabControl.Name = "m_TabControl";
            m_TabControl.Padding = new System.Drawing.Point(0, 0);
            m_TabControl.RightToLeft = System.Windows.Forms.RightToLeft.No;
            m_TabControl.SelectedIndex = 0;
            m_TabControl.ShowToolTips = true;
            m_TabControl.Size = new System.Drawing.Size(270, 300);
            m_TabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            m_TabControl.TabIndex = 3;
            m_TabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.Tab_Selecting);
            // 
            // m_tpTagging
            // 
            m_tpTagging.BackColor = System.Drawing.Color.White;
            m_tpTagging.ImageKey = "workpaper_properties.bmp";
            m_tpTagging.Location = new System.Drawing.Point(4, 34);
            m_tpTagging.Margin = new System.Windows.Forms.Padding(0);
            m_tpTagging.Name = "m_tpTagging";
            m_tpTagging.Size = new System.Drawing.Size(262, 262);
            m_tpTagging.TabIndex = 0;
            m_tpTagging.ToolTipText = "Workpaper Properties";
            m_tpTagging.UseVisualStyleBackColor = true;
            // 
            // m_tpTipAssociation
            // 
            m_tpTipAssociation.BackColor = System.Drawing.Color.White;
            m_tpTipAssociation.ImageKey = "tip_association_dropshadow.bmp";
            m_tpTipAssociation.Location = new System.Drawing.Point(4, 34);
            m_tpTipAssociation.Name = "m_tpTipAssociation";
            m_tpTipAssociation.Size = new System.Drawing.Size(262, 262);
            m_tpTipAssociation.TabIndex = 3;
            m_tpTipAssociation.ToolTipText = "Tip Association";
            m_tpTipAssociation.UseVisualStyleBackColor = true;
            // 
            // m_tpTip
            // 
            m_tpTip.BackColor = System.Drawing.Color.White;
            m_tpTip.ImageKey = "smart_tip_preview.bmp";
            m_tpTip.Location = new System.Drawing.Point(4, 34);
            m_tpTip.Margin = new System.Windows.Forms.Padding(0);
            m_tpTip.Name = "m_tpTip";
            m_tpTip.Size = new System.Drawing.Size(262, 262);
            m_tpTip.TabIndex = 1;
            m_tpTip.ToolTipText = "Preview Tips";
            m_tpTip.UseVisualStyleBackColor = true;
            // 
            // m_tpViewValidate
            // 
            m_tpViewValidate.BackColor = System.Drawing.Color.White;
            m_tpViewValidate.ImageKey = "View_validate_tags.bmp";
            m_tpViewValidate.Location = new System.Drawing.Point(4, 34);
            m_tpViewValidate.Margin = new System.Windows.Forms.Padding(0);
            m_tpViewValidate.Name = "m_tpViewValidate";
            m_tpViewValidate.Size = new System.Drawing.Size(262, 262);
            m_tpViewValidate.TabIndex = 2;
            m_tpViewValidate.ToolTipText = "View and Validate Tags";
            m_tpViewValidate.UseVisualStyleBackColor = true;
            // 
            // m_imageList
            // 
            m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
            m_imageList.TransparentColor = System.Drawing.Color.Magenta;
            m_imageList.Images.SetKeyName(0, "smart_tip_preview.bmp");
            m_imageList.Images.SetKeyName(1, "tip_association_dropshadow.bmp");
            m_imageList.Images.SetKeyName(2, "View_validate_tags.bmp");
            m_imageList.Images.SetKeyName(3, "workpaper_properties.bmp");
            // 
            // KtActionsPane
            // 
            this.Controls.Add(m_TabControl);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "KtActionsPane";
            this.Size = new System.Drawing.Size(270, 300);
            this.Resize += new System.EventHandler(this.KtActionsPane_Resize);
            m_TabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        protected internal System.Windows.Forms.TabControl m_TabControl;
        protected internal System.Windows.Forms.TabPage m_tpTip;
        protected internal System.Windows.Forms.TabPage m_tpViewValidate;
        protected internal System.Windows.Forms.TabPage m_tpTagging;
        protected internal System.Windows.Forms.TabPage m_tpTipAssociation;        
        private System.Windows.Forms.ImageList m_imageList;


    }
}
