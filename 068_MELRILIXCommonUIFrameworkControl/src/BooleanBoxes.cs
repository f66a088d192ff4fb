using System.Linq;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Contains reference-type boxes for boolean values
    /// so they can be returned from dependency property getters.
    /// </summary>
    static class BooleanBoxes
    {
        /// <summary>
        /// Boxed true.
        /// </summary>
        internal static object TrueBox = true;

        /// <summary>
        /// Boxed false.
        /// </summary>
        internal static object FalseBox = false;

        /// <summary>
        /// Returns a boxed instance of the specified value.
        /// </summary>
        /// <param name="value">True or false.</param>
        /// <returns>TrueBox or FalseBox, depending on the value specified.</returns>
        internal static object Box(bool value)
        {
            // Returning one of two shared objects avoids allocating a new box every time a bool is
            // converted to object.
            if (value)
                return TrueBox;
            else
                return FalseBox;
        }
    }
}
