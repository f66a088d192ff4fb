namespace DalnoNix
{
    partial class PDFBinderIndexViewOptions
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
            this.components = new System.ComponentModel.Container();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.selectAll_button = new System.Windows.Forms.Button();
            this.deselectAll_button = new System.Windows.Forms.Button();
            this.bubbleHelp_pictureBox = new System.Windows.Forms.PictureBox();
            this.bubleHelp_toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_headerPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bubbleHelp_pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_titleLabel
            // 
            this.m_titleLabel.Font = new System.Drawing.Font("Segoe UI", 11.5F, System.Drawing.FontStyle.Bold);
            this.m_titleLabel.Size = new System.Drawing.Size(136, 27);
            // 
            // m_subtitleLabel
            // 
            this.m_subtitleLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.m_subtitleLabel.Location = new System.Drawing.Point(46, 37);
            this.m_subtitleLabel.Size = new System.Drawing.Size(98, 14);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(84, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 15);
            this.label2.TabIndex = 6;
            this.label2.Text = "label2";
            this.label2.Visible = false;
            // 
            // comboBox1
            // 
            this.comboBox1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(23, 82);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(195, 23);
            this.comboBox1.TabIndex = 7;
            this.comboBox1.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(30, 75);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 15);
            this.label3.TabIndex = 8;
            this.label3.Text = "label3";
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Location = new System.Drawing.Point(31, 100);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(570, 164);
            this.checkedListBox1.TabIndex = 11;
            this.checkedListBox1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox1_ItemCheck);
            // 
            // selectAll_button
            // 
            this.selectAll_button.FlatAppearance.BorderColor = System.Drawing.SystemColors.InactiveBorder;
            this.selectAll_button.FlatAppearance.BorderSize = 0;
            this.selectAll_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.selectAll_button.Location = new System.Drawing.Point(408, 72);
            this.selectAll_button.Name = "selectAll_button";
            this.selectAll_button.Size = new System.Drawing.Size(95, 21);
            this.selectAll_button.TabIndex = 10;
            this.selectAll_button.Text = "button1";
            this.selectAll_button.UseVisualStyleBackColor = true;
            this.selectAll_button.Click += new System.EventHandler(this.SelectAll_Clicked);
            // 
            // deselectAll_button
            // 
            this.deselectAll_button.FlatAppearance.BorderColor = System.Drawing.SystemColors.InactiveBorder;
            this.deselectAll_button.FlatAppearance.BorderSize = 0;
            this.deselectAll_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.deselectAll_button.Location = new System.Drawing.Point(509, 72);
            this.deselectAll_button.Name = "deselectAll_button";
            this.deselectAll_button.Size = new System.Drawing.Size(95, 21);
            this.deselectAll_button.TabIndex = 10;
            this.deselectAll_button.Text = "button2";
            this.deselectAll_button.UseVisualStyleBackColor = true;
            this.deselectAll_button.Click += new System.EventHandler(this.DeselectAll_Clicked);
            // 
            // bubbleHelp_pictureBox
            // 
            this.bubbleHelp_pictureBox.Location = new System.Drawing.Point(142, 63);
            this.bubbleHelp_pictureBox.Name = "bubbleHelp_pictureBox";
            this.bubbleHelp_pictureBox.Size = new System.Drawing.Size(14, 19);
            this.bubbleHelp_pictureBox.TabIndex = 12;
            this.bubbleHelp_pictureBox.TabStop = false;
            this.bubleHelp_toolTip.SetToolTip(this.bubbleHelp_pictureBox, "This is where the buble help text will go.");
            this.bubbleHelp_pictureBox.Visible = false;
            // 
            // bubleHelp_toolTip
            // 
            this.bubleHelp_toolTip.IsBalloon = true;
            // 
            // PDFBinderIndexViewOptions
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.deselectAll_button);
            this.Controls.Add(this.bubbleHelp_pictureBox);
            this.Controls.Add(this.selectAll_button);
            this.Controls.Add(this.checkedListBox1);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PDFBinderIndexViewOptions";
            this.Size = new System.Drawing.Size(626, 330);
            this.Load += new System.EventHandler(this.BinderIndexView_Load);
            this.Controls.SetChildIndex(this.checkedListBox1, 0);
            this.Controls.SetChildIndex(this.selectAll_button, 0);
            this.Controls.SetChildIndex(this.bubbleHelp_pictureBox, 0);
            this.Controls.SetChildIndex(this.deselectAll_button, 0);
            this.Controls.SetChildIndex(this.comboBox1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.m_headerPanel, 0);
            this.Controls.SetChildIndex(this.m_headerSeparator, 0);
            this.Controls.SetChildIndex(this.m_titleLabel, 0);
            this.Controls.SetChildIndex(this.m_subtitleLabel, 0);
            this.Controls.SetChildIndex(this.m_headerPicture, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_headerPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bubbleHelp_pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private System.Windows.Forms.Button selectAll_button;
        private System.Windows.Forms.Button deselectAll_button;
        private System.Windows.Forms.PictureBox bubbleHelp_pictureBox;
        private System.Windows.Forms.ToolTip bubleHelp_toolTip;
    }
}
