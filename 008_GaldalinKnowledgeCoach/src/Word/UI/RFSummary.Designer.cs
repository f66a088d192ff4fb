namespace Galdalin.KnowledgeCoach.Word.UI
{
    partial class RFSummary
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RFSummary));
            this.lblInsertedRowCount = new System.Windows.Forms.Label();
            this.lblDeletedRowCount = new System.Windows.Forms.Label();
            this.lblUpdateCount = new System.Windows.Forms.Label();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnReject = new System.Windows.Forms.Button();
            this.btnAcceptAll = new System.Windows.Forms.Button();
            this.btnRejectAll = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.lblCustomizationSummary = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btntextlabel = new System.Windows.Forms.Label();
            this.lblComment = new System.Windows.Forms.Label();
            this.txtComments = new System.Windows.Forms.TextBox();
            this.picHelp = new System.Windows.Forms.PictureBox();
            this.blnFieldHelp = new DevComponents.DotNetBar.BalloonTip();
            this.lblHidden = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInsertedRowCount
            // 
            this.lblInsertedRowCount.AutoSize = true;
            this.lblInsertedRowCount.Location = new System.Drawing.Point(50, 146);
            this.lblInsertedRowCount.Name = "lblInsertedRowCount";
            this.lblInsertedRowCount.Size = new System.Drawing.Size(73, 13);
            this.lblInsertedRowCount.TabIndex = 0;
            this.lblInsertedRowCount.Text = "Inserted rows:";
            // 
            // lblDeletedRowCount
            // 
            this.lblDeletedRowCount.AutoSize = true;
            this.lblDeletedRowCount.Location = new System.Drawing.Point(51, 166);
            this.lblDeletedRowCount.Name = "lblDeletedRowCount";
            this.lblDeletedRowCount.Size = new System.Drawing.Size(72, 13);
            this.lblDeletedRowCount.TabIndex = 0;
            this.lblDeletedRowCount.Text = "Deleted rows:";
            // 
            // lblUpdateCount
            // 
            this.lblUpdateCount.AutoSize = true;
            this.lblUpdateCount.Location = new System.Drawing.Point(48, 186);
            this.lblUpdateCount.Name = "lblUpdateCount";
            this.lblUpdateCount.Size = new System.Drawing.Size(75, 13);
            this.lblUpdateCount.TabIndex = 0;
            this.lblUpdateCount.Text = "Modified rows:";
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(43, 220);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(69, 28);
            this.btnAccept.TabIndex = 1;
            this.btnAccept.Text = "&Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnReject
            // 
            this.btnReject.Location = new System.Drawing.Point(116, 220);
            this.btnReject.Name = "btnReject";
            this.btnReject.Size = new System.Drawing.Size(71, 28);
            this.btnReject.TabIndex = 1;
            this.btnReject.Text = "&Reject";
            this.btnReject.UseVisualStyleBackColor = true;
            this.btnReject.Click += new System.EventHandler(this.btnReject_Click);
            // 
            // btnAcceptAll
            // 
            this.btnAcceptAll.Location = new System.Drawing.Point(193, 220);
            this.btnAcceptAll.Name = "btnAcceptAll";
            this.btnAcceptAll.Size = new System.Drawing.Size(69, 28);
            this.btnAcceptAll.TabIndex = 1;
            this.btnAcceptAll.Text = "A&ccept All";
            this.btnAcceptAll.UseVisualStyleBackColor = true;
            this.btnAcceptAll.Click += new System.EventHandler(this.btnAcceptAll_Click);
            // 
            // btnRejectAll
            // 
            this.btnRejectAll.Location = new System.Drawing.Point(266, 220);
            this.btnRejectAll.Name = "btnRejectAll";
            this.btnRejectAll.Size = new System.Drawing.Size(71, 28);
            this.btnRejectAll.TabIndex = 1;
            this.btnRejectAll.Text = "R&eject All";
            this.btnRejectAll.UseVisualStyleBackColor = true;
            this.btnRejectAll.Click += new System.EventHandler(this.btnRejectAll_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(215, 159);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(121, 28);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "&Next Change";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Location = new System.Drawing.Point(185, 126);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(151, 28);
            this.btnPrevious.TabIndex = 1;
            this.btnPrevious.Text = "&Previous Change";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // lblCustomizationSummary
            // 
            this.lblCustomizationSummary.AutoSize = true;
            this.lblCustomizationSummary.Location = new System.Drawing.Point(2, 126);
            this.lblCustomizationSummary.Name = "lblCustomizationSummary";
            this.lblCustomizationSummary.Size = new System.Drawing.Size(121, 13);
            this.lblCustomizationSummary.TabIndex = 3;
            this.lblCustomizationSummary.Text = "Customization Summary:";
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(266, 252);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(71, 28);
            this.btnHelp.TabIndex = 5;
            this.btnHelp.Text = "&Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(193, 252);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 28);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btntextlabel
            // 
            this.btntextlabel.Location = new System.Drawing.Point(5, 4);
            this.btntextlabel.Name = "btntextlabel";
            this.btntextlabel.Size = new System.Drawing.Size(331, 119);
            this.btntextlabel.TabIndex = 6;
            this.btntextlabel.Text = resources.GetString("btntextlabel.Text");
            // 
            // lblComment
            // 
            this.lblComment.AutoSize = true;
            this.lblComment.Location = new System.Drawing.Point(3, 289);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(51, 13);
            this.lblComment.TabIndex = 7;
            this.lblComment.Text = "Comment";
            this.lblComment.Visible = false;
            // 
            // txtComments
            // 
            this.txtComments.Location = new System.Drawing.Point(88, 286);
            this.txtComments.Multiline = true;
            this.txtComments.Name = "txtComments";
            this.txtComments.Size = new System.Drawing.Size(249, 50);
            this.txtComments.TabIndex = 8;
            this.txtComments.Visible = false;
            // 
            // picHelp
            // 
            this.blnFieldHelp.SetBalloonCaption(this.picHelp, null);
            this.blnFieldHelp.SetBalloonText(this.picHelp, "There is a link to the help topic “Knowledge Coach engine”.");
            this.picHelp.Image = ((System.Drawing.Image)(resources.GetObject("picHelp.Image")));
            this.picHelp.Location = new System.Drawing.Point(56, 287);
            this.picHelp.Name = "picHelp";
            this.picHelp.Size = new System.Drawing.Size(12, 12);
            this.picHelp.TabIndex = 9;
            this.picHelp.TabStop = false;
            this.picHelp.Visible = false;
            this.picHelp.MouseHover += new System.EventHandler(this.picHelp_MouseHover);
            // 
            // blnFieldHelp
            // 
            this.blnFieldHelp.AutoCloseTimeOut = 10;
            this.blnFieldHelp.DefaultBalloonWidth = 270;
            this.blnFieldHelp.ShowBalloonOnFocus = true;
            // 
            // lblHidden
            // 
            this.lblHidden.ForeColor = System.Drawing.Color.Red;
            this.lblHidden.Location = new System.Drawing.Point(2, 251);
            this.lblHidden.Name = "lblHidden";
            this.lblHidden.Size = new System.Drawing.Size(185, 29);
            this.lblHidden.TabIndex = 10;
            this.lblHidden.Text = "Customization is hidden due to tailoring question";
            this.lblHidden.Visible = false;
            // 
            // RFSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(342, 287);
            this.Controls.Add(this.lblHidden);
            this.Controls.Add(this.picHelp);
            this.Controls.Add(this.txtComments);
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.btntextlabel);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblCustomizationSummary);
            this.Controls.Add(this.btnRejectAll);
            this.Controls.Add(this.btnAcceptAll);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnReject);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.lblUpdateCount);
            this.Controls.Add(this.lblDeletedRowCount);
            this.Controls.Add(this.lblInsertedRowCount);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RFSummary";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Customization Review";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RFSummary_FormClosing);
            this.Load += new System.EventHandler(this.RFSummary_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picHelp)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblInsertedRowCount;
        private System.Windows.Forms.Label lblDeletedRowCount;
        private System.Windows.Forms.Label lblUpdateCount;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnReject;
        private System.Windows.Forms.Button btnAcceptAll;
        private System.Windows.Forms.Button btnRejectAll;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.Label lblCustomizationSummary;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label btntextlabel;
        private System.Windows.Forms.Label lblComment;
        private System.Windows.Forms.TextBox txtComments;
        private System.Windows.Forms.PictureBox picHelp;
        private DevComponents.DotNetBar.BalloonTip blnFieldHelp;
        private System.Windows.Forms.Label lblHidden;
    }
}
