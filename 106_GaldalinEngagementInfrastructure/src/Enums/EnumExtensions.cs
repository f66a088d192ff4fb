using System;

namespace Galdalin.Engagement.Infrastructure.Enums
{
    /// <summary>
    /// Extension methods to provide additional functionality to the base enum type.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// An extension method to determine if an enum value is defined.
        /// </summary>
        /// <param name="e">The enum instance.</param>
        /// <returns>true if the value is valid, false otherwise</returns>
        public static bool IsDefined(this Enum e) {
            // Extension methods can be called on a null reference, so a null Enum reaches this
            // check instead of failing at the call.
            if (e == null) {
                throw new Exception();
            }
            // A value with no named member, such as a cast integer, gives false; flags
            // combinations are judged by Enum.IsDefined.
            return Enum.IsDefined(e.GetType(), e);
        }
    }
}
