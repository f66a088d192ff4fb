namespace Galdalin.TorreZa.Word.BusinessLogic
{
    partial class ResolveConsistencyError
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResolveConsistencyError));
            this.panelCopyPaste = new System.Windows.Forms.Panel();
            this.btnResolveRetainData = new System.Windows.Forms.Button();
            this.btnPaste = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnResolve = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.imageListPic = new System.Windows.Forms.ImageList(this.components);
            this.lblComment = new System.Windows.Forms.Label();
            this.btnResolveAll = new System.Windows.Forms.Button();
            this.txtComment = new System.Windows.Forms.RichTextBox();
            this.lblHeading = new System.Windows.Forms.TextBox();
            this.statusStripError = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelTotal = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelCurrent = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnLog = new System.Windows.Forms.Button();
            this.panelCopyPaste.SuspendLayout();
            this.statusStripError.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelCopyPaste
            // 
            this.panelCopyPaste.Controls.Add(this.btnResolveRetainData);
            this.panelCopyPaste.Controls.Add(this.btnPaste);
            this.panelCopyPaste.Controls.Add(this.btnNext);
            this.panelCopyPaste.Controls.Add(this.btnResolve);
            this.panelCopyPaste.Controls.Add(this.btnPrevious);
            resources.ApplyResources(this.panelCopyPaste, "panelCopyPaste");
            this.panelCopyPaste.Name = "panelCopyPaste";
            // 
            // btnResolveRetainData
            // 
            resources.ApplyResources(this.btnResolveRetainData, "btnResolveRetainData");
            this.btnResolveRetainData.Name = "btnResolveRetainData";
            this.btnResolveRetainData.UseVisualStyleBackColor = true;
            this.btnResolveRetainData.Click += new System.EventHandler(this.btnResolveRetainData_Click);
            // 
            // btnPaste
            // 
            resources.ApplyResources(this.btnPaste, "btnPaste");
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.Tag = " ";
            this.btnPaste.UseVisualStyleBackColor = true;
            this.btnPaste.Click += new System.EventHandler(this.btnPaste_Click);
            // 
            // btnNext
            // 
            resources.ApplyResources(this.btnNext, "btnNext");
            this.btnNext.Name = "btnNext";
            this.btnNext.Tag = " ";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnResolve
            // 
            resources.ApplyResources(this.btnResolve, "btnResolve");
            this.btnResolve.Name = "btnResolve";
            this.btnResolve.UseVisualStyleBackColor = true;
            this.btnResolve.Click += new System.EventHandler(this.btnResolve_Click);
            // 
            // btnPrevious
            // 
            resources.ApplyResources(this.btnPrevious, "btnPrevious");
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // imageListPic
            // 
            this.imageListPic.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListPic.ImageStream")));
            this.imageListPic.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListPic.Images.SetKeyName(0, "ResetAnswerMenuImage.bmp");
            this.imageListPic.Images.SetKeyName(1, "AcceptAllChangesImage.bmp");
            // 
            // lblComment
            // 
            resources.ApplyResources(this.lblComment, "lblComment");
            this.lblComment.Name = "lblComment";
            // 
            // btnResolveAll
            // 
            resources.ApplyResources(this.btnResolveAll, "btnResolveAll");
            this.btnResolveAll.Name = "btnResolveAll";
            this.btnResolveAll.UseVisualStyleBackColor = true;
            this.btnResolveAll.Click += new System.EventHandler(this.btnResolveAll_Click);
            // 
            // txtComment
            // 
            resources.ApplyResources(this.txtComment, "txtComment");
            this.txtComment.Name = "txtComment";
            // 
            // lblHeading
            // 
            this.lblHeading.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.lblHeading, "lblHeading");
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.ReadOnly = true;
            this.lblHeading.Enter += new System.EventHandler(this.lblHeading_Enter);
            // 
            // statusStripError
            // 
            this.statusStripError.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelTotal,
            this.toolStripStatusLabelCurrent});
            resources.ApplyResources(this.statusStripError, "statusStripError");
            this.statusStripError.Name = "statusStripError";
            // 
            // toolStripStatusLabelTotal
            // 
            this.toolStripStatusLabelTotal.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabelTotal.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripStatusLabelTotal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabelTotal.Name = "toolStripStatusLabelTotal";
            resources.ApplyResources(this.toolStripStatusLabelTotal, "toolStripStatusLabelTotal");
            // 
            // toolStripStatusLabelCurrent
            // 
            this.toolStripStatusLabelCurrent.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabelCurrent.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripStatusLabelCurrent.Name = "toolStripStatusLabelCurrent";
            resources.ApplyResources(this.toolStripStatusLabelCurrent, "toolStripStatusLabelCurrent");
            // 
            // btnLog
            // 
            resources.ApplyResources(this.btnLog, "btnLog");
            this.btnLog.Name = "btnLog";
            this.btnLog.UseVisualStyleBackColor = true;
            this.btnLog.Click += new System.EventHandler(this.btnLog_Click);
            // 
            // ResolveConsistencyError
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnLog);
            this.Controls.Add(this.statusStripError);
            this.Controls.Add(this.lblHeading);
            this.Controls.Add(this.txtComment);
            this.Controls.Add(this.btnResolveAll);
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.panelCopyPaste);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ResolveConsistencyError";
            this.Load += new System.EventHandler(this.ResolveConsistencyError_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ResolveConsistencyError_FormClosing);
            this.panelCopyPaste.ResumeLayout(false);
            this.statusStripError.ResumeLayout(false);
            this.statusStripError.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panelCopyPaste;
        private System.Windows.Forms.Label lblComment;
        private System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnResolve;
        private System.Windows.Forms.Button btnResolveAll;
        private System.Windows.Forms.Button btnPaste;
        private System.Windows.Forms.ImageList imageListPic;
        private System.Windows.Forms.RichTextBox txtComment;
        private System.Windows.Forms.TextBox lblHeading;
        private System.Windows.Forms.Button btnResolveRetainData;
        private System.Windows.Forms.StatusStrip statusStripError;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelTotal;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelCurrent;
        private System.Windows.Forms.Button btnLog;
    }
}
