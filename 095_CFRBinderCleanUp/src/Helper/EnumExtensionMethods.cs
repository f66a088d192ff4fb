using System;
using System.ComponentModel;

namespace CFRBinderCleanUp.Helper
{
    /// <summary>
    /// The Description attribute supplies the user-facing text for enum values such as Problem.
    /// </summary>
    public static class EnumExtensionMethods
    {
        /// <summary>
        /// Get the description attribute off an enumeration
        /// </summary>
        /// <param name="enumValue">
        /// A enum
        /// </param>
        /// <returns>
        /// A string descrip
        /// </returns>
        public static string GetEnumDescription(this Enum enumValue)
        {
            // Get the Description attribute value for the enum value
            DescriptionAttribute[] fi = (DescriptionAttribute[])enumValue.GetType().GetField(enumValue.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            // Without a Description attribute the enum's member name is shown instead. Only the
            // first attribute is used.
            if (fi.Length == 0)
            {
                // Return the original ToString() of the enum
                return enumValue.ToString();
            }
            return fi[0].Description;
        }
    }
}
