/*
 * Makes each tab a node of a DevExpress virtual TreeList. The tree asks a node for its children,
 * which are its sub-tabs followed by its workpapers, each group sorted. It reads cell text by
 * column field name and is refused every edit. ToString writes the tab and its children as
 * indented text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DevExpress.XtraTreeList;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.UI.BinderContentView
{
    public class TabViewModel : TreeList.IVirtualTreeListData
    {
        public int Sequence { get; set; }
        public string Index { get; set; }
        public string Name { get; set; }
        public List<TabViewModel> Tabs { get; set; }
        public List<WorkpaperViewModel> Workpapers { get; private set; }
        public TabGuid Id { get; set; }
        public TabGuid ParentId { get; set; }
        public DateTime? ModifiedDate { get; set; }

        public TabViewModel()
        {
            Workpapers = new List<WorkpaperViewModel>();
            Tabs = new List<TabViewModel>();
        }

        public void VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info)
        {
            // Sorts each group by Index and then by Name, so entries with the same Index are
            // ordered by Name.
            var arrTab = Tabs.OrderBy(t => t.Index).ThenBy(t => t.Name).ToArray();
            var arrWorkpaper = Workpapers.OrderBy(w => w.Index).ThenBy(w => w.Name).ToArray();

            // Tabs take the first slots and workpapers follow them; with 2 tabs and 3 workpapers
            // the array has length 5, tabs at 0–1 and workpapers at 2–4.
            var arrChildren = new object[arrTab.Length + arrWorkpaper.Length];
            if (arrTab.Length > 0)
            {
                arrTab.CopyTo(arrChildren, 0);

                if (arrWorkpaper.Length > 0)
                {
                    arrWorkpaper.CopyTo(arrChildren, arrTab.Length);
                }
            }
            else if (arrWorkpaper.Length > 0)
            {
                arrWorkpaper.CopyTo(arrChildren, 0);
            }

            // With neither tabs nor workpapers, Children is an empty array, not null.
            info.Children = arrChildren;
        }

        public void VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info)
        {
            // Values come from the node passed in, not from this instance; that node must be a
            // TabViewModel or the cast throws.
            var item = (TabViewModel)info.Node;
            // A null column or an unmatched field name leaves the cell as an empty string.
            info.CellData = string.Empty;

            switch (info.Column?.FieldName)
            {
                case "Index":
                    info.CellData = item.Index;
                    break;
                case "Name":
                    info.CellData = item.Name;
                    break;
                // The field name contains a space, so the column's FieldName must be exactly
                // "Modified Date"; a null ModifiedDate gives a null cell.
                case "Modified Date":
                    info.CellData = item.ModifiedDate;
                    break;
                case "Sequence":
                    info.CellData = item.Sequence;
                    break;
            }
        }

        public void VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info)
        {
            // Setting Cancel rejects every edit made through the tree.
            info.Cancel = true;
        }

        public override string ToString()
        {
            var builder = new StringBuilder(5000);

            // Each child's text is added after a tab character and ends with a newline; a child
            // tab's ToString includes its own children.
            foreach (var tab in Tabs)
            {
                builder.Append("\t");
                builder.AppendLine(tab.ToString());
            }
            var strTabs = builder.ToString();
            builder.Clear();
            builder.Length = 0;

            foreach (var wp in Workpapers)
            {
                builder.Append("\t");
                builder.AppendLine(wp.ToString());
            }
            var strWorkpapers = builder.ToString();
            builder.Clear();
            builder.Length = 0;

            // A verbatim interpolated string keeps its line breaks, so the result begins and ends
            // with a newline.
            var strAll = $@"
Sequence: {Sequence}
Id: {Id}
Name: {Name}
Index: {Index}
Tabs: {strTabs}
Workpapers: {strWorkpapers}
";

            return strAll;
        }
    }
}
