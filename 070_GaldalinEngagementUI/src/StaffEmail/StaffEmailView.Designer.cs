namespace Galdalin.Engagement.UI.StaffEmail
{
  partial class StaffEmailView
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonOK;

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
      this.textBoxEmail = new DevExpress.XtraEditors.TextEdit();
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.buttonOK = new System.Windows.Forms.Button();
      this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider();
      System.Windows.Forms.Panel EmailPanel;
      EmailPanel = new System.Windows.Forms.Panel();
      EmailPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.textBoxEmail.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
      this.SuspendLayout();
      // 
      // EmailPanel
      // 
      EmailPanel.Controls.Add(this.textBoxEmail);
      EmailPanel.Controls.Add(this.label2);
      EmailPanel.Controls.Add(this.label1);
      EmailPanel.Controls.Add(this.buttonCancel);
      EmailPanel.Controls.Add(this.buttonOK);
      EmailPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      EmailPanel.Location = new System.Drawing.Point(0, 0);
      EmailPanel.Name = "EmailPanel";
      EmailPanel.Size = new System.Drawing.Size(379, 115);
      EmailPanel.TabIndex = 2;
      // 
      // textBoxEmail
      // 
      this.textBoxEmail.Location = new System.Drawing.Point(89, 42);
      this.textBoxEmail.Name = "textBoxEmail";
      this.textBoxEmail.Properties.MaxLength = 128;
      this.textBoxEmail.Size = new System.Drawing.Size(273, 20);
      this.textBoxEmail.TabIndex = 0;
      this.textBoxEmail.EditValueChanged += new System.EventHandler(this.TextBoxEmail_TextChange);
      this.textBoxEmail.TextChanged += new System.EventHandler(this.TextBoxEmail_TextChange);
      this.textBoxEmail.Validating += new System.ComponentModel.CancelEventHandler(this.TextBoxEmail_Validating);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(20, 45);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(66, 13);
      this.label2.TabIndex = 4;
      this.label2.Text = "&Work e-mail:";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(19, 17);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(327, 13);
      this.label1.TabIndex = 3;
      this.label1.Text = "You must enter your e-mail before launching Engagement Organizer.";
      // 
      // buttonCancel
      // 
      this.buttonCancel.CausesValidation = false;
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(290, 80);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(70, 23);
      this.buttonCancel.TabIndex = 2;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      // 
      // buttonOK
      // 
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOK.Enabled = false;
      this.buttonOK.Location = new System.Drawing.Point(212, 80);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(70, 23);
      this.buttonOK.TabIndex = 1;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.ButtonOK_Click);
      // 
      // dxErrorProvider1
      // 
      this.dxErrorProvider1.ContainerControl = this;
      // 
      // StaffEmailView
      // 
      this.AcceptButton = this.buttonOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(379, 115);
      this.Controls.Add(EmailPanel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "StaffEmailView";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Enter Work E-mail";
      this.Load += new System.EventHandler(this.Form_load);
      EmailPanel.ResumeLayout(false);
      EmailPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.textBoxEmail.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    private DevExpress.XtraEditors.TextEdit textBoxEmail;
    private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
  }
}
