using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.CommonLibrary.Enums
{
    /// <summary>
    /// Helps utilizing <see cref="System.Enum" /> for better output.
    /// </summary>
    public static class Enum<T>
    {
        /// <summary>
        /// Retrieves the <see cref="Enum" /> caption, or <paramref name="value" /> if there's no default value. <see cref="EnumDescriptionAttribute" />
        /// </summary>
        /// <param name="value">Enum value retrieved from <see cref="Enum" /></param>
        /// <returns>The caption of <see cref="Enum" />, or <paramref name="value" /> if there's no default value.</returns>
        public static string Description(T value)
        {
            string result;
            try
            {
                // GetField returns null for a value with no named member, such as a combined flags
                // value or an undefined number, causing a NullReferenceException.
                var description =
                    (EnumDescriptionAttribute[])
                    typeof(T).GetField(value.ToString()).GetCustomAttributes(typeof(EnumDescriptionAttribute), false);
                // Without the attribute the member name is returned.
                if (description.Length == 0)
                {
                    result = value.ToString();
                    return result;
                }

                // Only the first attribute is used; inherited attributes are not searched.
                result = description[0].Description;
            }
            catch
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Retrieves the <see cref="Enum" /> string code, or <paramref name="value" /> if there's no default value. <see cref="EnumStringCodeAttribute" />
        /// </summary>
        /// <param name="value">Enum value retrieved from <see cref="Enum" /></param>
        /// <returns>The caption of <see cref="Enum" />, or <paramref name="value" /> if there's no default value.</returns>
        /// <seealso cref="EnumStringCodeAttribute" />
        public static string StringCode(T value)
        {
            string result;
            try
            {
                // Same lookup as Description, so an undefined value fails the same way.
                var description =
                    (EnumStringCodeAttribute[])
                    typeof(T).GetField(value.ToString()).GetCustomAttributes(typeof(EnumStringCodeAttribute), false);
                if (description.Length == 0)
                {
                    result = value.ToString();
                    return result;
                }

                // The attribute's code may itself be null and is returned as is.
                result = description[0].Code;
            }
            catch
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Gets all values of <typeparamref name="T0">given <see cref="Enum" /></typeparamref> type.
        /// </summary>
        /// <returns>A list of all the value in an instance of <see cref="Enum" /></returns>
        public static IEnumerable<T0> GetValues<T0>()
        {
            IEnumerable<T0> result;
            try
            {
                // T0 is independent of the class parameter T; a non-enum T0 makes Enum.GetValues
                // throw ArgumentException.
                result = System.Enum.GetValues(typeof(T0)).Cast<T0>();
            }
            catch
            {
                throw;
            }
            return result;
        }
    }
}
