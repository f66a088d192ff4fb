/*
 * Models an account in one of two forms: one read from a data row, or one shown as a tree node
 * beneath a group's node. The owning group is found through the tag of the node's parent. Removal
 * acts on the node if there is one, and otherwise on the row.
 */
using System.Data;
using System.Drawing;
using Infragistics.Win.UltraWinTree;
using PostSharp.Aspects;
using Galdalin.TrialBalance.UI.MVP.IViews.AccountGroupings;

namespace Galdalin.TrialBalance.UI.MVP.Views.AccountGroupings
{
    public class Account : IAccount
    {
        public int Id { get; set; }

        public string Number { get; set; }

        public string Description { get; set; }

        public IGroup Group => (Node?.Parent?.Tag as IGroup) ?? null;

        public UltraTreeNode Node { get; set; }

        private readonly DataRow _row;

        public Account(DataRow row)
        {
            // Column 2 must parse as an integer or int.Parse throws. Columns 0 and 1 become the
            // number and the description, and no node is created here.
            Id = int.Parse(row.ItemArray[2].ToString());
            Number = row.ItemArray[0].ToString();
            Description = row.ItemArray[1].ToString();
            _row = row;
        }

        public Account(int id, string number, string description,
            Group group, Bitmap accountIcon)
        {
            Id = id;
            Number = number;
            Description = description;
            Node = group.Node.Nodes.Add();
            Node.Text = $"{Number}  {Description}";
            Node.Override.NodeAppearance.Image = accountIcon;
            Node.Tag = this;
        }

        public void Remove()
        {
            if (Node != null)
            {
                Node.Remove();
            }
            else if (_row != null)
            {
                _row.Delete();
            }
        }
    }
}
