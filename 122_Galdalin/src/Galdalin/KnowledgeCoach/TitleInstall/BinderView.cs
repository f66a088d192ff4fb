/*
 * Dialog for picking one binder. On load it fetches staff, clients and binders through BinLibrary
 * and lists the clients. Whenever the client selection changes, it fills the binder list with that
 * client's binders. OK stores the first selected binder in SelectedItem and closes with
 * DialogResult.OK; callers read SelectedItem after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.TitleInstall
{
    public class BinderView : Form
    {
        public WMBinder SelectedItem;
        public string m_StaffGuid = string.Empty;
        public List<Staff> m_Staffs;
        public List<Client> m_Clients;
        public List<WMBinder> m_WMBinders;
        public bool m_MultiSelect = false;

        private IContainer components = null;
        private ListView lvwBinder;
        private Button btnOK;
        private ColumnHeader colName;
        private ColumnHeader colGuid;
        private ColumnHeader colCreatedDate;
        private ListBox lstClient;
        private SplitContainer splitContainer1;

        /// <summary>
        /// staffGuid must parse as a GUID, or loading the form throws FormatException.
        /// </summary>
        public BinderView(string staffGuid, bool multiSelect)
        {
            InitializeComponent();
            m_StaffGuid = staffGuid;
            m_MultiSelect = multiSelect;
        }

        private void BinderView_Load(object sender, EventArgs e)
        {
            string commandText = string.Empty;
            Guid systemAdmin = Guid.Empty;
            Guid staffGuid = new Guid(m_StaffGuid);
            // Guid.Empty leaves the binder query unfiltered by staff; any other value keeps only
            // binders whose lfr rows carry that staff GUID.
            if (systemAdmin.Equals(staffGuid))
            {
                commandText = "Select * from dbo.Binder where lfrguid in ( select lfrguid from dbo.lfr ) order by name";
            }
            else
            {
                commandText = "Select * from dbo.Binder where lfrguid in ( select lfrguid from dbo.lfr where staffguid = '" + staffGuid.ToString() + "') order by name";
            }
            m_Staffs = BinLibrary.GetAllStaffInfo();
            m_Clients = BinLibrary.GetAllClientInfo();
            m_WMBinders = BinLibrary.GetAllBinderInfo(commandText);
            LoadClients();
            // Called once by hand so the columns are sized before any resize event.
            lvwBinder_Resize(lvwBinder, null);
            // Applied after loading; even with multi-select on, OK returns only the first selected
            // binder.
            lvwBinder.MultiSelect = m_MultiSelect;
        }

        /// <summary>
        /// Does nothing unless a Client is selected; otherwise it clears the list and adds that
        /// client's binders, each tagged with its WMBinder.
        /// </summary>
        public void LoadBinders()
        {
            if (lstClient.SelectedItem == null)
            {
                return;
            }
            if (!(lstClient.SelectedItem is Client))
            {
                return;
            }
            Client client = lstClient.SelectedItem as Client;
            lvwBinder.Items.Clear();
            // Binders come from the cached m_WMBinders, so no query runs per selection change.
            foreach (WMBinder wMBinder in m_WMBinders.Where(pred => pred.ClientGuid.IsStringEqual(client.ClientGuid)))
            {
                string[] subItems = new string[]{ 
                    wMBinder.BinderGuid, 
                    wMBinder.DateCreated, 
                    wMBinder.ClientName 
                };
                ListViewItem listViewItem = new ListViewItem(wMBinder.Name);
                listViewItem.SubItems.AddRange(subItems);
                lvwBinder.Items.Add(listViewItem);
                listViewItem.Tag = wMBinder;
            }
        }

        public void LoadClients()
        {
            lstClient.Items.Clear();
            lstClient.DataSource = m_Clients;
            lstClient.DisplayMember = "Name";
        }

        private void BinderView_Resize(object sender, EventArgs e)
        {
        }

        private void lvwBinder_Resize(object sender, EventArgs e)
        {
            foreach (object obj in lvwBinder.Columns)
            {
                ColumnHeader columnHeader = (ColumnHeader)obj;
                // Integer division shares the width equally, e.g. 626 / 3 gives 208 per column.
                // The loop body does not run with zero columns, so it never divides by zero.
                columnHeader.Width = lvwBinder.Width / lvwBinder.Columns.Count;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            // With nothing selected SelectedItem is null, yet the result is still OK, so callers
            // must check for null.
            SelectedItem = ((lvwBinder.SelectedItems.Count > 0) ? lvwBinder.SelectedItems[0].Tag as WMBinder : null);
            Close();
        }

        private void lstClient_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadBinders();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lvwBinder = new ListView();
            this.colName = new ColumnHeader();
            this.colGuid = new ColumnHeader();
            this.colCreatedDate = new ColumnHeader();
            this.btnOK = new Button();
            this.lstClient = new ListBox();
            this.splitContainer1 = new SplitContainer();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvwBinder
            // 
            this.lvwBinder.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvwBinder.Columns.AddRange(new ColumnHeader[] {
                this.colName,
                this.colGuid,
                this.colCreatedDate});
            this.lvwBinder.FullRowSelect = true;
            this.lvwBinder.GridLines = true;
            this.lvwBinder.HideSelection = false;
            this.lvwBinder.Location = new Point(3, 3);
            this.lvwBinder.MultiSelect = false;
            this.lvwBinder.Name = "lvwBinder";
            this.lvwBinder.Size = new Size(626, 407);
            this.lvwBinder.Sorting = SortOrder.Ascending;
            this.lvwBinder.TabIndex = 0;
            this.lvwBinder.UseCompatibleStateImageBehavior = false;
            this.lvwBinder.View = View.Details;
            this.lvwBinder.Resize += new EventHandler(this.lvwBinder_Resize);
            // 
            // colName
            // 
            this.colName.Text = "Name";
            // 
            // colGuid
            // 
            this.colGuid.Text = "GUID";
            // 
            // colCreatedDate
            // 
            this.colCreatedDate.Text = "Created Date";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.Location = new Point(864, 422);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(88, 26);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // lstClient
            // 
            this.lstClient.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstClient.FormattingEnabled = true;
            this.lstClient.Location = new Point(3, 3);
            this.lstClient.Name = "lstClient";
            this.lstClient.ScrollAlwaysVisible = true;
            this.lstClient.Size = new Size(310, 407);
            this.lstClient.TabIndex = 4;
            this.lstClient.SelectedIndexChanged += new EventHandler(this.lstClient_SelectedIndexChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitContainer1.Location = new Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.lstClient);
            this.splitContainer1.Panel2.Controls.Add(this.lvwBinder);
            this.splitContainer1.Size = new Size(952, 413);
            this.splitContainer1.SplitterDistance = 316;
            this.splitContainer1.TabIndex = 5;
            // 
            // BinderView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(957, 459);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.btnOK);
            this.Name = "BinderView";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "BinderView";
            this.Load += new EventHandler(this.BinderView_Load);
            this.Resize += new EventHandler(this.BinderView_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
