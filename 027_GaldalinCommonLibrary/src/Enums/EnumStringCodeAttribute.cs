using System;

namespace Galdalin.CommonLibrary.Enums
{
    /// <summary>
    /// An implementation of <see cref="Attribute" /> that holds a short descriptive code for an <see cref="Enum" />.
    /// </summary>
    /// <seealso cref="Galdalin.CommonLibrary.Enums.Enum{T}.StringCode" />
    public class EnumStringCodeAttribute : Attribute
    {
        /// <summary>
        /// Backing field for Code, set only through the constructor.
        /// </summary>
        private string wf;

        /// <summary>
        /// The code is stored as given; null is allowed and is then returned by Enum.StringCode.
        /// </summary>
        public EnumStringCodeAttribute(string code)
        {
            try
            {
                Code = code;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Gets the string code for the corresponding <see cref="Enum" />.
        /// </summary>
        public string Code
        {
            get
            {
                string result;
                try
                {
                    result = wf;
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
                    wf = value;
                }
                catch
                {
                    throw;
                }
            }
        }
    }
}
