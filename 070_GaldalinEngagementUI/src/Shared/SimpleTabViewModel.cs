/*
 * Models a tree of tabs that a DevExpress TreeList reads in virtual mode. Each node keeps its
 * children in Tabs. The grid calls back here for the sorted children and for each cell's text, and
 * every edit is refused. TabRoot makes a root with an empty id that holds the top-level tabs, and
 * FindById walks the tree depth-first to map a TabGuid back to its node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Data;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.UI.Shared
{
    public class SimpleTabViewModel : TreeList.IVirtualTreeListData
    {
        /// <summary>
        /// The root's Id is Guid.Empty, so FindById given an empty TabGuid returns the root itself.
        /// </summary>
        public static SimpleTabViewModel TabRoot() =>
            new SimpleTabViewModel
            {
                ParentId = Guid.Empty,
                Id = Guid.Empty,
                Index = string.Empty,
                Name = string.Empty,
                Tabs = new List<SimpleTabViewModel>()
            };

        private SimpleTabViewModel()
        {
            Tabs = new List<SimpleTabViewModel>();
        }

        public SimpleTabViewModel(
            Guid parentId,
            Guid id,
            string index,
            string name)
        {
            ParentId = parentId;
            Id = id;
            Index = index;
            Name = name;
            Tabs = new List<SimpleTabViewModel>();
        }

        public Guid ParentId { get; private set; }

        public Guid Id { get; private set; }

        public string Index { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// Index and a space come before Name only when Index has non-blank text; for example,
        /// Index "A.1" with Name "Cash" gives "A.1 Cash", while a blank Index gives "Cash".
        /// </summary>
        public string DisplayText => ((string.IsNullOrWhiteSpace(Index)) ? string.Empty : Index + " ") + Name;

        public List<SimpleTabViewModel> Tabs { get; set; }

        public void VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info)
        {
            // Sorts by Index, then Name, into a new array, leaving the order of Tabs itself
            // unchanged.
            var ordered = Tabs
                .OrderBy(t => t.Index)
                .ThenBy(t => t.Name)
                .ToArray();

            object[] nodes = new object[ordered.Length];
            if (ordered.Length > 0)
            {
                ordered.CopyTo(nodes, 0);
            }

            info.Children = nodes;
        }

        public void VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info)
        {
            SimpleTabViewModel node = (SimpleTabViewModel)info.Node;
            info.CellData = string.Empty;
            if (info.Column != null)
            {
                switch (info.Column.FieldName)
                {
                    case "Index":
                        info.CellData = node.Index;
                        break;
                    case "Name":
                        info.CellData = node.Name;
                        break;
                    default:
                        info.CellData = "ooops";
                        break;
                }
            }
        }

        public void VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info)
        {
            // Cancelling every edit keeps the grid read-only.
            info.Cancel = true;
        }

        public SimpleTabViewModel FindById(TabGuid id)
        {
            if (id.Guid == this.Id)
            {
                return this;
            }

            // The search checks children in Tabs list order and goes depth-first, so if ids
            // repeat, the first match found wins.
            foreach (SimpleTabViewModel t in Tabs)
            {
                SimpleTabViewModel found = t.FindById(id);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        public override string ToString()
        {
            return DisplayText;
        }
    }
}
