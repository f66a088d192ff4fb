using System.Windows;
using System.Windows.Media;
namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Internal helper
    /// </summary>
    internal static class DatePickerHelper
    {
        /// <summary>
        /// Determines if visual node is a child in the visual tree from a given refrence visual node
        /// </summary>
        /// <param name="reference">Starting reference visual node (starting node).</param>
        /// <param name="node">Visual node to determine if it is a child of reference visual node.</param>
        /// <returns>true if node is a child in the visual tree from a given refrence visual node</returns>
        internal static bool IsDescendant(Visual reference, Visual node)
        {
            // Starts false, so a null node or a walk that reaches the root without meeting the
            // reference reports not a descendant.
            bool isDescendant = false;
            Visual current = node;
            while (current != null)
            {
                // Reference equality, so a node counts as its own descendant when it is the
                // reference itself.
                if (current == reference)
                {
                    isDescendant = true;
                    break;
                }
                // Prefer the logical parent and fall back to the visual parent.
                FrameworkElement currentAsFE = current as FrameworkElement;
                Visual parent = null;
                if (currentAsFE != null)
                    parent = currentAsFE.Parent as Visual;
                // Elements with no logical parent, such as template parts, are still walked
                // through their visual parent.
                if (parent != null)
                    current = parent;
                else
                    current = VisualTreeHelper.GetParent(current) as Visual;
            }
            return isDescendant;
        }
    }
}
