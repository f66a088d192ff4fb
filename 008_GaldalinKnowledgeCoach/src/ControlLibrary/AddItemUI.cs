using System;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.ControlLibrary
{
    /// <summary>
    /// The Add Custom Audit Area dialog that ListItemUI opens (declared nowhere in the tree): takes a name, asks the
    /// list whether it is a duplicate, and hands the new entry back through OnItemAdded. Checks and texts as
    /// RenameItemUI has them.
    /// </summary>
    public class AddItemUI : Form
    {
        public event ItemAdded OnItemAdded;
        public event Func<string, bool> OnItemValidateDuplicate;

        public string BinderID { get; private set; }
        public string TitleId { get; private set; }

        public AddItemUI(string binderId, string titleId)
        {
            BinderID = binderId;
            TitleId = titleId;
            InitializeComponent();
            btnCancel.Text = ResourceHelper.GetString("Cntl_Cancel");
            btnOk.Text = ResourceHelper.GetString("Cntl_OK");
            this.Text = ResourceHelper.GetString("Cntl_Add_AA");
        }

        public string AuditAreaName
        {
            get { return txtAuditAreaName.Text; }
            set { txtAuditAreaName.Text = value; }
        }

        /// <summary>
        /// Checks run in order: empty, then over 256 characters, then duplicate. The entry is built
        /// only when all pass; otherwise the dialog stays open. The duplicate handler returns true
        /// for an acceptable name, and with no handler attached that check is skipped.
        /// </summary>
        internal void btnOk_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtAuditAreaName.Text))
                MessageBox.Show(ResourceHelper.GetString("Msg_Empty_CustomAuditAreaName"), ResourceHelper.GetString("Msg_ErrorCaption"), MessageBoxButtons.OK);
            else if (txtAuditAreaName.Text.Length > 256)
                MessageBox.Show(ResourceHelper.GetString("Msg_MaxChar_CustomAuditAreaName"), ResourceHelper.GetString("Msg_ErrorCaption"), MessageBoxButtons.OK);
            else if (OnItemValidateDuplicate != null && !OnItemValidateDuplicate(txtAuditAreaName.Text))
                MessageBox.Show(ResourceHelper.GetString("Msg_Duplicate_AuditAreaName"), ResourceHelper.GetString("Msg_ErrorCaption"), MessageBoxButtons.OK);
            else
            {
                AuditAreaDataList list = new AuditAreaDataList();
                // The list always holds exactly one entry, whose id is a fresh GUID string.
                list.Add(new AuditAreaData(txtAuditAreaName.Text, Guid.NewGuid().ToString()));
                if (OnItemAdded != null) OnItemAdded(list);
                // Set after OnItemAdded, so handlers run before a modal ShowDialog returns OK.
                this.DialogResult = DialogResult.OK;
            }
            // Runs on every path, so after an error message the user can correct the name in
            // place.
            txtAuditAreaName.Focus();
        }

        private TextBox txtAuditAreaName;
        private Button btnOk;
        private Button btnCancel;

        private void InitializeComponent()
        {
            txtAuditAreaName = new TextBox { Location = new System.Drawing.Point(8, 28), Size = new System.Drawing.Size(408, 20), TabIndex = 0 };
            btnOk = new Button { Location = new System.Drawing.Point(265, 65), Size = new System.Drawing.Size(75, 23), TabIndex = 1, Text = "OK" };
            btnOk.Click += btnOk_Click;
            btnCancel = new Button { DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(346, 65), Size = new System.Drawing.Size(75, 23), TabIndex = 2, Text = "Cancel" };
            ClientSize = new System.Drawing.Size(428, 97);
            Controls.Add(txtAuditAreaName);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Add Custom Audit Area";
        }
    }
}
