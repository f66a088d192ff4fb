using Galdalin.Engagement.UI.DataMigration.Import;

namespace Galdalin.Engagement.UI.DataMigration.Import
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Properties;

    partial class ImportDataView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private Button buttonClose;
        private Label labelImportStaff;
        private LinkLabel linkLabelImportStaff;
        private OpenFileDialog openFileDialogStaff;
        private Button buttonHelp;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private LinkLabel linkLabelImportClients;
        private TextBox textBoxImportClient;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelImportStaff = new System.Windows.Forms.Label();
            this.linkLabelImportStaff = new System.Windows.Forms.LinkLabel();
            this.openFileDialogStaff = new System.Windows.Forms.OpenFileDialog();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.linkLabelImportClients = new System.Windows.Forms.LinkLabel();
            this.textBoxImportClient = new System.Windows.Forms.TextBox();
            statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonClose.Location = new System.Drawing.Point(727, 342);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 34);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.OnCloseClick);
            // 
            // labelImportStaff
            // 
            this.labelImportStaff.AutoSize = true;
            this.labelImportStaff.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelImportStaff.Location = new System.Drawing.Point(25, 65);
            this.labelImportStaff.Name = "labelImportStaff";
            this.labelImportStaff.Size = new System.Drawing.Size(376, 23);
            this.labelImportStaff.TabIndex = 1;
            this.labelImportStaff.Text = "Import the CSV file containing staff work emails.";
            // 
            // linkLabelImportStaff
            // 
            this.linkLabelImportStaff.AutoSize = true;
            this.linkLabelImportStaff.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelImportStaff.Location = new System.Drawing.Point(25, 23);
            this.linkLabelImportStaff.Name = "linkLabelImportStaff";
            this.linkLabelImportStaff.Size = new System.Drawing.Size(162, 28);
            this.linkLabelImportStaff.TabIndex = 2;
            this.linkLabelImportStaff.TabStop = true;
            this.linkLabelImportStaff.Text = "Import Staff Data";
            this.linkLabelImportStaff.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelImportStaff_LinkClicked);
            // 
            // openFileDialogStaff
            // 
            this.openFileDialogStaff.DefaultExt = "*.csv";
            this.openFileDialogStaff.FileName = "openFileDialog1";
            // 
            // buttonHelp
            // 
            buttonHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonHelp.FlatAppearance.BorderSize = 0;
            this.buttonHelp.FlatStyle = FlatStyle.Flat;
            this.buttonHelp.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonHelp.Image = (Image)Resources.help_button_16;
            this.buttonHelp.Location = new System.Drawing.Point(762, 6);
            this.buttonHelp.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(40, 42);
            this.buttonHelp.TabIndex = 3;
            this.buttonHelp.Text = "?";
            this.buttonHelp.UseVisualStyleBackColor = true;
            // 
            // statusStrip
            // 
            this.statusStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip.Location = new System.Drawing.Point(0, 392);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(814, 22);
            this.statusStrip.TabIndex = 5;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 16);
            // 
            // linkLabelImportClients
            // 
            this.linkLabelImportClients.AutoSize = true;
            this.linkLabelImportClients.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelImportClients.Location = new System.Drawing.Point(25, 137);
            this.linkLabelImportClients.Name = "linkLabelImportClients";
            this.linkLabelImportClients.Size = new System.Drawing.Size(173, 28);
            this.linkLabelImportClients.TabIndex = 6;
            this.linkLabelImportClients.TabStop = true;
            this.linkLabelImportClients.Text = "Import Client Data";
            this.linkLabelImportClients.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelImportClients_LinkClicked);
            // 
            // textBoxImportClient
            // 
            this.textBoxImportClient.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxImportClient.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxImportClient.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxImportClient.Location = new System.Drawing.Point(25, 178);
            this.textBoxImportClient.Multiline = true;
            this.textBoxImportClient.Name = "textBoxImportClient";
            this.textBoxImportClient.ReadOnly = true;
            this.textBoxImportClient.ShortcutsEnabled = false;
            this.textBoxImportClient.Size = new System.Drawing.Size(1224, 75);
            this.textBoxImportClient.TabIndex = 8;
            this.textBoxImportClient.Text = "Import the CSV file containing client IDs.\r\nNote: When importing, the maximum num" +
    "ber of characters allowed in the client ID field is 12. Client IDs longer than 1" +
    "2 characters will not import.";
            // 
            // ImportDataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(814, 414);
            this.Controls.Add(this.textBoxImportClient);
            this.Controls.Add(this.linkLabelImportClients);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.linkLabelImportStaff);
            this.Controls.Add(this.labelImportStaff);
            this.Controls.Add(this.buttonClose);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = global::Galdalin.Engagement.UI.SharedResource.GaldalinEngagement_Icon;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ImportDataView";
            this.Text = "MELRILIX ProSystem fx Engagement Data Migration Application - Import Data";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
