// Stands in for Infragistics.Windows.Utilities and Infragistics.KnownBoxes (InfragisticsWPF4.v11.2): visual tree
// helpers and boxed constants.
using System;
using System.Windows;
using System.Windows.Media;

namespace Infragistics.Windows
{
    public static partial class Utilities
    {
        /// <summary>The nearest visual (or logical) ancestor of the given type, or null.</summary>
        public static DependencyObject GetAncestorFromType(DependencyObject descendant, Type type, bool allowLogicalParent)
        {
            DependencyObject current = descendant;
            while (current != null)
            {
                DependencyObject parent = current is Visual ? VisualTreeHelper.GetParent(current) : null;
                if (parent == null && allowLogicalParent)
                    parent = LogicalTreeHelper.GetParent(current);
                current = parent;
                if (current != null && type.IsInstanceOfType(current))
                    return current;
            }
            return null;
        }

        /// <summary>The first visual descendant with this name, or null.</summary>
        public static FrameworkElement GetDescendantFromName(DependencyObject parent, string name)
        {
            if (parent == null)
                return null;
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                FrameworkElement element = child as FrameworkElement;
                if (element != null && element.Name == name)
                    return element;
                FrameworkElement found = GetDescendantFromName(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}

namespace Infragistics
{
    public static partial class KnownBoxes
    {
        public static readonly object FalseBox = false;
        public static readonly object TrueBox = true;
    }
}
