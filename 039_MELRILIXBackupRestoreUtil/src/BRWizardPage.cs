/*
 * Serves as the base user control for wizard pages. The constructor builds a header from localized
 * resources, made of a logo, two labels and a separator. Virtual hooks give default answers, and
 * subclasses override them to allow or block page changes.
 */
namespace MELRILIX.BackupRestoreUtil
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for BRWizardPage.
	/// </summary>
	public class BRWizardPage : System.Windows.Forms.UserControl
	{
		public BRWizardPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region Methods

		// Returns the parent cast as a BackupRestoreWizard.
		protected BackupRestoreWizard Wizard
		{
			// The cast throws InvalidCastException when the page sits in any other parent, and
			// yields null when there is no parent.
			get { return (BackupRestoreWizard)Parent; }
		}

		// WizardPage calls this for a wizard page when it is prepared to be the
		// active page.
		protected internal virtual bool OnSetActive()
		{
			return true;
		}

		// WizardPage calls this for a wizard page when it is no longer the active
		// page in the wizard.
		protected internal virtual bool OnKillActive()
		{
			// Leaving the page is refused when validation of the focused child control is
			// cancelled.
			return Validate();
		}

		// WizardPage calls this for a wizard page when the Back button is clicked.
		protected internal virtual string OnWizardBack()
		{
			return "";
		}

		// WizardPage calls this for a wizard page when the Next button is clicked.
		protected internal virtual string OnWizardNext()
		{
			return "";
		}

		// WizardPage calls this for a wizard page when the Finish button is clicked.
		protected internal virtual bool OnWizardFinish()
		{
			return true;
		}

		#endregion

          #region Code Coverage Ignore

		#region Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BRWizardPage));
            this.lbl_headingSeperator = new System.Windows.Forms.GroupBox();
            this.pc_logo = new System.Windows.Forms.PictureBox();
            this.lbl_Bottom = new System.Windows.Forms.Label();
            this.lbl_Top = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_headingSeperator
            // 
            this.lbl_headingSeperator.AccessibleDescription = resources.GetString("lbl_headingSeperator.AccessibleDescription");
            this.lbl_headingSeperator.AccessibleName = resources.GetString("lbl_headingSeperator.AccessibleName");
            this.lbl_headingSeperator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl_headingSeperator.Anchor")));
            this.lbl_headingSeperator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lbl_headingSeperator.BackgroundImage")));
            this.lbl_headingSeperator.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl_headingSeperator.Dock")));
            this.lbl_headingSeperator.Enabled = ((bool)(resources.GetObject("lbl_headingSeperator.Enabled")));
            this.lbl_headingSeperator.Font = ((System.Drawing.Font)(resources.GetObject("lbl_headingSeperator.Font")));
            this.lbl_headingSeperator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl_headingSeperator.ImeMode")));
            this.lbl_headingSeperator.Location = ((System.Drawing.Point)(resources.GetObject("lbl_headingSeperator.Location")));
            this.lbl_headingSeperator.Name = "lbl_headingSeperator";
            this.lbl_headingSeperator.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl_headingSeperator.RightToLeft")));
            this.lbl_headingSeperator.Size = ((System.Drawing.Size)(resources.GetObject("lbl_headingSeperator.Size")));
            this.lbl_headingSeperator.TabIndex = ((int)(resources.GetObject("lbl_headingSeperator.TabIndex")));
            this.lbl_headingSeperator.TabStop = false;
            this.lbl_headingSeperator.Text = resources.GetString("lbl_headingSeperator.Text");
            this.lbl_headingSeperator.Visible = ((bool)(resources.GetObject("lbl_headingSeperator.Visible")));
            // 
            // pc_logo
            // 
            this.pc_logo.AccessibleDescription = resources.GetString("pc_logo.AccessibleDescription");
            this.pc_logo.AccessibleName = resources.GetString("pc_logo.AccessibleName");
            this.pc_logo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pc_logo.Anchor")));
            this.pc_logo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pc_logo.BackgroundImage")));
            this.pc_logo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pc_logo.Dock")));
            this.pc_logo.Enabled = ((bool)(resources.GetObject("pc_logo.Enabled")));
            this.pc_logo.Font = ((System.Drawing.Font)(resources.GetObject("pc_logo.Font")));
            this.pc_logo.Image = ((System.Drawing.Image)(resources.GetObject("pc_logo.Image")));
            this.pc_logo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pc_logo.ImeMode")));
            this.pc_logo.Location = ((System.Drawing.Point)(resources.GetObject("pc_logo.Location")));
            this.pc_logo.Name = "pc_logo";
            this.pc_logo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pc_logo.RightToLeft")));
            this.pc_logo.Size = ((System.Drawing.Size)(resources.GetObject("pc_logo.Size")));
            this.pc_logo.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pc_logo.SizeMode")));
            this.pc_logo.TabIndex = ((int)(resources.GetObject("pc_logo.TabIndex")));
            this.pc_logo.TabStop = false;
            this.pc_logo.Text = resources.GetString("pc_logo.Text");
            this.pc_logo.Visible = ((bool)(resources.GetObject("pc_logo.Visible")));

            // 
            // lbl_Bottom
            // 
            this.lbl_Bottom.AccessibleDescription = resources.GetString("lbl_Bottom.AccessibleDescription");
            this.lbl_Bottom.AccessibleName = resources.GetString("lbl_Bottom.AccessibleName");
            this.lbl_Bottom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl_Bottom.Anchor")));
            this.lbl_Bottom.AutoSize = ((bool)(resources.GetObject("lbl_Bottom.AutoSize")));
            this.lbl_Bottom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl_Bottom.Dock")));
            this.lbl_Bottom.Enabled = ((bool)(resources.GetObject("lbl_Bottom.Enabled")));
            this.lbl_Bottom.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Bottom.Font")));
            this.lbl_Bottom.Image = ((System.Drawing.Image)(resources.GetObject("lbl_Bottom.Image")));
            this.lbl_Bottom.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Bottom.ImageAlign")));
            this.lbl_Bottom.ImageIndex = ((int)(resources.GetObject("lbl_Bottom.ImageIndex")));
            this.lbl_Bottom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl_Bottom.ImeMode")));
            this.lbl_Bottom.Location = ((System.Drawing.Point)(resources.GetObject("lbl_Bottom.Location")));
            this.lbl_Bottom.Name = "lbl_Bottom";
            this.lbl_Bottom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl_Bottom.RightToLeft")));
            this.lbl_Bottom.Size = ((System.Drawing.Size)(resources.GetObject("lbl_Bottom.Size")));
            this.lbl_Bottom.TabIndex = ((int)(resources.GetObject("lbl_Bottom.TabIndex")));
            this.lbl_Bottom.Text = resources.GetString("lbl_Bottom.Text");
            this.lbl_Bottom.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Bottom.TextAlign")));
            this.lbl_Bottom.Visible = ((bool)(resources.GetObject("lbl_Bottom.Visible")));
            // 
            // lbl_Top
            // 
            this.lbl_Top.AccessibleDescription = resources.GetString("lbl_Top.AccessibleDescription");
            this.lbl_Top.AccessibleName = resources.GetString("lbl_Top.AccessibleName");
            this.lbl_Top.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl_Top.Anchor")));
            this.lbl_Top.AutoSize = ((bool)(resources.GetObject("lbl_Top.AutoSize")));
            this.lbl_Top.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl_Top.Dock")));
            this.lbl_Top.Enabled = ((bool)(resources.GetObject("lbl_Top.Enabled")));
            this.lbl_Top.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Top.Font")));
            this.lbl_Top.Image = ((System.Drawing.Image)(resources.GetObject("lbl_Top.Image")));
            this.lbl_Top.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Top.ImageAlign")));
            this.lbl_Top.ImageIndex = ((int)(resources.GetObject("lbl_Top.ImageIndex")));
            this.lbl_Top.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl_Top.ImeMode")));
            this.lbl_Top.Location = ((System.Drawing.Point)(resources.GetObject("lbl_Top.Location")));
            this.lbl_Top.Name = "lbl_Top";
            this.lbl_Top.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl_Top.RightToLeft")));
            this.lbl_Top.Size = ((System.Drawing.Size)(resources.GetObject("lbl_Top.Size")));
            this.lbl_Top.TabIndex = ((int)(resources.GetObject("lbl_Top.TabIndex")));
            this.lbl_Top.Text = resources.GetString("lbl_Top.Text");
            this.lbl_Top.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Top.TextAlign")));
            this.lbl_Top.Visible = ((bool)(resources.GetObject("lbl_Top.Visible")));
            // 
            // BRWizardPage
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.lbl_Bottom);
            this.Controls.Add(this.lbl_Top);
            this.Controls.Add(this.pc_logo);
            this.Controls.Add(this.lbl_headingSeperator);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "BRWizardPage";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);

        }
		#endregion

		#endregion

        #region Fields
        /// <summary>
        /// These are public, so code outside the page can change the header controls that
        /// InitializeComponent builds.
        /// </summary>
        public System.Windows.Forms.PictureBox pc_logo;
        public System.Windows.Forms.Label lbl_Bottom;
        public System.Windows.Forms.Label lbl_Top;
        public System.Windows.Forms.GroupBox lbl_headingSeperator;
        #endregion
    }
}
