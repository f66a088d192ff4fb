/*
 * A dialog that finds other machines on the local network by UDP broadcast on one fixed port and
 * lists them. Saving then writes an SQL alias and a hosts-file entry for each remote machine in
 * the list. Load creates fresh stop events and then starts two background threads. One thread
 * announces this machine once a second. The other receives announcements, checks them and hands
 * each one to the UI thread, which adds it to the list unless the name is already there.
 * StopThreads signals both events and unblocks the receiver so that both threads can be joined.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Text;
using GaldalinConfigUtil.Properties;
using Galdalin.CommonLibrary.Tracing;

namespace GaldalinConfigUtil
{
    public class AutoDetectHosts : Form
    {
        /// <summary>
        /// The same port is used for sending and receiving, so this machine's own announcements can
        /// reach its receiver. That is why Save skips the local machine name.
        /// </summary>
        private const int MagicPort = 6737;
        /// <summary>
        /// These are one-element arrays so that WaitAny can poll them with a timeout. They are
        /// static because the static thread methods read them, so ResetAutoEvents must run before
        /// either thread starts.
        /// </summary>
        private static WaitHandle[] autoEventsReceiveThread;
        private static WaitHandle[] autoEventsBroadcastThread;
        private Thread _broadcastThread;
        /// <summary>
        /// The receive thread creates this socket. StopThreads, on the UI thread, closes it to
        /// break a blocking ReceiveFrom.
        /// </summary>
        internal Socket SocketReceive;

        /// <summary>
        /// Cleared while a host is being added to the list, use ControlBox=False to stop users escaping
        /// </summary>
        private bool canClose = true;

        private Thread socketThread;
#region Designer Generated Code
        private IContainer components;
        private ListView listViewHostIP;
        private ColumnHeader columnMachineName;
        private ColumnHeader columnIPAddress;
        private Button btnClose;
        private Button buttonSaveMultiple;
        private Label label11;
        private TextBox textBoxPortNo;
        private ColumnHeader columnUserName;
#endregion

#region C'tors
        public AutoDetectHosts()
        {
            using (new FunctionTimer("AutoDetectHosts()"))
            {
                InitializeComponent();
            }
            ControlBox = false;
        }
#endregion

        #region Events
        private void AutoDetectHosts_Load(object sender, EventArgs e)
        {
            using (new FunctionTimer("AutoDetectHosts_Load()"))
            {
                try
                {
                    // Both threads read the static event arrays straight away. Creating new events
                    // here also drops any signal left over from an earlier instance.
                    ResetAutoEvents();
                    CenterToScreen();
                    // Start the UDP LISTEN ON 
                    socketThread = new Thread(ReceiveThread);
                    // The thread methods are static, so the form is passed in as the thread
                    // argument.
                    socketThread.Start(this);

                    // BROADCAST - so I can find any other service broadcasting
                    _broadcastThread = new Thread(BroadcastThread);
                    _broadcastThread.Start(this);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, Resources.Form1_Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void AutoDetectHosts_FormClosing(object sender, FormClosingEventArgs e)
        {
            using (new FunctionTimer("AutoDetectHosts_FormClosing()"))
            {
                // Both fields stay null if Load failed before the threads were created.
                // StopThreads reads _broadcastThread without a null check.
                if (_broadcastThread != null && socketThread != null)
                {
                    if (_broadcastThread.IsAlive || socketThread.IsAlive)
                    {
                        StopThreads();
                    }
                }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // After stopping the threads, this waits at most 10 × 500 ms = 5 s for canClose. If it
            // is still false, the form stays open.
            StopThreads();
            for (int i = 0; !canClose && i < 10; i++)
            {
                Thread.Sleep(500);
            }
            if (canClose)
                Close();
        }

        private void buttonSaveMultiple_Click(object sender, EventArgs e)
        {
            try
            {
                // SetHostIp stores names in upper case, so upper-casing both sides makes this
                // comparison ignore case.
                string localMachineName = Environment.MachineName.ToUpper();

                foreach (ListViewItem item in listViewHostIP.Items)
                {
                    // SubItems[0] is the name and [1] the user, so [2] is the IP address. The port
                    // is the text box value, 2029 unless the user has unlocked it.
                    if (String.Compare(item.Text.ToUpper(), localMachineName, StringComparison.Ordinal) != 0)
                    {
                        // Create SQL alias for the remote machine
                        SqlFeature.ConfigureSqlAlias(item.Text, item.SubItems[2].Text, textBoxPortNo.Text, this);
                        // Create Hosts file entries
                        HostFileFeature.UpdateHostFile(item.Text, item.SubItems[2].Text);      // machinename + ip address
                    }
                }

                // Any exception stops the loop at the failing item, and the items after it are not
                // processed.
                string msg = Resources.SQLAliases_Text;
                MessageBox.Show(this, msg, Resources.Form1_Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(this, ex.Message, Resources.Form1_Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void chkBoxNetChangePort_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cbox = (CheckBox) sender;
            // The port box can be edited only while the checkbox is ticked.
            textBoxPortNo.ReadOnly = !cbox.Checked;
        }
        #endregion Events

        #region Initialize AutoEvents Array
        /// <summary>
        /// A new AutoResetEvent starts unset, so WaitAny times out until StopThreads signals it.
        /// </summary>
        private static void ResetAutoEvents()
        {
            autoEventsReceiveThread = new WaitHandle[] {new AutoResetEvent(false)};
            autoEventsBroadcastThread = new WaitHandle[] {new AutoResetEvent(false)};
        }
        #endregion

        #region Broadcastthread Delegate
        /// <summary>
        /// This delegate lets SetHostIp queue itself onto the UI thread.
        /// </summary>
        private delegate void SetHostIpCallback(HostIp hostIp);
        #endregion

        #region Methods

        #region BroadcastThread
        /// <summary>
        /// Thread to broadcast machinename, user name and IP Address
        /// </summary>
        /// <param name="data"></param>
        public static void BroadcastThread(object data)
        {
            using (new FunctionTimer("BroadcastThread"))
            {
                Socket socket = null;
                var parent = (AutoDetectHosts)data;
                try
                {
                    socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                    // If the configured broadcast address does not parse, Parse throws here and
                    // the catch below reports it.
                    var ep = new IPEndPoint(IPAddress.Parse(Settings.Default.BroadcastAddress), MagicPort);

                    while (true)
                    {
                        // Waiting up to 1000 ms paces the loop at one announcement per second. Any
                        // result other than WaitTimeout means StopThreads signalled, so the loop
                        // ends.
                        int i = WaitHandle.WaitAny(autoEventsBroadcastThread, 1000);
                        if (i != WaitHandle.WaitTimeout)
                        {
                            break;
                        }

                        Thread.Sleep(0);

                        string machineName = Dns.GetHostName();
                        // The last resolved address is sent: with two addresses, GetUpperBound(0)
                        // is 1, so the second one is used. An empty list makes the index -1, which
                        // throws and ends the thread through the catch.
                        IPAddress[] addresslist = Dns.GetHostAddresses(machineName);
                        string ipAddress = addresslist[addresslist.GetUpperBound(0)].ToString();
                        string userName = Environment.UserName;
                        // The payload is "machine|user|ip", which matches the three-field branch
                        // in ReceiveThread. ASCII encoding turns non-ASCII characters into '?'.
                        byte[] data1 = Encoding.ASCII.GetBytes(machineName + "|" + userName + "|" + ipAddress);
                        socket.SendTo(data1, ep);
                    }
                }
                catch (Exception ex)
                {
                    // The message box is shown on the UI thread through the form. Invoke blocks
                    // this thread until the box is dismissed.
                    parent.Invoke(new MethodInvoker(() =>
                    {
                        MessageBox.Show(ex.Message, Resources.Form1_Text);
                    }));
                }
                finally
                {
                    // The socket is closed on every exit path: when stopped, and after an error.
                    if (socket != null)
                        socket.Close();
                }
            }
        }
        #endregion BroadcastThread

        #region ReceiveThread
        private static void ReceiveThread(object data)
        {
            using (new FunctionTimer("ReceiveThread()"))
            {
                var parent = (AutoDetectHosts)data;
                try
                {
                    parent = (AutoDetectHosts)data;
                    parent.SocketReceive = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    var epSender = new IPEndPoint(IPAddress.Any, MagicPort);
                    // The socket binds to any local address on MagicPort. If the port is already
                    // taken, Bind throws and the catch reports it.
                    parent.SocketReceive.Bind(epSender);
                    EndPoint senderRemote = epSender;

                    // A datagram longer than 1024 bytes does not fit this buffer.
                    var buffer = new byte[1024];
                    while (true)
                    {
                        // The stop signal is checked only between receives. Because ReceiveFrom
                        // blocks, StopThreads must also send a datagram and close the socket
                        // before this loop can see the signal.
                        int i = WaitHandle.WaitAny(autoEventsReceiveThread, 500);

                        var sb = new StringBuilder();
                        // The trace shows 0 when the event was signalled and WaitTimeout
                        // otherwise.
                        sb.AppendFormat("Signal: {0}", i.ToString());
                        GaldalinTrace.WriteLine(sb.ToString());

                        if (i != WaitHandle.WaitTimeout)
                        {
                            break;
                        }

                        Thread.Sleep(0);

                        GaldalinTrace.WriteLine("Entering sock.ReceiveFrom() ...");
                        // ReceiveFrom overwrites senderRemote with the sender's endpoint. That
                        // value is used only in the trace line.
                        int bytesRead = parent.SocketReceive.ReceiveFrom(buffer, ref senderRemote);
                        if (bytesRead > 0)
                        {
                            // Process Incoming Data
                            string incoming = Encoding.ASCII.GetString(buffer, 0, bytesRead);
                            var sb1 = new StringBuilder();
                            sb1.AppendFormat("received: {0}[{1}]  from: {2}", incoming, bytesRead.ToString(), senderRemote);
                            GaldalinTrace.WriteLine(sb1.ToString());

                            var hostIp = new HostIp();
                            string[] incomingData = incoming.Split(new[] {'|'});
                            if (incomingData.GetLength(0) == 3)
                            {
                                hostIp.HostName = incomingData[0];
                                hostIp.UserName = incomingData[1];
                                hostIp.IpAddress = incomingData[2];
                                if (IsWellFormed(hostIp))
                                    parent.SetHostIp(hostIp);
                            }
                            else if(incomingData.GetLength(0) == 2)
                            {
                                hostIp.HostName = incomingData[0];
                                hostIp.IpAddress = incomingData[1];
                                if (IsWellFormed(hostIp))
                                    parent.SetHostIp(hostIp);
                            }
                        }
                    }
                    // This is reached only after the loop breaks on the stop signal.
                    parent.SocketReceive.Close();
                }
                catch (Exception err)
                {
                    // Closing the socket in StopThreads makes ReceiveFrom throw. The stop signal
                    // is then still pending, because the loop consumes it only at the top, so this
                    // zero-timeout check finds it and no error is shown. BeginInvoke queues the
                    // message and returns at once.
                    if (WaitHandle.WaitAny(autoEventsReceiveThread, 0) == WaitHandle.WaitTimeout)
                    parent.BeginInvoke(new MethodInvoker(() =>
                    {
                        MessageBox.Show(err.Message, Resources.Form1_Text);
                    }));
                }
            }
        }
        #endregion

        private static bool IsWellFormed(HostIp hostIp)
        {
            IPAddress address;
            return Uri.CheckHostName(hostIp.HostName) == UriHostNameType.Dns
                && IPAddress.TryParse(hostIp.IpAddress, out address);
        }

        #region SetHostIP
        private void SetHostIp(HostIp hostIp)
        {
            string machineName = hostIp.HostName.ToUpper();

            using (new FunctionTimer("SetHostIP()"))
            {
                try
                {
                    // When this call comes from the receive thread, the flag is cleared only while
                    // the call is queued. The queued call on the UI thread then covers the search
                    // and the insert.
                    canClose = false;

                    // From the receive thread, this queues the same call onto the UI thread and
                    // returns. That second call takes the else branch.
                    if (listViewHostIP.InvokeRequired)
                    {
                        var d = new SetHostIpCallback(SetHostIp);
                        BeginInvoke(d, new object[] {hostIp});
                    }
                    else
                    {
                        bool found = false;
                        // This is a linear search on the upper-cased name. A later announcement
                        // with the same name but a new IP is ignored, so the first address seen is
                        // kept.
                        for (int i = 0; i < listViewHostIP.Items.Count; i++)
                        {
                            if (listViewHostIP.Items[i].Text == machineName)
                            {
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            var listViewItem = new ListViewItem {Text = machineName};
                            // The column order must stay name, user, IP, because
                            // buttonSaveMultiple_Click reads the IP from SubItems[2].
                            listViewItem.SubItems.Add(hostIp.UserName);
                            listViewItem.SubItems.Add(hostIp.IpAddress);
                            listViewHostIP.Items.Add(listViewItem);
                        }
                    }
                    canClose = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, Resources.Form1_Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // The finally block resets the flag even when adding the item throws.
                    canClose = true;
                }
            }
        }
        #endregion

        #region StopThreads
        private void StopThreads()
        {
            using (new FunctionTimer("StopThreads()"))
            {
                try
                {
                    // Signal the Broadcast Thread to shutdown.
                    var autoReset = autoEventsBroadcastThread[0] as AutoResetEvent;
                    if (autoReset != null)
                        autoReset.Set();
                    // The broadcast thread sees the signal at its next one-second wait, so this
                    // Join can block the UI thread for about that long.
                    if (_broadcastThread.IsAlive)
                        _broadcastThread.Join();

                    // Signal the Receive Thread to shutdown.
                    autoReset = autoEventsReceiveThread[0] as AutoResetEvent;
                    if (autoReset != null)
                        autoReset.Set();

                    // Signalling must come before the packet and the close. Otherwise the receive
                    // loop would go back to waiting instead of breaking out.
                    if (socketThread != null && socketThread.IsAlive)
                    {
                        // Send an empty packet to OURSELVES, to unblock the Blocked socketreceive
                        var sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                        sock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);

                        // The packet goes to the configured broadcast address on MagicPort. "Bye"
                        // splits into one field, so the receiver treats it as data to ignore.
                        var ep = new IPEndPoint(IPAddress.Parse(Settings.Default.BroadcastAddress), MagicPort);
                        byte[] data = Encoding.ASCII.GetBytes("Bye");
                        sock.SendTo(data, ep);
                        // Closing the socket also makes a blocking ReceiveFrom throw. This ends
                        // the thread through the catch path, which stays quiet.
                        if (SocketReceive != null)
                            SocketReceive.Close();
                        // This blocks the UI thread until the receive thread has ended.
                        socketThread.Join();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, Resources.Form1_Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components and is released only on explicit
            // disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.CheckBox chkBoxNetChangePort;
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoDetectHosts));
            this.listViewHostIP = new System.Windows.Forms.ListView();
            this.columnMachineName = new System.Windows.Forms.ColumnHeader();
            this.columnUserName = new System.Windows.Forms.ColumnHeader();
            this.columnIPAddress = new System.Windows.Forms.ColumnHeader();
            this.btnClose = new System.Windows.Forms.Button();
            this.buttonSaveMultiple = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxPortNo = new System.Windows.Forms.TextBox();
            chkBoxNetChangePort = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // chkBoxNetChangePort
            // 
            chkBoxNetChangePort.AutoSize = true;
            chkBoxNetChangePort.Location = new System.Drawing.Point(198, 258);
            chkBoxNetChangePort.Name = "chkBoxNetChangePort";
            chkBoxNetChangePort.Size = new System.Drawing.Size(119, 17);
            chkBoxNetChangePort.TabIndex = 28;
            chkBoxNetChangePort.Text = "Change &default port";
            chkBoxNetChangePort.UseVisualStyleBackColor = true;
            chkBoxNetChangePort.CheckedChanged += new System.EventHandler(this.chkBoxNetChangePort_CheckedChanged);
            // 
            // listViewHostIP
            // 
            this.listViewHostIP.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnMachineName,
            this.columnUserName,
            this.columnIPAddress});
            this.listViewHostIP.Location = new System.Drawing.Point(9, 12);
            this.listViewHostIP.Name = "listViewHostIP";
            this.listViewHostIP.Size = new System.Drawing.Size(328, 210);
            this.listViewHostIP.TabIndex = 0;
            this.listViewHostIP.UseCompatibleStateImageBehavior = false;
            this.listViewHostIP.View = System.Windows.Forms.View.Details;
            // 
            // columnMachineName
            // 
            this.columnMachineName.Text = "Machine Name";
            this.columnMachineName.Width = 129;
            // 
            // columnUserName
            // 
            this.columnUserName.Text = "User Name";
            this.columnUserName.Width = 90;
            // 
            // columnIPAddress
            // 
            this.columnIPAddress.Text = "IP Address";
            this.columnIPAddress.Width = 105;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(242, 297);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // buttonSaveMultiple
            // 
            this.buttonSaveMultiple.Location = new System.Drawing.Point(161, 297);
            this.buttonSaveMultiple.Name = "buttonSaveMultiple";
            this.buttonSaveMultiple.Size = new System.Drawing.Size(75, 23);
            this.buttonSaveMultiple.TabIndex = 2;
            this.buttonSaveMultiple.Text = "&Save";
            this.buttonSaveMultiple.UseVisualStyleBackColor = true;
            this.buttonSaveMultiple.Click += new System.EventHandler(this.buttonSaveMultiple_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(22, 258);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(74, 13);
            this.label11.TabIndex = 26;
            this.label11.Text = "&Port number: *";
            // 
            // textBoxPortNo
            // 
            this.textBoxPortNo.Location = new System.Drawing.Point(111, 255);
            this.textBoxPortNo.Name = "textBoxPortNo";
            this.textBoxPortNo.ReadOnly = true;
            this.textBoxPortNo.Size = new System.Drawing.Size(70, 20);
            this.textBoxPortNo.TabIndex = 27;
            this.textBoxPortNo.Text = "2029";
            this.textBoxPortNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // AutoDetectHosts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(347, 332);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.textBoxPortNo);
            this.Controls.Add(chkBoxNetChangePort);
            this.Controls.Add(this.buttonSaveMultiple);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.listViewHostIP);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "AutoDetectHosts";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Auto Detect ";
            this.Load += new System.EventHandler(this.AutoDetectHosts_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AutoDetectHosts_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
#endregion
    }
}
