using System;
using System.Text;

namespace UserRights
{
    /// <summary>
    /// Value-type composed of a functional right enumeration and boolean indicating its value.
    /// </summary>
    public class UserRightValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserRightValue"/> class. 
        /// </summary>
        /// <param name="id">functional right enumerated value</param>
        /// <param name="allowed">true if operation represented by functional right is allowed; otherwise false</param>
        public UserRightValue (FunctionalRights id, bool allowed)
        {
            // FunctionalRights has duplicate numbers, so this accepts any value shared by a named
            // member. The stored Id may therefore print under a different member name than the one
            // passed in.
            if(id.IsDefined() == false)
            {
                throw new ArgumentException("not in defined values", "id");
            }
            Id = id;
            Allowed = allowed;
        }
        /// <summary>
        /// Functional right enumerated value
        /// </summary>
        public FunctionalRights Id { get; private set; }

        /// <summary>
        /// True if functional right operation is allowed; otherwise false
        /// </summary>
        public bool Allowed { get; private set; }

        /// <summary>
        /// Returns string representation of this type
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            // The capacity of 500 is only an initial size; longer text still fits.
            StringBuilder toStringBuilder = new StringBuilder(500);

            toStringBuilder.AppendLine("UserRightValue");
            toStringBuilder.AppendLine("Id: " + Id);
            toStringBuilder.AppendLine("Allowed: " + Allowed);

            string returnValue = toStringBuilder.ToString();

            toStringBuilder.Clear();
            toStringBuilder.Length = 0;

            return returnValue;
        }
    }
}
