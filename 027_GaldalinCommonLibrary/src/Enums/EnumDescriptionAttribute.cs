using System;

namespace Galdalin.CommonLibrary.Enums
{
    /// <summary>
    /// An implementation of <see cref="Attribute" /> that decscrives an <see cref="Enum" />.
    /// </summary>
    /// <seealso cref="Galdalin.CommonLibrary.Enums.Enum{T}.Description" />
    public class EnumDescriptionAttribute : Attribute
    {
        /// <summary>
        /// Backing field for Description, set only through the constructor.
        /// </summary>
        private string we;

        /// <summary>
        /// The description is stored as given; null is allowed and is then returned by
        /// Enum.Description.
        /// </summary>
        public EnumDescriptionAttribute(string desc)
        {
            try
            {
                Description = desc;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Gets the caption for the corresponding <see cref="Enum" />.
        /// </summary>
        public string Description
        {
            get
            {
                string result;
                try
                {
                    result = we;
                }
                catch
                {
                    throw;
                }
                return result;
            }
            private set
            {
                try
                {
                    we = value;
                }
                catch
                {
                    throw;
                }
            }
        }
    }
}
