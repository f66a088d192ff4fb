/*
 * Event arguments that carry one untyped tree view item, settable after construction too.
 */
using System;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public class TreeViewSearchEventArgs : EventArgs
    {
        public TreeViewSearchEventArgs(object item)
        {
            this.TreeViewItem = item;
        }
        public object TreeViewItem { get; set; }
    }
}
