/*
 * Shows a modal message box built from a form that mimics either a Yes/No prompt or a single OK
 * prompt, and records a "do not display again" choice. Launch builds the form, whose constructor
 * fills the caption and message and then applies the style through the MessageBoxStyle setter. A
 * button click sets DialogResult and closes the dialog. Only after the dialog returns does Launch
 * read the checkbox, write the option and hand back the result. Each method passes an exception
 * raised in its try block to a trace handler and then rethrows it.
 */
using System;
using System.Windows.Forms;
using PostSharp.Aspects;
using PostSharp.Aspects.Advices;
using PostSharp.Extensibility;
using PostSharp.Aspects.Internals;
using PostSharp.Reflection;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Serialization;
using PostSharp;


namespace Galdalin.TrialBalance.UI.Forms{
public class FormCustom1ButtonError: System.Windows.Forms.Form
{
	
	/// <summary>
	/// Returns the button the user chose; with a null parentWindow the dialog is shown without an
	/// explicit owner. The form is disposed when the using block ends, so the checkbox and the
	/// result must be read inside it, after ShowDialog has returned.
	/// </summary>
	static public DialogResult Launch(string caption, string message, Microsoft.VisualBasic.MsgBoxStyle messageBoxStyle, string optionKey, System.Windows.Forms.IWin32Window parentWindow){
		
		try {
			System.Windows.Forms.DialogResult result = default(DialogResult);
			 	using (FormCustom1ButtonError customForm = new FormCustom1ButtonError(caption, message, messageBoxStyle)) {
				if (parentWindow == null) {
					customForm.ShowDialog();
				}
				else {
					customForm.ShowDialog(parentWindow);
				}
				
				// Runs after the dialog has closed, so the checkbox state the user left behind is
				// what gets stored.
				customForm.ConfigureDoNotDisplay(optionKey);
				result = customForm.DialogResult;
			} 
			return result;
		} catch(System.Exception ex) {
			// The argument object carries only the exception, with no instance or arguments, for
			// the trace handler; the bare throw then rethrows the original exception with its
			// stack intact.
			PostSharp.Aspects.MethodExecutionArgs exceptionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, null);
			exceptionArgs.Exception = ex;
			PostSharp.ImplementationDetails_10a9015c.TraceAspectHolderC.ExceptionTrace5315.OnException(exceptionArgs);
            throw;
		}
	}
		
	
	//Sets the MessageBoxStyle that this form will mimic
	private MsgBoxStyle MessageBoxStyle
	{
		// Only a setter exists, and the constructor applies the style once. Any value other than
		// YesNo falls through to the OK-only layout.
		set
		{
			//Setup the display
			try {
				//Select the proper combination of buttons and image to mimic the selected MessageBoxStyle
				switch (value) {
					// Yes/No layout: OK must be hidden because it sits at the same position (336,
					// 96) as No, and the two would otherwise overlap.
					case MsgBoxStyle.YesNo:
						//        Setup buttons
						//Yes
						_yesButton.Visible = true;
						_yesButton.Enabled = true;
					
						//No
						_noButton.Visible = true;
						_noButton.Enabled = true;
					
						//OK
						_okButton.Visible = false;
						_okButton.Enabled = false;
					
						// Replaces the icon that InitializeComponent loaded from the form's
						// resources.
						_messagePictureBox.Image = (System.Drawing.Image)App.Resources.Resources.icoW95MBX03_ICO.ToBitmap();
					
						//Close with No clicked as the default
						this.DialogResult = global::System.Windows.Forms.DialogResult.No;
						break;
					// For example, MsgBoxStyle.OkOnly and MsgBoxStyle.Critical both end up here,
					// showing only OK, the other icon, and OK as the default result.
					default:
						
		
						//        Setup buttons
						//Yes
						_yesButton.Visible = false;
						_yesButton.Enabled = false;
					
						//No
						_noButton.Visible = false;
						_noButton.Enabled = false;
					
						//OK
						_okButton.Visible = true;
						_okButton.Enabled = true;
					
						_messagePictureBox.Image = (System.Drawing.Image)App.Resources.Resources.icoW95MBX04_ICO.ToBitmap();
					
						//Close with OK clicked as the default
						this.DialogResult = global::System.Windows.Forms.DialogResult.OK;
						break;
				}
			} catch(System.Exception ex) {
				PostSharp.Aspects.MethodExecutionArgs exceptionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, null);
				exceptionArgs.Exception = ex;
				PostSharp.ImplementationDetails_10a9015c.TraceAspectHolderC.ExceptionTrace5316.OnException(exceptionArgs);
                throw;
	        }
		}
	} 
	
	public FormCustom1ButtonError(string caption, string message, Microsoft.VisualBasic.MsgBoxStyle messageBoxStyle)
		: 
		base()
	{
		// Holds the names of the control fields and is set before the try block.
		visualControls = new string[]{"components", "_noButton", "_yesButton", "_okButton", "_doNotDisplayCheckBox", "_messagePictureBox", "_messageLabel"};
		try {
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			this.Text = caption;
			_messageLabel.Text = message;
			// Must follow InitializeComponent, because the setter uses the buttons and the picture
			// box that it creates.
			MessageBoxStyle = messageBoxStyle;
		} catch(System.Exception ex) {
			PostSharp.Aspects.MethodExecutionArgs exceptionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, null);
			exceptionArgs.Exception = ex;
			PostSharp.ImplementationDetails_10a9015c.TraceAspectHolderC.ExceptionTrace5317.OnException(exceptionArgs);
            throw;
	    }
	}
	
	private void Form_Load(object eventSender, System.EventArgs eventArgs)
	{
		try {
			LoadLocale();
			// The delegate is optional and is called only when something has assigned it, after
			// the texts are localized.
			if (DelegateInstances.BringOfficeToTop != null) {
				DelegateInstances.BringOfficeToTop();
			}
		} catch(System.Exception ex) {
			PostSharp.Aspects.MethodExecutionArgs exceptionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, null);
			exceptionArgs.Exception = ex;
			PostSharp.ImplementationDetails_10a9015c.TraceAspectHolderC.ExceptionTrace5318.OnException(exceptionArgs);
            throw;
	    }
	}
	
	
	//Changes embedded text to the current language
	private void LoadLocale()
	{
		try {
			// Replaces the designer texts of the checkbox, Yes and No with localized ones looked
			// up by two numeric keys; OK keeps its designer text.
			_doNotDisplayCheckBox.Text = global::Galdalin.TrialBalance.Infrastructure.Localizer.GetFormText(1000, 1000);
			_yesButton.Text = global::Galdalin.TrialBalance.Infrastructure.Localizer.GetFormText(1000, 1005);
			_noButton.Text = global::Galdalin.TrialBalance.Infrastructure.Localizer.GetFormText(1000, 1010);
		} catch(System.Exception ex) {
			PostSharp.Aspects.MethodExecutionArgs exceptionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, null);
			exceptionArgs.Exception = ex;
			PostSharp.ImplementationDetails_10a9015c.TraceAspectHolderC.ExceptionTrace5319.OnException(exceptionArgs);
            throw;
	    }
	}
	
	
	//Sets the state of the Do not Display Again option in the TBSettings based on the value of the checkbox
	private void ConfigureDoNotDisplay(string optionKey)
	{
		try {
			// An unchecked box writes nothing, so an option that is already set stays as it was; a
			// checked box stores false under optionKey at the Real location.
			if (_doNotDisplayCheckBox.Checked) {
				global::Galdalin.TrialBalance.Infrastructure.TBSettings.SetTBSettingAsBoolean(optionKey, TrialBalance.Infrastructure.Enums.OptionLocation.Real, false);
			}
		} catch(System.Exception ex) {
			PostSharp.Aspects.MethodExecutionArgs exceptionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, null);
			exceptionArgs.Exception = ex;
			PostSharp.ImplementationDetails_10a9015c.TraceAspectHolderC.ExceptionTrace5320.OnException(exceptionArgs);
            throw;
	    }
	}
	
	/// <summary>
	/// Each click handler records its result and closes the form, which ends ShowDialog in Launch.
	/// </summary>
	private void OK_Click(object eventSender, System.EventArgs eventArgs)
	{
		try {
			Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteFunctionCall();
			this.DialogResult = global::System.Windows.Forms.DialogResult.OK;
			this.Close();
		} catch(System.Exception ex) {
			PostSharp.Aspects.MethodExecutionArgs exceptionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, null);
			exceptionArgs.Exception = ex;
			PostSharp.ImplementationDetails_10a9015c.TraceAspectHolderC.ExceptionTrace5321.OnException(exceptionArgs);
            throw;
	    }
	}
	
	/// <summary>
	/// Same pattern as OK_Click, reporting Yes.
	/// </summary>
	private void Yes_Click(object eventSender, System.EventArgs eventArgs)
	{
		try {
			Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteFunctionCall();
			this.DialogResult = global::System.Windows.Forms.DialogResult.Yes;
			this.Close();
		} catch(System.Exception ex) {
			PostSharp.Aspects.MethodExecutionArgs exceptionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, null);
			exceptionArgs.Exception = ex;
			PostSharp.ImplementationDetails_10a9015c.TraceAspectHolderC.ExceptionTrace5322.OnException(exceptionArgs);
            throw;
	    }
	}
	
	/// <summary>
	/// Same pattern as OK_Click, reporting No.
	/// </summary>
	private void No_Click(object eventSender, System.EventArgs eventArgs)
	{
		try {
			Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteFunctionCall();
			this.DialogResult = global::System.Windows.Forms.DialogResult.No;
			this.Close();
		} catch(System.Exception ex) {
			PostSharp.Aspects.MethodExecutionArgs exceptionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, null);
			exceptionArgs.Exception = ex;
			PostSharp.ImplementationDetails_10a9015c.TraceAspectHolderC.ExceptionTrace5323.OnException(exceptionArgs);
            throw;
		}
	}

    /// <summary>
    /// Designer layout: No and OK share one position and OK starts hidden, so the style setter
    /// decides which one shows. OK is the AcceptButton, and the Load event is wired to Form_Load
    /// here.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
	private void InitializeComponent()
	{
		try {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCustom1ButtonError));
			this._noButton = new System.Windows.Forms.Button();
			this._yesButton = new System.Windows.Forms.Button();
			this._okButton = new System.Windows.Forms.Button();
			this._doNotDisplayCheckBox = new System.Windows.Forms.CheckBox();
			this._messagePictureBox = new System.Windows.Forms.PictureBox();
			this._messageLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)this._messagePictureBox).BeginInit();
			this.SuspendLayout();
			this._noButton.BackColor = System.Drawing.SystemColors.Control;
			this._noButton.Cursor = System.Windows.Forms.Cursors.Default;
			this._noButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this._noButton.Location = new System.Drawing.Point(336, 96);
			this._noButton.Name = "_noButton";
			this._noButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._noButton.Size = new System.Drawing.Size(73, 25);
			this._noButton.TabIndex = 2;
			this._noButton.Text = "&No";
			this._noButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._noButton.UseVisualStyleBackColor = false;
			this._noButton.Click += new System.EventHandler(this.No_Click);
			this._yesButton.BackColor = System.Drawing.SystemColors.Control;
			this._yesButton.Cursor = System.Windows.Forms.Cursors.Default;
			this._yesButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this._yesButton.Location = new System.Drawing.Point(256, 96);
			this._yesButton.Name = "_yesButton";
			this._yesButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._yesButton.Size = new System.Drawing.Size(74, 25);
			this._yesButton.TabIndex = 1;
			this._yesButton.Text = "&Yes";
			this._yesButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._yesButton.UseVisualStyleBackColor = false;
			this._yesButton.Click += new System.EventHandler(this.Yes_Click);
			this._okButton.BackColor = System.Drawing.SystemColors.Control;
			this._okButton.Cursor = System.Windows.Forms.Cursors.Default;
			this._okButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this._okButton.Location = new System.Drawing.Point(336, 96);
			this._okButton.Name = "_okButton";
			this._okButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._okButton.Size = new System.Drawing.Size(74, 24);
			this._okButton.TabIndex = 3;
			this._okButton.Text = "OK";
			this._okButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._okButton.UseVisualStyleBackColor = false;
			this._okButton.Visible = false;
			this._okButton.Click += new System.EventHandler(this.OK_Click);
			this._doNotDisplayCheckBox.BackColor = System.Drawing.SystemColors.Control;
			this._doNotDisplayCheckBox.Cursor = System.Windows.Forms.Cursors.Default;
			this._doNotDisplayCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this._doNotDisplayCheckBox.Location = new System.Drawing.Point(8, 96);
			this._doNotDisplayCheckBox.Name = "_doNotDisplayCheckBox";
			this._doNotDisplayCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._doNotDisplayCheckBox.Size = new System.Drawing.Size(225, 17);
			this._doNotDisplayCheckBox.TabIndex = 4;
			this._doNotDisplayCheckBox.Text = "&Do not display this message again";
			this._doNotDisplayCheckBox.UseVisualStyleBackColor = false;
			this._messagePictureBox.Cursor = System.Windows.Forms.Cursors.Default;
			this._messagePictureBox.Image = (System.Drawing.Image)resources.GetObject("_messagePictureBox.Image");
			this._messagePictureBox.Location = new System.Drawing.Point(8, 16);
			this._messagePictureBox.Name = "_messagePictureBox";
			this._messagePictureBox.Size = new System.Drawing.Size(32, 32);
			this._messagePictureBox.TabIndex = 5;
			this._messagePictureBox.TabStop = false;
			this._messageLabel.BackColor = System.Drawing.SystemColors.Control;
			this._messageLabel.Cursor = System.Windows.Forms.Cursors.Default;
			this._messageLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this._messageLabel.Location = new System.Drawing.Point(48, 16);
			this._messageLabel.Name = "_messageLabel";
			this._messageLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._messageLabel.Size = new System.Drawing.Size(353, 73);
			this._messageLabel.TabIndex = 0;
			this.AcceptButton = this._okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(414, 126);
			this.Controls.Add(this._noButton);
			this.Controls.Add(this._yesButton);
			this.Controls.Add(this._okButton);
			this.Controls.Add(this._doNotDisplayCheckBox);
			this.Controls.Add(this._messagePictureBox);
			this.Controls.Add(this._messageLabel);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(3, 22);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormCustom1ButtonError";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			base.Load += new System.EventHandler(this.Form_Load);
			((System.ComponentModel.ISupportInitialize)this._messagePictureBox).EndInit();
			this.ResumeLayout(false);
		} catch(System.Exception ex) {
			PostSharp.Aspects.MethodExecutionArgs exceptionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, null);
			exceptionArgs.Exception = ex;
			PostSharp.ImplementationDetails_10a9015c.TraceAspectHolderC.ExceptionTrace5324.OnException(exceptionArgs);
            throw;
		}
	}
		///<summary>
        ///Required by the Windows Form Designer
        ///</summary>

    private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Button _yesButton;
	private System.Windows.Forms.Button _noButton;

	private System.Windows.Forms.CheckBox _doNotDisplayCheckBox;
	private System.Windows.Forms.PictureBox _messagePictureBox;
	private System.Windows.Forms.Label _messageLabel;
	private System.Windows.Forms.Button _okButton;
	
	
    private string[] visualControls;
    
}
}
