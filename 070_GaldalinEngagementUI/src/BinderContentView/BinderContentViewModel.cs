/*
 * Holds a binder's identifying fields and its tabs, and feeds them to a DevExpress TreeList in
 * virtual mode. When the tree asks for children, it returns the tabs sorted by Index and then by
 * Name. When it asks for a cell value, the only column filled is "Name", which gets a composite
 * label built from the binder's fields. Any edit from the tree is cancelled, so the tree is
 * read-only. ToString produces a multi-line text dump of the fields and tabs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using DevExpress.XtraTreeList;

using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.UI.BinderContentView
{
    /// <summary>
    /// BinderContentViewModel
    /// </summary>
    public class BinderContentViewModel : TreeList.IVirtualTreeListData
    {
        #region main members
        private FileRoomGuid mFileRoomId;
        private string mOfficeServerName;
        private string mFileRoomName;
        private string mClientIndex;
        private string mClientName;
        private string mBinderIndex;
        private string mBinderName;
        private string mPeriodEndDate;

        /// <summary>
        /// The constructor sets this list, but the public setter can replace it.
        /// VirtualTreeGetChildNodes and ToString need it to be non-null.
        /// </summary>
        private List<TabViewModel> mTabs;
        #endregion

        #region constructor
        public BinderContentViewModel() : base()
        {
            #region code
            this.Tabs = new List<TabViewModel>();
            #endregion
        }
        #endregion

        #region properties
        /// <summary>
        /// FileRoomId
        /// </summary>
        public FileRoomGuid FileRoomId { get { return this.mFileRoomId; } set { this.mFileRoomId = value; } }

        /// <summary>
        /// OfficeServerName
        /// </summary>
        public string OfficeServerName { get { return this.mOfficeServerName; } set { this.mOfficeServerName = value; } }

        /// <summary>
        /// FileRoomName
        /// </summary>
        public string FileRoomName { get { return this.mFileRoomName; } set { this.mFileRoomName = value; } }

        /// <summary>
        /// ClientIndex
        /// </summary>
        public string ClientIndex { get { return this.mClientIndex; } set { this.mClientIndex = value; } }

        /// <summary>
        /// ClientName
        /// </summary>
        public string ClientName { get { return this.mClientName; } set { this.mClientName = value; } }

        /// <summary>
        /// BinderIndex
        /// </summary>
        public string BinderIndex { get { return this.mBinderIndex; } set { this.mBinderIndex = value; } }

        /// <summary>
        /// BinderName
        /// </summary>
        public string BinderName { get { return this.mBinderName; } set { this.mBinderName = value; } }

        /// <summary>
        /// PeriodEndDate
        /// </summary>        
        public string PeriodEndDate { get { return this.mPeriodEndDate; } set { this.mPeriodEndDate = value; } }

        /// <summary>
        /// OfficeServerName, FileRoomName, ClientName and BinderName are trimmed without a null
        /// check, so any of them being null throws. Example: server "Srv ", room "Room",
        /// ClientIndex "12", client "Client", empty BinderIndex, binder "Tax", period "PE" gives
        /// "Srv: Room: 12-Client: Tax: PE".
        /// </summary>
        public string Name
        {
            get
            {
                #region code
                return
                    string.Format(
                        "{0}: {1}: {2}{3}: {4}{5}: {6}",
                        OfficeServerName.Trim(),
                        FileRoomName.Trim(),
                        string.IsNullOrEmpty(ClientIndex) ? string.Empty : ClientIndex.Trim() + "-",
                        ClientName.Trim(),
                        string.IsNullOrEmpty(BinderIndex) ? string.Empty : BinderIndex.Trim() + "-",
                        BinderName.Trim(),
                        PeriodEndDate);
                #endregion
            }
        }

        /// <summary>
        /// Tabs
        /// </summary>
        public List<TabViewModel> Tabs { get { return this.mTabs; } set { this.mTabs = value; } }
        #endregion

        #region publicly callable methods
        public void VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info)
        {
            #region preconditions
            #endregion

            #region code
            // Starting with an empty array means a binder with no tabs reports no child nodes
            // rather than null.
            info.Children = new object[] { };

            if (this.Tabs.Count > 0)
            {
                // The result is a sorted array copy, not the list itself. Tabs with the same Index
                // are ordered by Name.
                info.Children = this.Tabs.OrderBy(t => t.Index).ThenBy(t => t.Name).ToArray();
            }
            #endregion
        }

        public void VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info)
        {
            #region preconditions
            #endregion

            #region code
            // This reads the node passed in, not this instance. The cast throws if the tree passes
            // a node of another type.
            var binderContentViewModel = (BinderContentViewModel)info.Node;
            // Every column other than "Name" shows an empty string.
            info.CellData = string.Empty;

            if (info.Column.FieldName == "Name")
            {
                info.CellData = binderContentViewModel.Name;
            }
            #endregion
        }

        public void VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info)
        {
            #region preconditions
            #endregion

            #region code
            // Cancelling every edit keeps all cells unchanged.
            info.Cancel = true;
            #endregion
        }
        #endregion

        #region utility
        public override string ToString()
        {
            StringBuilder buffer;
            string tabs;
            string result;

            #region preconditions
            #endregion

            #region code
            // 5000 is only the starting capacity; the buffer grows as needed for binders with many
            // tabs.
            buffer = new StringBuilder(5000);

            foreach (TabViewModel t in Tabs)
            {
                // AppendLine puts each tab's text on its own line.
                buffer.AppendLine(t.ToString());
            }
            tabs = buffer.ToString();

            buffer.Clear();
            buffer.Length = 0;

            // FileRoomName is printed under the label CentralFileRoomName, and PeriodEndDate does
            // not appear in this dump.
            result = string.Format(
                "\r\nFileRoomId: {0}\r\nOfficeServerName: {1}\r\nCentralFileRoomName: {2}\r\nClientIndex: {3}\r\nClientName: {4}\r\nBinderIndex: {5}\r\nBinderName: {6}\r\nTabs: {7}\r\n",
                this.FileRoomId,
                this.OfficeServerName,
                this.FileRoomName,
                this.ClientIndex,
                this.ClientName,
                this.BinderIndex,
                this.BinderName,
                tabs);
            #endregion

            return result;
        }
        #endregion
    }
}
