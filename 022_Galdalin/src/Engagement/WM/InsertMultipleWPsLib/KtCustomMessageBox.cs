/*
 * Shows a fixed-size Yes/No dialog with a read-only, borderless message text and a "do not
 * display" check box, laid out from the form's resources. The constructor builds the controls,
 * sets the thread culture and then puts the message in place. The caller reads the DialogResult
 * set by the Yes or No button, and reads DoNotDisplayCheck. Enter and Esc both answer No, since No
 * is both the accept and the cancel button.
 */
using System.Windows.Forms;

namespace Galdalin.Engagement.WM.InsertMultipleWPsLib
{
    public class KtCustomMessageBox : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        private CheckBox checkBoxDoNotDisplay;
        private Button buttonYes;
        private Button buttonNo;
        private PictureBox pictureBox1;
        private TextBox textBoxMessageText;
        public KtCustomMessageBox(string strMessageText)
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();

            #region Culture Settings
            Galdalin.CommonLibrary.GaldalinResManager.SetThreadCulture();
            #endregion

            textBoxMessageText.Text = strMessageText;
        }

        /// <summary>
        /// Gives the check box state at the moment it is read, so read it after the dialog has
        /// closed to get the user's final choice.
        /// </summary>
        public bool DoNotDisplayCheck
        {
            get { return checkBoxDoNotDisplay.Checked; }
        }

        protected override void Dispose(System.Boolean disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KtCustomMessageBox));
            this.checkBoxDoNotDisplay = new System.Windows.Forms.CheckBox();
            this.buttonYes = new System.Windows.Forms.Button();
            this.buttonNo = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.textBoxMessageText = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBoxDoNotDisplay
            // 
            resources.ApplyResources(this.checkBoxDoNotDisplay, "checkBoxDoNotDisplay");
            this.checkBoxDoNotDisplay.Name = "checkBoxDoNotDisplay";
            this.checkBoxDoNotDisplay.UseVisualStyleBackColor = true;
            // 
            // buttonYes
            // 
            this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            resources.ApplyResources(this.buttonYes, "buttonYes");
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.UseVisualStyleBackColor = true;
            // 
            // buttonNo
            // 
            this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
            resources.ApplyResources(this.buttonNo, "buttonNo");
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // textBoxMessageText
            // 
            this.textBoxMessageText.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxMessageText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxMessageText.Cursor = System.Windows.Forms.Cursors.Default;
            this.textBoxMessageText.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.textBoxMessageText, "textBoxMessageText");
            this.textBoxMessageText.Name = "textBoxMessageText";
            this.textBoxMessageText.ReadOnly = true;
            this.textBoxMessageText.TabStop = false;
            // 
            // KtCustomMessageBox
            // 
            this.AcceptButton = this.buttonNo;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonNo;
            this.Controls.Add(this.textBoxMessageText);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.buttonNo);
            this.Controls.Add(this.buttonYes);
            this.Controls.Add(this.checkBoxDoNotDisplay);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "KtCustomMessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
