/*
 * A dialog that edits a SignOffSettings object. Load copies the initials and three display flags
 * into the controls. OK copies them back, saves through SetSignOffInfo only if some value
 * differed, and closes with OK or Cancel to match. The OK button is enabled only while the
 * initials box holds non-blank text. The Help button does not show help itself; it raises
 * OnDisplayHelp for the host to handle. Every handler traces exceptions instead of throwing them.
 */
namespace Galdalin.TorreZa.StandAlone
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Galdalin.CommonLibrary;
	using Galdalin.CommonLibrary.Tracing;

	using Galdalin.TorreZa.Model;
	using Galdalin.KT.Model.Helper.Resources;

	public class SignOffSettingsUI : Form
	{
		//DEVDETAILS: Help Process
		#region HelpProcess

		public event EventDisplayHelp OnDisplayHelp
		{
			add
			{
				d += value;
			}
			remove
			{
				d -= value;
			}
		}
		/// <summary>
		/// Backing delegate for OnDisplayHelp; the explicit add and remove accessors only combine
		/// handlers into it and remove them.
		/// </summary>
		private EventDisplayHelp d;

		#endregion

		/// <summary>
		/// Settings passed in by the caller and edited in place. When null, the controls keep their
		/// designer defaults and OK closes with Cancel.
		/// </summary>
		SignOffSettings m_SignOffSettings;

		private System.Windows.Forms.Label lblSignOffInitials;
		private System.Windows.Forms.TextBox txtSignOffInitials;
		private System.Windows.Forms.CheckBox chkShowDateWithInitials;
		private System.Windows.Forms.GroupBox grpNASettings;
		private System.Windows.Forms.CheckBox chkShowInitialsWithNA;
		private System.Windows.Forms.CheckBox chkShowDateWithNA;
		private System.Windows.Forms.Label lblRqdFld;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnHelp;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// If InitializeComponent throws, the exception is traced and m_SignOffSettings stays null,
		/// so the dialog acts as if no settings were given.
		/// </summary>
		public SignOffSettingsUI(SignOffSettings signOffSettings)
		{
			using(FunctionTimer ft = new FunctionTimer(3u))  
			{
				//
				// Required for Windows Form Designer support
				//
				try
				{
					InitializeComponent();
					GaldalinResManager.SetThreadCulture();
					m_SignOffSettings = signOffSettings;

				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		
		}
		#region Events

		private void SignOffSettingsUI_Load(object sender, System.EventArgs e)
		{
			using(FunctionTimer ft = new FunctionTimer(3u))  
			{
				try
				{
					if (m_SignOffSettings != null)
					{
						txtSignOffInitials.Text = m_SignOffSettings.SignOffInitials;
						chkShowDateWithInitials.Checked = m_SignOffSettings.ShowDateWithInitials;
						chkShowInitialsWithNA.Checked = m_SignOffSettings.ShowInitialsWithNA;
						chkShowDateWithNA.Checked = m_SignOffSettings.ShowDateWithNA;
					}
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			using(FunctionTimer ft = new FunctionTimer(3u))  
			{
				try
				{

					bool settingsChanged = false;

					// TextChanged fires only when the text changes, so OK can still be enabled
					// over an empty box, for example when no settings were given. This guard
					// catches that case and keeps the dialog open.
					if (txtSignOffInitials.Text.Trim() == string.Empty)
					{
						//Sign Off Initials cannot be null.
						MessageBox.Show(Resource.MSG_SignOff_InvalidInitials);

						txtSignOffInitials.Focus();

						return;
					}

					if (m_SignOffSettings == null)
					{
						this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
						this.Close();
						return;
					}

					// Each value is compared before it is overwritten; the !settingsChanged term
					// only skips the compare once a change is found. Initials compare exactly, so
					// ab against AB, or a trailing space, counts as a change.
					if (m_SignOffSettings.SignOffInitials != txtSignOffInitials.Text && !settingsChanged)
						settingsChanged = true;

					m_SignOffSettings.SignOffInitials = txtSignOffInitials.Text;

					if (m_SignOffSettings.ShowDateWithInitials
						!= chkShowDateWithInitials.Checked && !settingsChanged)
						settingsChanged = true;

					m_SignOffSettings.ShowDateWithInitials = chkShowDateWithInitials.Checked;


					if (m_SignOffSettings.ShowInitialsWithNA
						!= chkShowInitialsWithNA.Checked && !settingsChanged)
						settingsChanged = true;

					m_SignOffSettings.ShowInitialsWithNA = chkShowInitialsWithNA.Checked;

					if (m_SignOffSettings.ShowDateWithNA
						!= chkShowDateWithNA.Checked && !settingsChanged)
						settingsChanged = true;

					m_SignOffSettings.ShowDateWithNA = chkShowDateWithNA.Checked;

					// Only a real change is saved through SetSignOffInfo and returns OK.
					// Confirming identical values returns Cancel, so callers can treat OK as
					// meaning something new was saved.
					if (settingsChanged)
					{
						m_SignOffSettings.SetSignOffInfo();

						DialogResult = DialogResult.OK ;
					}
					else
						this.DialogResult = System.Windows.Forms.DialogResult.Cancel ;

					this.Close();

				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			using(FunctionTimer ft = new FunctionTimer(3u))  
			{
				try
				{
					// btnCancel also has DialogResult Cancel in the designer and is the form's
					// CancelButton, so Escape closes the form the same way.
					DialogResult = System.Windows.Forms.DialogResult.Cancel;
					this.Close();
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}

		private void txtSignOffInitials_TextChanged(object sender, System.EventArgs e)
		{
			using(FunctionTimer ft = new FunctionTimer(3u))  
			{
				try
				{
					// Keeps OK disabled while the initials are blank or only whitespace, such as
					// two spaces.
					if (txtSignOffInitials.Text.Trim() == string.Empty)
						btnOK.Enabled = false;
					else
						btnOK.Enabled = true;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}
		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			using(FunctionTimer ft = new FunctionTimer(3u))  
			{
				try
				{
					// Nothing happens when no handler has subscribed.
					if (d != null)
						d();
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignOffSettingsUI));
			this.lblSignOffInitials = new System.Windows.Forms.Label();
			this.txtSignOffInitials = new System.Windows.Forms.TextBox();
			this.chkShowDateWithInitials = new System.Windows.Forms.CheckBox();
			this.grpNASettings = new System.Windows.Forms.GroupBox();
			this.chkShowInitialsWithNA = new System.Windows.Forms.CheckBox();
			this.chkShowDateWithNA = new System.Windows.Forms.CheckBox();
			this.lblRqdFld = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			this.grpNASettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblSignOffInitials
			// 
			resources.ApplyResources(this.lblSignOffInitials, "lblSignOffInitials");
			this.lblSignOffInitials.Name = "lblSignOffInitials";
			// 
			// txtSignOffInitials
			// 
			resources.ApplyResources(this.txtSignOffInitials, "txtSignOffInitials");
			this.txtSignOffInitials.Name = "txtSignOffInitials";
			this.txtSignOffInitials.TextChanged += new System.EventHandler(this.txtSignOffInitials_TextChanged);
			// 
			// chkShowDateWithInitials
			// 
			resources.ApplyResources(this.chkShowDateWithInitials, "chkShowDateWithInitials");
			this.chkShowDateWithInitials.Name = "chkShowDateWithInitials";
			this.chkShowDateWithInitials.UseVisualStyleBackColor = true;
			// 
			// grpNASettings
			// 
			this.grpNASettings.Controls.Add(this.chkShowInitialsWithNA);
			this.grpNASettings.Controls.Add(this.chkShowDateWithNA);
			resources.ApplyResources(this.grpNASettings, "grpNASettings");
			this.grpNASettings.Name = "grpNASettings";
			this.grpNASettings.TabStop = false;
			// 
			// chkShowInitialsWithNA
			// 
			resources.ApplyResources(this.chkShowInitialsWithNA, "chkShowInitialsWithNA");
			this.chkShowInitialsWithNA.Name = "chkShowInitialsWithNA";
			this.chkShowInitialsWithNA.UseVisualStyleBackColor = true;
			// 
			// chkShowDateWithNA
			// 
			resources.ApplyResources(this.chkShowDateWithNA, "chkShowDateWithNA");
			this.chkShowDateWithNA.Name = "chkShowDateWithNA";
			this.chkShowDateWithNA.UseVisualStyleBackColor = true;
			// 
			// lblRqdFld
			// 
			resources.ApplyResources(this.lblRqdFld, "lblRqdFld");
			this.lblRqdFld.Name = "lblRqdFld";
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnHelp
			// 
			resources.ApplyResources(this.btnHelp, "btnHelp");
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// SignOffSettingsUI
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.grpNASettings);
			this.Controls.Add(this.chkShowDateWithInitials);
			this.Controls.Add(this.txtSignOffInitials);
			this.Controls.Add(this.lblRqdFld);
			this.Controls.Add(this.lblSignOffInitials);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SignOffSettingsUI";
			this.ShowIcon = false;
			this.Load += new System.EventHandler(this.SignOffSettingsUI_Load);
			this.grpNASettings.ResumeLayout(false);
			this.grpNASettings.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

	}
}
