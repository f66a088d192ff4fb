/*
 * A dialog for adding or editing one binder status name, driven by the ModifyState, DataRow and
 * resource manager passed to its constructor. It relies on its Owner being a CBinderStatusForm,
 * which checks names for uniqueness and receives new entries through AddNewType. OnLoad fills in
 * the name when not adding and then calls SetFormState. The name box's TextChanged and Leave
 * handlers keep OK and Save New enabled only while the trimmed name is non-empty. OK checks the
 * name and closes; Save New adds the entry and clears the box for another one.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;

using CommonLib;


using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.HTML5Help;

namespace MasterListsLib
{
	/// <summary>
	/// Summary description for EditNewBinderStatusForm.
	/// </summary>
	public class EditNewBinderStatusForm : System.Windows.Forms.Form, IMessageFilter
	{
		#region private controls
		private System.Windows.Forms.Label NameLabel;
		private System.Windows.Forms.TextBox NameTextBoxCtrl;
		private DevExpress.XtraEditors.SimpleButton OkBtn;
		private DevExpress.XtraEditors.SimpleButton cancelBtn;
		private DevExpress.XtraEditors.SimpleButton helpBtn;
		private DevExpress.XtraEditors.SimpleButton saveNewBtn;
		/// <summary>
		/// Row whose "Name" column is read when the state is not eNew; adding never reads it.
		/// </summary>
		private System.Data.DataRow m_editDataRow;
		/// <summary>
		/// Set by the constructor and switched between eEdit and eDeleted by the checkbox handler;
		/// DialogState reports its final value to the caller.
		/// </summary>
		private ModifyState m_state;
		private System.ComponentModel.Container components;
		#endregion

		private System.Windows.Forms.Label labelRequiredField;
		private System.Windows.Forms.CheckBox checkBox1;
		private CommonLib.GaldalinResManager m_resMgr;

		/// <summary>
		/// Registered by OnLoad; it returns false, so no message is consumed and every message
		/// still reaches its control.
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{
			Keys kcode = (Keys)((int) m.WParam & (int)Keys.KeyCode);
			if(m.Msg == ((int)Messages.WM_KEYDOWN)) 
			{
			}
			return false;
		}

		#region common constructor code (not to be changed by VS designer!!!)
		public EditNewBinderStatusForm(ModifyState mstate, DataRow editDataRow, CommonLib.GaldalinResManager resMgr)
		{

			// Runs before InitializeComponent, because that method applies localized resources to
			// every control.
			CommonLib.GaldalinResManager.SetThreadCulture();
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_resMgr        = resMgr;
			m_state         = mstate;
			m_editDataRow   = editDataRow;

			// Must follow the assignment of m_state, since InitializeControls branches on it.
			InitializeControls();
		}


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
		#endregion


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			 System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditNewBinderStatusForm));
       this.NameLabel = new System.Windows.Forms.Label();
       this.NameTextBoxCtrl = new System.Windows.Forms.TextBox();
       this.OkBtn = new DevExpress.XtraEditors.SimpleButton();
       this.cancelBtn = new DevExpress.XtraEditors.SimpleButton();
       this.helpBtn = new DevExpress.XtraEditors.SimpleButton();
       this.saveNewBtn = new DevExpress.XtraEditors.SimpleButton();
       this.labelRequiredField = new System.Windows.Forms.Label();
       this.checkBox1 = new System.Windows.Forms.CheckBox();
       this.SuspendLayout();
       // 
       // NameLabel
       // 
       resources.ApplyResources(this.NameLabel, "NameLabel");
       this.NameLabel.Name = "NameLabel";
       // 
       // NameTextBoxCtrl
       // 
       resources.ApplyResources(this.NameTextBoxCtrl, "NameTextBoxCtrl");
       this.NameTextBoxCtrl.Name = "NameTextBoxCtrl";
       this.NameTextBoxCtrl.TextChanged += new System.EventHandler(this.OnNameTextChanged);
       this.NameTextBoxCtrl.Leave += new System.EventHandler(this.OnNameTextLeaveFocus);
       // 
       // OkBtn
       // 
       resources.ApplyResources(this.OkBtn, "OkBtn");
       this.OkBtn.Name = "OkBtn";
       this.OkBtn.ShowToolTips = false;
       this.OkBtn.Click += new System.EventHandler(this.OnOk);
       // 
       // cancelBtn
       // 
       this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
       resources.ApplyResources(this.cancelBtn, "cancelBtn");
       this.cancelBtn.Name = "cancelBtn";
       this.cancelBtn.ShowToolTips = false;
       this.cancelBtn.Click += new System.EventHandler(this.OnCancel);
       // 
       // helpBtn
       // 
       resources.ApplyResources(this.helpBtn, "helpBtn");
       this.helpBtn.Name = "helpBtn";
       this.helpBtn.ShowToolTips = false;
       this.helpBtn.Click += new System.EventHandler(this.OnHelpBtn);
       this.helpBtn.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelp);
       // 
       // saveNewBtn
       // 
       resources.ApplyResources(this.saveNewBtn, "saveNewBtn");
       this.saveNewBtn.Name = "saveNewBtn";
       this.saveNewBtn.Click += new System.EventHandler(this.OnSaveNewBtn);
       // 
       // labelRequiredField
       // 
       resources.ApplyResources(this.labelRequiredField, "labelRequiredField");
       this.labelRequiredField.Name = "labelRequiredField";
       // 
       // checkBox1
       // 
       resources.ApplyResources(this.checkBox1, "checkBox1");
       this.checkBox1.Name = "checkBox1";
       this.checkBox1.CheckedChanged += new System.EventHandler(this.OnActivateTypeCheckChanged);
       // 
       // EditNewBinderStatusForm
       // 
       this.AcceptButton = this.OkBtn;
       resources.ApplyResources(this, "$this");
       this.CancelButton = this.cancelBtn;
       this.Controls.Add(this.checkBox1);
       this.Controls.Add(this.labelRequiredField);
       this.Controls.Add(this.saveNewBtn);
       this.Controls.Add(this.helpBtn);
       this.Controls.Add(this.cancelBtn);
       this.Controls.Add(this.OkBtn);
       this.Controls.Add(this.NameTextBoxCtrl);
       this.Controls.Add(this.NameLabel);
       this.KeyPreview = true;
       this.MaximizeBox = false;
       this.MinimizeBox = false;
       this.Name = "EditNewBinderStatusForm";
       this.ShowInTaskbar = false;
       this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
       this.Load += new System.EventHandler(this.OnLoad);
       this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
       this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
       this.ResumeLayout(false);
       this.PerformLayout();
		}
		#endregion public + protected fields


		public string TypeName 
		{
			get
			{ 
				return NameTextBoxCtrl.Text;
			}
			set
			{
				NameTextBoxCtrl.Text = value;
			}
		}
	
		public ModifyState DialogState
		{
			get 
			{
				return m_state;
			}
		}

		/// <summary>
		/// Trims the name and writes it back so TypeName returns the trimmed value. Only eNew adds
		/// through SaveToParent; other states close with OK and leave applying the change to the
		/// caller.
		/// </summary>
		private void OnOk(object sender, System.EventArgs e)
		{
			try
			{
				bool bSuc = this.ValidateAllCtrls();

				if(bSuc != true)
				{
					return;
				}
			
				bool isUnique = true; 
				string sName = NameTextBoxCtrl.Text.Trim();
				NameTextBoxCtrl.Text = sName; 

				if(m_state == ModifyState.eEdit)
				{
					// see if name has changed first.
					string value = m_editDataRow["Name"] as string; 

					// The compare ignores case, so renaming "Open" to "OPEN" skips the uniqueness
					// check. A null or non-string stored name never matches, so the check runs.
					if(String.Compare(sName, value, true) != 0)
					{
                        Trace.WriteLine("OnOk(): Gets here only if name changed");
						isUnique =  ((CBinderStatusForm)base.Owner).IsNameUnique ( sName ); 
					}
				}
				else
				{
					// Reached for both eNew and eDeleted.
					isUnique = ((CBinderStatusForm)base.Owner).IsNameUnique ( sName ); 
				}

				if(isUnique)
				{
				switch(m_state)
				{
					case ModifyState.eNew:
						SaveToParent(); 
						break; 
				}		

				DialogResult = DialogResult.OK; 
				Close(); 
				}
				else 
				{
					// On a duplicate, the error is reported and the dialog stays open with the
					// name box focused.
					string sMsg =  m_resMgr.GetString("STR_ERR_BINDER_STATUS_EXIST"); 						
				
					CBinderStatusForm.ReportError ( sMsg ); 
					NameTextBoxCtrl.Focus(); 

				}
			}
			catch(Exception ex)
			{
                // Any exception is only traced, so the dialog stays open without a result.
                GaldalinTrace.WriteException(ex);
                Trace.WriteLine("Error!! OnOk()");
				Trace.WriteLine(ex.Message);
			}
		}

		private void OnCancel(object sender, System.EventArgs e)
		{	
		}


		private void OnHelpBtn(object sender, System.EventArgs e)
		{
			try
			{
				// The simulated F1 raises HelpRequested, which is wired to OnHelp for this button.
				SendKeys.Send("{F1}"); 
			}
			catch(Exception ex)
			{
                GaldalinTrace.WriteException(ex);
                Trace.WriteLine("Error!! OnHelpBtn()");
				Trace.WriteLine(ex.Message);
			}

		}

		private void OnHelp(object sender, System.Windows.Forms.HelpEventArgs hlpevent) 
		{
			// Adding shows one admin help topic; edit and deleted share the other.
			if(m_state == ModifyState.eNew) 
			{
				Html5Help.GetHelpTopic(Html5Help.GetAdminHelpPath,306 );
			}
			else 
			{
				Html5Help.GetHelpTopic(Html5Help.GetAdminHelpPath,305);
			}
		}
		/// <summary>
		/// Unlike OK, this always checks uniqueness. After a successful add, ResetNewDialog empties
		/// the box, and TextChanged then disables both buttons until a new name is typed.
		/// </summary>
		private void OnSaveNewBtn(object sender, System.EventArgs e)
		{
			try{
				bool bSuc =  this.ValidateAllCtrls(); 

				if(bSuc != true)
				{
					return;
				}	

				string sName = NameTextBoxCtrl.Text.Trim(); 
				bool isUnique = ((CBinderStatusForm)base.Owner).IsNameUnique ( sName ); 
				if(isUnique)
				{
					NameTextBoxCtrl.Text = sName; 
					SaveToParent(); 
					ResetNewDialog();
				}
				else 
				{
					string sMsg =  m_resMgr.GetString("STR_ERR_BINDER_STATUS_EXIST"); 						
				
					CBinderStatusForm.ReportError ( sMsg ); 
					NameTextBoxCtrl.Focus(); 
				}
			}
			catch(Exception ex)
			{
                GaldalinTrace.WriteException(ex);
                Trace.WriteLine("Error!! OnSaveNewBtn()");
				Trace.WriteLine(ex.Message);
			}
		}


		protected void OnLoad(object sender, System.EventArgs e)
		{
			Application.AddMessageFilter (this); 
			try
			{
				// The caption changes only when editing or deleting. A new entry keeps the caption
				// from resources.
				if(m_state != ModifyState.eNew)
				{
					TypeName = (string)m_editDataRow["Name"];
					Text = m_resMgr.GetString("STR_EDIT_STATUS_CAPTION"); 
				}

				// Runs after TypeName is set, so in edit mode OK ends up enabled even though
				// TextChanged has already run.
				SetFormState(m_state);
			}
			catch(Exception ex)
			{
                GaldalinTrace.WriteException(ex);
                Trace.WriteLine("Error!! OnLoad()");
				Trace.WriteLine(ex.Message);
			}
		}

		private void OnNameTextChanged(object sender, System.EventArgs e)
		{
			try
			{
				TextBox text = sender as TextBox; 
				// Whitespace alone counts as empty: "  " disables both buttons, while " a" enables
				// them.
				if(text.Text.Trim().Length > 0) 
				{
					OkBtn.Enabled  = true; 	
					saveNewBtn.Enabled = true; 
				}
				else 
				{
					OkBtn.Enabled = false; 
					saveNewBtn.Enabled = false; 
				}
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
                Trace.WriteLine("Error!! OnNameTextChanged()");
				Trace.WriteLine(ex.Message);
			}
		}

		private void OnNameTextLeaveFocus(object sender, System.EventArgs e)
		{
			try
			{
				TextBox text = sender as TextBox; 
				// Writing the trimmed text back raises TextChanged again before the checks below.
				text.Text = text.Text.Trim();
				if(text.TextLength > 0) 
				{
					saveNewBtn.Enabled = true; 
					OkBtn.Enabled = true; 
				}
				else
				{
					saveNewBtn.Enabled = false; 
					OkBtn.Enabled = false; 
				}
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
                Trace.WriteLine("Error!! OnNameTextLeaveFocus()");
				Trace.WriteLine(ex.Message);
			}
		}





		private void LAPtextBox_Leave(object sender, System.EventArgs e)
		{
			TextBox text = sender as TextBox; 
			text.Text = text.Text.Trim();
		}
		private void DRPtextBox_Leave(object sender, System.EventArgs e)
		{
			TextBox text = sender as TextBox; 
			text.Text = text.Text.Trim();
		}


		private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}
		/// <summary>
		/// KeyPreview is set, so the form sees key presses before its controls; this handler only
		/// traces them.
		/// </summary>
		private void OnKeyPress(object sender, KeyPressEventArgs e)
		{
			char chKey = e.KeyChar; 
			Trace.WriteLine("OnKeyPress");
		}
		
		/// <summary>
		/// Hands the whole form to the owner. Exceptions are traced and not passed back, so OnOk
		/// still closes with OK after a failed add.
		/// </summary>
		protected void SaveToParent() 
		{
			try
			{
				(( CBinderStatusForm ) base.Owner ).AddNewType ( this ) ; 
			}
			catch(Exception ex)
			{
                GaldalinTrace.WriteException(ex);
                Trace.WriteLine("Error!! SaveToParent()");
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// States other than the three listed leave the controls unchanged. In eNew, Save New stays
		/// disabled until TextChanged sees a non-blank name.
		/// </summary>
		public void SetFormState(ModifyState formState)
		{
			try
			{
				switch(formState)
				{
					case ModifyState.eNew:
						saveNewBtn.Visible = true; 
						saveNewBtn.Enabled = false; 
						NameTextBoxCtrl.Select();
						break; 
					case ModifyState.eEdit:
						saveNewBtn.Visible = false; 
						NameTextBoxCtrl.Enabled = true; 
						OkBtn.Enabled = true; 
						NameTextBoxCtrl.Focus(); 
						break; 
					case ModifyState.eDeleted: 
						saveNewBtn.Visible = false; 
						NameTextBoxCtrl.Enabled = false; 
						OkBtn.Enabled = false; 
						break; 
				}
			}
			catch(Exception ex)
			{
                GaldalinTrace.WriteException(ex);
                Trace.WriteLine("Error!! SetFormState()");
				Trace.WriteLine(ex.Message);
			}
		}

		public void  ResetNewDialog() 
		{
			try
			{
				NameTextBoxCtrl.Text = ""; 
				NameTextBoxCtrl.Select(); 
			}
			catch(Exception ex)
			{
                GaldalinTrace.WriteException(ex);
                Trace.WriteLine("Error!! ResetNewDialog()");
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// The checkbox is hidden when adding, and locked when editing an active entry. It stays
		/// usable only in other states, such as eDeleted, where checking it reactivates the entry.
		/// </summary>
		private void InitializeControls()
		{
			if(m_state == ModifyState.eEdit)
			{
				checkBox1.Enabled = false;
			}

			if(m_state == ModifyState.eNew)
			{
				checkBox1.Visible = false;
			}
		}


		private void LAPtextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Blocks every character except the digits 0–9 and backspace (char 8) by marking it
			// handled.
			if (e.KeyChar < '0' || e.KeyChar > '9')
			{
				if (e.KeyChar != 8)
					e.Handled = true;
			}
		}
		private void DRPtextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar < '0' || e.KeyChar > '9')
			{
				if (e.KeyChar != 8)
					e.Handled = true;
			}
		}

		/// <summary>
		/// Always succeeds, so OK and Save New go straight to the uniqueness check.
		/// </summary>
		private bool ValidateAllCtrls()
		{
			return true;
		}

		private bool ValidateCtrlValue( ref object targetCtrl )
		{
			return true;
		}

		/// <summary>
		/// Checking it sets eEdit, enables the name and OK, and disables the box so it can't be
		/// unchecked by the user. Unchecking sets eDeleted and locks the name.
		/// </summary>
		private void OnActivateTypeCheckChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(checkBox1.Checked == true)
				{
					m_state = ModifyState.eEdit; 			
					NameTextBoxCtrl.Enabled = true;
					OkBtn.Enabled = true; 	
					checkBox1.Enabled = false; 
				}
				else 
				{
					m_state = ModifyState.eDeleted; 			
					NameTextBoxCtrl.Enabled = false;
					OkBtn.Enabled = false; 	
					checkBox1.Enabled = true; 
				}
			}
			catch(Exception ex)
			{
                GaldalinTrace.WriteException(ex);
                Trace.WriteLine("Error!! OnActivateTypeCheckChanged()");
				Trace.WriteLine(ex.Message);
			}
		}
	}//end public class
}
