/*
 * Modal out-of-balance prompt: it shows a warning image and a localized Yes/No question, and
 * reports the choice through Canceled. On every close it stores the checkbox as the setting that
 * decides whether the prompt shows next time. Load sets the texts and icon, and closing settles
 * the answer.
 */
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class JournalEntryUnbalancedView : Form
    {
        #region Global definitions
        private const int FormId = 2300;
        private string[] visualControls = new string[] {"components", "ToolTipMain", "Picture1", "_labelMessage", "frm_Message", "_cmdNo", "_cmdYes", "_doNotDisplayAgainCheckBox" };
        /// <summary>
        /// Set only by the two buttons, so FormClosing can tell a button close from the close box
        /// or Alt+F4.
        /// </summary>
        private bool _buttonClicked = false;
        public bool Canceled { get; private set; } = false;
        public bool DoNotDisplayAgain { get { return _doNotDisplayAgainCheckBox.Checked; } }
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components;
        public ToolTip ToolTipMain;
        public PictureBox Picture1;
        public Label _messageLabel;
        public GroupBox frm_Message;
        public Button _noButton;
        public Button _yesButton;
        public CheckBox _doNotDisplayAgainCheckBox;
        #endregion

        public JournalEntryUnbalancedView()
        {
            InitializeComponent();
        }

        #region Event handlers

        private void Form_Load( object sender, EventArgs e )
        {
            LoadLocale();

            Icon = GlobalResources.MainIcon;
        }

        private void Yes_Click( object eventSender, EventArgs eventArgs )
        {
            _buttonClicked = true;
            this.Close();
        }

        private void No_Click( object eventSender, EventArgs eventArgs )
        {
            _buttonClicked = true;
            Canceled = true;
            this.Close();
        }

        /// <summary>
        /// Any close without a button counts as No. The setting is written even on cancel, so
        /// ticking the box and then closing stores false.
        /// </summary>
        private void Form_FormClosing( object sender, FormClosingEventArgs e )
        {
            if( !_buttonClicked )
            {
                Canceled = true;
            }
            TBSettings.SetShowPostOutOfBalanceJE( !DoNotDisplayAgain );
        }
        #endregion

        #region Private members

        private void LoadLocale()
        {
            // Replaces the designer's English texts with the strings for FormId and each text
            // number.
            this.Text                             = Localizer.GetFormText( FormId, 1765 );
            this._messageLabel.Text               = Localizer.GetFormText( FormId, 1770 );
            this._doNotDisplayAgainCheckBox.Text  = Localizer.GetFormText( FormId, 1775 );
            this._yesButton.Text                  = Localizer.GetFormText( FormId, 1780 );
            this._noButton.Text                   = Localizer.GetFormText( FormId, 1785 );
        }

        /// <summary>
        /// AcceptButton is the No button, so pressing Enter declines posting.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolTipMain = new ToolTip( this.components );
            this.frm_Message = new GroupBox();
            this.Picture1 = new PictureBox();
            this._messageLabel = new Label();
            this._noButton = new Button();
            this._yesButton = new Button();
            this._doNotDisplayAgainCheckBox = new CheckBox();
            this.frm_Message.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)this.Picture1 ).BeginInit();
            this.SuspendLayout();
            // 
            // frm_Message
            // 
            this.frm_Message.BackColor = SystemColors.Control;
            this.frm_Message.Controls.Add( this.Picture1 );
            this.frm_Message.Controls.Add( this._messageLabel );
            this.frm_Message.ForeColor = SystemColors.ControlText;
            this.frm_Message.Location = new Point( 6, 7 );
            this.frm_Message.Name = "frm_Message";
            this.frm_Message.RightToLeft = RightToLeft.No;
            this.frm_Message.Size = new Size( 320, 77 );
            this.frm_Message.TabIndex = 3;
            this.frm_Message.TabStop = false;
            // 
            // Picture1
            // 
            this.Picture1.BackColor = SystemColors.Control;
            this.Picture1.Cursor = Cursors.Default;
            this.Picture1.Image = App.Resources.Resources.bmpWarning;
            this.Picture1.Location = new Point( 11, 17 );
            this.Picture1.Name = "Picture1";
            this.Picture1.Size = new Size( 49, 42 );
            this.Picture1.TabIndex = 4;
            this.Picture1.TabStop = false;
            // 
            // _messageLabel
            // 
            this._messageLabel.BackColor = SystemColors.Control;
            this._messageLabel.Cursor = Cursors.Default;
            this._messageLabel.ForeColor = SystemColors.ControlText;
            this._messageLabel.Location = new Point( 75, 13 );
            this._messageLabel.Name = "_messageLabel";
            this._messageLabel.RightToLeft = RightToLeft.No;
            this._messageLabel.Size = new Size( 231, 54 );
            this._messageLabel.TabIndex = 5;
            this._messageLabel.Text = "The Journal Entry is out of balance! Do you still want to post it anyway?";
            // 
            // _noButton
            // 
            this._noButton.BackColor = SystemColors.Control;
            this._noButton.Cursor = Cursors.Default;
            this._noButton.ForeColor = SystemColors.ControlText;
            this._noButton.Location = new Point( 336, 44 );
            this._noButton.Name = "_noButton";
            this._noButton.RightToLeft = RightToLeft.No;
            this._noButton.Size = new Size( 74, 24 );
            this._noButton.TabIndex = 2;
            this._noButton.Text = "&No";
            this._noButton.TextImageRelation = TextImageRelation.ImageAboveText;
            this._noButton.UseVisualStyleBackColor = false;
            this._noButton.Click += new EventHandler( this.No_Click );
            // 
            // _yesButton
            // 
            this._yesButton.BackColor = SystemColors.Control;
            this._yesButton.Cursor = Cursors.Default;
            this._yesButton.ForeColor = SystemColors.ControlText;
            this._yesButton.Location = new Point( 336, 14 );
            this._yesButton.Name = "_yesButton";
            this._yesButton.RightToLeft = RightToLeft.No;
            this._yesButton.Size = new Size( 74, 24 );
            this._yesButton.TabIndex = 1;
            this._yesButton.Text = "&Yes";
            this._yesButton.TextImageRelation = TextImageRelation.ImageAboveText;
            this._yesButton.UseVisualStyleBackColor = false;
            this._yesButton.Click += new EventHandler( this.Yes_Click );
            // 
            // _doNotDisplayAgainCheckBox
            // 
            this._doNotDisplayAgainCheckBox.BackColor = SystemColors.Control;
            this._doNotDisplayAgainCheckBox.Cursor = Cursors.Default;
            this._doNotDisplayAgainCheckBox.ForeColor = SystemColors.ControlText;
            this._doNotDisplayAgainCheckBox.Location = new Point( 8, 93 );
            this._doNotDisplayAgainCheckBox.Name = "_doNotDisplayAgainCheckBox";
            this._doNotDisplayAgainCheckBox.RightToLeft = RightToLeft.No;
            this._doNotDisplayAgainCheckBox.Size = new Size( 267, 16 );
            this._doNotDisplayAgainCheckBox.TabIndex = 0;
            this._doNotDisplayAgainCheckBox.Text = "&Do not display this message again";
            this._doNotDisplayAgainCheckBox.UseVisualStyleBackColor = false;
            // 
            // JournalEntryUnbalancedView
            // 
            this.AcceptButton = this._noButton;
            this.AutoScaleDimensions = new SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size( 417, 117 );
            this.Controls.Add( this.frm_Message );
            this.Controls.Add( this._noButton );
            this.Controls.Add( this._yesButton );
            this.Controls.Add( this._doNotDisplayAgainCheckBox );
            this.Cursor = Cursors.Default;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Location = new Point( 4, 20 );
            this.Name = "JournalEntryUnbalancedView";
            this.RightToLeft = RightToLeft.No;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Out of balance";
            this.FormClosing += new FormClosingEventHandler( this.Form_FormClosing );
            this.Load += new EventHandler( this.Form_Load );
            this.frm_Message.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)this.Picture1 ).EndInit();
            this.ResumeLayout( false );
        }
        #endregion
    }
}
