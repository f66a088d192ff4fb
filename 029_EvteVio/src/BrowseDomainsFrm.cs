/*
 * Dialog that shows a list of names and, when closed, leaves the chosen one in
 * m_strSelectedDomain. On load it authenticates an ActiveDir object against the user's domain. It
 * then fills the list through WMI with the names of the namespaces directly under root on the
 * local machine, in lower case. Double-click and OK copy the selected item's text; only OK and
 * Cancel close the dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Management;
using System.Collections.Specialized;
using ActiveDirLib;
using System.Runtime.InteropServices;

namespace EvteVio {
    /// <summary>
    /// Summary description for BrowseDomainsFrm.
    /// </summary>
    [Guid("0921B4D2-2D43-465d-8927-C22DAA8D84FF")]
    public class BrowseDomainsFrm : System.Windows.Forms.Form {
        #region controls

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ListView listViewDomains;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.ComponentModel.Container components;
        ActiveDir m_activeDir;
        #endregion
        /// <summary>
        /// Read by the caller after the dialog closes; null until an item is chosen.
        /// </summary>
        public string m_strSelectedDomain;

        #region Windows Form Designer generated code

        public BrowseDomainsFrm() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BrowseDomainsFrm));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.listViewDomains = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleDescription = ((string)(resources.GetObject("buttonOK.AccessibleDescription")));
            this.buttonOK.AccessibleName = ((string)(resources.GetObject("buttonOK.AccessibleName")));
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonOK.Anchor")));
            this.buttonOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOK.BackgroundImage")));
            this.buttonOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonOK.Dock")));
            this.buttonOK.Enabled = ((bool)(resources.GetObject("buttonOK.Enabled")));
            this.buttonOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonOK.FlatStyle")));
            this.buttonOK.Font = ((System.Drawing.Font)(resources.GetObject("buttonOK.Font")));
            this.buttonOK.Image = ((System.Drawing.Image)(resources.GetObject("buttonOK.Image")));
            this.buttonOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.ImageAlign")));
            this.buttonOK.ImageIndex = ((int)(resources.GetObject("buttonOK.ImageIndex")));
            this.buttonOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonOK.ImeMode")));
            this.buttonOK.Location = ((System.Drawing.Point)(resources.GetObject("buttonOK.Location")));
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonOK.RightToLeft")));
            this.buttonOK.Size = ((System.Drawing.Size)(resources.GetObject("buttonOK.Size")));
            this.buttonOK.TabIndex = ((int)(resources.GetObject("buttonOK.TabIndex")));
            this.buttonOK.Text = resources.GetString("buttonOK.Text");
            this.buttonOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.TextAlign")));
            this.buttonOK.Visible = ((bool)(resources.GetObject("buttonOK.Visible")));
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleDescription = ((string)(resources.GetObject("buttonCancel.AccessibleDescription")));
            this.buttonCancel.AccessibleName = ((string)(resources.GetObject("buttonCancel.AccessibleName")));
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonCancel.Anchor")));
            this.buttonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancel.BackgroundImage")));
            this.buttonCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonCancel.Dock")));
            this.buttonCancel.Enabled = ((bool)(resources.GetObject("buttonCancel.Enabled")));
            this.buttonCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonCancel.FlatStyle")));
            this.buttonCancel.Font = ((System.Drawing.Font)(resources.GetObject("buttonCancel.Font")));
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.ImageAlign")));
            this.buttonCancel.ImageIndex = ((int)(resources.GetObject("buttonCancel.ImageIndex")));
            this.buttonCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonCancel.ImeMode")));
            this.buttonCancel.Location = ((System.Drawing.Point)(resources.GetObject("buttonCancel.Location")));
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonCancel.RightToLeft")));
            this.buttonCancel.Size = ((System.Drawing.Size)(resources.GetObject("buttonCancel.Size")));
            this.buttonCancel.TabIndex = ((int)(resources.GetObject("buttonCancel.TabIndex")));
            this.buttonCancel.Text = resources.GetString("buttonCancel.Text");
            this.buttonCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.TextAlign")));
            this.buttonCancel.Visible = ((bool)(resources.GetObject("buttonCancel.Visible")));
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // listViewDomains
            // 
            this.listViewDomains.AccessibleDescription = ((string)(resources.GetObject("listViewDomains.AccessibleDescription")));
            this.listViewDomains.AccessibleName = ((string)(resources.GetObject("listViewDomains.AccessibleName")));
            this.listViewDomains.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewDomains.Alignment")));
            this.listViewDomains.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewDomains.Anchor")));
            this.listViewDomains.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewDomains.BackgroundImage")));
            this.listViewDomains.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                               this.columnHeaderName});
            this.listViewDomains.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewDomains.Dock")));
            this.listViewDomains.Enabled = ((bool)(resources.GetObject("listViewDomains.Enabled")));
            this.listViewDomains.Font = ((System.Drawing.Font)(resources.GetObject("listViewDomains.Font")));
            this.listViewDomains.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewDomains.ImeMode")));
            this.listViewDomains.LabelWrap = ((bool)(resources.GetObject("listViewDomains.LabelWrap")));
            this.listViewDomains.Location = ((System.Drawing.Point)(resources.GetObject("listViewDomains.Location")));
            this.listViewDomains.Name = "listViewDomains";
            this.listViewDomains.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewDomains.RightToLeft")));
            this.listViewDomains.Size = ((System.Drawing.Size)(resources.GetObject("listViewDomains.Size")));
            this.listViewDomains.TabIndex = ((int)(resources.GetObject("listViewDomains.TabIndex")));
            this.listViewDomains.Text = resources.GetString("listViewDomains.Text");
            this.listViewDomains.View = System.Windows.Forms.View.Details;
            this.listViewDomains.Visible = ((bool)(resources.GetObject("listViewDomains.Visible")));
            this.listViewDomains.DoubleClick += new System.EventHandler(this.listViewDomains_DoubleClick);
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = resources.GetString("columnHeaderName.Text");
            this.columnHeaderName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeaderName.TextAlign")));
            this.columnHeaderName.Width = ((int)(resources.GetObject("columnHeaderName.Width")));
            // 
            // BrowseDomainsFrm
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.listViewDomains);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "BrowseDomainsFrm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.BrowseDomainsFrm_Load);
            this.ResumeLayout(false);
        }
        #endregion

        private void BrowseDomainsFrm_Load(object sender, System.EventArgs e) {
            StringCollection strDomains = new StringCollection();

            m_activeDir = new ActiveDir();
            // Uses the logged-on user's domain name with empty strings for the other two
            // arguments.
            m_activeDir.Authenticate(System.Windows.Forms.SystemInformation.UserDomainName,
                                        "",
                                        "",
                                        true);


            // Local-machine scope; querying instances of __NAMESPACE here returns the child
            // namespaces of root.
            ManagementScope objScope = new ManagementScope(@"\\.\Root");
            ManagementPath objPath = new ManagementPath("__NAMESPACE");
            ManagementClass objClass = new ManagementClass(objScope, objPath, null);
            try {
                foreach (ManagementObject objInst in objClass.GetInstances()) {
                    string strDomain = System.Convert.ToString(objInst.Properties["Name"].Value);
                    ListViewItem item = new ListViewItem();
                    // Lower-cased, so the value returned to the caller is lower case.
                    item.Text = strDomain.ToLower();
                    this.listViewDomains.Items.Add(item);
                    // Each instance is released once its name has been copied into the list.
                    objInst.Dispose();
                }
            }
            catch (Exception ex) {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            finally {
                // Runs on both the success and the failure path, so the WMI class object is always
                // released.
                objClass.Dispose();
            }

            this.CenterToParent();
        }

        /// <summary>
        /// Records the selection without closing; the dialog stays open until OK or Cancel is
        /// pressed.
        /// </summary>
        private void listViewDomains_DoubleClick(object sender, System.EventArgs e) {
            if (0 == this.listViewDomains.SelectedItems.Count)
                return;
            ListViewItem item = this.listViewDomains.SelectedItems[0];
            if (null != item)
                this.m_strSelectedDomain = item.Text;
        }

        private void buttonOK_Click(object sender, System.EventArgs e) {
            // With nothing selected, OK leaves any earlier choice, such as one made by a
            // double-click, in place.
            if (0 < this.listViewDomains.SelectedItems.Count) {
                ListViewItem item = this.listViewDomains.SelectedItems[0];
                if (null != item)
                    this.m_strSelectedDomain = item.Text;
            }

            Close();
        }

        /// <summary>
        /// Closes without touching m_strSelectedDomain, so a value set by an earlier double-click
        /// remains.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e) {
            Close();
        }
    }
}
