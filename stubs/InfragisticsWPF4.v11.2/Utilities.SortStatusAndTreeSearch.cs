// Stands in for more of InfragisticsWPF4.v11.2 (the Infragistics WPF core), as the common WPF controls (068) call it:
// the sort status of a field, the selectable-item contract, boxed alignment values and tree search helpers.
using System;
using System.Windows;
using System.Windows.Media;

namespace Infragistics.Windows.Controls
{
    public enum SortStatus
    {
        NotSorted,
        Ascending,
        Descending,
        None = NotSorted
    }
}

namespace Infragistics.Windows.Selection
{
    /// <summary>An item that a selection can hold (a record, a cell or a field).</summary>
    public interface ISelectableItem
    {
        bool IsSelected { get; }
    }
}

namespace Infragistics
{
    public static partial class KnownBoxes
    {
        public static readonly object HorizontalAlignmentStretchBox = HorizontalAlignment.Stretch;
        public static readonly object VerticalAlignmentStretchBox = VerticalAlignment.Stretch;
    }
}

namespace Infragistics.Windows
{
    public static partial class Utilities
    {
        /// <summary>Like GetAncestorFromType, stopping (without a match) at the given element.</summary>
        public static DependencyObject GetAncestorFromType(DependencyObject descendant, Type type, bool allowLogicalParent, DependencyObject stopAt)
        {
            DependencyObject current = descendant;
            while (current != null && current != stopAt)
            {
                DependencyObject parent = current is Visual ? VisualTreeHelper.GetParent(current) : null;
                if (parent == null && allowLogicalParent)
                    parent = LogicalTreeHelper.GetParent(current);
                current = parent;
                if (current != null && current != stopAt && type.IsInstanceOfType(current))
                    return current;
            }
            return null;
        }

        /// <summary>The first element below the parent (depth first) of the given type.</summary>
        public static DependencyObject GetDescendantFromType(DependencyObject parent, Type type, bool allowLogicalChildren)
        {
            if (parent == null)
                return null;
            int count = parent is Visual ? VisualTreeHelper.GetChildrenCount(parent) : 0;
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (type.IsInstanceOfType(child))
                    return child;
                DependencyObject found = GetDescendantFromType(child, type, allowLogicalChildren);
                if (found != null)
                    return found;
            }
            if (allowLogicalChildren)
            {
                foreach (object child in LogicalTreeHelper.GetChildren(parent))
                {
                    DependencyObject element = child as DependencyObject;
                    if (element == null)
                        continue;
                    if (type.IsInstanceOfType(element))
                        return element;
                    DependencyObject found = GetDescendantFromType(element, type, true);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }
    }
}
