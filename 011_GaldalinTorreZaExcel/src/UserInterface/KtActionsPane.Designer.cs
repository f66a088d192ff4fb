#pragma warning disable 1591

namespace Galdalin.TorreZa.Excel.UserInterface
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
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KtActionsPane));
            this.m_TabControl = new System.Windows.Forms.TabControl();
            this.m_tpTagging = new System.Windows.Forms.TabPage();
            this.m_imageList = new System.Windows.Forms.ImageList( this.components );
            this.m_TabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TabControl
            // 
            this.m_TabControl.Controls.Add(this.m_tpTagging);
            this.m_TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_TabControl.HotTrack = true;
            this.m_TabControl.ImageList = this.m_imageList;
            this.m_TabControl.ItemSize = new System.Drawing.Size(45, 30);
            this.m_TabControl.Location = new System.Drawing.Point(0, 0);
            this.m_TabControl.Margin = new System.Windows.Forms.Padding(0);
            this.m_TabControl.Multiline = true;
            this.m_TabControl.Name = "m_TabControl";
            this.m_TabControl.Padding = new System.Drawing.Point(0, 0);
            this.m_TabControl.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_TabControl.SelectedIndex = 0;
            this.m_TabControl.ShowToolTips = true;
            this.m_TabControl.Size = new System.Drawing.Size(270, 300);
            this.m_TabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.m_TabControl.TabIndex = 3;
            // 
            // m_tpTagging
            // 
            this.m_tpTagging.BackColor = System.Drawing.Color.White;
            this.m_tpTagging.ImageKey = "workpaper_properties.bmp";
            this.m_tpTagging.Location = new System.Drawing.Point(4, 34);
            this.m_tpTagging.Margin = new System.Windows.Forms.Padding(0);
            this.m_tpTagging.Name = "m_tpTagging";
            this.m_tpTagging.Size = new System.Drawing.Size(262, 262);
            this.m_tpTagging.TabIndex = 0;
            this.m_tpTagging.ToolTipText = "Workpaper Properties";
            this.m_tpTagging.UseVisualStyleBackColor = true;
            // 
            // m_imageList
            // 
            this.m_imageList.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject("m_imageList.ImageStream") ) );
            this.m_imageList.TransparentColor = System.Drawing.Color.Magenta;
            this.m_imageList.Images.SetKeyName(0, "workpaper_properties.bmp");
            // 
            // KtActionsPane
            // 
            this.Controls.Add(this.m_TabControl);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "KtActionsPane";
            this.Size = new System.Drawing.Size(270, 300);
            this.Resize += new System.EventHandler(this.KtActionsPane_Resize);
            this.m_TabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        protected internal System.Windows.Forms.TabControl m_TabControl;
        private System.Windows.Forms.ImageList m_imageList;
        protected internal System.Windows.Forms.TabPage m_tpTagging;
    }
}

#pragma warning restore 1591
