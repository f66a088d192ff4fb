/*
 * Shows a modal message dialog and returns which button closed it. Callers construct the form with
 * a title, message and icon, add buttons by enum value or by name, then call ShowGALDALINDialog,
 * which fills the label, icon and caption, caps the size to the screen's working area and blocks
 * in ShowDialog. A click on an added button turns its text back into a GaldalinButtonTypes value
 * stored in galdalinButtonSelected, while Escape and Alt+F4 store Close. That stored value is
 * returned once ShowDialog ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;


namespace Galdalin.TrialBalance.Reports.UI.Tabs
{
    public class GaldalinMessageBox : Form
    {

        #region Private variables
        /// <summary>
        /// Written by btn_Click and ProcessCmdKey and read by ShowGALDALINDialog after ShowDialog
        /// returns.
        /// </summary>
        GaldalinButtonTypes galdalinButtonSelected;
        /// <summary>
        /// Grows by each added button's Width in both AddButton overloads.
        /// </summary>
        int buttonTotalWidth = 1;
        #endregion

        #region Constructors
        public GaldalinMessageBox()
        {
            try
            {
                InitializeComponent();
                buttonList = new List<string>();
            }
            catch (Exception) { throw; }
		}

		/// <summary>
		/// The message, title and icon are only stored here; ShowGALDALINDialog copies them to the
		/// controls, so changing them before showing still takes effect.
		/// </summary>
		public GaldalinMessageBox(string title , string displayMessage, MessageBoxIcon messageBoxIcon)
        {
            try
            {
                InitializeComponent();
                buttonList = new List<string>();
                DisplayMessage = displayMessage;
                Title = title;
                MessageBoxIcon = messageBoxIcon;
            }
            catch (Exception) { throw; }
		}

        /// <summary>
        /// DisplayMessage stays null, so the label shows no text unless it is set before showing.
        /// </summary>
        public GaldalinMessageBox(string title, MessageBoxIcon messageBoxIcon)
        {
            try
            {
                InitializeComponent();
                buttonList = new List<string>();
                Title = title;
                MessageBoxIcon = messageBoxIcon;
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region Public Properties

        public string DisplayMessage
        {
            get;
            set;
        }

        public string Title
        {
            get;
            set;
        }

        public MessageBoxIcon MessageBoxIcon
        {
            get;
            set;
        }

        /// <summary>
        /// Keeps names as passed in, with underscores, unlike the button text and Name.
        /// </summary>
        private List<string> buttonList
        {
            get;
            set;
        }
        #endregion

        #region Button Click Events

        private void btn_Click(object sender, EventArgs e)
        {
            try
            {
                // The button text, with spaces turned back into underscores, must match a
                // GaldalinButtonTypes member name exactly, or Enum.Parse throws. Buttons added by
                // string therefore need names that are enum members.
                galdalinButtonSelected = (GaldalinButtonTypes)Enum.Parse(typeof(GaldalinButtonTypes), (sender as Button).Text.Replace(" ", "_"));
                Close();
            }
            catch (Exception) { throw; }
        }
		#endregion

        #region Private Methods

		/// <summary>
		/// Only four icon values are mapped. Information shares Asterisk's value, Exclamation
		/// shares Warning's, and Hand and Stop share Error's. None yields null, and the caller then
		/// shows no image.
		/// </summary>
		private Icon GetSsytemIcon(MessageBoxIcon messageBoxIcon)
        {
            try
            {
                Icon icon =  null;
                switch (messageBoxIcon)
                {
                    case MessageBoxIcon.Asterisk:
                        icon = SystemIcons.Asterisk;
                        break;
                    case MessageBoxIcon.Error:
                        icon = SystemIcons.Error;
                        break;
                    case MessageBoxIcon.Warning:
                        icon = SystemIcons.Exclamation;
                        break;
                    case MessageBoxIcon.Question:
                        icon = SystemIcons.Question;
                        break;
                }
                return icon;
            }
            catch (Exception) { throw; }
            
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                // keyData holds the key together with its modifiers, so this matches Alt+F4 alone
                // and not Ctrl+Alt+F4. Returning true marks the key as handled.
                if (keyData == (Keys.F4 | Keys.Alt))
                {
                    galdalinButtonSelected = GaldalinButtonTypes.Close;
                    this.Close();
                    return true;
                }
                else if(keyData == Keys.Escape)
                {
                    galdalinButtonSelected = GaldalinButtonTypes.Close;
                    this.Close();
                    return true;
                }
                // Any other key, such as Enter on a focused button, goes through normal
                // processing.
                return base.ProcessCmdKey(ref msg, keyData);
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Wraps the text at maxWidth and rounds both sides up to whole pixels; for example, 120.2
        /// by 13.6 becomes 121 by 14.
        /// </summary>
        private Size MeasureString(string str, int maxWidth, Font font)
        {
            try
            {
                Graphics g = this.CreateGraphics();
                SizeF sz = g.MeasureString(str, font, maxWidth);
                g.Dispose();
                return new Size((int)Math.Ceiling(sz.Width), (int)Math.Ceiling(sz.Height));
            }
            catch (Exception) { throw; }
        }

        #endregion

        #region Public Methods
        public void AddButton(string btnName)
        {
            try
            {
                buttonList.Add(btnName);
                Button btm = new Button();
                // Underscores become spaces for display. btn_Click reverses this, so a name like
                // A_B shows as "A B" and parses back to A_B.
                btm.Text = btnName.Replace("_"," ");
                // Name takes the spaced text, and RemoveButton's RemoveByKey matches against this
                // Name.
                btm.Name = btm.Text;
                btm.AutoSize = true;
                
                btm.Click += btn_Click;
                btnFlowLayout.Controls.Add(btm);

                // Width is read right after the button is created, before the flow panel has laid
                // it out.
                buttonTotalWidth += btm.Width;
            }
            catch (Exception) { throw; }
        }

		public void AddButton(GaldalinButtonTypes messageBoxButton)
		{
			try
			{
				// Stores the enum name with its underscores, the same form the string overload
				// stores.
				buttonList.Add(messageBoxButton.ToString());
				Button btm = new Button();
				btm.Text = messageBoxButton.ToString().Replace("_", " ");
				btm.Name = btm.Text;
				btm.AutoSize = true;

				btm.Click += btn_Click;
				btnFlowLayout.Controls.Add(btm);

				buttonTotalWidth += btm.Width;
			}
			catch (Exception) { throw; }
		}

		public void RemoveButton(string btnName)
        {
            try
            {
                buttonList.Remove(btnName);
                // RemoveByKey matches a control's Name; if no control has that key, nothing is
                // removed.
                btnFlowLayout.Controls.RemoveByKey(btnName);
            }
            catch (Exception) { throw; }
        }


        public GaldalinButtonTypes ShowGALDALINDialog()
        {
            try
            {
                // Replaces the designer's Fixed3D border just before the dialog opens.
                FormBorderStyle = FormBorderStyle.Sizable;
                Font = SystemFonts.DialogFont;
                lblDisplayMessage.Text = DisplayMessage;
                Icon systemIcon = GetSsytemIcon(MessageBoxIcon);
                iconImage.Image = systemIcon != null ? systemIcon.ToBitmap() : null;
                // FindForm on a form returns the form itself, so this sets the window caption.
                FindForm().Text = Title;

                // With a 1920 by 1040 working area, the form is capped at 1152 by 728 and the
                // auto-sized label at 960 by 416, so longer text wraps inside the label.
                MaximumSize = new Size((int)(SystemInformation.WorkingArea.Width * 0.6), (int)(SystemInformation.WorkingArea.Height * 0.7));
                lblDisplayMessage.MaximumSize = new Size((int)(SystemInformation.WorkingArea.Width * 0.5), (int)(SystemInformation.WorkingArea.Height * 0.4));

                ShowDialog();
                // If the dialog closes by the title-bar close button, no handler sets
                // galdalinButtonSelected, so it keeps its previous value, which is the enum default on
                // a fresh box.
                return this.galdalinButtonSelected;
            }
            catch (Exception) { throw; }
        }
		#endregion

		#region Form Events
		protected override void OnFormClosing(FormClosingEventArgs e)
        {
            try
            {
                // Cancel is cleared before base raises FormClosing, so only subscribers to that
                // event can still stop the close.
                e.Cancel = false;
                base.OnFormClosing(e);
            }
            catch (Exception) { throw; }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                base.OnClosing(e);
                // The form is disposed as soon as it closes, so it can be shown only once. Read
                // galdalinButtonSelected before any further use of the instance.
                base.Dispose();
            }
            catch (Exception) { throw; }
        }
		#endregion

        #region Windows Form Designer generated code

        private IContainer components;
        private Label lblDisplayMessage;
        private Button btnHelp;
        private TableLayoutPanel galdalinLayout;
        private PictureBox iconImage;
        private FlowLayoutPanel btnFlowLayout;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The table lays out three columns: a 50-pixel icon column, an auto-width column for the
        /// message and buttons, and a 30-pixel column for the hidden help button. A fixed 40-pixel
        /// second row holds the button flow panel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GaldalinMessageBox));
            this.lblDisplayMessage = new Label();
            this.btnHelp = new Button();
            this.galdalinLayout = new TableLayoutPanel();
            this.iconImage = new PictureBox();
            this.btnFlowLayout = new FlowLayoutPanel();
            this.galdalinLayout.SuspendLayout();
            ((ISupportInitialize)(this.iconImage)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDisplayMessage
            // 
            this.lblDisplayMessage.Anchor = AnchorStyles.None;
            this.lblDisplayMessage.AutoSize = true;
            this.lblDisplayMessage.FlatStyle = FlatStyle.Popup;
            this.lblDisplayMessage.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.lblDisplayMessage.ImageAlign = ContentAlignment.TopCenter;
            this.lblDisplayMessage.Location = new Point(53, 3);
            this.lblDisplayMessage.Margin = new Padding(3);
            this.lblDisplayMessage.MinimumSize = new Size(290, 50);
            this.lblDisplayMessage.Name = "lblDisplayMessage";
            this.lblDisplayMessage.Padding = new Padding(3);
            this.lblDisplayMessage.Size = new Size(290, 50);
            this.lblDisplayMessage.TabIndex = 1;
            this.lblDisplayMessage.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.btnHelp.FlatAppearance.BorderSize = 0;
            this.btnHelp.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
            this.btnHelp.FlatStyle = FlatStyle.Flat;
            this.btnHelp.Font = new Font("Microsoft Sans Serif", 2.25F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.btnHelp.ForeColor = SystemColors.MenuHighlight;
            this.btnHelp.Image = ((Image)(resources.GetObject("btnHelp.Image")));
            this.btnHelp.Location = new Point(349, 3);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new Size(24, 24);
            this.btnHelp.TabIndex = 4;
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Visible = false;
            // 
            // galdalinLayout
            // 
            this.galdalinLayout.AutoSize = true;
            this.galdalinLayout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.galdalinLayout.ColumnCount = 3;
            this.galdalinLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50F));
            this.galdalinLayout.ColumnStyles.Add(new ColumnStyle());
            this.galdalinLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            this.galdalinLayout.Controls.Add(this.lblDisplayMessage, 1, 0);
            this.galdalinLayout.Controls.Add(this.btnHelp, 2, 0);
            this.galdalinLayout.Controls.Add(this.iconImage, 0, 0);
            this.galdalinLayout.Controls.Add(this.btnFlowLayout, 1, 1);
            this.galdalinLayout.Location = new Point(0, 0);
            this.galdalinLayout.Name = "galdalinLayout";
            this.galdalinLayout.RowCount = 2;
            this.galdalinLayout.RowStyles.Add(new RowStyle());
            this.galdalinLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.galdalinLayout.Size = new Size(376, 96);
            this.galdalinLayout.TabIndex = 5;
            // 
            // iconImage
            // 
            this.iconImage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.iconImage.BackgroundImageLayout = ImageLayout.None;
            this.iconImage.Location = new Point(3, 7);
            this.iconImage.Margin = new Padding(3, 7, 3, 0);
            this.iconImage.Name = "iconImage";
            this.iconImage.Padding = new Padding(10);
            this.iconImage.Size = new Size(44, 32);
            this.iconImage.SizeMode = PictureBoxSizeMode.CenterImage;
            this.iconImage.TabIndex = 5;
            this.iconImage.TabStop = false;
            // 
            // btnFlowLayout
            // 
            this.btnFlowLayout.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnFlowLayout.AutoSize = true;
            this.btnFlowLayout.Location = new Point(343, 59);
            this.btnFlowLayout.Name = "btnFlowLayout";
            this.btnFlowLayout.Size = new Size(0, 34);
            this.btnFlowLayout.TabIndex = 6;
            this.btnFlowLayout.WrapContents = false;
            // 
            // GaldalinMessageBox
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ClientSize = new Size(380, 98);
            this.Controls.Add(this.galdalinLayout);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GaldalinMessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "GaldalinMessageBox";
            this.TopMost = true;
            this.galdalinLayout.ResumeLayout(false);
            this.galdalinLayout.PerformLayout();
            ((ISupportInitialize)(this.iconImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
	}
}
