/*
 * A modal Windows Forms dialog that edits a ClientInfo object supplied by the caller: a folder
 * location, a client name, and begin and end dates. On Load it shows the object's FolderName and
 * calls ReadClientInformation, which asks the ClientInfo to read from that folder and copies the
 * name and any non-MinValue dates into the controls. The Browse button repeats that step for a
 * newly picked folder. Change handlers enable the input controls only while a folder path is
 * present, and enable OK only while a name and two formatted dates are present. OK writes the
 * controls back into the same ClientInfo, validates and saves it, and closes with DialogResult.OK
 * only when both succeed. Each handler traces exceptions instead of letting them escape.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;

using Galdalin.TorreZa.Model;

namespace Galdalin.TorreZa.StandAlone
{
    /// <summary>
    /// Dialog for entering the client information.
    /// </summary>
    public class ClientInfoUI : System.Windows.Forms.Form
    {
        #region -- Member variables --

        // Events
        EventDisplayHelp m_OnDisplayHelp = null;

        // Members
        ClientInfo m_ClientInfoDetails;
        
        // UI
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Read-only, as set in InitializeComponent, so its text changes only through Load and
        /// ReadClientInformation. Its TextChanged handler then enables or disables the name and
        /// date controls.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxWPLocation;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.FolderBrowserDialog dlgBrowseFolder;
        private System.Windows.Forms.Panel browsePanel;
        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.Panel panelInfo;
        /// <summary>
        /// Both pickers use the Custom format. An empty CustomFormat is treated as "no date chosen
        /// yet" by EnableDisableButton, and SetDateTimePickerFormat fills it in once a date is
        /// loaded or picked.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dateTimePickerEnding;
        private System.Windows.Forms.DateTimePicker dateTimePickerBeginning;
        private System.Windows.Forms.TextBox textBoxClientName;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblClientInfo;
        private System.Windows.Forms.GroupBox groupBox1;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region -- Events --

        /// <summary>
        /// Raised with no arguments when the title-bar help button is clicked. Subscribers are
        /// stored in m_OnDisplayHelp.
        /// </summary>
        public event EventDisplayHelp OnDisplayHelp
        {
            add { m_OnDisplayHelp += value; }
            remove { m_OnDisplayHelp -= value; }
        }
        #endregion


        #region -- Constructor --
        /// <summary>
        /// Stores the caller's ClientInfo in m_ClientInfoDetails. The Load, Browse and OK handlers
        /// all read and write through that field.
        /// </summary>
        public ClientInfoUI(ClientInfo clientInfoDetails, bool showBrowse)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(3))
            {
                try
                {
                    InitializeComponent();
                    GaldalinResManager.SetThreadCulture();
                    m_ClientInfoDetails = clientInfoDetails;
                    if (!showBrowse)
                    {
                        // Hiding the browse panel also shrinks the form by the panel's height, so
                        // no empty band remains. For example, a 300-pixel form with an 80-pixel
                        // panel becomes 220 pixels high.
                        browsePanel.Visible = false;
                        this.Height -= browsePanel.Height;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }

        }


        /// <summary>
        /// Same as the other constructor, but also sets the caption. It does so after
        /// InitializeComponent, so it replaces any caption applied from resources.
        /// </summary>
        public ClientInfoUI(ClientInfo clientInfoDetails, bool showBrowse, string DialogTitle)
        {
            
            using (FunctionTimer functionTimer = new FunctionTimer(3))
            {
                try
                {
                    InitializeComponent();
                    GaldalinResManager.SetThreadCulture();
                    this.Text = DialogTitle;
                    m_ClientInfoDetails = clientInfoDetails;
                    if (!showBrowse)
                    {
                        browsePanel.Visible = false;
                        this.Height -= browsePanel.Height;
                    }
                    
                    
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }

        }

        #endregion


        #region -- ClientInfoUI Public Event Handlers --
        /// Event Handler for buttonOK
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(3))
            {
                try
                {
                    string msg = string.Empty;
                    // All four values are copied into the shared ClientInfo before validation. A
                    // failed Validate or SaveClientInfo therefore still leaves the entered values
                    // in the caller's object.
                    m_ClientInfoDetails.FolderName = this.textBoxWPLocation.Text;
                    m_ClientInfoDetails.ClientName = this.textBoxClientName.Text;
                    m_ClientInfoDetails.ClientBeginDate = this.dateTimePickerBeginning.Value;
                    m_ClientInfoDetails.ClientEndDate = this.dateTimePickerEnding.Value;

                    // validate the given details
                    if (!m_ClientInfoDetails.Validate(ref msg))
                    {
                        // Validate puts its reason in msg. The dialog stays open so the user can
                        // correct the input.
                        MessageBox.Show(msg, "GaldalinSystem fx TorreZa",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // save client information
                    if (!m_ClientInfoDetails.SaveClientInfo())
                        return;
                    
                    // Reached only when validation and save both succeed. If SaveClientInfo
                    // returns false, the form stays open and this handler shows no message.
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Close();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }


        /// Event Handler for buttonBrowse
        private void buttonBrowse_Click(object sender, System.EventArgs e)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(3))
            {
                try
                {
                    dlgBrowseFolder.ShowNewFolderButton = true;
                    // The folder dialog starts at the current location, and the new-folder button
                    // is enabled so the user can create a destination.
                    dlgBrowseFolder.SelectedPath = this.textBoxWPLocation.Text;
                    if (dlgBrowseFolder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // A cancelled folder dialog leaves the text box and the ClientInfo
                        // unchanged.
                        ReadClientInformation(this.dlgBrowseFolder.SelectedPath);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        // Read client information from ClientInfo.xml in the specified location
        private void ReadClientInformation(string folderPath)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(3))
            {
                try
                {
                    // Setting the path first raises TextChanged, which enables the name and date
                    // controls for a non-blank path before the loaded values are assigned to them.
                    textBoxWPLocation.Text = folderPath;
                    m_ClientInfoDetails.BrowsedFolder = folderPath;
                    // BrowsedFolder is recorded before ReadClientInfo fills ClientName and the
                    // dates from that folder.
                    m_ClientInfoDetails.ReadClientInfo(folderPath);
                    textBoxClientName.Text = m_ClientInfoDetails.ClientName;
                    // DateTime.MinValue means no stored date. The picker then keeps its empty
                    // CustomFormat, so OK stays disabled until the user picks a date.
                    if (m_ClientInfoDetails.ClientBeginDate != DateTime.MinValue)
                    {
                        // ValueChanged does not fire when the assigned value equals the current
                        // one. The format is therefore set here explicitly rather than left to
                        // that handler.
                        this.SetDateTimePickerFormat(dateTimePickerBeginning);
                        dateTimePickerBeginning.Value = m_ClientInfoDetails.ClientBeginDate;
                    }
                    if (m_ClientInfoDetails.ClientEndDate != DateTime.MinValue)
                    {
                        this.SetDateTimePickerFormat(dateTimePickerEnding);
                        dateTimePickerEnding.Value = m_ClientInfoDetails.ClientEndDate;
                    }

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }


        /// Event Handler for buttonCancel
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(3))
            {
                try
                {
                    // The Cancel button also carries DialogResult.Cancel from the designer, and
                    // the form's CancelButton lets Escape reach the same result.
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    this.Close();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// Event Handler for form Load
        private void ClientInfoUI_Load(object sender, System.EventArgs e)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(3))
            {
                try
                {
                    // The designer makes this box read-only, so it is taken out of the tab order.
                    if (this.textBoxWPLocation.ReadOnly)
                    {
                        //ignore tabstop
                        this.textBoxWPLocation.TabStop = false;

                    }
                    // disable controls at first
                    if (m_ClientInfoDetails.FolderName == string.Empty)
                        SetControlsAttributes();

                    // When FolderName is empty and the box is already empty, this assignment
                    // raises no TextChanged. That is why SetControlsAttributes is called
                    // explicitly just above.
                    textBoxWPLocation.Text = m_ClientInfoDetails.FolderName;

                    // Loads existing client data for the initial folder, so the name and dates
                    // reflect what is stored there.
                    ReadClientInformation(m_ClientInfoDetails.FolderName);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// Event Handler for WP Location text box
        private void textBoxWPLocation_TextChanged(object sender, System.EventArgs e)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(3))
            {
                try
                {
                    // enable / disable the controls
                    SetControlsAttributes();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Set thet controls Enabled / Disabled
        /// </summary>
        private void SetControlsAttributes()
        {
            using (FunctionTimer functionTimer = new FunctionTimer(3))
            {
                try
                {
                    // Trimming makes a whitespace-only path count as empty. All three input
                    // controls are enabled or disabled together. The OK button is left to
                    // EnableDisableButton.
                    if (this.textBoxWPLocation.Text.Trim().Equals(string.Empty))
                    {
                        this.textBoxClientName.Enabled = false;
                        this.dateTimePickerBeginning.Enabled = false;
                        this.dateTimePickerEnding.Enabled = false;
                    }
                    else
                    {
                        this.textBoxClientName.Enabled = true;
                        this.dateTimePickerBeginning.Enabled = true;
                        this.dateTimePickerEnding.Enabled = true;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// Event handler for client name text box
        private void textBoxClientName_TextChanged(object sender, System.EventArgs e)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(3))
            {
                try
                {
                    // Any edit to the name re-evaluates whether OK may be enabled.
                    EnableDisableButton();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        // Event handler for HelpButtonClicked
        private void ClientInfoUI_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(3))
            {
                try
                {
                    // With no subscribers the delegate is null, and invoking it would throw.
                    if (m_OnDisplayHelp != null)
                        m_OnDisplayHelp();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        // Event handler for dateTimePickerBeginning changed
        private void dateTimePickerBeginning_ValueChanged(object sender, System.EventArgs e)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(3))
            {
                try
                {
                    // The first change to a picker assigns its display format, which marks the
                    // date as chosen. OK is then re-evaluated.
                    this.SetDateTimePickerFormat(dateTimePickerBeginning);
                    EnableDisableButton();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        // Event handler for dateTimePickerEnding changed
        private void dateTimePickerEnding_ValueChanged(object sender, System.EventArgs e)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(3))
            {
                try
                {
                    this.SetDateTimePickerFormat(dateTimePickerEnding);
                    EnableDisableButton();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #endregion

        #region -- ClientInfoUI Private Methods --

        // Formats the given datetime picker
        private void SetDateTimePickerFormat(DateTimePicker datePicker)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(3))
            {
                try
                {
                    // The format is applied only while CustomFormat is blank, so later calls do
                    // nothing. The pattern shows month, day and four-digit year.
                    if (datePicker.CustomFormat.Trim().Equals(""))
                    {
                        datePicker.CustomFormat = "MM/dd/yyyy";
                        datePicker.Refresh();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Enable / Disable the OK button depending upon proper input in contolls
        /// </summary>
        private void EnableDisableButton()
        {
            using (FunctionTimer functionTimer = new FunctionTimer(3))
            {
                try
                {
                    // OK is enabled only when the trimmed name is non-empty and both pickers have
                    // a custom format, which happens once a date is loaded or changed. For
                    // example, a name of "  " keeps OK disabled.
                    if (this.textBoxClientName.Text.Trim() != string.Empty
                        && this.dateTimePickerBeginning.CustomFormat.ToString().Trim() != string.Empty
                        && this.dateTimePickerEnding.CustomFormat.ToString().Trim() != string.Empty)
                        this.buttonOK.Enabled = true;
                    else
                        this.buttonOK.Enabled = false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion -- Private Methods --

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // On explicit disposal the designer components are released. The base class then
            // disposes the form and its controls.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientInfoUI));
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxWPLocation = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.dlgBrowseFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.browsePanel = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblClientInfo = new System.Windows.Forms.Label();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.panelInfo = new System.Windows.Forms.Panel();
            this.dateTimePickerEnding = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerBeginning = new System.Windows.Forms.DateTimePicker();
            this.textBoxClientName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.browsePanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.panelInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBoxWPLocation
            // 
            resources.ApplyResources(this.textBoxWPLocation, "textBoxWPLocation");
            this.textBoxWPLocation.Name = "textBoxWPLocation";
            this.textBoxWPLocation.ReadOnly = true;
            this.textBoxWPLocation.TextChanged += new System.EventHandler(this.textBoxWPLocation_TextChanged);
            // 
            // buttonBrowse
            // 
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // browsePanel
            // 
            this.browsePanel.Controls.Add(this.groupBox1);
            this.browsePanel.Controls.Add(this.lblClientInfo);
            this.browsePanel.Controls.Add(this.buttonBrowse);
            this.browsePanel.Controls.Add(this.label1);
            this.browsePanel.Controls.Add(this.textBoxWPLocation);
            resources.ApplyResources(this.browsePanel, "browsePanel");
            this.browsePanel.Name = "browsePanel";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // lblClientInfo
            // 
            this.lblClientInfo.AllowDrop = true;
            resources.ApplyResources(this.lblClientInfo, "lblClientInfo");
            this.lblClientInfo.Name = "lblClientInfo";
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.buttonCancel);
            this.buttonPanel.Controls.Add(this.buttonOK);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.Name = "buttonPanel";
            // 
            // panelInfo
            // 
            this.panelInfo.Controls.Add(this.dateTimePickerEnding);
            this.panelInfo.Controls.Add(this.dateTimePickerBeginning);
            this.panelInfo.Controls.Add(this.textBoxClientName);
            this.panelInfo.Controls.Add(this.label5);
            this.panelInfo.Controls.Add(this.label4);
            this.panelInfo.Controls.Add(this.label3);
            this.panelInfo.Controls.Add(this.label2);
            resources.ApplyResources(this.panelInfo, "panelInfo");
            this.panelInfo.Name = "panelInfo";
            // 
            // dateTimePickerEnding
            // 
            resources.ApplyResources(this.dateTimePickerEnding, "dateTimePickerEnding");
            this.dateTimePickerEnding.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerEnding.Name = "dateTimePickerEnding";
            this.dateTimePickerEnding.ValueChanged += new System.EventHandler(this.dateTimePickerEnding_ValueChanged);
            // 
            // dateTimePickerBeginning
            // 
            resources.ApplyResources(this.dateTimePickerBeginning, "dateTimePickerBeginning");
            this.dateTimePickerBeginning.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerBeginning.Name = "dateTimePickerBeginning";
            this.dateTimePickerBeginning.ValueChanged += new System.EventHandler(this.dateTimePickerBeginning_ValueChanged);
            // 
            // textBoxClientName
            // 
            resources.ApplyResources(this.textBoxClientName, "textBoxClientName");
            this.textBoxClientName.Name = "textBoxClientName";
            this.textBoxClientName.TextChanged += new System.EventHandler(this.textBoxClientName_TextChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // ClientInfoUI
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelInfo);
            this.Controls.Add(this.buttonPanel);
            this.Controls.Add(this.browsePanel);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClientInfoUI";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ClientInfoUI_Load);
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.ClientInfoUI_HelpButtonClicked);
            this.browsePanel.ResumeLayout(false);
            this.browsePanel.PerformLayout();
            this.buttonPanel.ResumeLayout(false);
            this.panelInfo.ResumeLayout(false);
            this.panelInfo.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }

}
