// The properties window of a workpaper management or knowledge coach binder, which BinderListView opens for
// every bin mode but TB (TBPropertiesFrm); its source is not in the tree. It shows the binder as TBPropertiesFrm
// shows a trial balance: name, id, client, dates, status (transition while the binder has a destination) and type.
using System.Drawing;
using System.Windows.Forms;

namespace BinMgr
{
    public class BinderPropertiesFrm : Form
    {
        private readonly DBBinMgr.DBBinders.BinderInfo m_binderInfo;
        private readonly DBBinMgr.BinDatabase.DBBinData m_binData;
        private readonly TableLayoutPanel m_table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };

        public BinderPropertiesFrm(DBBinMgr.DBBinders.BinderInfo binderInfo, DBBinMgr.BinDatabase.DBBinData binData)
        {
            m_binderInfo = binderInfo;
            m_binData = binData;
            Text = "Binder Properties";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 260);
            var btnClose = new Button { Text = "Close", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(m_table);
            Controls.Add(btnClose);
            AcceptButton = btnClose;
            CancelButton = btnClose;
            Load += BinderPropertiesFrmLoad;
            CenterToScreen();
        }

        internal string StatusText
        {
            get
            {
                if (m_binderInfo.DestCFR.CompareTo("00000000-0000-0000-0000-000000000000") != 0)
                    return MainWindow.m_ResourceMgr.GetString("BINDER_STATUS_TRANSITION");
                int binderStatus = System.Convert.ToInt32(m_binderInfo.Status);
                foreach (DBBinMgr.DBBinderStatus.BinderStatusInfo bi in MainWindow.m_arrBinderStatusData)
                {
                    if (binderStatus == bi.ID)
                        return bi.Name;
                }
                return string.Empty;
            }
        }

        internal string TypeText
        {
            get
            {
                int binderType = System.Convert.ToInt32(m_binderInfo.Type);
                foreach (DBBinMgr.DBBinderType.BinderTypeInfo bi in MainWindow.m_arrBinderTypeData)
                {
                    if (binderType == bi.ID)
                        return bi.Desc;
                }
                return string.Empty;
            }
        }

        private void BinderPropertiesFrmLoad(object sender, System.EventArgs e)
        {
            AddRow("Binder name:", m_binderInfo.BinderName);
            AddRow("Binder ID:", m_binderInfo.ID);
            AddRow("Client ID:", m_binderInfo.ClientID);
            AddRow("Client name:", m_binderInfo.ClientName);
            AddRow("Year end:", m_binderInfo.YearEnd.ToShortDateString());
            AddRow("Period end:", m_binderInfo.PeriodEnd.ToShortDateString());
            AddRow("Bin:", m_binData?.BinName);
            AddRow("Status:", StatusText);
            AddRow("Type:", TypeText);
        }

        private void AddRow(string label, string value)
        {
            m_table.Controls.Add(new Label { Text = label, AutoSize = true });
            m_table.Controls.Add(new TextBox { Text = value ?? string.Empty, ReadOnly = true, Width = 260 });
        }
    }
}
