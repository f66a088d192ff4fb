/*
 * Wraps a tree node as an account group whose child nodes are subgroups and accounts, each child
 * tagged with its model object. The parent group, subgroups and accounts are all read back from
 * the tree through those tags rather than kept in lists. A top-level group is built on a node
 * collection, while a subgroup reuses its parent's node collection and icons. New subgroups are
 * placed according to the current selection, and new accounts are kept ordered by number and ahead
 * of subgroups.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using Infragistics.Win.UltraWinTree;
using PostSharp.Aspects;
using Galdalin.TrialBalance.UI.MVP.IViews.AccountGroupings;

namespace Galdalin.TrialBalance.UI.MVP.Views.AccountGroupings
{
    public class Group : IGroup
    {
        public int Id { get; set; }

        public string Index
        {
            get { return _index; }
            set
            {
                _index = value;
                UpdateNode();
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                UpdateNode();
            }
        }

        public IGroup ParentGroup => (Node?.Parent?.Tag as IGroup) ?? null;

        public bool IsSubGroup => ParentGroup != null;

        public int Sequence { get; set; }

        public ReadOnlyCollection<IGroup> Subgroups
        {
            get
            {
                var subgroups = new List<IGroup>();
                if (Node != null)
                {
                    // Children are filtered by tag type, so this list keeps tree order and leaves
                    // out accounts.
                    subgroups.AddRange(from UltraTreeNode child in Node.Nodes where child.Tag is IGroup select child.Tag as IGroup);
                }
                return subgroups.AsReadOnly();
            }
        }

        public ReadOnlyCollection<IAccount> Accounts
        {
            get
            {
                var accounts = new List<IAccount>();
                if (Node != null)
                {
                    accounts.AddRange(from UltraTreeNode child in Node.Nodes where child.Tag is IAccount select child.Tag as IAccount);
                }
                return accounts.AsReadOnly();
            }
        }

        public UltraTreeNode Node { get; set; }
        private readonly Bitmap _folderClosed;
        private readonly Bitmap _folderOpen;
        private readonly Bitmap _accountIcon;
        private string _index;
        private string _description;

        public Group(int id, string index, string description, TreeNodesCollection nodes,
            Bitmap folderOpen, Bitmap folderClosed, Bitmap accountIcon)
        {
            _folderOpen = folderOpen;
            _folderClosed = folderClosed;
            _accountIcon = accountIcon;
            Id = id;
            // Node is still null at this point, so these setters skip UpdateNode. The text is set
            // directly once the node exists.
            Index = index;
            Description = description;
            Node = nodes.Add();
            Node.Text = $"{Index} {Description}";
            Node.Override.NodeAppearance.Image = _folderOpen;
            Node.Tag = this;
        }

        public Group(int id, string index, string description, Group parentGroup) :
            this(id, index, description, parentGroup.Node.Nodes, parentGroup._folderOpen, parentGroup._folderClosed, parentGroup._accountIcon)
        {}

        public IGroup AddSubgroup(int id, string index, string description)
        {
            var g = new Group(id, index, description, this);

            // The last selected node decides the position, and a selected account stands in for
            // its group. When that group is a subgroup, the new node goes right after it.
            if (Node.Control.SelectedNodes.Count > 0)
            {
                var selectedNode = Node.Control.SelectedNodes[Node.Control.SelectedNodes.Count - 1];
                IGroup sibling = selectedNode.Tag as IGroup;
                sibling = (sibling == null && selectedNode.Tag is IAccount) ?
                    (selectedNode.Tag as IAccount).Group : sibling;
                if (sibling != null)
                {
                    if (sibling.IsSubGroup)
                    {
                        g.Node.Reposition(((Group) sibling).Node, NodePosition.Next);
                    }
                    else if (((Group)sibling).Node.Nodes.Count > 0 && Subgroups.Count > 1)
                    {
                        g.Node.Reposition(((Group)Subgroups[Subgroups.Count - 1]).Node, NodePosition.Next);
                    }
                }
            }

            return g;
        }

        public IAccount AddAccount(int id, string number, string description)
        {
            var a = new Account(id, number, description, this, _accountIcon);

            // Only the new account exists but other children do, so they are subgroups. It moves
            // to the front, ahead of them.
            if (Accounts.Count == 1 && Node.Nodes.Count > 1)
            {
                a.Node.Reposition(Node.Nodes[0], NodePosition.Previous);
                return a;
            }

            if (Accounts.Count > 1)
            {
                // Accounts are scanned in tree order, and the new one goes before the first whose
                // number compares equal or greater by ordinal comparison. For example, adding
                // "150" among "100" and "200" places it before "200".
                foreach (var account in Accounts)
                {
                    if (account != a && string.Compare(a.Number, account.Number, StringComparison.Ordinal) <= 0)
                    {
                        a.Node.Reposition(((Account) account).Node, NodePosition.Previous);
                        return a;
                    }
                }
            }

            // Reached when no account number is larger, so the new account moves ahead of the
            // first subgroup to keep accounts above subgroups. With no subgroups, it stays last.
            if (Subgroups.Count > 0)
            {
                a.Node.Reposition(((Group) Subgroups.First()).Node, NodePosition.Previous);
            }
            return a;
        }

        public void Remove()
        {
            Node.Remove();
        }

        /// <summary>
        /// The icon tracks the expanded state: an open folder when expanded, a closed one when
        /// collapsed.
        /// </summary>
        public void Expand()
        {
            Node.Expanded = true;
            Node.Override.NodeAppearance.Image = _folderOpen;
        }

        public void Collapse()
        {
            Node.Expanded = false;
            Node.Override.NodeAppearance.Image = _folderClosed;
        }

        public void Select()
        {
            // Clearing first leaves this node as the only selection, and AddSubgroup reads it as
            // the last selected node.
            Node.Control.SelectedNodes.Clear();
            Node.Selected = true;
            Node.Control.ActiveNode = Node;
        }

        private void UpdateNode()
        {
            if (Node != null)
            {
                Node.Text = $"{Index} {Description}";
            }
        }
    }
}
