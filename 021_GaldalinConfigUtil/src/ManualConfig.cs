/*
 * Collects a machine name, IPv4 address and port in a small dialog and turns them into a SQL
 * client alias plus a host record. Configure runs the blank checks and IsValidIPv4, then
 * ValidatePort, then writes the alias through SqlFeature.ConfigureSqlAlias, and calls
 * HostFileFeature.UpdateHostFile only after that succeeds. Test Connection fills one field from
 * the other through DNS. Every read of the masked IP box goes through
 * StringSpacesExtensions.RemoveSpaces, and a DNS result goes back in through InsertSpaces.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;

using Galdalin.CommonLibrary.Tracing;


namespace GaldalinConfigUtil
{
    public class ManualConfig : Form
    {
        private System.ComponentModel.IContainer components;

        // Declare controls.
        System.Windows.Forms.Button btnNetConfigure;
        System.Windows.Forms.Button btnNetTestConnection;
        System.Windows.Forms.CheckBox chkBoxNetChangePort;
        System.Windows.Forms.Label label8;
        System.Windows.Forms.Label label9;
        System.Windows.Forms.Label label10;
        System.Windows.Forms.Label label11;
        System.Windows.Forms.Label label12;
        System.Windows.Forms.TextBox textBoxNetServerName;
        /// <summary>
        /// Starts read-only with 2029 in it; only chkBoxNetChangePort makes it editable.
        /// </summary>
        System.Windows.Forms.TextBox textBoxPortNo;
        /// <summary>
        /// The mask gives each octet three positions, so Text can hold spaces for unfilled
        /// positions next to the literal dots, which is why every read strips spaces first.
        /// </summary>
        System.Windows.Forms.MaskedTextBox mskTextBoxIPAddress;



        public ManualConfig()
        {
            InitializeComponent();

        }



        private void btnNetConfigure_Click(object sender, System.EventArgs e)
        {
            // The outer catch shows the raw exception message. It also catches a FormatException
            // from ValidatePort's int.Parse when the port text is not a number.
            try
            {
                var ipAddress = StringSpacesExtensions.RemoveSpaces(mskTextBoxIPAddress.Text);
                // An empty mask still yields its literal dots ("..."); IsValidIPv4 rejects that
                // blank address along with any other malformed one.
                if ((textBoxPortNo.Text.Trim().Length == 0) || (textBoxNetServerName.Text.Trim().Length == 0) || !IsValidIPv4(ipAddress))
                {
                    var message = GaldalinConfigUtil.Properties.Resources.ProvideInfo_Text;
                    MessageBox.Show(this, message, GaldalinConfigUtil.Properties.Resources.Form1_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // ValidatePort has already warned and focused the port box, so this only stops.
                if (!ValidatePort())
                {
                    return;
                }
                // The value written is "DBMSSOCN,<ip>,<port>" under the name
                // "<server>\PROFXENGAGEMENT". False means the SQL instance key or client key is
                // missing, and then nothing further is written.
                if (!SqlFeature.ConfigureSqlAlias(textBoxNetServerName.Text, ipAddress, textBoxPortNo.Text, this))
                {
                    var message = GaldalinConfigUtil.Properties.Resources.FailedCreateSQLAlias_text;
                    MessageBox.Show(this, message, GaldalinConfigUtil.Properties.Resources.Form1_Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Create a host record for the name we were given. 
                try
                {
                    // A failure here is handled by the inner catch with its own message, and the
                    // alias written above stays in place.
                    HostFileFeature.UpdateHostFile(textBoxNetServerName.Text, ipAddress); // this changes the C:\Windows\System32\drivers\etc\hosts
                    var message = GaldalinConfigUtil.Properties.Resources.SQLAliases_Text;
                    MessageBox.Show(this, message, GaldalinConfigUtil.Properties.Resources.Form1_Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                    var message = GaldalinConfigUtil.Properties.Resources.FailedConfigNetwork_Text;
                    MessageBox.Show(this, message, GaldalinConfigUtil.Properties.Resources.Form1_Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(this, ex.Message, GaldalinConfigUtil.Properties.Resources.Form1_Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }



        /// <summary>
        /// The name takes priority: when both fields are filled, only the forward lookup runs and
        /// it overwrites the IP box.
        /// </summary>
        private void btnNetTestConnection_Click(object sender, EventArgs e)
        {
            try
            {
                var serverName = this.textBoxNetServerName.Text.Trim();
                var ipAddress = StringSpacesExtensions.RemoveSpaces(this.mskTextBoxIPAddress.Text);
                if (serverName.Length > 0)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // Only the first returned IPv4 address is used. An unresolved name or a list
                    // without an IPv4 address ends up in the catch below.
                    var addresses = Dns.GetHostEntry(serverName);
                    var address = Array.Find(addresses.AddressList, a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork).ToString();
                    var paddedAddress = StringSpacesExtensions.InsertSpaces(address);
                    this.mskTextBoxIPAddress.Text = paddedAddress;
                    this.mskTextBoxIPAddress.ForeColor = System.Drawing.Color.Green;                                
                }
                else if (ipAddress.Trim('.').Length > 0)
                {
                    // Reached only with an empty name. The Trim('.') test above treats a box
                    // holding only its literal dots as empty. The reverse lookup's HostName fills
                    // the name box.
                    var serverAddress = Dns.GetHostEntry(ipAddress);
                    this.textBoxNetServerName.Text = serverAddress.HostName;
                    this.textBoxNetServerName.ForeColor = System.Drawing.Color.Green;
                }
                else
                {
                    var message = GaldalinConfigUtil.Properties.Resources.ProvideInfo_Text;
                    MessageBox.Show(this, message, GaldalinConfigUtil.Properties.Resources.Form1_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(this, ex.Message, GaldalinConfigUtil.Properties.Resources.Form1_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Runs on every path, so the cursor is restored after a failed lookup too.
                this.Cursor = Cursors.Default;
            }
        }



        /// <summary>
        /// Unchecking makes the port read-only again but keeps whatever was typed.
        /// </summary>
        private void chkBoxNetChangePort_CheckedChanged(object sender, EventArgs e)
        {
            var checkBox = (CheckBox)sender;
            textBoxPortNo.ReadOnly = !checkBox.Checked;
        }



        private void ManualConfig_Load(object sender, System.EventArgs e)
        {
            this.CenterToParent();
        }



        private static bool IsValidIPv4(string address)
        {
            var parts = address.Split('.');
            if (parts.Length != 4)
            {
                return false;
            }
            foreach (var part in parts)
            {
                byte value;
                if (!byte.TryParse(part, out value))
                {
                    return false;
                }
            }
            return true;
        }



        /// <summary>
        /// The trimmed text is written back, so the alias gets it without padding. The accepted
        /// range is 1024 to 65535, so 2029 passes and 80 is rejected. Non-numeric text throws from
        /// int.Parse before the range test.
        /// </summary>
        private bool ValidatePort()
        {
            this.textBoxPortNo.Text = this.textBoxPortNo.Text.Trim();

            var port = int.Parse(this.textBoxPortNo.Text);
            if (this.textBoxPortNo.Text.Length < 1 || port < 1024 || port > 65535)
            {
                var message = GaldalinConfigUtil.Properties.Resources.EnterPortNumber_Text;
                MessageBox.Show(this, message, GaldalinConfigUtil.Properties.Resources.Form1_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxPortNo.Focus();
                return false;
            }
            return true;
        }



        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The icon is loaded from Form1's resource set.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GaldalinConfigUtil.Form1));
            this.label12 = new System.Windows.Forms.Label();
            this.btnNetConfigure = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxPortNo = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btnNetTestConnection = new System.Windows.Forms.Button();
            this.chkBoxNetChangePort = new System.Windows.Forms.CheckBox();
            this.textBoxNetServerName = new System.Windows.Forms.TextBox();
            this.mskTextBoxIPAddress = new System.Windows.Forms.MaskedTextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnNetTestConnection
            // 
            this.btnNetTestConnection.Location = new System.Drawing.Point(115, 213);
            this.btnNetTestConnection.Name = "btnNetTestConnection";
            this.btnNetTestConnection.Size = new System.Drawing.Size(95, 23);
            this.btnNetTestConnection.TabIndex = 22;
            this.btnNetTestConnection.Text = "&Test Connection";
            this.btnNetTestConnection.UseVisualStyleBackColor = true;
            this.btnNetTestConnection.Click += new System.EventHandler(this.btnNetTestConnection_Click);
            // 
            // chkBoxNetChangePort
            // 
            this.chkBoxNetChangePort.AutoSize = true;
            this.chkBoxNetChangePort.Location = new System.Drawing.Point(227, 138);
            this.chkBoxNetChangePort.Name = "chkBoxNetChangePort";
            this.chkBoxNetChangePort.Size = new System.Drawing.Size(119, 17);
            this.chkBoxNetChangePort.TabIndex = 25;
            this.chkBoxNetChangePort.Text = "Change &default port";
            this.chkBoxNetChangePort.UseVisualStyleBackColor = true;
            this.chkBoxNetChangePort.CheckedChanged += new System.EventHandler(this.chkBoxNetChangePort_CheckedChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(54, 172);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(84, 13);
            this.label12.TabIndex = 27;
            this.label12.Text = "* Required fields";
            // 
            // btnNetConfigure
            // 
            this.btnNetConfigure.Location = new System.Drawing.Point(227, 213);
            this.btnNetConfigure.Name = "btnNetConfigure";
            this.btnNetConfigure.Size = new System.Drawing.Size(87, 23);
            this.btnNetConfigure.TabIndex = 26;
            this.btnNetConfigure.Text = "&Configure";
            this.btnNetConfigure.UseVisualStyleBackColor = true;
            this.btnNetConfigure.Click += new System.EventHandler(this.btnNetConfigure_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(51, 138);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(74, 13);
            this.label11.TabIndex = 23;
            this.label11.Text = "&Port number: *";
            // 
            // textBoxPortNo
            // 
            this.textBoxPortNo.Location = new System.Drawing.Point(140, 135);
            this.textBoxPortNo.Name = "textBoxPortNo";
            this.textBoxPortNo.ReadOnly = true;
            this.textBoxPortNo.Size = new System.Drawing.Size(70, 20);
            this.textBoxPortNo.TabIndex = 24;
            this.textBoxPortNo.Text = "2029";
            this.textBoxPortNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(25, 32);
            this.label8.MaximumSize = new System.Drawing.Size(406, 50);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(386, 25);
            this.label8.TabIndex = 19;
            this.label8.Text = "Enter the Name and IP address of the machine that you wish to connect to.";
            // 
            // textBoxNetServerName
            // 
            this.textBoxNetServerName.Location = new System.Drawing.Point(138, 57);
            this.textBoxNetServerName.Name = "textBoxNetServerName";
            this.textBoxNetServerName.Size = new System.Drawing.Size(220, 20);
            this.textBoxNetServerName.TabIndex = 18;
            // 
            // mskTextBoxIPAddress
            // 
            this.mskTextBoxIPAddress.AllowPromptAsInput = false;
            this.mskTextBoxIPAddress.AsciiOnly = true;
            this.mskTextBoxIPAddress.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.mskTextBoxIPAddress.Location = new System.Drawing.Point(138, 96);
            this.mskTextBoxIPAddress.Mask = "999.999.999.999";
            this.mskTextBoxIPAddress.Name = "mskTextBoxIPAddress";
            this.mskTextBoxIPAddress.ResetOnSpace = false;
            this.mskTextBoxIPAddress.Size = new System.Drawing.Size(100, 20);
            this.mskTextBoxIPAddress.TabIndex = 21;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(49, 99);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(67, 13);
            this.label10.TabIndex = 20;
            this.label10.Text = "&IP address: *";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(49, 57);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(87, 13);
            this.label9.TabIndex = 17;
            this.label9.Text = "&Machine name: *";
            // 
            // ManualConfig
            // 
            this.ClientSize = new System.Drawing.Size(398, 256);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.btnNetConfigure);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.textBoxPortNo);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.btnNetTestConnection);
            this.Controls.Add(this.chkBoxNetChangePort);
            this.Controls.Add(this.textBoxNetServerName);
            this.Controls.Add(this.mskTextBoxIPAddress);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ManualConfig";
            this.Text = "Manual Network Configuration";
            this.Load += new System.EventHandler(this.ManualConfig_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
