using System;
using System.Data;
using System.Windows.Forms;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    /// <summary>
    /// The list of workpapers a reference may open (not in the tree): WPReference.OpenWPReference shows it with the
    /// binder's applicable workpapers (DSWorkpapers, rows with indx, name and did) when several fit, and opens the
    /// chosen one (WPGuid) on OK.
    /// </summary>
    internal class OpenWPRefDlg : Form
    {
        private readonly ListBox m_list = new ListBox();

        public OpenWPRefDlg()
        {
            Text = "Open Workpaper Reference";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            m_list.Dock = DockStyle.Fill;
            m_list.DoubleClick += delegate { if (m_list.SelectedItem != null) DialogResult = DialogResult.OK; };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(m_list);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public DataSet DSWorkpapers
        {
            set
            {
                m_list.Items.Clear();
                foreach (DataRow row in value.Tables[0].Rows)
                    m_list.Items.Add(new Item(row));
                if (m_list.Items.Count > 0)
                    m_list.SelectedIndex = 0;
            }
        }

        /// <summary>The chosen workpaper's GUID (Guid.Empty when none is chosen).</summary>
        public Guid WPGuid
        {
            get { return m_list.SelectedItem == null ? Guid.Empty : ((Item)m_list.SelectedItem).Guid; }
        }

        private sealed class Item
        {
            public readonly Guid Guid;
            private readonly string m_text;

            public Item(DataRow row)
            {
                Guid = new Guid(row["did"].ToString());
                m_text = row["indx"] + " " + row["name"];
            }

            public override string ToString() { return m_text; }
        }
    }
}
