/*
 * Shows a modal error prompt with Retry and Abort buttons and reports the choice as an
 * EnumMessageResult. The constructor sets Break as the starting result and fills the caption,
 * message and icon; the Load handler then swaps in localized button texts. Each click handler
 * stores its result in _messageResult and closes the form, and Launch reads that field after
 * ShowDialog returns. Each method passes an exception raised in its try block to a trace handler
 * and then rethrows it.
 */
using System;

using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary;
using System.Windows.Forms;
using PostSharp.Aspects;
using PostSharp.Aspects.Advices;
using PostSharp.Extensibility;
using PostSharp.Aspects.Internals;
using PostSharp.Reflection;
using PostSharp.Serialization;
using PostSharp;

using GlobalEnums = Galdalin.TrialBalance.Infrastructure.GlobalEnums;

namespace Galdalin.TrialBalance.UI.Forms{
public class FormCustom2ButtonError: System.Windows.Forms.Form
{
	
	/// <summary>
	/// The result that Launch reports. Only Retry_Click sets Retry, so closing the window any other
	/// way, such as with the title-bar close box, leaves the Break set by the constructor.
	/// </summary>
	private GlobalEnums.EnumMessageResult _messageResult;
	
	/// <summary>
	/// Shows the dialog without an owner and reads the result before the using block disposes the
	/// form.
	/// </summary>
	static public GlobalEnums.EnumMessageResult Launch(string caption, string message)
	{
		try {
			GlobalEnums.EnumMessageResult result = default(GlobalEnums.EnumMessageResult);
			 	using (FormCustom2ButtonError customForm = new FormCustom2ButtonError(caption, message)) {
				customForm.ShowDialog();
				
				result = customForm._messageResult;
			} 
			return result;
		} catch(System.Exception ex) {
			PostSharp.Aspects.MethodExecutionArgs exceptionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, null);
			exceptionArgs.Exception = ex;
			PostSharp.ImplementationDetails_10a9015c.TraceAspectHolderD.ExceptionTrace5325.OnException(exceptionArgs);
            throw;
		}
	}
	
	public FormCustom2ButtonError(string caption, string message)
		: 
		base()
	{
		// Starting result, in place before any click.
		_messageResult = GlobalEnums.EnumMessageResult.Break;
		visualControls = new string[]{"components", "_retryButton", "_breakButton", "_messageLabel", "_messagePictureBox"};
		try {
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			this.Text = caption;
			_messageLabel.Text = message;
			// Replaces the designer icon, so it needs the picture box that InitializeComponent
			// creates.
			_messagePictureBox.Image = (System.Drawing.Image)App.Resources.Resources.icoW95MBX03_ICO.ToBitmap();
		} catch(System.Exception ex) {
			PostSharp.Aspects.MethodExecutionArgs exceptionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, null);
			exceptionArgs.Exception = ex;
			PostSharp.ImplementationDetails_10a9015c.TraceAspectHolderD.ExceptionTrace5326.OnException(exceptionArgs);
            throw;
	    }
	}
	
	private void Form_Load(object sender, System.EventArgs e)
	{
		try {
			LoadLocale();
			// The delegate is optional and is called only when something has assigned it.
			if (DelegateInstances.BringOfficeToTop != null) {
				DelegateInstances.BringOfficeToTop();
			}
		} catch(System.Exception ex) {
			PostSharp.Aspects.MethodExecutionArgs exceptionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, null);
			exceptionArgs.Exception = ex;
			PostSharp.ImplementationDetails_10a9015c.TraceAspectHolderD.ExceptionTrace5327.OnException(exceptionArgs);
            throw;
	    }
	}
	
	
	//Changes embedded text To the current language
	private void LoadLocale()
	{
		try {
			// Localized texts replace the designer ones ("&Abort" and "&Retry") and are looked up
			// by two numeric keys.
			_breakButton.Text = global::Galdalin.TrialBalance.Infrastructure.Localizer.GetFormText(6600, 4020);
			_retryButton.Text = global::Galdalin.TrialBalance.Infrastructure.Localizer.GetFormText(6600, 4005);
		} catch(System.Exception ex) {
			PostSharp.Aspects.MethodExecutionArgs exceptionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, null);
			exceptionArgs.Exception = ex;
			PostSharp.ImplementationDetails_10a9015c.TraceAspectHolderD.ExceptionTrace5328.OnException(exceptionArgs);
            throw;
	    }
	}
	
	
	/// <summary>
	/// Stores Retry and closes the form, which ends ShowDialog in Launch.
	/// </summary>
	private void Retry_Click(object eventSender, System.EventArgs eventArgs)
	{
		try {
			_messageResult = GlobalEnums.EnumMessageResult.Retry;
			this.Close();
		} catch(System.Exception ex) {
			PostSharp.Aspects.MethodExecutionArgs exceptionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, null);
			exceptionArgs.Exception = ex;
			PostSharp.ImplementationDetails_10a9015c.TraceAspectHolderD.ExceptionTrace5329.OnException(exceptionArgs);
            throw;
	    }
	}
	
	/// <summary>
	/// Sets the same value the constructor already set, then closes the form.
	/// </summary>
	private void Break_Click(object eventSender, System.EventArgs eventArgs)
	{
		try {
			_messageResult = GlobalEnums.EnumMessageResult.Break;
			this.Close();
		} catch(System.Exception ex) {
			PostSharp.Aspects.MethodExecutionArgs exceptionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, null);
			exceptionArgs.Exception = ex;
			PostSharp.ImplementationDetails_10a9015c.TraceAspectHolderD.ExceptionTrace5330.OnException(exceptionArgs);
            throw;
		}
	}
	
    /// <summary>
    /// Designer layout: Retry is the AcceptButton, so Enter chooses Retry, while the break button's
    /// designer text reads Abort. The Load event is wired to Form_Load here.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
	private void InitializeComponent()
	{
		try {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCustom2ButtonError));
			this._retryButton = new System.Windows.Forms.Button();
			this._breakButton = new System.Windows.Forms.Button();
			this._messageLabel = new System.Windows.Forms.Label();
			this._messagePictureBox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)this._messagePictureBox).BeginInit();
			this.SuspendLayout();
			this._retryButton.BackColor = System.Drawing.SystemColors.Control;
			this._retryButton.Cursor = System.Windows.Forms.Cursors.Default;
			this._retryButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this._retryButton.Location = new System.Drawing.Point(256, 168);
			this._retryButton.Name = "_retryButton";
			this._retryButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._retryButton.Size = new System.Drawing.Size(89, 25);
			this._retryButton.TabIndex = 1;
			this._retryButton.Text = "&Retry";
			this._retryButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._retryButton.UseVisualStyleBackColor = false;
			this._retryButton.Click += new System.EventHandler(this.Retry_Click);
			this._breakButton.BackColor = System.Drawing.SystemColors.Control;
			this._breakButton.Cursor = System.Windows.Forms.Cursors.Default;
			this._breakButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this._breakButton.Location = new System.Drawing.Point(352, 168);
			this._breakButton.Name = "_breakButton";
			this._breakButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._breakButton.Size = new System.Drawing.Size(89, 25);
			this._breakButton.TabIndex = 2;
			this._breakButton.Text = "&Abort";
			this._breakButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._breakButton.UseVisualStyleBackColor = false;
			this._breakButton.Click += new System.EventHandler(this.Break_Click);
			this._messageLabel.BackColor = System.Drawing.SystemColors.Control;
			this._messageLabel.Cursor = System.Windows.Forms.Cursors.Default;
			this._messageLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this._messageLabel.Location = new System.Drawing.Point(40, 8);
			this._messageLabel.Name = "_messageLabel";
			this._messageLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._messageLabel.Size = new System.Drawing.Size(393, 145);
			this._messageLabel.TabIndex = 0;
			this._messagePictureBox.Cursor = System.Windows.Forms.Cursors.Default;
			this._messagePictureBox.Image = (System.Drawing.Image)resources.GetObject("_messagePictureBox.Image");
			this._messagePictureBox.Location = new System.Drawing.Point(8, 16);
			this._messagePictureBox.Name = "_messagePictureBox";
			this._messagePictureBox.Size = new System.Drawing.Size(32, 32);
			this._messagePictureBox.TabIndex = 3;
			this._messagePictureBox.TabStop = false;
			this.AcceptButton = this._retryButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(444, 198);
			this.Controls.Add(this._retryButton);
			this.Controls.Add(this._breakButton);
			this.Controls.Add(this._messageLabel);
			this.Controls.Add(this._messagePictureBox);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(3, 25);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormCustom2ButtonError";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			base.Load += new System.EventHandler(this.Form_Load);
			((System.ComponentModel.ISupportInitialize)this._messagePictureBox).EndInit();
			this.ResumeLayout(false);
		} catch(System.Exception ex) {
			PostSharp.Aspects.MethodExecutionArgs exceptionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, null);
			exceptionArgs.Exception = ex;
			PostSharp.ImplementationDetails_10a9015c.TraceAspectHolderD.ExceptionTrace5331.OnException(exceptionArgs);
            throw;
		}
	}
		///<summary>
        ///Required by the Windows Form Designer
        ///</summary>

    private System.ComponentModel.IContainer components;

	private System.Windows.Forms.PictureBox _messagePictureBox;
	private System.Windows.Forms.Label _messageLabel;
	private System.Windows.Forms.Button _retryButton;
	private System.Windows.Forms.Button _breakButton;
	
    private string[] visualControls;
    
}
}
